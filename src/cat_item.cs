/*
 * Moves a pickup that drifts at a slowing speed with a leftward pull and bounces back inside y ±3.
 * Once it passes x -4.5 it drifts right and is destroyed past x 4.7. Near the hero it homes in,
 * and on arrival it calls the hero according to charatype, spawns a get effect and removes itself.
 */
using UnityEngine;

public class cat_item : MonoBehaviour
{
	public cat_hero hr;
	int sct = 0;
	public GameObject prefab_get;
	public int charatype = 0;

	public float spd=10;
	public Vector3 vec = Vector3.right;
	// Use this for initialization
	void Start ()
	{
		spd += Random.Range(-2.0f,2.0f);
		vec.x = Random.Range(-1.0f,1.0f);
		vec.y = Random.Range(-1.0f,1.0f);
		vec = vec.normalized;
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector2 herosa =hr.transform.position - transform.position;
		Vector3 rot = new Vector3(0,0,360);
		
		
		if(sct==0 || sct==1){
			Vector3 gra = new Vector3(-1.5f,0,0);
			// Speed drops 12 per second but never below 0.2, so a start near 10 decays in under a
			// second.
			spd = Mathf.Max(spd-12*Time.deltaTime,0.2f);
			if(transform.position.y>3){
				if(vec.y>0){
				    vec.y = -vec.y;
				}
				gra.y = -1.0f;
			}
			if(transform.position.y<-3){
				if(vec.y<0){
					vec.y = -vec.y;
				}
				gra.y = 1.0f;
			}
			if(transform.position.x<-4.5f){
				sct=1;
			}
			if(sct==1){
				rot.z = 180;
				gra.x = 2;
				if(transform.position.x>4.7f){
					Destroy(this.gameObject);
				}
			}
		    transform.Translate((vec*spd+gra)*Time.deltaTime, Space.World);
			// A squared distance under 1.5 (about 1.22 units) switches to homing state 10, which
			// this drifting block no longer runs.
			if(herosa.sqrMagnitude<1.5f){
				sct=10;
			}
		}
		if(sct==10){
			transform.Translate(herosa.normalized*10*Time.deltaTime, Space.World);
			rot.z = 180*4;
			if(herosa.sqrMagnitude<0.1f){
				if(charatype==0){
					hr.playsnd("snd_item",transform.position);
					hr.addneko(false);
					hr.addscore(10,  false);
				}
				if(charatype==1){
					hr.playsnd("snd_item",transform.position);
					hr.addneko(true);
					hr.addscore(100,  false);
				}
				
				Destroy(Instantiate(prefab_get,transform.position,Quaternion.identity),1);
				Destroy(this.gameObject);
			}
		}
		transform.Rotate(rot*Time.deltaTime);
	}
}
