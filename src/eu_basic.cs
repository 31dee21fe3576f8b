/*
 * Shared per-frame character logic that subclasses drive by calling run() once per frame. run()
 * advances the section timer, fades the flash timers, builds up gravity, shakes the quake
 * transform, switches the invincibility collider and then moves the object, either directly by
 * Transform or through the CharacterController2D. Behaviour is written as numbered sections: sct
 * holds the current section and grd the seconds spent in it. movesct switches sections once grd
 * reaches a threshold, and do_once returns true a single time per section so entry actions run
 * once. Helpers turn transforms toward angles, spawn prefabs at transforms and play animator
 * states.
 */
using UnityEngine;

public class eu_basic : MonoBehaviour {

	public string charatype;
	public float life = 100;
	public float spd = 5f;
	public Vector3 nowpos = Vector3.zero;
	public Transform[] pos_tr;
	public GameObject[] gam_tr;
	public GameObject[] gam_tr_blt;
	public SpriteRenderer[] sprren;
	public Sprite[] spr;
	//セクション変数
	public int sct = 0;
	/// <summary>
	/// Seconds spent in the current section; run() advances it and movesct sets it back to 0.
	/// </summary>
	public float grd = 0;
	/// <summary>
	/// Set by do_once on its first true return; movesct clears it so the next section gets one
	/// more.
	/// </summary>
	bool hajime = false;
	bool hajime_2 = false;

	//テンメツフラッシュ
	public float tenmetsu_flash = 0;
	public float tenmetsu_visi = 0;

	//反転系
	public Vector3 flipvec = Vector3.one;
	public float flip_sec = 0.5f;

	//空中判定系
	public int aerial = 0;

	//無敵時間
	public float muteki;
	public Collider2D muteki_hantei;

	public Prime31.CharacterController2D chrcon;
	public bool chakutied;

	public Transform fliper;
	public bool flipNG;
	public Transform rotater;

	//重なり防止
	public int kasanari_strengs = 1;
	public float kasanari_length = 0.5f;
	public Vector3 kasanari_pushvec = Vector3.zero;
	public bool kasanari_pushed;

	public Animator[] anime;

	public float quaker;
	public float quaker_haba = 0.1f;
	public Transform quaker_trs;

	float kasanarivec_dec_grd = 0;

	public float grav_now;
	public float grav_plus = 40f;

	public Vector3 selfmoving = Vector3.zero;
	public Vector3 selfmoving_abs = Vector3.zero;

	// Use this for initialization
	void Start () {

	}


	//下檀獲得
	void findstand()
	{
		// aerial counts frames. Airborne frames raise it from 0 (1, 2, 3...) and grounded frames
		// lower it from 0 (-1, -2...). The first frame after each switch snaps it to 0, so from -5
		// the first airborne frame gives 0 and the next one gives 1.
		if( chrcon.isGrounded == false )
		{
			//浮く判定を強くする
			aerial += 1;
			if( aerial < 0 )
			{
				aerial = 0;
			}
		}
		if( chrcon.isGrounded == true )
		{
			// A landing is flagged only while falling and after more than 3 airborne frames, so
			// short losses of ground contact don't count. Downward gravity is cleared so it
			// doesn't build up while standing.
			if( grav_now < 0 )
			{
				if( aerial > 3 )
				{
					chakutied = true;


				}
				grav_now = 0;
			}
			aerial -= 1;
			if( aerial > 0 )
			{
				aerial = 0;
			}
		}
	}

