/*
 * Drives the player character as a numbered state machine on top of eu_basic. Each frame, Update
 * turns key presses from the ud_god object into a short-lived buffered action in trigga_type, then
 * runs the branch for the current sct value. The action helpers each switch state through movesct
 * and may set furimuki_ng to lock the facing direction. Every frame ends in a fixed order: facing,
 * character separation, the queued sounds, run, and then the camera.
 */
using UnityEngine;


public class eu_hero : eu_basic  {

	public ud_god godde;

	public ud_sound[] aud;

	float trigga = 0;
	public string trigga_type;
	float zanzougrd = 0;

	int nowhyoujianimtype = 0;

	int nowweapon = 0;
	bool nidanjanpusita = false;
	bool furimuki_ng = false;

	public TextMesh dbgtxt;
	Vector3 campos;
	public bool cam_chase;
	public float camera_y_offset = 1.2f;
	float mokcamposy;
	int nowtekicnt;
	Vector3[] aud_pos = new Vector3[60];
	bool[] aud_ok = new bool[60];

	void Start(){
		// Requires an object named "god"; the stage scene "area_" plus nowstage is loaded
		// additively, and only when it is not already loaded.
		godde = GameObject.Find("god").GetComponent<ud_god> ();

		string scenn_nm="area_"+godde.nowstage.ToString();
		if (!UnityEngine.SceneManagement.SceneManager.GetSceneByName (scenn_nm).isLoaded) {
			UnityEngine.SceneManagement.SceneManager.LoadScene (scenn_nm,UnityEngine.SceneManagement.LoadSceneMode.Additive);
		}


		wakegamtr (3);
	}


	public void pickweapons(int bukitype = 1){
		nowweapon = bukitype;
		// The weapon number also indexes the sprite table, so spr needs an entry for every
		// bukitype that is handed in.
		sprren [1].sprite = spr [bukitype];
		movesct (2050, 0);
	}





	void animplay_every(string namae,bool forced=false){
		for (int i = 0; i < anime.Length; i++) {
			if (anime [i] == null) {
				continue;
			}
			animplay (i,namae, forced);

		}

	}


