/*
 * A flying shard: each non-oyasan object detaches, gets a random velocity (x ±8, y 0 to 8 in its
 * local frame) and lives 5 to 9 s, shrinking over its last second, while the oyasan object is
 * destroyed after 0.5 s.
 */
using UnityEngine;

public class eu_hahen : MonoBehaviour {

	public bool oyasan;

	Vector3 force = Vector3.zero;

	float grd = 5;

	// Use this for initialization
	void Start () {

		if( oyasan == false )
		{
			grd = Random.Range( 5.0f , 9.0f );
			float xy_t = 8f;
			Vector3 vel = force;
			vel.x += Random.Range( -xy_t, xy_t );
			vel.y += Random.Range( 0f, xy_t );

			transform.parent = null;
			GetComponent<Rigidbody2D>().velocity = transform.TransformDirection(vel);
		}
		if( oyasan == true )
		{
			Destroy( gameObject , .5f );
		}
	}

	// Update is called once per frame
	void Update () {
		grd -= Time.deltaTime;

		// Scale stays at 1 until one second is left, then follows the remaining time down to 0.
		float sizenow = Mathf.Min( grd , 1 );
		transform.localScale = new Vector3( sizenow , sizenow , 1 );

		if( grd < 0 )
		{
			Destroy( gameObject );
		}
	}
}
