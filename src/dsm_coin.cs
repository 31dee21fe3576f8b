/*
 * Scrolls a coin left at the hero's scroll speed while spinning its inner transform; within about
 * 2.45 units of the hero (squared 6) it plays a sound, spawns a one-second particle and destroys
 * itself.
 */
using UnityEngine;

public class dsm_coin : MonoBehaviour 
{
	dsm_hero hr;
	Vector3 vec;
	
	public GameObject partic;
	public Transform nakami;
	
	// Use this for initialization
	void Start () 
	{
		hr=GameObject.Find("hero").GetComponent<dsm_hero>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.Translate(vec*Time.deltaTime);
		Vector3 hfpos=transform.position;
		// Set after Translate, so the first frame moves by zero.
		vec.x=-hr.scrollspd;
		nakami.Rotate(new Vector3(0,360,0)*2*Time.deltaTime);
		if((hr.transform.position-transform.position).sqrMagnitude<6)
		{
			hr.playsnd(2,transform.position.x);
			Destroy(Instantiate(partic,hfpos,Quaternion.identity),1);
			Destroy(gameObject);
		}
	}
}
