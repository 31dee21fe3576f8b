/*
 * An enemy driven by the section machine in eu_basic. Each frame Update measures the squared
 * distance to the hero and which side the hero is on. It also draws a new random value from 0 to
 * 99 every 0.7 to 1.2 s and enters death section 5000 once life is negative. It then runs the
 * "kani1" sections, turns toward the hero and calls run() for movement. Hero bullets that enter
 * the trigger take life and jump to a knockback or launch section chosen by bullet type.
 */
using UnityEngine;

public class eu_enemy : eu_basic {

	private eu_hero hr;
	private ud_god godde;

	private int wagamama;
	private float wagamama_grd;
	private float wagamama_rate = 0.8f;

	float herokyori = 99999;
	int herosayuu = -1;

	private bool flip;
	private bool frimuki_ok = true;

	private int heaviness_type;

	private Vector3 yarare_vec = Vector3.zero;
	private float yarare_meter;

	// Use this for initialization
	void Start () {
		hr = GameObject.Find( "hero" ).GetComponent<eu_hero>();
	}
	
	// Update is called once per frame
	void Update () {

		herokyori = (nowpos - hr.transform.position ).sqrMagnitude;
		if( hr.transform.position.x > nowpos.x )
		{
			herosayuu = 1;
		}
		if( hr.transform.position.x <= nowpos.x )
		{
			herosayuu = -1;
		}

		wagamama_grd -= Time.deltaTime;
		// The timer is refilled at the end of Update, so furimuki and the sections see it negative
		// for this one frame.
		if( wagamama_grd < 0 )
		{
			wagamama_rate = Random.Range( 0.7f , 1.2f );
			wagamama_saichusen();
		}

		// The sct < 5000 check stops the death section from being entered again, which would
		// restart it every frame.
		if( life < 0 && sct < 5000)
		{
			movesct( 5000 , 0 );
		}

		if(charatype == "kani1")
		{
			zako_small_all();
		}


		furimuki();

		run ();

		if( wagamama_grd < 0 )
		{
			wagamama_grd = wagamama_rate;
		}
	}

	void wagamama_saichusen()
	{
		wagamama = Random.Range( 0 , 100 );
	}

	/// <summary>
	/// Turns only on frames where the random timer has run out, unless imidiate is set. A hero to
	/// the right gives flipvec.x = 1.
	/// </summary>
	void furimuki( bool imidiate = false )
	{
		if( imidiate == false )
		{
			if( wagamama_grd > 0 )
			{
				return;
			}
		}
		if( herosayuu == 1 )
		{
			flip = true;
		}
		if( herosayuu == -1 )
		{
			flip = false;
		}


		if( frimuki_ok == true )
		{
			if( flip == true )
			{
				flipvec.x = 1;
			}
			if( flip == false )
			{
				flipvec.x = -1;
			}
			fliper.localScale = flipvec;
		}

	}

