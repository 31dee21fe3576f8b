using UnityEngine;

/// <summary>
/// Power-up that bounces inside x ±4 and y ±3.5 until the hero comes within one unit.
/// </summary>
public class cat_powitem : MonoBehaviour
{
	cat_hero hr;
	public GameObject eff;
	public Vector3 vec = new Vector3(-1,-1,0);
	// Use this for initialization
	void Start ()
	{
		hr = GameObject.Find("hero").GetComponent<cat_hero>();
		vec.x = Random.Range(-1.0f,1.0f);
		vec.y = Random.Range(-1.0f,1.0f);
		vec = vec.normalized;
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 pos =  transform.position;
		if(Mathf.Abs(pos.x)>4){
			vec.x = -vec.x;
		}
		if(Mathf.Abs(pos.y)>3.5f){
			vec.y = -vec.y;
		}
		
		transform.Translate(vec*Time.deltaTime);
		if((hr.transform.position - transform.position).sqrMagnitude<1){
			totta();
		}
	}
	void totta(){
		hr.nekomax();
		// Power level stops at 5; a pickup already at 5 awards the large score.
		int mae = hr.godde.powerup_level;
		if(mae<5){
			hr.godde.powerup_level+=1;
		}
		if(mae==5){
			hr.addscore_raw(5000000);
		}
		hr.playsnd_num(12,Vector2.zero);
		
		// Level-up effect only when the level rose; destroyed after two seconds.
		if(mae<5){
		    Destroy(Instantiate(eff,transform.position,Quaternion.identity),2);
		}
		
		Destroy(gameObject);
	}
}