	// Update is called once per frame
	void Update () {
		// Cleared at the start of every frame, so a facing lock lasts only for the frame in which
		// a state sets it.
		furimuki_ng = false;
		debug_moji ();


		if (godde.dashing_yoko == 1) {
			trigga = 0.3f;
			trigga_type = "dodge";

		}

		// A press keeps its action for 0.2 s so that a combo state can read it later. A later
		// block in the same frame overrides an earlier one. For example, x held with up gives
		// "upper" for 0.2 s, and then the countdown below clears it.
		if (godde.keyx == 1) {
			trigga = 0.2f;
			trigga_type = "yoko";
			if (godde.keyup > 0) {
				trigga_type = "upper";
			}

			if (godde.keyup < 0) {
				trigga_type = "downer";
			}
		}

		if (godde.keyc == 1) {
			trigga = 0.2f;
			if (nowweapon > 0) {
				trigga_type = "gun";
			}
			if (nowweapon == 0) {
				trigga_type = "pick";
			}

			if (godde.keyup > 0) {
				trigga_type = "gun_up";
			}

			if (godde.keyup < 0) {
				trigga_type = "pick";
			}
		}

		trigga -= Time.deltaTime;
		if (trigga < 0) {
			trigga = 0;
			trigga_type = "";
		}

		// Free movement, jumping and attack starts are only handled in the standing state 0 and
		// the landing state 1.
		if (sct >= 0 && sct <= 1 ) {
			if (godde.leverdir.x > 0) {
				selfmoving.x = spd;
			}
			if (godde.leverdir.x < 0) {
				selfmoving.x = -spd;
			}
			if (godde.leverdir.x == 0) {
				selfmoving.x = 0;
			}

			// Down plus jump enters state 2, which drops through one-way platforms.
			if (godde.keyz == 1 &&

				aerial<2) {
				aerial = 10;
				grav_now = 11;

				if (godde.keyup < 0) {
					movesct (2);
				}
			}

			// A second jump is allowed once per airtime; nidanjanpusita is reset only when
			// chakutied is set.
			if (godde.keyz == 1 && grav_now <= 0 

				&& aerial >= 2 && !nidanjanpusita
			) {
				nidanjanpusita = true;

				aerial = 10;
				grav_now = 11;


			}


			// Releasing jump early drains upward gravity at 40 per second, which gives a shorter
			// hop.
			if (godde.keyz == 0 && grav_now>0.5f) {
				grav_now -= Time.deltaTime*40;
			}

			if (trigga_type == "yoko") {
				movesct (100);
			}

			if (trigga_type == "gun") {
				movesct (1000);
			}

			if (trigga_type == "upper") {
				movesct (300);
			}

		}


		if (sct == 0) {
			if (aerial <= 1) {
				if (Mathf.Abs (selfmoving.x) > 0.1f) {
					animplay_every("walk");

				}

				if (Mathf.Abs (selfmoving.x) <= 0.1f) {
					animplay_every("stand");
				}

			}


			if (aerial > 1) {
				if (grav_now > 0) {
					animplay_every("jump");

				}

				if (grav_now < 0) {
					animplay_every("fall");
				}
			}

			// While landed, chakutied moves state 0 into the landing state 1.
			if (chakutied) {
				movesct (1);
			}

		}

		if (sct == 1) {
			if (do_once ()) {
				aud [0].sndplay (transform.position);
				animplay_every("chakuti");

			}

			movesct (0,0.1f);
			// A jump pressed during landing leaves the state at once.
			if (grav_now > 0) {
				movesct (0);
			}

		}

		if (sct == 2) {
			if (do_once ()) {
				
				animplay_every("chakuti");
				grav_now = 0;

			}
		
			chrcon.ignoreOneWayPlatformsThisFrame = true;
			movesct (0,0.1f);

		}
			

		if (chakutied) {
			nidanjanpusita = false;
		}



		// A dodge interrupts every state below 2000, attacks included, but not the pickup (2050)
		// or the damage (3000).
		if (trigga_type == "dodge" && sct < 2000) {
			movesct (2000);
		}
	
		if (sct == 100) {
			slash1 ();
		}
		if (sct == 110) {
			slash2 ();
		}

		if (sct == 120) {
			slash3 ();
		}
		if (sct == 130) {
			slash3 ();
		}
		if (sct == 140) {
			slash3 ();
		}
		if (sct == 150) {
			slash3 ();
		}


		if (sct == 300) {
			if (do_once()) {
				trigga = 0;

				anime[0].Play ("slash_up_wait",0,0f);

			}
			selfmoving.x = 0;
			if (godde.keyx == 0) {
				movesct (301,0.1f);


			}

		}

		if (sct==301) {
			if (do_once ()) {
				trigga = 0;

				playsound_num (2,nowpos.x);



				anime[0].Play ("slash_up",0,0f);

			}
			selfmoving.x = 0;


			if (grd < 0.2f) {
				selfmoving.x = flipvec.x * 2.0f;
			}

			movesct (0,0.7f);
		}



		if (sct == 1000) {
			shootnerf ();
		}

		if (sct == 2050) {
			pickupanim (); 
		}



		if (sct == 2000) {
			sidedodge ();
		}



		if (sct == 3000) {
			damage_yoko ();

		}








		// Facing follows the lever only when no state locked it this frame.
		if (furimuki_ng == false) {
			furimuki ();
		}


		kasanari_yoke ();
		// Sounds queued during the state branches are played here.
		playsound_last ();
		run ();
		cameracontrole ();
	}



	void pickupanim(){
		if (do_once ()) {
			setmuteki (0.5f);
			playsound_num (5,nowpos.x);
			anime [0].Play ("pickup",0,0f);
		}

		furimuki_ng = true;
		grav_now = 0;
		selfmoving.x = 0;
		movesct (0,0.6f);
	}


