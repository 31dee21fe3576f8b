/*
 * Moves a projectile along its local right axis at chr.spd and counts down an optional lifetime;
 * on a wall or target hit it calls shoottama_id and destroys itself unless immortal.
 */
using UnityEngine;

public class jo_bullet : ud_basic 
{
	public bool immortal;
	public GameObject[] effprefab;
	/// <summary>
	/// Zero or below means no timeout; a positive value counts down and destroys the bullet on
	/// reaching 0.
	/// </summary>
	public float lifetime=-1;
	public float atk=10;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(GetComponent<Rigidbody>()!=null && GetComponent<Rigidbody>().IsSleeping())
		{
			GetComponent<Rigidbody>().WakeUp();
		}
		
		transform.Translate(Vector3.right*chr.spd*Time.deltaTime);
		if(lifetime>0)
		{
			lifetime-=Time.deltaTime;
			if(lifetime<=0)
			{
				Destroy(gameObject);
			}
		}
		
	}
	
	void dest_hit()
	{
		if(!immortal)
		{
			shoottama_id(0,0,0,1,false);
			if(chr.pos_t.Length>1 && chr.pos_t[1]!=null)
			{
				// Unparented first so this child outlives the bullet and is removed 2 seconds
				// later.
				chr.pos_t[1].parent=null;
				Destroy(chr.pos_t[1].gameObject,2);
			}
			Destroy(gameObject);
		}
	}
	
	public void atatta_meat()
	{
		dest_hit();
	}
	
	public void atatta_wall()
	{
		dest_hit();
	}
	
	void OnTriggerEnter(Collider aite)
	{
		if (aite.gameObject.layer == 10)
			atatta_wall();
	}
}