	public void run()
	{
		//着地したかどうか
		chakutied = false;

		sectioncheck();
		tenmetsu_flash = Mathf.Clamp01( tenmetsu_flash - Time.deltaTime );
		tenmetsu_visi = Mathf.Clamp01( tenmetsu_visi - Time.deltaTime );

		// Gravity grows downward at grav_plus per second every frame. findstand zeroes it on the
		// ground, and it is never applied when chrcon is null.
		grav_now -= grav_plus * Time.deltaTime;

		if( quaker > 0 )
		{
			quaker -= Time.deltaTime;
			quaker_trs.localPosition = randxy( quaker_haba , quaker_haba );
		}
		// Once the shake time runs past zero, the transform is recentred and the timer is pinned
		// to 0.
		if( quaker < 0 )
		{
			quaker_trs.localPosition = Vector3.zero;
			quaker = 0;
		}

		//無敵時間すぎたら戻す
		if( muteki > 0 )
		{
			// The hit collider stays off while muteki is positive and is enabled again on the
			// frame the time drops below zero.
			muteki_hantei.enabled = false;
			muteki -= Time.deltaTime;
			if( muteki < 0 )
			{
				muteki_hantei.enabled = true;
				muteki = 0;
			}
		}

		if( chrcon == null )
		{
			// Without a controller, selfmoving moves in local space and selfmoving_abs in world
			// space, with no gravity and no push.
			transform.Translate( selfmoving * Time.deltaTime );
			transform.Translate( selfmoving_abs * Time.deltaTime , Space.World );
		}
		if( chrcon != null )
		{
			findstand();
			// Local selfmoving, world selfmoving_abs and the overlap push are added together as
			// one velocity, then gravity goes into y.
			Vector3 ugoki = selfmoving + selfmoving_abs + kasanari_pushvec;

			ugoki.y += grav_now;

			// While walking with fewer than 2 airborne frames and falling, the character is
			// pressed down by an extra 6 units per second.
			if( Mathf.Abs( selfmoving.x ) > 0 )
			{
				if( aerial < 2 )
				{
					if( grav_now < 0 )
					{
						ugoki.y -= 6f;
					}
				}
			}
				
			chrcon.move( ugoki * Time.deltaTime );
		}

		//ここまで来たら位置を保存する
		nowpos = gameObject.transform.position;

		// Every 0.03 s the push shrinks by 20% and is set to zero once its squared length is under
		// 0.2. A push of (2,0,0) reaches about 0.42 after 7 steps (0.176 squared) and is cleared,
		// about 0.21 s in all.
		kasanarivec_dec_grd -= Time.deltaTime;
		if( kasanarivec_dec_grd < 0 )
		{
			kasanari_pushvec *= 0.8f;
			if( kasanari_pushvec.sqrMagnitude < 0.2f )
			{
				kasanari_pushvec = Vector3.zero;
			}
			kasanarivec_dec_grd = 0.03f;
		}



	}

	/// <summary>
	/// Moves selfmoving.x toward dest at dosuu per second without passing it. For example, x=0.5,
	/// dosuu=10 and dt=0.1 gives -0.5, which is clamped to 0. The second branch sees the updated
	/// value, so only one branch changes x per call.
	/// </summary>
	public void selfmoving_dec_x( float dosuu , float dest = 0 )
	{
		if( selfmoving.x >= dest )
		{
			selfmoving.x -= dosuu * Time.deltaTime;
			if( selfmoving.x < dest )
			{
				selfmoving.x = dest;
			}
		}
		if( selfmoving.x < dest )
		{
			selfmoving.x += dosuu * Time.deltaTime;
			if( selfmoving.x >= dest )
			{
				selfmoving.x = dest;
			}
		}

	}

	public void selfmoving_dec_y( float dosuu , float dest = 0 )
	{
		if( selfmoving.y >= dest )
		{
			selfmoving.y -= dosuu * Time.deltaTime;
			if( selfmoving.y < dest )
			{
				selfmoving.y = dest;
			}
		}
		if( selfmoving.y < dest )
		{
			selfmoving.y += dosuu * Time.deltaTime;
			if( selfmoving.y >= dest )
			{
				selfmoving.y = dest;
			}
		}

	}



	public Vector3 randxy( float yoko , float tate )
	{
		return new Vector3( Random.Range( -yoko , yoko ) , Random.Range( -tate , tate ) , 0 );
	}

	public float randrange( float yoko )
	{
		return Random.Range( -yoko , yoko );
	}


	public void wakegamtr( int k )
	{
		if( gam_tr[k] != null )
		{
			gam_tr[k].SetActive( true );
		}
	}
	public void slpgamtr( int k )
	{
		if( gam_tr[k] != null )
		{
			gam_tr[k].SetActive( false );
		}
	}
//オブジェクトをprefabから生成するとき
//しかも座標(+回転)だけ指定したいとき
	public void emit_prefab_from_postr( GameObject emitpre , int postr_num )
	{
		if( emitpre != null )
		{
			if( pos_tr[postr_num] != null)
			{
				Instantiate( emitpre , pos_tr[postr_num].position , pos_tr[postr_num].rotation );
			}
		}
	}

	public void selfmoving_dec_abs_y( float dosuu , float dest = 0 )
	{
		if(selfmoving_abs.y >= dest)
		{
			selfmoving_abs.y -= dosuu * Time.deltaTime;
			if(selfmoving_abs.y < dest)
			{
				selfmoving_abs.y = dest;
			}
		}
		if(selfmoving_abs.y < dest)
		{
			selfmoving_abs.y += dosuu * Time.deltaTime;
			if(selfmoving_abs.y >= dest)
			{
				selfmoving_abs.y = dest;
			}
		}
	}

