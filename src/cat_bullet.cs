/*
 * Moves a projectile along its local x axis at spd units per second and varies its path and
 * lifetime by the bullettype string: grav falls with growing speed, eu is steered up or down by
 * hr.godde.keyup, the two homing types turn toward the nearest eligible enemy, fixed keeps an
 * identity rotation and fire drifts along world -z. Start schedules destruction after autodeath
 * seconds and plays sndnumber through the hero, which checkhero finds by name when it is not
 * assigned. Each frame also steps the sprite animation and grows the tail. hitreact and
 * OnTriggerEnter2D end the bullet with a burst effect, with exceptions for bomb and claw.
 */
using UnityEngine;


public class cat_bullet : MonoBehaviour
{
	public cat_hero hr;

	public float spd = 3;
	public float atk = 30;
	public Sprite[] animat;
	public float animspd = 0.1f;
	private float animgrd;
	private int animnow;
	private int animlength = 1;
	public float autodeath = 6;
	/// <summary>
	/// Vertical speed for the grav and eu types, starting at 0 and applied in world space on top of
	/// the forward motion.
	/// </summary>
	private float grav;


	public string bullettype;

	//特殊処理で召喚するプレハブ群
	public GameObject prefab_itm;
	public GameObject prefab_haretu;
	public GameObject prefab_itm_uchikomi;
	public int atk_uchikomi = 300;

	public Transform tail;
	public float tail_nagasa;

	public int sndnumber;
	private SpriteRenderer spr;

	private float bombgrd;
	private bool atari_enabled;

	private float homing_jikan;
	private float grd;
	private Transform aitepos;
	private bool ari;


	// Use this for initialization
	void Start ()
	{
		Destroy(gameObject, autodeath);
		spr = gameObject.GetComponent<SpriteRenderer>();
		animlength = animat.Length;
		// The tail starts at zero length; Update raises its x scale by one per second up to 1.
		tail_nagasa = 0;

        if (hr != null)
        {
            hr.playsnd_num(sndnumber, transform.position);
        }
	}

	/// <summary>
	/// True only strictly inside x in (-5, 5) and y in (-4, 4); a point on the border counts as
	/// outside.
	/// </summary>
	bool checkgamennai()
	{
		Vector3 p = transform.position;

		bool ok = false;

		if(p.x > -5 && p.x < 5 && p.y > -4 && p.y < 4)
		{
			ok = true;
		}

		return ok;
	}

	/// <summary>
	/// Returns the counterclockwise angle, 0 to 360, from +x to the vector me to you. Vector2.Angle
	/// alone gives only 0 to 180, so a positive cross product z marks the lower half: for a
	/// difference of (0, -1) Angle is 90, cross z is 1, and the result is 270.
	/// </summary>
	public float getZdir( Vector3 me , Vector3 you )
	{
		Vector3 p = you - me;
		Vector2 hairetu = new Vector2(p.x,p.y);
		Vector2 vec = Vector2.right;

		float deg = Vector2.Angle(hairetu,vec);
		if (Vector3.Cross(hairetu,vec).z > 0)
		{
			deg = 360 - deg;
		}

		return deg;
	}

	/// <summary>
	/// Turns trs about z toward pos by at most spee full turns per second and reports true once the
	/// remaining gap is under 1 degree; MoveTowardsAngle takes the short way round 0/360.
	/// </summary>
	public bool turn2pos(Transform trs , Vector3 pos , float spee = 1 )
	{
		bool ok = false;



		Vector3 newangle = trs.rotation.eulerAngles;
		float pos2_dir = getZdir( trs.position, pos);
		newangle.z = Mathf.MoveTowardsAngle(newangle.z, pos2_dir, spee * 360 * Time.deltaTime);


		if(Mathf.Abs(Mathf.DeltaAngle(newangle.z,pos2_dir) ) < 1)
		{
			ok = true;
		}

		trs.rotation = Quaternion.Euler(newangle);

			return ok;
	}








