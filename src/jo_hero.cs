/*
 * Drives the player character through a state machine on chr.sct: 0 walks, aims at the mouse,
 * shoots and starts searches, 30 pauses the game to type out a search text, 100 and 101 are two
 * swings that can chain into each other, 1000 is knockback and 5000 is death, while -1 revives
 * into state 0. Update runs uniquemove before the inherited run, and uniquemove first refreshes
 * mpos, the cursor point on the ground that the states use for facing. Start loads the current
 * stage scene additively.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class jo_hero : ud_basic 
{ 
    private ud_camera camm;
	public Animator[] anim;
	public Transform[] houdai;
	public int buki_shurui;
	public bool[] buki_ok;
	public int[] buki_blts;
	public GameObject bullet_1;

	private float gunrate = 0.1f;
	private float gungrd;
	private Vector3 mpos = Vector3.zero;
	public Text testtext;


	//戦闘中の調べる部分
	private float search_timekeika;
	public LayerMask search_objs;
	public jo_search search_naiyou;
	public TextMesh search_text;
	public TextMesh search_text_shadow;

	public Transform cursorpos;
	private float nakamirol = 0;

	public GameObject[] bloodprefab;

    
	//==========================================



    
	void Start () 
	{
		camm = GameObject.Find("camera_control").GetComponent<ud_camera>();

        // For nowstage 3 the name is stage_3; the isLoaded check keeps the stage from being loaded
        // twice.
        string s = "stage_" + chr.godde.nowstage.ToString();
        if(!SceneManager.GetSceneByName(s).isLoaded)
        {
            SceneManager.LoadScene(s, LoadSceneMode.Additive);
        }
    }

    

    
    
	void Update () 
	{
		uniquemove();
		run();

		debug_momomoji();
	}


	void uniquemove()
	{
		getcursor_ray();

		// Death wins over every state but the revive (-1); the dead state is 5000 and up, so
		// movesct runs only once.
		if (chr.dead == 1 && chr.sct >= 0 && chr.sct < 5000)
		{
			movesct(5000);
		}

		// State -1 revives: it clears dead, sets life to 1 and returns to state 0.
		if(chr.sct == -1)
		{
			chr.dead = 0;
			chr.life = 1;
			movesct(0);
		}

		

		//状態0　ふつうにうごくとき
		if (chr.sct == 0)
		{
			normalsousa();
			shoot();
			// Each jo_search collider within 1.5 units overwrites search_naiyou, so with several
			// in range the last one found is used.
			if (chr.godde.keyc == 1)
				foreach (Collider sirabe in Physics.OverlapSphere(transform.position, 1.5f, search_objs))
					if (sirabe.GetComponent<jo_search>() != null) { search_naiyou = sirabe.GetComponent<jo_search>(); movesct(30); }

			// The animator state is 0 with no lever input and 1 with any tilt.
			if(chr.godde.leverdir.sqrMagnitude == 0)
			{
				anim[0].SetInteger("state",0);
			}

            if (chr.godde.leverdir.sqrMagnitude > 0)
            {
                anim[0].SetInteger("state", 1);
            }
        }

		//状態30　うごけないとき
		if (chr.sct == 30)
		{

			//とりあえず動き始めだけ
			if (checkdandori())
			{
				search_timekeika = 0;
				// timeScale 0 pauses the game, which is why the text timer below uses unscaled
				// time; kaisuu counts how many times this object was searched.
				Time.timeScale = 0;
				search_text.text = string.Empty;
				search_text_shadow.text = string.Empty;
				search_text.gameObject.SetActive(true);
				search_naiyou.kaisuu += 1;
			}

			
			search_timekeika += Time.unscaledDeltaTime;

			int mojiwosiraberu = search_naiyou.text_search.Length;
			// The text appears at 60 characters per second, so after 0.5 s 30 are shown; the cap
			// keeps Substring within the text length.
			int mojiwoageru = (int)(search_timekeika * 60);

			mojiwoageru = Mathf.Min(mojiwoageru, mojiwosiraberu);

			//モノのしらべ文書をテキストに入れる
			search_text.text = search_naiyou.text_search.Substring(0, mojiwoageru);
			search_text_shadow.text = search_naiyou.text_search.Substring(0, mojiwoageru);

			// The 0.2 s guard keeps a press in the first moment from closing the text; closing
			// restores timeScale 1 and hides the text.
			if (search_timekeika > 0.2f && chr.godde.keyz == 1)
			{
				Time.timeScale = 1;
				movesct(0);
				search_text.text = string.Empty;
				search_text_shadow.text = string.Empty;
				search_text.gameObject.SetActive(false);
			}
		}

		//グレイテストザン攻撃１
		if (chr.sct == 100)
		{
			//技１の動き始め
			if(checkdandori())
			{
				// The swing faces the cursor and pushes the body 2 units per second along its
				// facing, which selfmoving_dec(4) then decays.
				nakamirol = getYdir(transform.position,mpos);
				chr.nakami.transform.rotation = Quaternion.Euler(0, nakamirol, 0);
				chr.selfmoving = chr.nakami.TransformDirection( Vector3.right) * 2;
				playanm_id(0, "swing_1", true);
				playsnd("snd_swing");
				chr.pos_t[3].gameObject.SetActive(true);
				chr.pos_t[4].gameObject.SetActive(false);
			}

			selfmoving_dec(4);

			

            // pos_t[3] is active for the first 0.2 s of the swing, then pos_t[4] replaces it.
            if (chr.grd > 0.2f) 
            {
				chr.pos_t[3].gameObject.SetActive(false);
				chr.pos_t[4].gameObject.SetActive(true);
			}

            // Pressing keyx between 0.3 and 0.5 s chains into swing 101, which chains back to 100,
            // so swings can alternate; otherwise the state returns to 0 at 0.5 s.
            if (chr.grd > 0.3f && chr.godde.keyx == 1)
            {
                movesct(101);
            }

            if (chr.grd > 0.5f)
            {
                movesct(0);
            }
        }

		//グレイテストザン攻撃２
		if (chr.sct == 101)
		{
			if(checkdandori())
			{
				nakamirol = getYdir(transform.position,mpos);
				chr.nakami.transform.rotation = Quaternion.Euler(0, nakamirol, 0);
				chr.selfmoving = chr.nakami.TransformDirection(Vector3.right) * 2;
				playanm_id(0, "swing_2", true);
				playsnd("snd_swing");
				chr.pos_t[3].gameObject.SetActive(true);
				chr.pos_t[4].gameObject.SetActive(false);
			}

			selfmoving_dec(4);

			if (chr.grd > 0.2f) 
			{
				chr.pos_t[3].gameObject.SetActive(false);
				chr.pos_t[4].gameObject.SetActive(true);
			}

            if (chr.grd > 0.3f && chr.godde.keyx == 1)
            {
                movesct(100);
            }

            if (chr.grd > 0.5f)
            {
                movesct(0);
            }
        }





        //状態１０００　何かくらって後ろにノックバック中
        if (chr.sct == 1000)
        {
            selfmoving_dec(8.0f);

            movesct(0,0.75f);
        }

        if (chr.sct == 5000)
        {
            selfmoving_dec(5.0f);
        }

    }


	void normalsousa()
	{
		Vector3 lever = chr.godde.leverdir;
		// The lever's 2D y becomes world z, so pushing forward walks along +z on the ground.
		lever.z = lever.y;
		lever.y = 0;

		chr.selfmoving = lever * chr.spd;
		// Yaw turns toward the cursor at up to 1080 degrees per second, taking the short way
		// round.
		nakamirol = Mathf.MoveTowardsAngle(nakamirol,getYdir(transform.position, mpos), 360 * 3 * Time.deltaTime);
        chr.nakami.transform.rotation = Quaternion.Euler(0, nakamirol, 0);
    }

	void getcursor_ray()
	{
		// The mouse position is rescaled from screen pixels to the camera's pixel size, then its
		// ray is cut with the horizontal plane at y = 2 and the hit is flattened to y = 0.
		mpos = Input.mousePosition;
		mpos.x = mpos.x / Screen.width;
		mpos.y = mpos.y / Screen.height;
		mpos.x *= Camera.main.pixelWidth;
		mpos.y *= Camera.main.pixelHeight;

		Plane p = new Plane(Vector3.up, new Vector3(0, 2, 0));
		Ray r = Camera.main.ScreenPointToRay(mpos);

		//Rayを飛ばした先の地点も調べたい場所
		float dist = 0;
		// The cursor marker moves only when the ray meets the plane.
		if (p.Raycast(r, out dist))
		{
			mpos = r.origin + r.direction * dist;
			mpos.y = 0;
			cursorpos.position = mpos;
		}
	}
	
	/// <summary>
	/// Adds the mouse axis deltas to mpos x and z and places the cursor there.
	/// </summary>
	void getcursor_rela()
	{
		mpos.x += Input.GetAxis("Mouse X");
		mpos.z += Input.GetAxis("Mouse Y");

		cursorpos.position = mpos;
	}

	void shoot()
	{
		// gungrd counts down only while keyz is held; each volley fires four shoottama_id calls
		// and resets it to gunrate, so 0.1 gives 10 volleys per second.
		if (chr.godde.keyz > 0) gungrd -= Time.deltaTime;
		if (gungrd < 0)
		{
			Vector3 p = houdai[0].position;
			float ha = 0.4f;
			p += houdai[0].TransformDirection( new Vector3(0, 0, Random.Range(-ha,ha))   );

			playsnd("snd_submachine");

			shoottama_id(0,1,1,3);
			shoottama_id(0,5,1,3);
			shoottama_id(1,1,1,2);
			shoottama_id(2,2,1,4);
			gungrd = gunrate;
		}

        
        // From the normal state, keyx starts swing 100.
        if (chr.godde.keyx == 1)
        {
            movesct(100);
        }
    }

	





	void debug_momomoji()
	{
		if (Input.GetKeyUp(KeyCode.R))
		{
			// The R reload also sets zanki to 2 and timeScale to 1, so a pause from searching does
			// not carry into the reloaded scene.
			chr.godde.zanki = 2;
			
			Time.timeScale = 1;
			Application.LoadLevel(Application.loadedLevel);
		}
	}


	private void OnTriggerEnter(Collider aite)
	{
		jo_bullet bl = aite.GetComponent<jo_bullet>();
		// Only enemy bullets hurt, and only below state 1000, so knockback and death take no
		// further hits; a hit costs bl.atk life and knocks the hero 20 units per second along the
		// bullet's right.
		if(bl != null && bl.tag == "bullet_enemy" && chr.sct < 1000)
		{
			//血の痕ける
			Destroy(Instantiate(bloodprefab[0], aite.transform.position, aite.transform.rotation), 3);

			chr.life -= bl.atk;
			chr.damaged_lit = 0.1f;
			bl.atatta_meat();
			sndplay("snd_vo_ite");
			sndplay("snd_damage_hero");
			anmplay(0, "damage", true);
			movesct(1000);
			chr.selfmoving = aite.transform.TransformDirection(Vector3.right) * 20;
		}
	}


	/// <summary>
	/// saisho true restarts the clip from time 0 on layer 0; false plays it without forcing a
	/// restart.
	/// </summary>
	void anmplay(int num,string namae,bool saisho = false)
	{
		//アニメーターがなければ実行されない
		if(anim[num] == null)
		{
			return;
		}

		if(saisho)
		{
			anim[num].Play(namae,0,0);
		}

		if (!saisho)
		{
			anim[num].Play(namae);
		}
	}

	/// <summary>
	/// Plays the AudioSource on the scene object with this name and does nothing if no such object
	/// exists.
	/// </summary>
	private void sndplay(string namae)
	{
		GameObject sn = GameObject.Find(namae);
		if(sn == null)	return;

		sn.GetComponent<AudioSource>().Play();
	}
}