	/// <summary>
	/// Switches only when grd has reached _grd. With _grd 0 it always switches, even to the current
	/// section, which restarts grd and do_once.
	/// </summary>
	public void movesct( int _sec , float _grd = 0 ) //遷移
	{
		if( grd >= _grd )
		{
			grd = 0;
			sct = _sec;
			hajime = false;
		}
	}
	/// <summary>
	/// Returns true on the first call once grd reaches taimu, then false until movesct clears
	/// hajime.
	/// </summary>
	public bool do_once( float taimu = 0 )
	{
		bool hai = false;
		if( grd >= taimu )
		{
			if( hajime == false )
			{
				hajime = true;
				hai = true;
			}
		}
		return hai;
	}

	public bool do_second( float taimu = 0 )
	{
		bool hai = false;
		if( grd >= taimu )
		{
			if( hajime_2 == false )
			{
				hajime_2 = true;
				hai = true;
			}
		}
		return hai;
	}

	void sectioncheck()
	{
		grd += Time.deltaTime;
	}

	/// <summary>
	/// Gives the angle in degrees, 0 to 360, measured counterclockwise from +x to the direction
	/// from me to you. The cross product's z equals -diff.y, so targets below get 360 minus the
	/// unsigned angle; straight down gives 270.
	/// </summary>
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


	/// <summary>
	/// Turns trs about z toward pos by at most spee full turns per second, and returns true once it
	/// is within 1 degree.
	/// </summary>
	public bool turn2pos( Transform trs , Vector3 pos , float spee = 1 )
	{
		bool ret = false;

		Vector3 fromEuler = trs.rotation.eulerAngles;
		float tgt_z = getZdir( trs.position , pos );
		fromEuler.z = Mathf.MoveTowardsAngle(fromEuler.z, tgt_z , spee*360*Time.deltaTime);
		float sa = Mathf.DeltaAngle( fromEuler.z , tgt_z );
		if( Mathf.Abs( sa ) < 1 )
		{
			ret = true;
		}

		trs.rotation = Quaternion.Euler( fromEuler );

		return ret;
	}

	public bool turn2dir( Transform trs , float dir , float spee = 1 )
	{
		bool ret = false;

		Vector3 fromEuler = trs.rotation.eulerAngles;
		float tgt_z = dir;
		fromEuler.z = Mathf.MoveTowardsAngle(fromEuler.z, tgt_z , spee*360*Time.deltaTime);
		float sa = Mathf.DeltaAngle( fromEuler.z , tgt_z );
		if( Mathf.Abs( sa ) < 1 )
		{
			ret = true;
		}

		trs.rotation = Quaternion.Euler( fromEuler );

		return ret;
	}

	/// <summary>
	/// A positive death schedules destruction after that many seconds; the default -1 leaves the
	/// instance alive.
	/// </summary>
	public void emit( GameObject pref , Vector3 pos , Vector3 rol , float death = -1 )
	{
		GameObject gam = Instantiate(pref, pos, Quaternion.Euler( rol ) );
		if( death>0 )
		{
			Destroy( gam , death );
		}
	}

	/// <summary>
	/// Uses the world position of local +x instead of the rotation, so a negative scale from
	/// flipping reverses the result.
	/// </summary>
	public float getrealangletrans( Transform trs )
	{
		return getZdir( trs.position , trs.TransformPoint(Vector3.right) );
	}
	public void emittrans( GameObject pref , Transform trs , float death = -1 )
	{
		GameObject gam = Instantiate(pref, trs.position , trs.rotation );
		if( death>0 )
		{
			Destroy( gam , death );
		}
	}

	/// <summary>
	/// Spawns the prefab facing the visible +x direction of trs plus roloffset, keeping the x and y
	/// rotation of trs.
	/// </summary>
	public void emittrans_rol( GameObject pref , Transform trs , float roloffset = 0 ,float death = -1 )
	{
		Vector3 fromEuler = trs.rotation.eulerAngles;
		fromEuler.z = getrealangletrans(trs);
		fromEuler.z += roloffset;
		GameObject gam = Instantiate(pref, trs.position , Quaternion.Euler( fromEuler ) );
		if( death>0 )
		{
			Destroy( gam , death );
		}
	}

	public void animplay( int animnum , string namae , bool forced = false )
	{
		//無効状態のアニメーターを使おうとしちゃいかん!
		if( anime[animnum].isActiveAndEnabled == false )
		{
			return;
		}

		// forced restarts the state from time 0 on layer 0.
		if( forced == true )
		{
			anime[animnum].Play( namae , 0 , 0 );
		}
		if( forced == false )
		{
			anime[animnum].Play( namae );
		}
	}
}