	private void checkhero()
	{
		if (hr == null)
		{
			hr = GameObject.Find("hero").GetComponent<cat_hero>();
		}
	}

	
	// Update is called once per frame
	void Update ()
	{
		checkhero();

		grd += Time.deltaTime;

		// Leaving the screen box destroys every type except bomb and the two homing types.
		if (!checkgamennai())
		{
			if(bullettype != "bomb")
			{
				if (bullettype != "hero_homing")
				{
					if (bullettype != "hero_homing_bomb")
					{
						Destroy(gameObject);
					}
				}
			}
		}

		// Local-space move, so any rotation, including the homing turn, changes the heading.
		transform.Translate(new Vector3(spd, 0, 0) * Time.deltaTime );

		//手裏剣だけ
		if(bullettype == "grav")
		{
			// grav drops by 6 per second, so after 0.5 s the bullet sinks at 3 units per second
			// beside its forward motion.
			grav -= 6 * Time.deltaTime;
			transform.Translate(new Vector3(0, grav, 0) * Time.deltaTime, Space.World);
		}


		//Ｅｕ砲だけ
		if (bullettype == "eu")
		{
			// With keyup at zero grav keeps its value, so the vertical drift continues at its last
			// speed.
			if(hr.godde.keyup > 0) grav += 80 * Time.deltaTime;
			if(hr.godde.keyup < 0) grav -= 80 * Time.deltaTime;

			transform.Translate(new Vector3(0, grav, 0) * Time.deltaTime, Space.World);
		}


		//当たったときぶつかるアニメーションをだす
		if (hr != null)
		{
			// While hr.tamakesi is above zero, every bullet not tagged bullet_hero bursts on its
			// next frame.
			if (hr.tamakesi > 0 && tag != "bullet_hero")
			{
				hitreact();
			}
		}


		//猫の弾にホーミングだけこれ使う
		if (bullettype == "hero_homing" || bullettype == "hero_homing_bomb")
		{
			// The large start value lets the first eligible enemy win; kougekiaite stays -1 when
			// none qualifies.
			float saikin = 100000;
			int kougekiaite = -1;

			homing_jikan -= Time.deltaTime;
			// Homing works only in the first second of life, searching every 0.2 s; afterwards the
			// bullet flies straight on its last heading.
			if (grd < 1)
			{
				if (homing_jikan < 0)
				{
					// The object named homingaite is the fallback target, kept when no enemy
					// passes the filters below.
					aitepos = GameObject.Find("homingaite").transform;
					homing_jikan = 0.2f;
					cat_enemy[] enemies = FindObjectsOfType(typeof(cat_enemy)) as cat_enemy[];

					if(enemies.Length > 0)
					{

						for (int a = 0; a < enemies.Length; a++)
						{
							if(enemies[a].life < 0) continue;

							//あたり判定殺してる敵はむし
							if(enemies[a].col == null) continue;

							//壁
							if(enemies[a].charatype == "wall") continue;
							//石
							if (enemies[a].charatype == "ibo_mother") continue;
							//放射砲きょううせい
							if (enemies[a].charatype == "kikyousann") continue;

							Vector3 p = enemies[a].transform.position;
						
							//画面内すみっこはむし
							if(Mathf.Abs(p.y) > 3) continue;
							// This box is tighter than the 5 by 4 screen box, so enemies near the
							// edges are never chosen.
							if (Mathf.Abs(p.x) > 4) continue;


							//弾と敵の距離を調べてくらべている(三平方の定理さんは必要ない)
							float kyori_sq = (p - transform.position).sqrMagnitude;
                            if (saikin > kyori_sq)
                            {
                                kougekiaite = a;
                                saikin = kyori_sq;
                            }
                        }

                        //本題
                        if(kougekiaite >= 0 && enemies[kougekiaite] != null)
							aitepos = enemies[kougekiaite].transform;



					}
				}

				// turn2pos with speed 2 allows up to 720 degrees per second, applied every frame,
				// not only on search frames.
				if(aitepos != null) turn2pos(transform, aitepos.position, 2);
			}



		}


        //角度関係なく進む弾
        if (bullettype == "fixed")
        {
            transform.rotation = Quaternion.identity;
        }








        //最後に弾アニメ
        if (animat.Length != 0 && spr != null)
		{
		// The frame advances once animgrd passes animspd and resets to 0, dropping the overshoot;
		// the index wraps to 0 after the last sprite.
		animgrd += Time.deltaTime;
		if (animgrd  > animspd)
		{
			animgrd = 0;
			animnow++;

			if (animnow >= animlength)
			{
				animnow = 0;
			}

			spr.sprite = animat[animnow];
		}
		}

		// Homing bullets keep their tail as it is; hitreact detaches it instead.
		if (tail != null && bullettype != "hero_homing" && bullettype != "hero_homing_bomb")
		{
			tail_nagasa += Time.deltaTime;
			tail_nagasa = Mathf.Min(tail_nagasa, 1);

			tail.localScale = new Vector3(tail_nagasa, 1, 1);
		}

		if (bullettype == "fire")
		{
			transform.Translate(Vector3.back * Time.deltaTime,Space.World);
		}
	}