	void zako_small_all()
	{
		heaviness_type = 0;

		if( sct == 0 )
		{
			selfmoving.x = 0;
			// Speed follows the random value: under 23 gives half speed, 23 to 79 full speed and
			// 80 to 99 standing still. A value of 50, for example, walks at spd in the facing
			// direction.
			if( wagamama < 80 )
			{
				selfmoving.x = flipvec.x * spd;
			}
			if( wagamama < 23 )
			{
				selfmoving.x = flipvec.x * spd * 0.5f;
			}
			frimuki_ok = true;

			// A squared distance under 4 means the hero is within 2 units. With a value under 30
			// the enemy attacks, and the value is drawn again every 0.7 to 1.2 s.
			if( herokyori < 4 )
			{
				if( wagamama < 30 )
				{
					movesct( 100 , 0 );
				}
			}

			if( aerial <= 1 )
			{
				if( Mathf.Abs( selfmoving.x ) > 0.1f )
				{
					anime[0].Play( "walk" );
				}
				if( Mathf.Abs( selfmoving.x ) <= 0.1f )
				{
					anime[0].Play( "stand" );
				}
			}
			if( aerial > 1 )
			{
				if( grav_now > 0 )
				{
					anime[0].Play( "jump" );
				}
				if( grav_now < 0 )
				{
					anime[0].Play( "fall" );
				}
			}
		}

		if( sct == 100 )
		{
			frimuki_ok = false;
			if( do_once( 0 ) )
			{
				wagamama_saichusen();
				anime[0].Play( "attack1" , 0 , 0);
				furimuki( true );
			}

			selfmoving.x = 0;
			// Returns to walking after 1 s in the attack.
			movesct( 0 , 1 );
		}

		if( sct == 3000 )
		{
			if( do_once( 0 ) )
			{
				anime[0].Play( "damage" , 0 , 0);
				tenmetsu_flash = 0.3f;
				quaker = 0.2f;
				// More than 10 airborne frames adds a small upward pop.
				if( aerial > 10 )
				{
					grav_now = 1f;
				}



			}
			selfmoving = yarare_vec;
			frimuki_ok = false;
			movesct( 0 , 0.5f );
		}

		if( sct == 3100 )
		{
			if( do_once( 0 ) )
			{
				anime[0].Play( "damage" , 0 , 0);
				tenmetsu_flash = 0.3f;
				quaker = 0.2f;
				grav_now = 6;
				aerial = 10;
			}
			selfmoving = yarare_vec;
			selfmoving.x = selfmoving.x * 7;
			frimuki_ok = false;
			// findstand snaps aerial to 0 on the first grounded frame, so this waits for a landing
			// plus at least 0.5 s in the section.
			if( aerial < 10 )
			{
				movesct( 3301 , 0.5f );
			}
		}

		if( sct == 3300 )
		{
			if( do_once( 0 ) )
			{
				anime[0].Play( "damage_up" , 0 , 0);
				tenmetsu_flash = 0.3f;
				quaker = 0.2f;
				grav_now = 12;
				aerial = 10;
			}
			selfmoving = yarare_vec;
			frimuki_ok = false;
			if( aerial < 10 )
			{
				movesct( 3301 , 0.5f );
			}
		}

		if( sct == 3301 )
		{
			if( do_once( 0 ) )
			{
				anime[0].Play( "damage_down" , 0 , 0);
				quaker = 0.2f;
				grav_now = 2f;
				aerial = 10;
			}
			selfmoving.x = 0;
			frimuki_ok = false;
			movesct( 0 , 0.7f );
		}

		if( sct == 5000 )
		{
			if( do_once( 0 ) )
			{
				emit_prefab_from_postr( gam_tr[0] , 0 );
				Destroy( chrcon.gameObject );
			}
		}
	}

	void lesslife( float attacktsuyosa = 0 )
	{
		life -= attacktsuyosa;
	}

	/// <summary>
	/// Each hit goes through movesct with threshold 0, so a repeat hit restarts the damage section.
	/// Bullet type 0 or 100 gives knockback (3000), type 10 a sideways launch (3100) and type 20 an
	/// upward launch (3300). Heaviness 1 to 3 ignore type 100, but zako_small_all sets heaviness to
	/// 0 every frame.
	/// </summary>
	void OnTriggerEnter2D( Collider2D aite )
	{
		if( aite.tag == "bullet_hero" )
		{
			eu_bullet bul = aite.GetComponent<eu_bullet>();
			bul.hitreact( transform );
			lesslife( bul.atk );
			yarare_meter = 1;
			yarare_vec = bul.getmuki();
			if( heaviness_type == 0 )
			{
				if( bul.bultype == 0 )
				{
					movesct( 3000 , 0 );
				}
				if( bul.bultype == 100 )
				{
					movesct( 3000 , 0 );
				}
				if( bul.bultype == 10 )
				{
					movesct( 3100 , 0 );
				}
				if( bul.bultype == 20 )
				{
					movesct( 3300 , 0 );
				}
			}
			if( heaviness_type == 1 )
			{
				if( bul.bultype == 0 )
				{
					movesct( 3000 , 0 );
				}
				if( bul.bultype == 10 )
				{
					movesct( 3100 , 0 );
				}
				if( bul.bultype == 20 )
				{
					movesct( 3300 , 0 );
				}
			}
			if( heaviness_type == 2 )
			{
				if( bul.bultype == 0 )
				{
					movesct( 3000 , 0 );
				}
				if( bul.bultype == 10 )
				{
					movesct( 3100 , 0 );
				}
				if( bul.bultype == 20 )
				{
					movesct( 3300 , 0 );
				}
			}
			if( heaviness_type == 3 )
			{
				if( bul.bultype == 0 )
				{
					movesct( 3000 , 0 );
				}
				if( bul.bultype == 10 )
				{
					movesct( 3100 , 0 );
				}
				if( bul.bultype == 20 )
				{
					movesct( 3300 , 0 );
				}
			}

		}
	}

}