	void shootnerf(){

		if (do_once ()) {
			trigga = 0;

			// Queued rather than played, so a second request for the same index in this frame is
			// dropped.
			playsound_num (3,nowpos.x);

			anime[0].Play ("nerf_shot",0,0f);
			// Nine shots fan out at offsets 0, ±7.5, ±15, ±22.5 and ±30 from the muzzle transform
			// pos_tr[2].
			emittrans_rol(gam_tr_blt[0], pos_tr[2], 0);
			emittrans_rol(gam_tr_blt[0], pos_tr[2], 1*7.5f);
			emittrans_rol(gam_tr_blt[0], pos_tr[2],  -1*7.5f);
			emittrans_rol(gam_tr_blt[0], pos_tr[2], 2*7.5f);
			emittrans_rol(gam_tr_blt[0], pos_tr[2],  -2*7.5f);
			emittrans_rol(gam_tr_blt[0], pos_tr[2], 3*7.5f);
			emittrans_rol(gam_tr_blt[0], pos_tr[2],  -3*7.5f);
			emittrans_rol(gam_tr_blt[0], pos_tr[2], 4*7.5f);
			emittrans_rol(gam_tr_blt[0], pos_tr[2],  -4*7.5f);
		}

		if (grd > 0.05f  ) {
			furimuki_ng = true;
		}
		selfmoving.x = 0f;
		if (grd < 0.2f) {
			// Recoil pushes the character against its facing for the first 0.2.
			selfmoving.x = -flipvec.x * 2.0f;
		}

		movesct (0,0.5f);
	}



	void slash1(){
		if (do_once ()) {
			trigga = 0;
				playsound_num (2,nowpos.x);

				anime[0].Play ("slash1",0,0f);

		}
		if (grd > 0.1f) {
			furimuki_ng = true;
		}

		selfmoving.x = 0f;
		if (grd < 0.2f) {
			selfmoving.x = flipvec.x * 2.0f;
		}

		// After 0.2, a buffered "yoko" chains to slash2 and an "upper" switches to the rising
		// slash. Otherwise the state falls back to 0.
		if (grd > 0.2f) {
			if (trigga_type == "yoko") {
				movesct (110,0f);
			}
			if (trigga_type == "upper") {
				movesct (300,0f);
			}
		}

		movesct (0,0.5f);
	}



	void slash2(){
		if (do_once ()) {
			trigga = 0;

			playsound_num (2,nowpos.x);

			anime[0].Play ("slash2",0,0f);

		}
		selfmoving.x = 0;
	
		if (grd > 0.1f) {
			furimuki_ng = true;
		}

		if (grd < 0.2f) {
			selfmoving.x = flipvec.x * 2.0f;
		}

		if (grd > 0.2f) {
			if (trigga_type == "yoko") {
				movesct (120,0f);
			}
			if (trigga_type == "upper") {
				movesct (300,0f);
			}
		}

		movesct (0,0.5f);



	}

	void slash3(){

		if (do_once ()) {
			trigga = 0;

			playsound_num (2,nowpos.x);

			anime [0].Play ("kick",0,0f);

		}
		selfmoving.x = 0;

		if (grd > 0.1f) {
			furimuki_ng = true;
		}

		if (grd < 0.2f) {
			selfmoving.x = flipvec.x * 2.0f;
		}

		// The kick chains back to slash1 (state 100), so repeated presses loop through the 100,
		// 110 and 120 states.
		if (grd > 0.4f) {
			if (trigga_type == "yoko") {
				movesct (100,0f);
			}
			if (trigga_type == "upper") {
				movesct (300,0f);
			}
		}

		movesct (0,0.7f);



	}



	void sidedodge(){
		if (do_once ()) {
			playsound_num (2,nowpos.x);


			anime [0].Play ("avoid",0,0f);


			grav_now = 4;

			setmuteki (0.5f);



		}


		if (grd > 0.1f) {
			furimuki_ng = true;
		}

		// Afterimages are spawned only in the first 0.4 of the dodge.
		if (grd < 0.4f) {
			zanzoudasu ();
		}

		selfmoving.x = flipvec.x * 2.0f;
		if (grd < 0.2f) {
			selfmoving.x = flipvec.x * 8.0f;
		}

		movesct (0,0.5f);
	}







	void damage_yoko(){
		if (do_once ()) {

			aud [1].sndplay (transform.position);


			anime [0].Play ("damage",0,0f);


			// Knockback is one unit against the facing direction, with a small hop.
			selfmoving.x = flipvec.x * -1;
			grav_now = 5;

			quaker = 0.3f;

			tenmetsu_flash = 1;


			setmuteki (5.0f);



		}
		furimuki_ng = true;

		// After 0.7 the state returns to 0, and tenmetsu_visi starts the blinking that eu_tenmetsu
		// shows.
		if (grd > 0.7f) {
			tenmetsu_visi = 4;

			movesct (0,0f);
		}
	}