	/// <summary>
	/// A bomb's collider switches on and off on alternate physics steps, so it is enabled every
	/// second FixedUpdate.
	/// </summary>
	void FixedUpdate()
	{
		if(bullettype == "bomb")
		{
			ari = !ari;

			if(ari)
			{
				GetComponent<Collider2D>().enabled = true;
			}

			if (!ari)
			{
				GetComponent<Collider2D>().enabled = false;
			}
		}
	}


    /// <summary>
    /// Bombs ignore this call; other types leave a 2 s burst, homing types free their tail to
    /// linger 1 s, and all but claw are destroyed.
    /// </summary>
    public void hitreact()
    {
        if (bullettype != "bomb")
        {
            Destroy(Instantiate(prefab_haretu, transform.position, transform.rotation), 2);

            if (bullettype == "hero_homing" || bullettype == "hero_homing_bomb")
            {
                tail.parent = null;
                Destroy(tail.gameObject, 1);
            }

            if (bullettype != "claw")
            {
                Destroy(gameObject);
            }
        }
    }

	/// <summary>
	/// Emits item kind 0 at the bullet's position through the hero's item manager.
	/// </summary>
	public void uchikomiitem()
	{
		checkhero();

		hr.itmmgr.emititem(transform.position,0);
	}


    /// <summary>
    /// An enemy bullet dies here only when hit by a hero bomb or fire bullet, emitting item 1 if
    /// hr.checkneko() is true; terrain destroys any non-bomb bullet.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D aite)
    {
		//bombは一番はじめにまくばくだんの判定がありますがそれは透明のコンバットなので当たり判定を消しておきます
		if(bullettype != "bomb")
		{
			//敵の弾に当たった
			if (aite.tag == "bullet_hero" && gameObject.tag == "bullet_enemy")
			{
				cat_bullet hero_tama = aite.GetComponent<cat_bullet>();

				if(hero_tama.bullettype == "bomb" || hero_tama.bullettype == "fire" )
				{
					if (hr.checkneko())
					{
						hr.itmmgr.emititem(transform.position,1);
					}

					hr.playsnd_num(4,transform.position);
					Destroy(Instantiate(prefab_haretu, transform.position, transform.rotation), 2);
					Destroy(gameObject);
				}
			}

			//壁に当たった
			if (aite.tag == "terrain" && bullettype != "bomb")
			{
				Destroy(Instantiate(prefab_haretu, transform.position, transform.rotation), 2);
				Destroy(gameObject);
			}
		}
    }
}
