/*
 * Watches its own position and fires once. It either instantiates emitprefabs at z 0 or, as a
 * waker, activates emitprefabs or waker2, then destroys itself.
 */
using UnityEngine;

public class cat_spawner : MonoBehaviour
{
	public Vector3 gamenhaba = Vector3.one;
	public GameObject emitprefabs;
	public cat_hero hr;
	public GameObject waker2;
	public bool horizon_pos = false;
	public cat_endless_array parenter;
	public bool waker=false;
	// Use this for initialization
	void Start ()
	{
		hr = GameObject.Find("hero").GetComponent<cat_hero>();
		// A spawner that starts with z above 0 is removed at once, so only one starting at z 0 or
		// less can fire later.
		if(transform.position.z>0){
		    Destroy(this.gameObject);
		    enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 pos = transform.position;
		if(horizon_pos==false&&pos.z>0){
			if(waker==false){
		        spawn();
			}
			if(waker==true){
				// A hero stage6_kakusiboss below 27 activates emitprefabs; 27 or more activates
				// waker2.
				if(hr.stage6_kakusiboss<27){
					emitprefabs.SetActive(true);
				}
				if(hr.stage6_kakusiboss>=27){
					waker2.SetActive(true);
				}
				Destroy(this.gameObject);
			}
		}
		// Horizontal mode fires once x drops below gamenhaba.x.
		if(horizon_pos==true&&pos.x<gamenhaba.x){
		    spawn();
		}
	}
	void spawn(){
		Vector3 spawnpos = transform.position;
		spawnpos.z=0;
	    GameObject teki = Instantiate(emitprefabs,spawnpos,transform.rotation);
		cat_enemy k = teki.GetComponent<cat_enemy>();
		// The new object is registered with parenter only when one is set.
		if(parenter != null){
		    parenter.tourolku(teki);
		}
		
		Destroy(this.gameObject);
	}
}