	void debug_moji(){
		if (Input.GetKeyUp (KeyCode.R)) {
			UnityEngine.SceneManagement.SceneManager.LoadScene ("all_area");
		}

		dbgtxt.text = trigga_type;

	}






	/// <summary>
	/// X tracks the hero exactly, while Y closes the gap by gap × deltaTime each frame. For
	/// example, a 2-unit gap at 0.016 s moves the camera 0.032.
	/// </summary>
	void cameracontrole(){
		campos.x = transform.position.x;
		if (cam_chase) {
			mokcamposy = transform.position.y+camera_y_offset;
			float y = mokcamposy-campos.y;
			campos.y += y * Time.deltaTime;


		}
		pos_tr[1].position = campos;
	}


	void setmuteki(float byou=1){
		// Invincibility is only ever extended: with 3 s left, setmuteki(0.5) leaves it at 3.
		if (muteki < byou) {
			muteki = byou;
		}
	}





	void zanzoudasu(){
		
		zanzougrd -= Time.deltaTime;
		if (zanzougrd < 0) {
			// Copies the current sprite and world scale of pos_tr[3] into a new afterimage object,
			// at most once every 0.04 s.
			GameObject zan = Instantiate (gam_tr[1], pos_tr[3].position, Quaternion.identity);
			zan.GetComponent<SpriteRenderer> ().sprite = pos_tr[3].GetComponent<SpriteRenderer> ().sprite;
			zan.transform.localScale = pos_tr[3].lossyScale;



			zanzougrd = 0.04f;
		}

	}


	void furimuki(){
		if (godde.leverdir.x > 0) {
			flipvec.x = 1;
		}
		if (godde.leverdir.x < 0) {
			flipvec.x = -1;
		}




		fliper.localScale = flipvec;


	}

	void OnTriggerEnter2D(Collider2D aite){

		if (aite.tag == "bullet_enemy") {


			movesct (3000);
		}

	}
		


	public void playsound_num(int kore=0,float pos=0){
		// The first request for each index per frame sets the position; aud_ok has 60 slots, so
		// aud must not have more than 60 entries.
		if (aud_ok [kore] == false) {
			aud_ok [kore] = true;
			aud_pos [kore] = new Vector3 (pos, 0, 0);
		}
	}
	void playsound_last(){

		for (int i = 0; i < aud.Length; i++) {
			if (aud_ok [i]) {
				aud [i].transform.position = aud_pos [i];
				aud[i].sndplay (aud_pos[i]);
				aud_ok [i] = false;
			}
		}

	}



	void kasanari_yoke(){

		// Scans every eu_basic each frame and counts those that can be pushed into nowtekicnt.
		eu_basic[] chrs = FindObjectsOfType(typeof(eu_basic)) as eu_basic[];

		nowtekicnt = 0;
		for (int i=0; i < chrs.Length;i++){
			if (chrs [i].kasanari_pushed == false) {
				continue;
			}
		
			nowtekicnt += 1;
		}


		for (int i=0; i < chrs.Length;i++){
			if (chrs [i].kasanari_pushed == false) {
				continue;
			}

			// Characters in state 100 or above take no part in pushing, on either side of a pair.
			if (chrs [i].sct>=100) {
				continue;
			}

			for (int j=0; j < chrs.Length;j++){
				if (i == j) {
					continue;
				}
				if (chrs [j].kasanari_pushed == false) {
					continue;
				}
				if (chrs [j].sct>=100) {
					continue;
				}
				Vector3 dist = chrs [j].transform.position - chrs [i].transform.position;
				float kyori = dist.magnitude;
				// The overlap test uses the full 3D distance, and y and z are zeroed only
				// afterwards, so the push is horizontal.
				float kasanari_test = chrs [i].kasanari_length + chrs [j].kasanari_length;
				dist.z = 0;
				dist.y = 0;

				// Only an equal or weaker character is pushed. For example, i at x=0 and j at
				// x=0.5, each with length 0.4, overlap since 0.5<0.8, and j gets pushvec
				// (1.5,0,0).
				if (kyori <kasanari_test &&
					chrs [j].kasanari_strengs <= chrs [i].kasanari_strengs
				) {
					chrs [j].kasanari_pushvec =dist*3f;
				}
					


			}
		}

	}
}
