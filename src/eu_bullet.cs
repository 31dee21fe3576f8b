/*
 * A projectile that moves along its local +x at spd every frame and expires after lifetime seconds
 * when lifetime is positive. On a hit it plays a sound and spawns effects halfway between itself
 * and the target. Type 100 gets a random speed and is destroyed on hit. Both expiry and hit
 * destruction go through sizenshoumetsu, which leaves effect 0 behind.
 */
using UnityEngine;

public class eu_bullet : MonoBehaviour {

	private eu_hero hr;

	private bool sinu;

	public int bultype;
	public int soundtype;
	public float lifetime = -1;
	public float spd;

	public GameObject[] eff_prefab;

	// Use this for initialization
	void Start () {
		// Needs an object named "hero" with eu_hero, which plays the hit sounds.
		hr = GameObject.Find( "hero" ).GetComponent<eu_hero>();
		if( lifetime > 0 )
		{
			sinu = true;
		}

		if( bultype == 100 )
		{
			// Randomizes the speed by up to 20% either way.
			spd *= Random.Range( 0.8f , 1.2f );
		}
	}

	public float atk = 100;
	public Vector2 nowmuki = Vector2.zero;
	// Update is called once per frame
	void Update () {
		transform.Translate(new Vector3( spd , 0 , 0 ) * Time.deltaTime );

		if( sinu == true )
		{
			lifetime -= Time.deltaTime;
			if( lifetime < 0 )
			{
				sizenshoumetsu();
			}
		}
	}

	public Vector2 getmuki()
	{
		Vector2 ret = Vector2.one;
		// World direction of local +x, so a mirrored scale flips it.
		ret = transform.TransformPoint( 1 , 0 , 0 ) - transform.position;
		ret = ret.normalized;
		return ret;
	}

	public void sizenshoumetsu()
	{
		Vector3 pos = transform.position;
		emiteff( 0 , pos , Vector3.zero , 2 );
		Destroy( gameObject );
	}

	public void hitreact( Transform trs)
	{
		float targetangle = getZdir( trs.position , trs.TransformPoint(Vector3.right) );
		Vector3 hitpos = transform.position + ( trs.position - transform.position ) * 0.5f;
		hitpos.x += Random.Range( -0.1f , 0.1f );
		hitpos.y += Random.Range( -0.1f , 0.1f );
		// The int overload of Random.Range gives -55 to 44 degrees around the target's facing.
		Vector3 hitrol = new Vector3( 0 , 0 , targetangle + Random.Range( -55 , 45 ) );
		hr.playsound_num( soundtype , hitpos.x );
		// Types below 100 are not destroyed by this method, so they stay alive after a hit.
		if( bultype < 100 )
		{
			emiteff( 1 , hitpos , hitrol , 0.8f );
			emiteff( 2 , hitpos , hitrol , 0.8f );
		}
		if( bultype == 100 )
		{
			emiteff( 1 , hitpos , hitrol , 0.8f );
			emiteff( 2 , hitpos , hitrol , 0.8f );
			sizenshoumetsu();

		}
	}

	public float getZdir( Vector3 me , Vector3 you )
	{
		Vector3 diff = you - me;
		Vector2 diff2 = new Vector2( diff.x , diff.y );
		Vector2 migi = Vector2.right;
		float ukeret = Vector2.Angle( diff2 , migi );
		float crosr = Vector3.Cross(diff2, migi).z;
		if( crosr > 0 )
		{
			ukeret = 360 - ukeret;
		}
		return ukeret;
	}

	void emiteff( int num , Vector3 pos , Vector3 rol , float deathtime = 2 )
	{
		if( eff_prefab[num] != null )
		{
			Destroy(	Instantiate( eff_prefab[num] , pos , Quaternion.Euler( rol )) , deathtime );
		}
	}
}
