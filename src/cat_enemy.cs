/*
 * Runs every enemy, part and boss from one component: Update picks a behaviour method by the
 * charatype string each frame, then ticks shared timers and calls run. Hits and contact arrive
 * through the trigger callbacks, which lower life and set the brave and bombered timers; once life
 * drops below zero, Update pushes sct to 4000 for bosses or 5000 for others. Most behaviours end
 * with death_kyo, which scores, drops items and removes the object at 5000, while bosses also call
 * a renbaku helper that spawns explosions during 4000 before requesting 5000. Parts copy their
 * timers to oya_chr each frame, and bosses use entiretime to force a leave or end state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cat_enemy : cat_basic {
	/// <summary>
	/// Score value handed to hr.addscore when this enemy dies, and for each popped part in
	/// boss_kikyousan_arm.
	/// </summary>
	public int suten = 100;
    /// <summary>
    /// cat_hero taken from the object named "hero" in Start; sounds, scoring and aiming in this
    /// class all go through it.
    /// </summary>
    public cat_hero hr;
	public Collider2D col;
    /// <summary>
    /// Sound names passed to hr.playsnd: this one for the final explosion, the sub ones for the
    /// chained blasts in the renbaku helpers.
    /// </summary>
    public string snd_exp_shurui = "snd_exp_mid";

    public string snd_exp_sub_shurui = "snd_exp_mid";
    public string snd_exp_sub_shurui2 = "snd_exp_mid";
	/// <summary>
	/// Seconds since the first Update; boss methods compare it with limits from 100 to 300 to force
	/// their leave or end state.
	/// </summary>
	float entiretime;
	
	/// <summary>
	/// Copy of transform.position taken at the start of each Update, so behaviours and
	/// gamengai_dest see the position from before this frame's own moves.
	/// </summary>
	private Vector3 pos = Vector3.zero;
	/// <summary>
	/// Vertical speed for niku, starting at 2 upward and lowered by 3 per second.
	/// </summary>
	float grav = 2f;
	/// <summary>
	/// Countdown that lets dasuase run at most once every 0.06 seconds.
	/// </summary>
	float x06grd;
	/// <summary>
	/// When true, dasuase emits sweat particles from this enemy.
	/// </summary>
	public bool asedasu;
	/// <summary>
	/// When true, hero bullets still call hitreact but deal no damage.
	/// </summary>
	public bool muteki;
	/// <summary>
	/// Seconds left of the bombed mark: set to 0.5 by bomb, fire or hero_homing_bomb hits, counted
	/// down in Update, and read at death to pick the bomb score and item flags.
	/// </summary>
	float bombered;
	
	public GameObject prefab_bullet;
	public GameObject prefab_exp;
	public GameObject prefab_exp_sub;
	public GameObject prefab_exp_sub2;
	public GameObject prefab_item;
	public GameObject prefab_hahen;
	public GameObject prefab_braveset;
	
	/// <summary>
	/// Parent enemy that receives this object's brave and bombered every frame, so a kill on a part
	/// is scored like the parent's.
	/// </summary>
	public cat_enemy oya_chr;

	/// <summary>
	/// If set, Start reparents the object under the object named "yokoscroll".
	/// </summary>
	public bool yokoscroll;
	
	public new Animator[] anim;
	/// <summary>
	/// Countdown between chained explosions in the renbaku helpers, senkan and boss_mokuren_engine.
	/// </summary>
	float deathbaku;
	/// <summary>
	/// Second explosion countdown, used only in the last phase of renbaku_lastboss.
	/// </summary>
	float bakubaku;
	/// <summary>
	/// Index into pos_tr of the next senkan explosion point.
	/// </summary>
	int bakuhanum;
	
	
	/// <summary>
	/// True if the enemy spawned below y 0; kurage and donut mirror their vertical motion with it.
	/// </summary>
	bool downer;
	
	/// <summary>
	/// Hero position snapshot used by hito and by boss_broken's arm aiming.
	/// </summary>
	Vector3 hrpos;
	
	/// <summary>
	/// Background scroller fetched from "BG_camera" by the bosses that steer the scroll.
	/// </summary>
	cat_scroller bgscr;
	
	/// <summary>
	/// Reused per behaviour: an arm blast timer in renbaku_lastboss and boss_kikyousan_arm, a spawn
	/// timer in boss_potatomash, and a spin speed in boss_gyunyu.
	/// </summary>
	float ude_baku;
	/// <summary>
	/// Index of the next part to blow up in boss_kikyousan_arm.
	/// </summary>
	int ude_num;
	
	/// <summary>
	/// Seconds left of close contact with the hero hitbox: held at 1 while touching and counted
	/// down in Update, so a kill within about a second of contact counts as brave.
	/// </summary>
	float brave;

    /// <summary>
    /// Current tilt angle eased toward katamuki_moku by boss_gyunyu and boss_potatomash;
    /// boss_nikujin_sausage uses it as a spin rate instead.
    /// </summary>
    float katamuki;
    float katamuki_moku;
    /// <summary>
    /// Countdown until boss_potatomash picks a new tilt target.
    /// </summary>
    float katamukigrd;
	
	/// <summary>
	/// Random point boss_tutinoko swims toward in state 0.
	/// </summary>
	Vector3 randmoku;
	
	/// <summary>
	/// Seconds since boss_tutinoko first ran; past 1 second it wakes slot 5.
	/// </summary>
	float shoukaimade;
	
	/// <summary>
	/// Marks a boss: at zero life it goes to 4000 for the chained explosions instead of straight to
	/// 5000.
	/// </summary>
	public bool bossdesu;
	
	/// <summary>
	/// Caches the hero, the starting rotation and firstlife, which dasuase compares against, and
	/// records whether the enemy spawned in the lower half.
	/// </summary>
	void Start () {
		// If no object is named "hero", Find returns null and this line throws, so the scene must
		// contain one.
		hr = GameObject.Find ("hero").GetComponent<cat_hero> ();
		selfrotate = transform.rotation.eulerAngles;
		firstrotate = selfrotate;
		firstlife = life;
		
		if(yokoscroll){
			transform.SetParent(GameObject.Find ("yokoscroll").transform);
		}
		
		col = GetComponent<Collider2D>();
		
		if(transform.position.y < 0f){
			downer = true;
		}
		
	}

	
	void Update () {
		entiretime += Time.deltaTime;
		
		x06grd -= Time.deltaTime;
		
		// Only life below zero counts, exactly 0 does not. The collider is turned off so no more
		// hits land, and the state is pushed only if still lower, so an enemy already at 4000 or
		// 5000 is not reset each frame.
		if(life < 0f){
			if(col != null){col.enabled = false;}
			if(!bossdesu){
				if(sct < 5000){
					movesct (5000,0f);
				}
			}
			if(bossdesu){
				if(sct < 4000){
					movesct (4000,0f);
				}
			}
		}
		
		pos = transform.position;
		
		// Written every frame, so while the part exists the parent's own values are replaced by
		// the part's.
		if(oya_chr != null){
			oya_chr.brave = brave;
			oya_chr.bombered = bombered;
		}
		
		// Several names share one method that then branches on charatype again; a name with no
		// case runs no behaviour but still gets the shared timers and run below.
		switch(charatype){
		case "bgmfader": bgmfader (); break;
		case "bgmfader2": bgmfader (); break;
			
		case "test": tester (); break;
		case "test_nothing": tester (); break;
		case "test_nodest": tester (); break;
		case "test_inv":tester ();break;
			
		case "test_oya":tester_oyabreak ();break;
		
		case "itemcarry":itemcarry ();break;
			
		case "kemusi2":kemusi2 ();break;
		case "musi":musi ();break;
		case "kurage":kurage ();break;
			
		case "kurage_warp":kurage ();break;
			
		case "capsule":capsule ();break;
		case "capsule_nakami":capsule_nakami ();break;
		case "capsule_nakami_b":capsule_nakami ();break;
		case "capsule_ko":capsule_ko ();break;
			
		case "tori":tori ();break;
			
		case "ibo":ibo ();break;
			
		case "ibo_mother":ibo_mother ();break;
			
		case "jelly":jelly ();break;
		case "jelly_boss":jelly ();break;
		
		case "plane":plane ();break;
		case "plane_heli":plane();break;
		case "plane_bomb":plane_bomb ();break;
		
		case "tower":tower ();break;
		
		case "sensha":sensha ();break;
		
		case "suihan":suihan ();break;
		
		case "senkan":senkan ();break;
			
		case "senkan_houdai":senkan_houdai ();break;
		case "senkan_houdai_head":senkan_houdai ();break;
			
		case "mambo":mambo ();break;
		
		case "waller":teki_waller ();break;
		case "waller_oya":teki_waller_oya ();break;
			
		case "hito":hito ();break;
		
		case "hako":hako ();break;
		case "hako_ue":hako ();break;
		
		case "kaeru":frog ();break;
			
		case "torso":torso ();break;
		
		case "nyoki":nyoki ();break;
		
		case "fuyuu":fuyuu ();break;
		
		case "donut":donut ();break;
		
		case "niku_emitter":niku_emitter ();break;
		case "niku":niku ();break;
		
		case "imomushi":imomushi ();break;
		
		case "armed":armed_ch ();break;
		case "armed_ko":armed_ch_ko ();break;
			
		case "melt":boss_melt ();break;
			
		case "broken":boss_broken ();break;
		
		case "hominglaser":boss_hominglaser ();break;
			
		case "nikujin":boss_nikujin ();break;
			//enable bmr
		case "nikujin_bmr":boss_nikujin_boomer ();break;
			
		case "nikujin_ssg":boss_nikujin_sausage ();break;
		
		case "boss_nikujin_insuru":boss_nikujin_insuru ();break;
			
		case "trucker":boss_trucker ();break;
			
		case "trucker_missile":boss_trucker_missile ();break;
			
		case "tekkyuu":boss_trucker_tekkyuu ();break;
			
		case "trucker_pilot":boss_trucker_pilot ();break;
			
		case "fuzai":boss_fuzai ();break;
			
		case "kouen":boss_kouen ();break;
			
		case "boss_mozuku":boss_mozuku ();break;
		case "boss_mozuku_missile":boss_mozuku_missile ();break;
			
		case "boss_gyunyu":boss_gyunyu ();break;
		//dontdest, for houdai polycollider
		case "boss_gyunyu_houdai":boss_gyunyu_houdai ();break;
		
		case "baikonur":boss_potatomash ();break;
		case "baikonur_arm":boss_potatomash_claws ();break;
		case "potato_imo":boss_potatomash_imo ();break;
		case "imo_ko":boss_potatomash_imo_ko ();break;
		
		case "kikyousann":boss_kikyousan ();break;
		
		case "kikyousann_arm":boss_kikyousan_arm ();break;
			
		case "mokuren":boss_mokuren_shuttle ();break;
		case "shuttle_houdai":boss_mokuren_shuttle_houdai ();break;
		
		case "mokuren_core":boss_mokumokuren ();break;
		
		case "mokuren_burner":boss_mokuren_engine ();break;
		
		case "mokuren_missile":boss_mokuren_missile ();break;
		case "mokuren_ball":boss_mokuren_ball ();break;
			
		case "tutinoko":boss_tutinoko ();break;
			
		case "tutinoko_head":boss_tutinoko_head ();break;
		case "tutinoko_missile":boss_tutinoko_missile ();break;
			
		}
		//bossdest
		if(x06grd < 0f){x06grd = 0.06f;
			if(asedasu){dasuase ();}
		}
		
		// Decay stops once sct reaches 4000, so the brave and bombered values at the moment of
		// death are kept for death_kyo's scoring at 5000.
		if(sct < 4000){
			bombered = Mathf.Max(bombered - Time.deltaTime,0f);
			brave = Mathf.Max(brave - Time.deltaTime,0f);
		}
		
		// run, from cat_basic, is called last, after the behaviour has set this frame's movement
		// values.
		run();
	}
	
	void dasuase(){
		// Sweat appears only below 30 percent of firstlife and before state 3000: with firstlife
		// 1000 it starts once life drops under 300. It comes from pos_tr[0] when set, else from
		// the enemy itself.
		if(life < firstlife * 0.3f && sct < 3000){
			
			Vector3 pos = transform.position;
			if(pos_tr.Length > 0 && pos_tr[0] != null){
				pos = pos_tr[0].position;
			}
			
			hr.itmmgr.emiteff_pro_vec(pos,new Vector3(0f,0f,randrange(30f)),20,4f,0f);
		}
	}
	
	
	/// <summary>
	/// Contact keeps brave at 1 on every physics step, so it only starts to decay after the hero
	/// moves away.
	/// </summary>
	void OnTriggerStay2D(Collider2D aite){
		if(aite.tag == "hantei_hero"){
			brave = 1f;
		}
	}
	
	void OnTriggerEnter2D(Collider2D aite){
		if(aite.tag == "bullet_hero"){
			cat_bullet c_func = aite.GetComponent<cat_bullet> ();
			// hitreact runs even on a muteki enemy, so the bullet reacts either way.
			c_func.hitreact();
			
			if(!muteki){
				tenmetsu = 0.1f;
				life -= c_func.atk;
				
				if(c_func.bullettype == "bomb" || c_func.bullettype == "fire" || c_func.bullettype == "hero_homing_bomb"){
					bombered = 0.5f;
				}
				hr.playsnd ("snd_hit",aite.transform.position);
				
				//Takkaku テッカク hitから
				//uchikomi atk内包倍率
				if(c_func.bullettype != "bomb" && c_func.bullettype != "fire" ){
					if(hr.checkuchikomi(c_func.atk_uchikomi)){
						hr.addscore_raw(10);
						c_func.uchikomiitem();
					}
				}
				
				// The push follows the bullet's local right axis at the bullet's position, so
				// off-centre hits also add spin.
				Rigidbody2D rib = GetComponent<Rigidbody2D>();
				if(rib != null){
					rib.AddForceAtPosition(aite.transform.TransformDirection(Vector3.right) * 20f,aite.transform.position);	
				}
			}
		}
		
		//wall
		if(aite.tag == "bullet_enemy" && charatype == "wall"){
			cat_bullet c_func = aite.GetComponent<cat_bullet> ();
			c_func.hitreact();
		}
		
		
		//tikei
		if(aite.tag == "terrain"){
			// Terrain contact takes 6000 life, which kills most enemies outright, and clears
			// prefab_item so nothing drops.
			tenmetsu = 0.1f;
			life -= 6000f;
			prefab_item = null;
		}
		
		//potatoimo
		if(aite.tag == "lifter" && charatype == "potato_imo"){
			// A potato_imo touching a lifter shatters at once: it spawns gam_tr[0] with random
			// spin and an explosion at the cached pos and is destroyed without death_kyo, so no
			// score is added.
			hr.playsnd("snd_imobreak",aite.transform.position);
			Instantiate(gam_tr[0],pos,Quaternion.Euler(0,0,Random.Range(0f,360f)));
			Instantiate(prefab_exp,pos,Quaternion.identity);
			Destroy(gameObject);
		}
		
		
		//IBAIBAIBA
		if(aite.tag == "hantei_hero"){
			brave = 1f;
		}
	}
	
	
	
	/// <summary>
	/// Destroys the object once the cached pos leaves the box; x is tested only against the left
	/// bound, so anything to the right survives. With the defaults, (-7.5, 0) and (0, 9.5) are
	/// destroyed while (20, 0) is kept.
	/// </summary>
	void gamengai_dest(float hanni_x = 7,float hanni_y = 9){
		//hanni 
	    bool dest = false;
	    if (pos.x < -hanni_x)
	    {
	        dest = true;
	    }
	    if (pos.y < -hanni_y)
	    {
	        dest = true;
	    }
	    if (pos.y > hanni_y)
	    {
	        dest = true;
	    }
	    if (dest)
	    {
	        Destroy(gameObject);
	    }
	}
	
	/// <summary>
	/// Does nothing until sct is 5000. The do_once block gives the reward: normal score, or bomb
	/// score with sound 8 while bombered is positive; sound 7 for a brave kill without a bomb; an
	/// item marked braved or bombered, where bombered wins and clears braved; a brave set only for
	/// a braved item; the main explosion, and fragments removed after 1 second.
	/// </summary>
	void death_kyo(bool oyadeath = false,int dontdestroytype = 0){
		if(sct == 5000){
			if(do_once(0f)){
				if(bombered <= 0f){
					hr.addscore (suten);
				}
				if(bombered > 0f){
					hr.playsnd_num(8,pos);
					hr.addscore (suten,true);
				}
				if(bombered <= 0f && brave > 0f){
					hr.playsnd_num(7,pos);
				}
				
				if(prefab_item != null){
					GameObject item = Instantiate(prefab_item,transform.position,Quaternion.identity);
					cat_emititem c_func = item.GetComponent<cat_emititem>();
					
					if(brave > 0f){
						c_func.braved = true;
					}
					if(bombered > 0f){
						c_func.bombered = true;
						c_func.braved = false;
					}
					
					if(c_func.braved && prefab_braveset != null){
						Instantiate(prefab_braveset,transform.position,Quaternion.identity);
					}
					
				}
				
				hr.playsnd (snd_exp_shurui,transform.position);
				Instantiate(prefab_exp,transform.position,Quaternion.identity);
				
				if(prefab_hahen != null){
					GameObject hahen = Instantiate(prefab_hahen,transform.position,Quaternion.identity);
					Destroy(hahen,1f);
				}
				
				
				
		    }
			
			// dontdestroytype: 0 destroys the object, or its parent when oyadeath; 1 only hides
			// its SpriteRenderer and leaves it running; 2 deactivates it; any other value, such as
			// 3, leaves it for the caller to handle.
			if(dontdestroytype == 0){
			
				if(oyadeath){
					// transform.parent must exist here; destroying the parent takes this object
					// with it.
					Destroy(transform.parent.gameObject);
				}else if(!oyadeath){
					Destroy(gameObject);
				}
				
			}else if(dontdestroytype == 1){
				SpriteRenderer sr = GetComponent<SpriteRenderer>();
				if(sr != null){
					sr.enabled = false;
				}
				
			//kakka
			}else if(dontdestroytype == 2){
				gameObject.SetActive (false);
			}
			
		}
		
	}
	
	//bakuhatu
	void renbaku_boss(Transform trs){
		// Active only in state 4000: every 0.08 seconds it shakes the camera and spawns a sub
		// explosion within 2 units of trs, about 50 blasts over the 4 second wait before 5000. A
		// null trs falls back to this transform.
		if(sct == 4000){
			
			
			if(trs == null){
				trs = transform;
			}
			deathbaku -= Time.deltaTime;
			
			if(deathbaku < 0f){
				deathbaku = 0.08f;
				hr.camerashake = 0.5f;
				
				Vector3 bakupos = trs.position;
				float hanni = 2f;
				bakupos += new Vector3(Random.Range(-hanni,hanni),Random.Range(-hanni,hanni),0f);
				
				hr.playsnd (snd_exp_sub_shurui,bakupos);
				Instantiate(prefab_exp_sub,bakupos,Quaternion.Euler(0f,0f,Random.Range(0,360)));
			}
			
			movesct (5000,4f);
			
		}
	}
	
	//last bakuhatu
	void renbaku_lastboss(Transform trs){
		// Timed phases on grd: under 4, small blasts every 0.08 within 2 units; from 4 to 10, big
		// blasts every 0.16 within 6 units plus arm bursts from gam_tr[19] every 0.5 to 1.2
		// seconds; from 10 to 16, both blast kinds; from 16, slot 20 wakes. 5000 is requested with
		// 19.7, after the 16 mark.
		if(sct == 4000){
			
			if(trs == null){
				trs = transform;
			}
			deathbaku -= Time.deltaTime;
			
			ude_baku -= Time.deltaTime;
			bakubaku -= Time.deltaTime;
			
			if(grd < 4f){
			
				if(deathbaku < 0f){
					deathbaku = 0.08f;
					hr.camerashake = 0.5f;
					
					Vector3 bakupos = trs.position;
					float hanni = 2f;
					bakupos += new Vector3(Random.Range(-hanni,hanni),Random.Range(-hanni,hanni),0f);
					
					hr.playsnd (snd_exp_sub_shurui2,bakupos);
					Instantiate(prefab_exp_sub,bakupos,Quaternion.Euler(0f,0f,Random.Range(0,360)));
				}
				
			}
			//bakuhatu
			if(grd >= 4f && grd < 10f){
				
				if(deathbaku < 0f){
					deathbaku = 0.16f;
					hr.camerashake = 0.5f;
					
					Vector3 bakupos = trs.position;
					float hanni = 6f;
					bakupos += new Vector3(Random.Range(-hanni,hanni),Random.Range(-hanni,hanni),0f);
					
					hr.playsnd (snd_exp_sub_shurui,bakupos);
					Instantiate(prefab_exp,bakupos,Quaternion.Euler(0f,0f,Random.Range(0,360)));
				}
				
				if(ude_baku < 0f){
					ude_baku = Random.Range(0.5f,1.2f);
					emit(gam_tr[19],Vector3.zero,Vector3.zero,-1f);
				}
				
			}
			//gekisinn
			if(grd >= 10f && grd < 16f){
				if(deathbaku < 0f){
					deathbaku = 0.16f;
					
					Vector3 bakupos = trs.position;
					float hanni = 6f;
					bakupos += new Vector3(Random.Range(-hanni,hanni),Random.Range(-hanni,hanni),0f);
					
					hr.playsnd (snd_exp_sub_shurui,bakupos);
					Instantiate(prefab_exp,bakupos,Quaternion.Euler(0f,0f,Random.Range(0,360)));
				}
				
				if(bakubaku < 0f){
					bakubaku = 0.08f;
					hr.camerashake = 0.5f;
					
					Vector3 bakupos = trs.position;
					float hanni = 2f;
					bakupos += new Vector3(Random.Range(-hanni,hanni),Random.Range(-hanni,hanni),0f);
					
					hr.playsnd (snd_exp_sub_shurui2,bakupos);
					Instantiate(prefab_exp_sub,bakupos,Quaternion.Euler(0f,0f,Random.Range(0,360)));
				}
				
				if(ude_baku < 0f){
					ude_baku = Random.Range(0.5f,1.2f);
					emit(gam_tr[19],Vector3.zero,Vector3.zero,-1f);
				}
			}
			
			if(grd >= 16f){
				wakegamtr(20);
			}
			
			movesct (5000,19.7f);
			
		}
	}
	
	/// <summary>
	/// Unlike the other two helpers it checks no state, so callers choose when it runs; spacing and
	/// spread are parameters, such as 0.05 seconds within 1 unit in boss_gyunyu.
	/// </summary>
	void renbaku_other(Transform trs,float bakurate = 0.08f,float bakuhaba = 2f){
		
		
		if(trs == null){
			trs = transform;
		}
		deathbaku -= Time.deltaTime;
		
		if(deathbaku < 0f){
			deathbaku = bakurate;
			hr.camerashake = 0.5f;
			
			Vector3 bakupos = trs.position;
			float hanni = bakuhaba;
			bakupos += new Vector3(Random.Range(-hanni,hanni),Random.Range(-hanni,hanni),0f);
			
			hr.playsnd (snd_exp_sub_shurui2,bakupos);
			Instantiate(prefab_exp_sub2,bakupos,Quaternion.Euler(0f,0f,Random.Range(0,360)));
		}
		
		
	}
	
	
	
	//-------
	//simadeath
	void tester(){
		
		// "test" is destroyed on death, "test_nodest" is deactivated, "test_inv" only hides its
		// sprite and "test_nothing" is kept; from state 4000 on the first sprite is swapped to
		// spr[0].
		if(charatype == "test"){
			death_kyo();
		}
		
		if(sprren.Length > 0 && sct >= 4000){
			sprren[0].sprite = spr[0];
		}
		
		if(charatype == "test_nodest"){
			death_kyo(false,2);
		}
		
		if(charatype == "test_nothing"){
			death_kyo(false,3);
		}
		
		if(charatype == "test_inv"){
			death_kyo(false,1);
		}
		
	}
	
	void tester_oyabreak(){
		// Death removes the parent rather than this object.
		death_kyo(true);
	}
	
	void musi(){
		
		
		if(sct == 0){
			selfmoving.x = spd;
			
			float atir = firstrotate.z;
			
			float val = 6f;
			float hanni = 60f;
			
			// The heading swings 60 degrees either side of the starting angle; at 6 radians per
			// second of grd a full swing takes about 1.05 seconds.
			atir += Mathf.Sin(grd * val) * hanni;
			
			selfrotate.z = atir;
		}	
		
		//hanni 
		
		
		
		
		gamengai_dest();
		death_kyo();
	}
	
	void jelly(){
		
		//bossset
		if(charatype == "jelly"){
		
			if(sct == 0){
				selfmoving.x = spd;
				
				// Vertical bob of amplitude 2 at 6 radians per second on top of the steady x
				// speed.
				selfmoving_abs.y = Mathf.Sin(grd * 6f) * 2f;
			}
			
			//hanni 
			
		   
		   gamengai_dest();
		}
		
		if(charatype == "jelly_boss"){
			if(do_once(0f)){
				// Each jelly_boss piece gets a random grey tint from 0.8 to 1, a depth offset from
				// -1 to 0 and a random rotation, so stacked pieces look varied.
				float akarusa = Random.Range(0.8f,1f);
				sprren[0].color = new Color(akarusa,akarusa,akarusa,1f);
				
				pos_tr[0].Translate(0f,0f,Random.Range(-1f,0f));
				pos_tr[0].rotation = Quaternion.Euler(0f,0f,Random.Range(0,360));
				
	
			}
			
			// Uses localPosition, so the -5 limit is measured in the parent's space.
			if(transform.localPosition.x < -5f){
				Destroy(gameObject);
			}
			
			// do_second guards the split, so the three gam_tr[0] pieces are spawned once on death
			// rather than every frame.
			if(sct == 5000 && do_second(0f)){
				Instantiate(gam_tr[0],pos,Quaternion.identity);
				Instantiate(gam_tr[0],pos,Quaternion.identity);
				Instantiate(gam_tr[0],pos,Quaternion.identity);
			}
			
		}
		
		death_kyo();
	}
	
	void kurage(){
		
		if(charatype == "kurage"){
			// Only kurage spawned below y 0 flip their y speed, once, so the two halves move
			// mirrored.
			if(sct == 0 && do_once(0f) && downer){
				selfmoving.y = -selfmoving.y;
			}
		}
		
		if(charatype == "kurage_warp"){
			// After 2 seconds kurage_warp eases its y speed with selfmoving_dec_y.
			if(sct == 0 && grd > 2f){
				
				selfmoving_dec_y(1f,1.5f);
				
			}
		}
		
		gamengai_dest();
		death_kyo();
	}
	
	void itemcarry(){
		if(sct == 0){
			
			selfmoving_dec_abs_x(3f,-1.5f);
		
		}
		
		if(sct == 5000){
			// On death it emits gam_tr[0] at its own transform before death_kyo removes it later
			// in this call.
			emittrans(gam_tr[0],transform);
		}
		
		gamengai_dest();
		death_kyo();
	}
	
	void kemusi2(){
		
		
		if(sct == 0){
			if(do_once(0f)){
				
			}
			
			selfmoving_dec_abs_x(3f,-1f);
		}
		
		//sine
		if(Mathf.Abs (pos.y) > 3f){
			selfmoving_abs.y *= -1f;
		}
		
		
		gamengai_dest();
		death_kyo();
	}
	
	void capsule(){
		
		//bossset
		if(sct == 0 && grd > 0.8f){
		
			// After 0.8 seconds the x speed is eased by selfmoving_dec_x.
			selfmoving_dec_x(4f,3f);
			
			
		}
		
		//hanni 
		
		
		
		
		gamengai_dest();
	}
	
	void capsule_nakami(){
		
		if(sct == 5000){
			// On death one prefab_bullet is spawned, or four for capsule_nakami_b, and
			// death_kyo(true) then removes the parent.
			Instantiate(prefab_bullet,pos,Quaternion.identity);
			
			//multi
			if(charatype == "capsule_nakami_b"){
			Instantiate(prefab_bullet,pos,Quaternion.identity);
			Instantiate(prefab_bullet,pos,Quaternion.identity);
			Instantiate(prefab_bullet,pos,Quaternion.identity);
			}
			
		}
		
		gamengai_dest();
		
		death_kyo(true);
	}
	
	void capsule_ko(){
		if(sct == 0){
			if(do_once(0f)){
				// Initial speed picked once: x from 4 to 7, y from -7 to 7.
				float abs = 7f;
				
				selfmoving.x = Random.Range(abs - 3f,abs);
				selfmoving.y = Random.Range(-abs,abs);
				
			}
			
			// Reversing only while still heading outward keeps the child from flipping again on
			// the next frame while it is past 3.2.
			if(pos.y > 3.2f && selfmoving.y > 0f){
				selfmoving.y = -selfmoving.y;
			}
			if(pos.y < -3.2f && selfmoving.y < 0f){
				selfmoving.y = -selfmoving.y;
			}
			
			selfmoving_dec_x(16f,-2f);
			selfmoving_dec_y(9f,0f);
			
			selfmoving_abs.y = Mathf.Sin(grd * 4f) * 1f;
			
		}
		gamengai_dest();
		death_kyo();
	}
	
	
	void tori(){
		
		// tori waits 1.2 seconds, then speeds off and removes itself past x -6.
		if(grd > 1.2f){
			
			selfmoving_dec_x(3f,5f);
			
			if(pos.x < -6f){
				Destroy(gameObject);
			}
		}
		
		
		
		death_kyo();
	}
	
	void plane(){
		
		//bossset
		if(sct == 0){
		   
			if(do_once(0f)){
				// Planes at or above the centre line flip their y speed and those below keep it,
				// so both halves head the same relative way; the times 1 line leaves the value
				// unchanged.
				if(pos.y >= 0f){
					selfmoving.y *= -1f;
				}
				if(pos.y < 0f){
					selfmoving.y *= 1f;
				}
				
			}
			
			//heli
			if(charatype == "plane_heli"){
				// The heli rotor spins three full turns per second.
				pos_tr[0].Rotate(Vector3.forward * 360f * 3f * Time.deltaTime);
			}
			
			
		}
		
		//hanni 
		
		
		
		
		gamengai_dest();
		death_kyo();
	}
	
	void plane_bomb(){
		
		//bossset
		if(sct == 0){
		   
			if(do_once(0f)){
				
				// Random starting tilt of -15 to 14 degrees, since integer Random.Range excludes
				// the top, after which turn2dir swings it toward -90.
				transform.Rotate(new Vector3(0f,0f,Random.Range(-15,15)));
				
			}
			
			
			selfmoving_dec_x(4f,10f);
			turn2dir(transform,-90f,0.3f);
			
			// Below y -3.3 the bomb bursts: it spawns gam_tr[0] turned 90 degrees for 0.1 seconds
			// and an explosion, then is destroyed without scoring.
			if(pos.y < -3.3f){
				GameObject exp = Instantiate(gam_tr[0],pos,Quaternion.Euler(0f,0f,90f));
				Destroy(exp,0.1f);
				hr.playsnd (snd_exp_shurui,transform.position);
				Instantiate(prefab_exp,transform.position,Quaternion.identity);
				Destroy(gameObject);
			}
			
			
		}
		
		//hanni 
		
		
		
		
		gamengai_dest();
		death_kyo();
	}

	void hako(){
		
		//bossset
		if(sct == 0){
		   
			selfmoving.x = -spd;
			
			// Four parts spin a full turn per second, the opposite way for hako_ue.
			Vector3 rt = new Vector3(0f,0f,360f);
			if(charatype == "hako_ue"){
				rt.z = -360f;
			}
			
			pos_tr[1].Rotate(rt * Time.deltaTime);
			pos_tr[2].Rotate(rt * Time.deltaTime);
			pos_tr[3].Rotate(rt * Time.deltaTime);
			pos_tr[4].Rotate(rt * Time.deltaTime);
		}
		
		//hanni 
		
		
		
		
		gamengai_dest();
		death_kyo();
	}

	void hito(){
		
		//bossset
		hrpos = hr.transform.position;
		   // Only pos_tr[1] aims at the hero; the body itself is not moved here.
		   turn2pos(pos_tr[1], hrpos, 0.5f);
		
		//hanni 
		
		
		
		
		gamengai_dest();
		death_kyo();
	}
	
	void frog(){
		
		if(sct == 0){
			// Waits 1 second in state 0; state 1 then sets a drift left and a jump of spd once,
			// and eases y toward -6 so it arcs back down.
			movesct(1,1f);
		}
		if(sct == 1){
			if(do_once(0f)){
				selfmoving_abs.x = -1f;
				selfmoving_abs.y = spd;
			}
			
			selfmoving_dec_abs_y(2.5f, -6f);
		}
		
		
		//bossset
		gamengai_dest();
		death_kyo();
	}
	
	void torso(){
		
		//bossset
		if(sct == 0){
			selfmoving_dec_abs_y(3f, 0f);
			selfmoving.x = -spd;
		}
		
		//hanni 
		
		
		
		
		gamengai_dest();
		death_kyo();
	}
	
	void ibo(){
		
		//bossset
		if(sct == 0){
		   // Rotation is reset each frame of state 0 so the body stays upright.
		   transform.rotation = Quaternion.identity;
		}
		
		//hanni 
		
		
		
		
		gamengai_dest();
		death_kyo();
	}
	
	void ibo_mother(){
		
		//bossset
		if(sct == 0){
		   transform.Translate(Vector3.left * spd * Time.deltaTime);
		   // Spins at about 108 degrees, or 0.3 turns, per second.
		   selfrotate.z += 108.00001f * Time.deltaTime;
		}
		
		//hanni 
		
	    gamengai_dest(10f,6f);
	    death_kyo();
	}
	
	void tower(){
		
		//bossset
		if(sct == 0){
			// The core collider in pos_tr[5] is enabled only after all five guards in pos_tr[0] to
			// [4] are gone; Unity's null test also treats destroyed objects as null.
			if(pos_tr[0] == null
			&& pos_tr[1] == null
			&& pos_tr[2] == null
			&& pos_tr[3] == null
			&& pos_tr[4] == null){
				
				pos_tr[5].GetComponent<Collider2D>().enabled = true;
				
			}
		}
		
		//hanni 
		
		
		
		
		gamengai_dest();
		death_kyo();
	}
	
	void imomushi(){
		
		// Below y 3.4 pos_tr[0] is turned toward the point straight above it at y 3.4.
		if(pos.y < 3.4f){
			Vector3 sarasara = pos;
			sarasara.y = 3.4f;
			pos_tr[0].rotation = Quaternion.Euler(0f,0f,getZdir(pos,sarasara));
		}
		
		// A y bound of 100 leaves in effect only the left edge.
		gamengai_dest(7f,100f);
		
		death_kyo(true);
	}
	
	void sensha(){
		
		//bossset
		if(sct == 0){
		   
			if(do_once(0f)){
				if(pos.y >= 0f){
					selfmoving.y *= -1f;
				}
				if(pos.y < 0f){
					selfmoving.y *= 1f;
				}
			}
			
			
		}
		
		//hanni 
		
		
		
		
		gamengai_dest();
		death_kyo();
	}

	void suihan(){
		
		//bossset
		if(sct == 0){
			selfmoving.y = spd;
			selfmoving.x = -spd;
			
			// Rises diagonally until above y 1; state 1 then lowers the y speed by 1 per second
			// down to -1.5, turning the climb into a descent.
			if(pos.y > 1f){
				movesct (1,0f);
			}
		}
		if(sct == 1){
			if(selfmoving.y > -1.5f){
				selfmoving.y -= Time.deltaTime;
			}
		}
		
		//hanni 
		
		
		
		
		gamengai_dest();
		death_kyo();
	}

	void teki_waller_oya(){
		
		//bossset
		if(sct == 0){
			
			// Waits 2 seconds, then eases the x speed toward -1.
			movesct(1,2f);
		}
		
		
		//hekk
		if(sct == 1){
			selfmoving_dec_x(2f,-1f);
		}
		
	}
	
	void teki_waller(){
		
		//bossset
		if(sct == 0){
			
			movesct(1,2.5f);
		}
		
		
		//hekk
		if(sct == 1){
			// Closing speed starts at 5 and falls by 3 per second of grd, floored at 1: 5 at grd
			// 0, 2 at grd 1, and 1 from about 1.33 on. pos_tr[0] moves down and pos_tr[1] up until
			// each reaches local y 0, so the halves meet at the centre.
			float atti = Mathf.Max(5f - grd * 3f, 1f);
			if(pos_tr[0].localPosition.y > 0f){
				pos_tr[0].Translate(Vector3.down * atti * Time.deltaTime);
			}
			if(pos_tr[1].localPosition.y < 0f){
				pos_tr[1].Translate(Vector3.up * atti * Time.deltaTime);
			}
		}
		
		//jbari kami
		float jbari = (pos_tr[5].position - pos_tr[3].position).y;
		Vector3 scale = pos_tr[3].localScale;
		scale.x = jbari;
		pos_tr[3].localScale = scale;
		pos_tr[4].localScale = scale;
		
		death_kyo();
	}
	
	void senkan(){
		
		//bossset
		if(sct == 0){
		   
			selfmoving.x = -spd;
			
			
		}

		// The ship's death starts when gam_tr[0] is gone, not from its own life.
		if(gam_tr[0] == null){
			movesct(4000,0f);
		}
		
		if(sct == 4000){
			
			// Every 0.05 seconds one blast at pos_tr[0] through [10]; after the 11th the index
			// reaches 11 in the same frame, and the final blast at pos_tr[6] destroys the ship
			// about 0.55 seconds in.
			deathbaku -= Time.deltaTime;
			if(deathbaku < 0f){
				deathbaku = 0.05f;
				
				if(bakuhanum <= 10){
					emit_prefab_from_postr(prefab_exp_sub,bakuhanum);
					hr.playsnd ("snd_exp_mid",pos_tr[bakuhanum].position);
				}
				
				bakuhanum++;
			}
			
			if(bakuhanum == 11){
				emit_prefab_from_postr(prefab_hahen,6);
				emit_prefab_from_postr(prefab_exp,6);
				hr.playsnd ("snd_exp_big",pos_tr[6].position);
				Destroy(gameObject);
			}
			
		}
		
		
		//hanni 
		
		
		
		
		gamengai_dest();
	}
	
	void senkan_houdai(){
		
		if(charatype == "senkan_houdai"){
		
			// Turret cycle: aim with gam_tr[0] hidden until turn2pos reports on target, show it
			// with a 0.2 wait, hide it with a 0.85 wait, then aim again.
			if(sct == 0){
				gam_tr[0].SetActive(false);
				if(turn2pos(transform, hr.transform.position, 0.4f)){
					movesct (1,0f);
				}
				
			}
			
			if(sct == 1){
				gam_tr[0].SetActive(true);
				
				movesct (2,0.2f);
			}
			
			if(sct == 2){
				gam_tr[0].SetActive(false);
				
				movesct (0,0.85f);
			}
			
			
			
		}
		
		
		death_kyo();
	}
	
	void mambo(){
		
		
		
		if(sct == 0 && grd > 2f){
			
			selfmoving_dec_x(1f,-2f);
		
		}
		
		//hanni 
		
		
		
		gamengai_dest();
		death_kyo();
	}
	
	
	void nyoki(){
		
		
		
		if(sct == 0){
			
			// Rises at three times spd for 1 second, then stops vertically and reveals two parts
			// once.
			selfmoving.y = spd * 3f;
			selfmoving.x = -spd;
			
		
			movesct(1,1f);
		}
		
		if(sct == 1){
			
			if(do_once(0f)){
				pos_tr[0].gameObject.SetActive(true);
				pos_tr[1].gameObject.SetActive(true);
			}
			
			selfmoving.y = 0f;
		}
		
		
		
		// pos_tr[3] tracks the hero while pos_tr[4] is held at world rotation zero each frame.
		turn2pos(pos_tr[3], hr.transform.position,1f);
		pos_tr[4].rotation = Quaternion.identity;
		
		
		//hanni 
		
		
		
		gamengai_dest();
		death_kyo();
	}
	
	void fuyuu(){
		
		
		if(sct == 0){
			selfmoving.y = -0.5f;
			selfmoving.x = -spd;
			
			// Past x -1 pos_tr[0] is switched off.
			if(pos.x < -1f){
				pos_tr[0].gameObject.SetActive(false);
			}
		}
		
		
		//hanni 
		
		
		
		gamengai_dest();
		death_kyo();
	}
	
	void armed_ch(){
                             
         //bossset                    
         if(sct == 0){
         	
         	if(do_once(0f)){
         		// A random grd and animation start spread a group so members do not bob in step;
         		// the vertical speed is a cosine of grd with amplitude 2.
         		grd = Random.Range(0f,1f);
         		anim[0].Play("move",0,Random.Range(0f,1f));
         	}
         	
			//teki_sine
			selfmoving_abs.y = Mathf.Cos(grd * 1.5f) * 2f;
			
			selfmoving_dec_abs_x(2f,-0.8f);
			
			// Past x -1.5 it sleeps slots 5 to 7 and speeds left; past x -6 it is destroyed.
			if(pos.x < -1.5f){
				movesct (1,0f);
			}
			
         }   
         if(sct == 1){
         	
         	slpgamtr (5);
			slpgamtr (6);
			slpgamtr (7);
         	
			selfmoving_dec_abs_x(5f,-5f);
         }
		
		if(pos.x < -6f){
			Destroy(gameObject);
		}
		
        death_kyo();
    }
    
    void armed_ch_ko(){
    	
    	
		death_kyo(false,2);
		
    }
	
	//end stge3
	void donut(){
		
		
		// After 1.5 seconds x eases toward -1 and y toward -3, or 3 for donuts spawned below
		// centre; pos_tr[0] spins one turn per second.
		if(sct == 0 && grd > 1.5f){
			
			
			selfmoving_dec_x(1f,-1f);
			
			
			if(!downer){
				selfmoving_dec_y(1f,-3f);
			}else if(downer){
				selfmoving_dec_y(1f,3f);
			}
		}
		
		pos_tr[0].Rotate(new Vector3(0f,0f,360f) * Time.deltaTime);
		
		gamengai_dest();
	}

	//hujin
	void niku_emitter(){
		
	}
	
	void niku(){
		
		if(sct == 0){
			
			// Integrates its own gravity of 3 per second squared and writes transform.position
			// directly: starting at 2 upward, it peaks after about 0.67 seconds.
			grav -= 3f * Time.deltaTime;
			
			pos.y += grav * Time.deltaTime;
			transform.position = pos;
		}
		
		
		gamengai_dest();
		death_kyo();
	}

	//------
	void boss_hominglaser(){
		if(sct == 0){
			
			if(do_once(0f)){
				hr.playsnd_num(5,pos);
			}
		
			// pos_tr[0]'s local position is read as settings: x as forward speed, y as the turning
			// rate toward the hero.
			selfmoving.x = pos_tr[0].localPosition.x;
			
			
			turn2pos(transform,hr.transform.position,pos_tr[0].localPosition.y);
			
		}
		
		// When gam_tr[0] is gone or past x -6, the trail gam_tr[1] is detached first so it lingers
		// 2 seconds after the laser is destroyed.
		if(gam_tr[0] == null || pos.x < -6f){
			gam_tr[1].transform.parent = null;
			Destroy(gameObject);
			Destroy(gam_tr[1],2f);
		}
		
		gamengai_dest();
	}
	
	void boss_melt(){
		if(sct == 0){
			if(grd > 4f){
				gam_tr[0].SetActive(true);
			}
		
			// Once both pos_tr[0] and [1] are gone, gam_tr[0] is swapped for gam_tr[1] and the
			// boss moves to state 1.
			if(pos_tr[0] == null && pos_tr[1] == null){
				gam_tr[0].SetActive(false);
				gam_tr[1].SetActive(true);
				movesct (1,0f);
			}
			
			if(grd > 3f){
				
				wakegamtr(5);
				
			}
		}
		
		// On entering 4000 the animation stops, slots 0 and 1 sleep, gam_tr[19] is emitted and the
		// clear is reported; renbaku_boss then runs the blasts.
		if(sct == 4000 && do_once(0f)){
			anim[0].Stop();
			slpgamtr(0);
			slpgamtr(1);
			emit(gam_tr[19],Vector3.zero,Vector3.zero,3f);
			hr.getcleared(1);
		}
		
		//donigeyo
		if(entiretime > 300f && sct < 3000){
			movesct(3000,0f);
		}
		if(sct == 3000){
			
			if(do_once(0f)){
				anim[0].SetTrigger("nige");
			}
			
			if(grd > 2f){
				hr.getcleared(1);
			}
		}
		
		
		
		death_kyo();
		
		renbaku_boss(transform);
	}
	
	void boss_broken(){
		
		if(sct == -1){
			if(grd > 3.5f){
				wakegamtr(5);
			}
			movesct (0,5f);
		}
	
		
		
		
		
		if(sct == 0){
			wakegamtr(0);
			wakegamtr(2);
			movesct (1,6f);
		}
		
		// Odd states 1 to 9 aim both arms at the hero position captured in the do_once block, so
		// the arms lock on where the hero was; once both turn2pos calls report done, the next even
		// state begins.
		if(sct == 1 || sct == 3 || sct == 5 || sct == 7 || sct == 9){
			if(do_once(0f)){
				slpgamtr(0);//硬球封印(近づいたら動き始める)
				hrpos = hr.transform.position;
				
				slpgamtr(10);
				slpgamtr(11);
				
				hr.playsnd_num(18,pos);
			}
			
			bool left, right;
			left = right = false;
			left = turn2pos(pos_tr[4],hrpos,0.6f);
			right = turn2pos(pos_tr[5],hrpos,0.6f);
			
			if(left && right){
				movesct (sct + 1,0f);
			}
		}
		
		// Even states 2 to 10 fire: slots 10 and 11 are on between 0.3 and 1 second with sound 19
		// at 0.3, then a 1 second wait to the next state. After five rounds, state 11 turns the
		// arms to -45 and 45 degrees and returns to 0.
		if(sct == 2 || sct == 4 || sct == 6 || sct == 8 || sct == 10){
			
			if(do_once(0f)){
				hr.stopsnd_num(18);
			}
			
			if(grd > 0.3f){
				wakegamtr(10);
				wakegamtr(11);
			}
			if(do_second(0.3f)){
				hr.playsnd_num(19,pos);
			}
			if(grd > 1f){
				slpgamtr(10);
				slpgamtr(11);
			}
			
			movesct (sct + 1,1f);
		}
		
		
			if(sct == 11){
				
				turn2dir(pos_tr[4],-45f,0.7f);
				turn2dir(pos_tr[5],45f,0.7f);
				
				movesct (0,1f);
				
			}
		
	
		
	
		
	
		
	
		
		// With pos_tr[0] to [3] all gone before state 20, slot 0 sleeps, slot 1 wakes and the boss
		// enters 20, which has no behaviour of its own here.
		if(sct < 20 && pos_tr[0] == null && pos_tr[1] == null && pos_tr[2] == null && pos_tr[3] == null){
			slpgamtr(0);
			
			
			wakegamtr(1);
			
			movesct(20,0f);
		}
		
		
		
		//donigeyo
		if(entiretime > 150f && sct < 3000){
			movesct(3000,0f);
		}
		if(sct == 3000){
			
			if(do_once(0f)){
				anim[0].SetTrigger("nige");
				wakegamtr(20);
			}
			
			// Two seconds into fleeing it rewrites the scroller's loop bounds to 125 and 238;
			// state 5000 writes the same values.
			if(grd > 2f){
				cat_scroller c_func = GameObject.Find ("BG_camera").GetComponent<cat_scroller>();
				c_func.loopx[0] = 125f;
				c_func.loopx[1] = 238f;
				
				
				
			}
		}
		if(sct == 4000 && do_once(0f)){
			
			anim[0].Stop();
			hr.tamakesi = 5f;
			slpgamtr (0);
			slpgamtr(1);
			slpgamtr(2);
			slpgamtr (10);
			slpgamtr(11);
			emit(gam_tr[19],Vector3.zero,Vector3.zero,3f);
		}
		
		if(sct == 4000){
			wakegamtr (20);
		}
		
		if(sct == 5000){
			cat_scroller c_func = GameObject.Find ("BG_camera").GetComponent<cat_scroller>();
			c_func.loopx[0] = 125f;
				c_func.loopx[1] = 238f;
		}
		
		death_kyo();
		
		
		renbaku_boss(transform);
		
		
		
		
	}

	void boss_nikujin(){
		if(sct == -1){
			if(grd > 3f){
				wakegamtr(5);
			}
			movesct (0,4f);
		}
		
		
		if(sct == 0){
		
		
			anim[0].SetInteger("pat",0);
			// State 0 fires once at 0.5 seconds and moves to 1 with a 4 wait; if gam_tr[0] is
			// already gone it heads for 10 instead.
			if(do_once(0.5f)){
				anim[1].Play("start",0,0f);
				Instantiate(prefab_bullet,pos_tr[0].position,Quaternion.identity);
			}
			movesct(1,4f);
			
		//nijiren
		if(gam_tr[0] == null){movesct(10,2f);}
		}
		
		if(sct == 1){
			
			if(do_once(3f)){
				anim[1].Play("start",0,0f);
				Instantiate(prefab_bullet,pos_tr[0].position,Quaternion.identity);
			}
			
			anim[0].SetInteger("pat",1);
			
			//niji
			if(gam_tr[8] == null){
				
				anim[0].SetInteger("pat",10);
				movesct(10,0f);
			}
			
			movesct(2,5f);
		}
		
		if(sct == 2){
		
			anim[0].SetInteger("pat",2);
			
			// State 2 charges left at speed 5 after 1.5 seconds until x -7, state 3 returns right
			// at 2 until x 0, and state 4 emits gam_tr[6] and after 5 seconds goes to 0, or to 10
			// if gam_tr[0] is gone.
			if(grd > 1.5f){
				selfmoving.x = -5f;
			}
			if(pos.x < -7f){
				selfmoving.x = 0f;
				movesct (3,0f);
			}
        }
			
		if(sct == 3){
			
			anim[0].SetInteger("pat",0);
			
			if(grd > 0.5f){
				selfmoving.x = 2f;
			}
			if(pos.x > 0f){
				selfmoving.x = 0f;
				movesct (4,0f);
			}
		}
		
		//asevake
		if(sct == 4){
			
			
			if(do_once(0f)){
				emittrans(gam_tr[6],pos_tr[2]);
			}
			
			
			if(gam_tr[0] != null && grd > 5f){
				movesct (0,0f);
			}
			
			//shibohouyou ligther
			if(gam_tr[0] == null && grd > 5f){
				movesct (10,0f);
			}
				
			
		}
		
		// State 10 steers to within 1 unit of x 0 at speed 5 and enters 11; 11 keeps centring and
		// re-enters itself with a 0.8 wait, firing once per entry.
		if(sct == 10){
			
			if(pos.x > 1f){
				selfmoving.x = -5f;
			}
			if(pos.x < -1f){
				selfmoving.x = 5f;
			}
			
			if(pos.x > -1f && pos.x < 1f){
				selfmoving.x = 0f;
				movesct (11,1f);
			}
			
		}
		
		//--lighter and despancer
		if(sct == 11){
			
			if(do_once(0f)){
				anim[1].Play("start",0,0f);
				Instantiate(prefab_bullet,pos_tr[0].position,Quaternion.identity);
			}
			
			anim[0].SetInteger("pat",10);
			
			
			if(pos.x > 1f){
				selfmoving.x = -5f;
			}
			if(pos.x < -1f){
				selfmoving.x = 5f;
			}
			
			if(pos.x > -1f && pos.x < 1f){
				selfmoving.x = 0f;
			}
			
			
			movesct(11,0.8f);
			
			
			
			
			
		}
		
		
		//donigeyo
		if(entiretime > 150f && sct < 3000){
			movesct(3000,0f);
		}
		if(sct == 3000){
			
			if(do_once(0f)){
				anim[0].SetInteger("pat",300);
			}
			
			if(grd > 2f){
				hr.getcleared(1);
			}
		}
		
		// The boss's death starts when gam_tr[1] is gone, not from its own life; the blasts follow
		// pos_tr[1].
		if(gam_tr[1] == null && sct < 4000){
			movesct(4000,0f);
		}
		
		if(sct == 4000 && do_once(0f)){
			
			anim[0].Stop();
			
			emit(gam_tr[19],Vector3.zero,Vector3.zero,3f);
			
			hr.getcleared(1);
		}
		
		death_kyo();
		
		renbaku_boss(pos_tr[1]);
	}
	
	void boss_nikujin_sausage(){
		
		if(sct == 0){
			
			
			if(do_once(0f)){
				
				// Integer Random.Range picks one of spr[0] to spr[3] and a y speed of 2 to 4.
				sprren[0].sprite = spr[Random.Range(0,4)];
				
				selfmoving_abs.y = Random.Range(2,5);
				selfmoving_abs.x = randrange(6f);
				
				katamuki = randrange(2f);
			}
			
			selfmoving_dec_abs_y(5f,-6f);
			// In state 0 pos_tr[0] spins katamuki turns per second on top of the fixed one turn
			// per second below.
			pos_tr[0].Rotate(0f,0f,katamuki * 360f * Time.deltaTime);
			
			
		}
		if(pos_tr[0] != null){
			pos_tr[0].Rotate(new Vector3(0f,0f,360f) * Time.deltaTime);
		}
		
		
		death_kyo();
		
		if(sct == 5000){
			emittrans(gam_tr[0],transform);
		}
	}
	
	void boss_nikujin_boomer(){
		
		
		
		if(sct == 0){
			
			if(do_once(0f)){
				// Two parts are detached and destroyed after 1 second, so they stay behind at
				// launch.
				pos_tr[1].parent = null;
				pos_tr[2].parent = null;
				
				Destroy(pos_tr[1].gameObject,1f);
				Destroy(pos_tr[2].gameObject,1f);
				
				// Faces the hero at launch; after x -2 its x speed falls by 10 per second, so it
				// slows and then reverses.
				transform.rotation = Quaternion.Euler(new Vector3(0f,0f,getZdir(pos,hr.transform.position)));
				selfmoving.x = 7f;
			}
			
			if(pos.x < -2f){
				movesct(1,0f);
			}
		}
		if(sct == 1){
			selfmoving.x -= 10f * Time.deltaTime;
		}
		
		if(pos_tr[0] != null){
			pos_tr[0].Rotate(new Vector3(0f,0f,360f) * Time.deltaTime);
		}
		
		
		death_kyo();
		
	}
	
	//for jin pure
	void boss_nikujin_insuru(){
		
		if(sct == 0){
			//odd
			StartCoroutine("nikujin_ins",spd);
			
			if(grd > 10f){
				// nikujin_ins is started anew every frame of state 0 with spd as the segment
				// delay; after 10 seconds the whole parent is destroyed.
				Destroy(transform.parent.gameObject);
			}
		}
		
		
		death_kyo(false,2);
	}
	
	void boss_trucker(){
		
		if(sct == -1){
			// Intro: slows the background with dectospd, sets loopmuki, wakes slot 15 after 2.5
			// seconds and starts the fight once x is below 2.5.
			bgscr = GameObject.Find ("BG_camera").GetComponent<cat_scroller>();
			bgscr.dectospd(2f,-2f);
			bgscr.loopmuki = true;
			
			if(grd > 2.5f){
				wakegamtr(15);
			}
			
			if(pos.x < 2.5f){
				movesct(0,0f);
			}
		}
		
		if(sct == 0){
			
			if(do_once(0f)){
				wakegamtr (5);
				wakegamtr (6);
			}
			
			//toufuu
			if(gam_tr[10] == null && gam_tr[12] == null){
				// Slot 7 wakes only when both gam_tr[10] and [12] are gone.
				wakegamtr (7);
			}
			
			selfmoving_dec_x(3f,0f);
			
			// Attack cycle: state 0 with a 10 wait, the bomber trigger in 1, one missile from
			// pos_tr[0] in 2, then back to 0.
			movesct (1,10f);
		}
			
		//bigger enable
		if(sct == 1){
			
			if(do_once(0f)){
				
				slpgamtr(5);
				slpgamtr(6);
				slpgamtr(7);
				
				anim[0].SetTrigger("bomber");
				
				
			}
			
			movesct(2,1f);
		}
		
		//emit missile
		if(sct == 2){
			
			if(do_once(0f)){
				
				hr.playsnd_num (10,transform.position);
				Instantiate(gam_tr[0],pos_tr[0].position,Quaternion.identity);
				
			}
			
			movesct(0,1f);
		}
		
		//enable div area
		if(gam_tr[10] == null){
			// Each destroyed gam_tr[10] or [12] wakes the slot after it, 11 or 13.
			wakegamtr(11);
		}
		if(gam_tr[12] == null){
			wakegamtr(13);
		}
		
		//donigeyo
		if(entiretime > 150f && sct < 3000){
			movesct(3000,0f);
		}
		if(sct == 3000){
			
			selfmoving_dec_x(3f,3f);
			
			if(transform.position.x > 8f){
				anim[0].Stop();
			}
			
			if(grd > 2f){
				hr.getcleared(1);
			}
		}
		
		// The truck's death starts when the part in gam_tr[1] reaches 5000, not from its own life;
		// that part must carry a cat_basic.
		if(gam_tr[1].GetComponent<cat_basic>().sct == 5000 && sct < 4000){
			slpgamtr(5);
			slpgamtr(6);
			slpgamtr(7);
			movesct (4000,0f);
		}
		if(sct == 4000 && do_once(0f)){
			selfmoving.x = 0f;
			emit(gam_tr[19],Vector3.zero,Vector3.zero,3f);
			hr.getcleared(1);
		}
		
		
		death_kyo();
		
		renbaku_boss(transform);
	}
	
	void boss_trucker_tekkyuu(){
		
		if(sct == 0){
			pos_tr[0].Rotate(Vector3.forward * 360f * -1f * Time.deltaTime);
			
			
			selfmoving_dec_abs_y(4f,-9f);
			
			// Falling below y -3 resets the vertical speed to 3 upward, while selfmoving_dec_abs_y
			// pulls it back toward -9, so it bounces.
			if(pos.y < -3f && selfmoving_abs.y < 0f){
				selfmoving_abs.y = 3f;
			}
			
		}
		
		// Life is forced negative after 5 seconds or past x 5, so it dies through the normal path
		// with score and explosion.
		if(grd > 5f){ life = -100f;}
		if(pos.x > 5f){ life = -100f;}
		
		gamengai_dest();
		death_kyo();
	}
	
	void boss_trucker_pilot(){
		
		if(sct == 5000){
			// On death slot 0 is swapped for slot 1, and type 3 leaves this object in place.
			wakegamtr(1);
			slpgamtr(0);
		}
		
		death_kyo(false,3);
	}
	
	void boss_trucker_missile(){
		
		if(sct == 0){
			
			if(do_once(0f)){
				// Launch spread: x speed from -2 to 2 and y speed nudged by -2 to 2, then it drops
				// during the 0.7 wait.
				selfmoving.x = Random.Range(-2f,2f);
				selfmoving_abs.y += Random.Range(-2f,2f);
			}
			
			selfmoving_dec_abs_y(12f,-9f);
			movesct (1,0.7f);
		}
		
		if(sct == 1){
			
			if(do_second(0f)){
				
				hr.playsnd_num (16,pos);
				
			}
			
			wakegamtr(1);
			
			
			
			if(do_once(0.6f)){
				wakegamtr(0);
				
				}
			
			selfmoving_abs.y = 0f;
			
			selfmoving_dec_x(6f,9f);
			
			// Turn rate is (3 - grd) times 0.3, floored at 0: 0.9 at grd 0, 0.45 at 1.5 and none
			// from 3, so the missile homes only early and then flies straight.
			turn2pos(transform,hr.transform.position,Mathf.Max((3f - grd) * 0.3f, 0f));
		}
		if(sct == 5000){
			// On death the exhaust is detached, its emission stopped and it is removed after 1
			// second, letting existing particles fade.
			gam_tr[1].transform.parent = null;

			ParticleSystem.EmissionModule emis = gam_tr[1].GetComponent<ParticleSystem> ().emission;
        	emis.enabled = false;
			
			Destroy(gam_tr[1],1f);
		}
		if(pos.x < -6f){
			Destroy(gameObject);
		}
		
		gamengai_dest();
		death_kyo();
		
	}
	
	void boss_kikyousan(){
		if(sct == 0){
			
			if(grd > 3f){
				wakegamtr(10);
			}
			
			// Counts the surviving slots 0 to 4; none left sends the boss to 4000.
			int teki_num = 0;
			
			for(int i = 0;i < 5;i ++){
				if(gam_tr[i] != null){
					teki_num++;
				}
			}
			
			// Spin of pos_tr[0] around y in turns per second, rising as slots are lost, with one
			// table per nannidotype: type 0 with 2 left gives 0.31, about 112 degrees per second.
			// Five survivors or an unlisted type keep 0.1.
			float tika = 0.1f;
			
			if(hr.godde.nannidotype == 0){
				if(teki_num == 4){tika = 0.17f;}
				if(teki_num == 3){tika = 0.24f;}
				if(teki_num == 2){tika = 0.31f;}
				if(teki_num == 1){tika = 0.38f;}
			}
			if(hr.godde.nannidotype == 1){
				if(teki_num == 4){tika = 0.11f;}
				if(teki_num == 3){tika = 0.14f;}
				if(teki_num == 2){tika = 0.17f;}
				if(teki_num == 1){tika = 0.2f;}
			}
			if(hr.godde.nannidotype == 2){
				if(teki_num == 4){tika = 0.2f;}
				if(teki_num == 3){tika = 0.35f;}
				if(teki_num == 2){tika = 0.5f;}
				if(teki_num == 1){tika = 0.7f;}
			}
			
			if(teki_num == 0){movesct(4000,0f);}
			
			pos_tr[0].Rotate(new Vector3(0f,360f,0f) * tika * Time.deltaTime);
			
			
			
			
		}
		
		//donigeyo
		if(entiretime > 150f && sct < 3000){
			movesct(3000,0f);
		}
		if(sct == 3000){
			
			if(do_once(0f)){
				anim[0].SetTrigger("nige");
			}
			
			if(grd > 2f){
				hr.getcleared(1);
			}
		}
		
		if(sct == 4000 && do_once(0f)){
			
			anim[0].Stop();
			
			emit(gam_tr[19],Vector3.zero,Vector3.zero,3f);
			hr.getcleared(1);
		}
		
		renbaku_boss(transform);
		
		death_kyo();
	}
	
	void boss_kikyousan_arm(){
		//for ascyline
		if(sct == 0){
			
			// The collider and slot 0 are on only while the arm is at z below 0; at z above 0 both
			// are off.
			if(pos.z < 0f){
				GetComponent<Collider2D>().enabled = true;
				
				if(grd > 6f){
					wakegamtr(0);
				}
			}
			if(pos.z > 0f){
				GetComponent<Collider2D>().enabled = false;
				slpgamtr(0);
			}
			
		}
		
		if(sct == 5000){
			
			
			
			
			death_kyo(false,3);
			slpgamtr(0);
			
			ude_baku -= Time.deltaTime;
			
			// Every 0.08 seconds one pos_tr part pops: score, a possible item, the main explosion
			// for part 0 and sub ones after, then its sprite is hidden; after the last part the
			// object is destroyed. The delayed Destroy below also removes it after 3 seconds.
			if(ude_baku < 0f){
				ude_baku = 0.08f;
				
				if(ude_num < pos_tr.Length){
					
					if(pos_tr[ude_num] == null){
						return;
					}
					
					if(bombered <= 0f){
						hr.addscore (suten);
					}
					
					if(bombered > 0f){
						hr.addscore (suten,true);
					}
					
					if(prefab_item != null){
						GameObject item = Instantiate(prefab_item,pos_tr[ude_num].position,Quaternion.identity);
						if(bombered > 0f){
							item.GetComponent<cat_emititem>().bombered = true;
						}
					}
					
					if(ude_num == 0){hr.playsnd (snd_exp_shurui,pos_tr[ude_num].position);
						Instantiate(prefab_exp,pos_tr[ude_num].position,Quaternion.identity);
					}
					
					if(ude_num > 0){hr.playsnd (snd_exp_sub_shurui,pos_tr[ude_num].position);
						Instantiate(prefab_exp_sub,pos_tr[ude_num].position,Quaternion.identity);
					}
					pos_tr[ude_num].GetComponent<SpriteRenderer>().enabled = false;
					
					ude_num++;
				}
				
				if(ude_num >= pos_tr.Length){
					Destroy(gameObject);
				}
				

			}
			
			Destroy(gameObject,3f);
		}
	}
	
	void boss_fuzai(){
		if(sct == 0){
			
			
			// do_second fetches the scroller once; dectospd then eases it toward 0 each frame of
			// state 0.
			if(do_second(0f)){
				bgscr = GameObject.Find ("BG_camera").GetComponent<cat_scroller>();
			}
			
			bgscr.dectospd(2f,0f);
			
			if(do_once(3f)){
				wakegamtr(0);
			}
			
			movesct(1,5f);
		}
		
		if(sct == 1 && do_once(0f)){
			// On reaching state 1 it moves the hero itself to state 1001.
			hr.movesct(1001,0f);
		}
	}
	
	void boss_kouen(){
		if(sct == 0){
			// Four rings turn at 0.05, 0.2, 0.1 and 0.1 turns per second in alternating
			// directions.
			pos_tr[0].Rotate(new Vector3(0f,0f,360f) * 0.05f * Time.deltaTime);
			pos_tr[1].Rotate(new Vector3(0f,0f,-360f) * 0.2f * Time.deltaTime);
			pos_tr[2].Rotate(new Vector3(0f,0f,360f) * 0.1f * Time.deltaTime);
			pos_tr[3].Rotate(new Vector3(0f,0f,-360f) * 0.1f * Time.deltaTime);
			
			//sainan
			if(gam_tr[8] == null
			&& gam_tr[9] == null
			&& gam_tr[10] == null
			&& gam_tr[11] == null
			&& gam_tr[12] == null
			&& gam_tr[13] == null
			&& gam_tr[14] == null
			&& gam_tr[15] == null){
				
				// gam_tr[3] appears only after all eight of slots 8 to 15 are destroyed.
				gam_tr[3].SetActive(true);
			}
		}
		
		if(sct == 4000 && do_once(0f)){
			hr.getcleared(1);
		}
		
		renbaku_boss(transform);
		
		death_kyo();
	}
	
	
	void boss_mozuku(){
		
		// i is local and starts at 0 each frame; only state 3 sets it to 1, so the switch below
		// shows slot 30 in every other state and slot 31 in state 3.
		int i = 0;
		if(sct == 0){
			if(do_once(2f)){
				wakegamtr(20);
			}
			// Attack cycle: 1 with slot 21 and a 9 wait, 2 with slot 22 and aimed body missiles
			// for 6, 3 with slot 23 until 6 seconds and an 8 wait, then back to 1.
			movesct(1,3f);
		}
		//bakugai enable
		if(sct == 1){
			
			if(do_once(0f)){
				wakegamtr(21);
				slpgamtr(22);
				slpgamtr(23);
				i = 0;
			}
			
			movesct(2,9f);
		}
		
		//bodymissile
		if(sct == 2){
			if(do_once(0f)){
				
				pos_tr[10].rotation = Quaternion.Euler(0f,0f,150f);
				pos_tr[11].rotation = Quaternion.Euler(0f,0f,210f);
				
				slpgamtr(23);
				
				wakegamtr(22);
				slpgamtr(21);
			}
			
			movesct(3,6f);
		}
		
		//bakugai change
		if(sct == 3){
			if(do_once(0f)){
				wakegamtr(23);
				slpgamtr(22);
				slpgamtr(21);
			}
			i = 1;
			
			if(grd > 6f){
				slpgamtr(23);
			}
			
			movesct(1,8f);
		}
		
		//for 3000 nige
		if(entiretime > 150f && sct < 3000){
			movesct(3000,0f);
		}
		if(sct == 3000){
			
			if(do_once(0f)){
				wakegamtr(0);
				anim[0].SetTrigger("nige");
			}
			
			if(grd > 8f){
				Destroy(gameObject);
			}
		}
		
		//for 3000 boss
		if(sct == 4000 && do_once(0f)){
			
			slpgamtr(23);
			slpgamtr(22);
			slpgamtr(21);
			
			anim[0].Stop();
			hr.tamakesi = 1f;
			emit(gam_tr[19],Vector3.zero,Vector3.zero,3f);
			wakegamtr(0);
		}
		
		pos_tr[2].Rotate(0f,0f,360f * 1.2f * Time.deltaTime);
		pos_tr[3].Rotate(0f,0f,360f * 1.0f * Time.deltaTime);
		pos_tr[4].Rotate(0f,0f,360f * 0.25f * Time.deltaTime);
		pos_tr[5].Rotate(0f,0f,360f * 0.08f * Time.deltaTime);
		
		// pos_tr[12] jumps each frame to x 5.4 with a fresh y from randrange(3f).
		pos_tr[12].position = new Vector3(5.4f,randrange(3f),0f);
		gam_tr[21].transform.Rotate(0f,0f,360f * 0.08f * Time.deltaTime);
		
		switch(i){
		case 0:
			
			wakegamtr(30);
			slpgamtr(31);
			
			break;
		case 1:
			
			slpgamtr(30);
			wakegamtr(31);
			
			break;
		}
		
		renbaku_boss(transform);
		
		
		death_kyo();
		if(sct == 5000){
			// On death the remains in slot 7 are moved to the boss's position and swapped in for
			// slot 6.
			gam_tr[7].transform.position = transform.position;
			slpgamtr(6);
			wakegamtr(7);
		}
	}
	
	void boss_mozuku_missile(){
		if(sct == 5000){
			gam_tr[1].transform.parent = null;

			ParticleSystem.EmissionModule emis = gam_tr[1].GetComponent<ParticleSystem> ().emission;
        	emis.enabled = false;
			
			Destroy(gam_tr[1],1f);
		}
		
		// Each missile leaving past x -6 or above y 5 adds one to hr.stage6_kakusiboss before it
		// is destroyed.
		if(pos.x < -6f || pos.y > 5f){
			
			hr.stage6_kakusiboss++;
			
			Destroy(gameObject);
		}
		
		death_kyo();
	}

	void boss_gyunyu(){
		// Per row i, both axes follow sin((time - 0.25 i) * 4) * 0.1 with y scaled by i, so row 0
		// only sways sideways and each row lags the previous by a quarter second; the same offset
		// goes to five groups.
		for(int i = 0;i < 4;i ++){
			
			Vector3 gonyu = Vector3.zero;
			Vector3 yure = Vector3.zero;
			
			yure.x = Mathf.Sin((Time.time - 0.25f * i) * 4f) * 0.1f;
			yure.y = Mathf.Sin((Time.time - 0.25f * i) * 4f) * 0.1f * i;
			
			
			pos_tr[i + 15].localPosition = gonyu + yure;
			pos_tr[i + 20].localPosition = gonyu + yure;
			pos_tr[i + 25].localPosition = gonyu + yure;
			pos_tr[i + 30].localPosition = gonyu + yure;
			
			pos_tr[i + 10].localPosition = gonyu + yure;
		}
		
		// Tilt targets around y cycle 0, 180, 95 and -85 degrees with waits of 5, 4, 5 and 5.
		if(sct == 0){
			
			katamuki_moku = 0f;
			movesct(1,5f);
		}
		if(sct == 1){
			
			katamuki_moku = 180f;
			
			movesct(2,4f);
		}
		if(sct == 2){
			
			katamuki_moku = 95f;
			
			movesct(3,5f);
		}
		if(sct == 3){
			
			katamuki_moku = -85f;
			
			movesct(0,5f);
		}
		
		if(sct < 10){
			
			// The step is the remaining gap times deltaTime, so the angle closes a fixed share per
			// second: a 180 degree gap closes 3 degrees on a 60 fps frame, then less each frame.
			katamuki = Mathf.MoveTowards(katamuki,katamuki_moku,Mathf.Abs(katamuki_moku - katamuki) * Time.deltaTime * 1f);
			transform.rotation = Quaternion.Euler(0f,katamuki,0f);
			
			
			// Clearing all eight of slots 30 to 37 opens gam_tr[11]'s collider and moves to state
			// 11.
			if(gam_tr[30] == null
			&& gam_tr[31] == null
			&& gam_tr[32] == null
			&& gam_tr[33] == null
			&& gam_tr[34] == null
			&& gam_tr[35] == null
			&& gam_tr[36] == null
			&& gam_tr[37] == null){
				movesct(11,0f);
				gam_tr[11].GetComponent<Collider2D>().enabled = true;
			}
		}
		
		if(sct == 11){
			
			slpgamtr(9);
			// State 11 runs quick small blasts, 0.05 apart within 1 unit, for 2 seconds before 12.
			renbaku_other(transform,0.05f,1f);
			
			movesct(12,2f);
		}
		
		if(sct == 12){
			
			
			if(do_once(0f)){
				
				wakegamtr(15);
				wakegamtr(16);
				
				sprren[0].sprite = spr[0];
				
				emit(prefab_exp_sub,transform.position,Vector3.zero);
			}
			
			wakegamtr(7);
			wakegamtr(10);
			
			// Spin speed grows by 0.3 turns per second each second up to 1.5, reached after 5
			// seconds.
			ude_baku = Mathf.Min(ude_baku + Time.deltaTime * 0.3f,1.5f);
			
			transform.Rotate(0f,ude_baku * 360f * Time.deltaTime,0f);
		}
		
		//for 3000 nige
		if(entiretime > 150f && sct < 3000){
			movesct(3000,0f);
		}
		if(sct == 3000){
			
			if(do_once(0f)){
				wakegamtr(0);
				anim[0].SetTrigger("nige");
			}
			
			if(grd > 8f){
				Destroy(gameObject);
			}
		}
		
		//for 3000 boss
		if(sct == 4000 && do_once(0f)){
			
			//motoniwa
			anim[0].Stop();
			slpgamtr(7);
			slpgamtr(8);
			slpgamtr(9);
			slpgamtr(10);
			
			hr.tamakesi = 1f;
			gam_tr[11].GetComponent<Collider2D>().enabled = false;
			gam_tr[12].GetComponent<Collider2D>().enabled = false;
			
			emit(gam_tr[19],Vector3.zero,Vector3.zero,3f);
			wakegamtr(0);
		}
		
		
		
		renbaku_boss(transform);
		
		death_kyo();
		
	}
	
	void boss_gyunyu_houdai(){
		
		// eulerAngles.y is reported between 0 and 360, which the range tests below rely on.
		float hens = transform.rotation.eulerAngles.y;
		
		bool atari_enabled = true;
		// The collider is only active while the turret faces within 45 degrees of front or back.
		// Side-on angles between 45 and 135 or 225 and 315 turn it off.
		if((hens > 45f && hens < 135f) || (hens > 225f && hens < 315f)){
			atari_enabled = false;
		}
		
		GetComponent<Collider2D>().enabled = atari_enabled;
		
		death_kyo(false,0);
	}
	
	void boss_potatomash(){
		if(sct == 0){
			
			slpgamtr(9);
			
		if(grd > 2.5f){
			wakegamtr(10);
		}
			
			// The fight starts once x passes 0.
			if(pos.x > 0f){
				movesct(1,0f);
			}
		}
		if(sct == 1){
			selfmoving_dec_x(3f,0f);
			
			ude_baku -= Time.deltaTime;
			
			// Every 0.6 seconds gam_tr[0] is spawned at each of pos_tr[1] to [19], 19 in all,
			// parented to pos_tr[20].
			if(ude_baku < 0f){
				for(int i = 1;i < 20;i ++){
					GameObject imo = Instantiate(gam_tr[0],pos_tr[i].position,pos_tr[i].localRotation);
					imo.transform.parent = pos_tr[20];
					imo.transform.localRotation = Quaternion.identity;
				}
				ude_baku = 0.6f;
			}
			
			katamukigrd -= Time.deltaTime;
			// Every 5 seconds a new tilt target of 0, 15, 30, 45 or 60 degrees; the tilt moves at
			// the gap per second, capped at 60 degrees per second, and pos_tr[21] is set to the
			// opposite angle.
			if(katamukigrd < 0f){
				katamuki_moku = Random.Range(0,5);
				katamuki_moku *= 15f;
				katamukigrd = 5f;
			}
			
			float flator = katamuki_moku - katamuki;
			flator = Mathf.Clamp(flator,-60f,60f);
			
			katamuki += flator * Time.deltaTime;
			
			transform.rotation = Quaternion.Euler (0f,0f,katamuki);
			pos_tr[21].rotation = Quaternion.Euler (0f,0f,-katamuki);
			
		}
		if(sct == 2){
			movesct (3,2f);
		}
		//7kaime
		if(sct == 3){
			
			
			
			
			
			// State 3 swaps gam_tr[5] for gam_tr[6] and returns to 1 with a 6 wait.
			gam_tr[5].SetActive(false);
			gam_tr[6].SetActive(true);
			
			movesct(1,6f);
		}
		
		//for 3000 nige
		if(entiretime > 180f && sct < 3000){
			movesct(3000,0f);
		}
		if(sct == 3000){
			
			selfmoving_dec_x(3f,-3f);
			
			if(grd > 2f){
				hr.getcleared(1);
			}
		}
		
		
		//waarudo
		if(sct == 4000){
			
			if(do_once(0f)){
				emit(gam_tr[19],Vector3.zero,Vector3.zero,3f);
				hr.getcleared(1);
			}
			
			selfmoving.x = 0f;
		}
		
		renbaku_boss(transform);
		death_kyo();
	}
	
	void boss_potatomash_claws(){
		if(sct == 5000){
			sprren[0].sprite = spr[0];
		}
		
		death_kyo(false,3);
	}
	
	void boss_potatomash_imo(){
		
		if(do_once(0f)){
			float akarusa = Random.Range(0.8f,1f);
			sprren[0].color = new Color(akarusa,akarusa,akarusa,1f);
			
			pos_tr[0].Translate(0f,0f,Random.Range(-1f,0f));
			pos_tr[0].rotation = Quaternion.Euler(0f,0f,Random.Range(0,360));
			
		}
		
		
		
		// As with jelly_boss, the limit uses local x, and the imo splits into two gam_tr[0] pieces
		// once on death.
		if(transform.localPosition.x < -5f){
			Destroy(gameObject);
		}
		
		if(sct == 5000 && do_second(0f)){
			Instantiate(gam_tr[0],pos,Quaternion.identity);
			Instantiate(gam_tr[0],pos,Quaternion.identity);
		}
		
		death_kyo();
	}
	
	void boss_potatomash_imo_ko(){
		
		
		if(sct == 0){
			
			if(do_once(0f)){
				
				selfmoving_abs.y = 3f + randrange(2f);
				selfmoving_abs.x = -3f + randrange(2f);
				
				// kuji runs 0 to 9: 1 wakes slot 0, 2 wakes slot 1, and any other value clears
				// prefab_item, so only 2 in 10 keep their drop.
				int kuji = Random.Range(0,10);
				if(kuji == 1){
					wakegamtr(0);
				}else if(kuji == 2){
					wakegamtr(1);
				}else{
					prefab_item = null;
				}
				
			}
			
			// Falls at 6 per second squared, capped at 4 downward.
			selfmoving_abs.y -= 6f * Time.deltaTime;
			selfmoving_abs.y = Mathf.Max(selfmoving_abs.y,-4f);
			
		}
		
		gamengai_dest(5f,4f);
		death_kyo();
	}
	
	void boss_mokuren_shuttle(){
		
		// The target starts at zero each frame.
		Vector3 moku = Vector3.zero;
		
		//after
		if(sct == 0){
			
			moku.x = 2f;
			moku.y = 0f;
			
			if(gam_tr[18] == null){
				wakegamtr(16);
				wakegamtr(17);
			}
			
			//danraku
			if(gam_tr[2] == null
			&& gam_tr[3] == null
			&& gam_tr[4] == null
			&& gam_tr[5] == null
			&& gam_tr[17] == null){
				// With slots 2 to 5 and 17 all gone, state 2980 makes their hitboxes inert, runs
				// blasts at pos_tr[0] for 3 seconds, then enters 2990.
				movesct(2980,0f);
			}
			
		}
		if(sct == 2980){
			
			if(do_once(0f)){
				
				slpgamtr(16);
				mutegamtr_hitbox(2);
				mutegamtr_hitbox(3);
				mutegamtr_hitbox(4);
				mutegamtr_hitbox(5);
				mutegamtr_hitbox(17);
			}
			
			renbaku_other(pos_tr[0],0.06f,2f);
			
			movesct(2990,3f);
		}
		
		
		// After 150 seconds it skips straight to 2990.
		if(entiretime > 150f && sct < 2990){
			movesct(2990,0f);
		}
		
		// 2990 sleeps the parts, plays break, puts the remains in slot 1 at its position with a
		// big explosion from pos_tr[5], then enters 3000 and is destroyed after 5 seconds.
		if(sct == 2990){
			
			slpgamtr(2);
			slpgamtr(3);
			slpgamtr(4);
			slpgamtr(5);
			
			slpgamtr(10);
			slpgamtr(11);
			slpgamtr(12);
			slpgamtr(13);
			slpgamtr(14);
			slpgamtr(15);
			slpgamtr(16);
			
			slpgamtr(20);
			
			anim[0].Play("break");
			
			
			
			wakegamtr(1);
			gam_tr[1].transform.position = transform.position;
			
			hr.playsnd(snd_exp_shurui,pos);
			emit_prefab_from_postr(prefab_exp,5,1f);
			emit_prefab_from_postr(prefab_hahen,5,1f);
			
			movesct(3000,0f);
			
		}
		
		
		
		if(sct == 3000){
			Destroy(gameObject,5f);
		}
		
		// A proportional step toward moku: at x 4 with moku.x 2 it moves -2 times deltaTime,
		// slowing as it nears; outside state 0 moku stays zero, so it drifts toward the origin.
		// Translate uses local axes by default.
		transform.Translate((moku - pos) * Time.deltaTime);
		
	}
	
	void boss_mokuren_shuttle_houdai(){
		//houdai
		if(sct == 0){if(	turn2pos(pos_tr[1],hr.transform.position,1f)){
				movesct(1,0f);
			}
		}
		if(sct == 1){
			if(do_once(0.4f)){
				anim[0].Play("shoot",0,0f);
				wakegamtr(5);
			}
			
			movesct(2,0.9f);
		}
		if(sct == 2){
			slpgamtr(5);
			movesct(0,0.5f);
		}
		
		death_kyo();
	}
	
	void boss_mokumokuren(){
		
		Vector3 moku = Vector3.zero;
		
		if(sct == 0){
			
			if(do_once(0f)){
				bgscr = GameObject.Find ("BG_camera").GetComponent<cat_scroller>();
			}
			//※ca me to sarukana
			if(do_second(2f)){
				gam_tr[0].GetComponent<Collider2D>().enabled = true;
			}
			//4000 no situation ha houko mo
			movesct(1,3f);
		}
		
		// Before 4000 the background is sped toward 20 and raised 1 unit per second until its y
		// reaches 13.
		if(sct < 4000){
			bgscr.dectospd(2f,20f);
			
			if(bgscr.transform.position.y < 13f){
				bgscr.transform.Translate(Vector3.up * Time.deltaTime);
			}
		}
		
		//ladder
		if(sct == 1){
			
			// Attack cycle: 1 ladder with slot 5, 2 spin with slot 3 from 0.5 to 4 seconds, 3 with
			// slot 4 from 0.5 to 2.5, 4 wings open at 3 and close at 6, 5 aim with slot 40 for 5
			// seconds, then back to 1; each state sets its own moku.
			if(grd > 1f){
				wakegamtr(5);
			}
			
			
			turn2dir(pos_tr[1], 0, 1f);
			
			moku.x = 2f;
			moku.y = 0f;
			
			movesct(sct + 1,2f);
		}
		if(sct == 2){
			
			pos_tr[1].Rotate(new Vector3(0f,0f,360f) * 3f * Time.deltaTime);
			
			if(grd > 0.5f){
				wakegamtr(3);
			}
			
			moku.x = 2f;
			moku.y = -2f;
			
			//homing
			if(grd > 4f){
				slpgamtr(3);//setshi
				movesct(sct + 1,5f);
			}
			
		}
		if(sct == 3){
			turn2dir(pos_tr[1], 0, 1f);
			
			moku.x = -2f;
			moku.y = 0f;
			
			
			if(grd > 0.5f){
				wakegamtr(4);
			}
			if(grd > 2.5f){
				//cool time
				slpgamtr(4);
			}
			
			movesct(sct + 1,5f);
			
		}
		
		//enddmaseru sakuritai
		if(sct == 4){
			
			
			moku.x = 3f;
			moku.y = 0f;
			
			if(do_once(3f)){
				hr.playsnd_num(26,pos);
				anim[1].Play("wing");
				anim[2].Play("wing");
			}
			if(do_second(6f)){
				anim[1].Play("close");
				anim[2].Play("close");
			}
			
			
			movesct(sct + 1,8f);
		}
		
		if(sct == 5){
			
			if(grd > 1f){
				wakegamtr(40);
			}
			
			
			turn2pos(pos_tr[1], hr.transform.position, 0.8f);
			
			if(grd > 5f){
				//cool time
				slpgamtr(40);
				movesct(1,0f);
			}
			
		}
		
		
		
		// Same proportional approach as the shuttle; in state 0 and from 4000 on moku is zero.
		transform.Translate((moku - pos) * Time.deltaTime);
		
		
		//donigeyo
		if(entiretime > 200f && sct < 4000){
			movesct(4000,0f);
		}
		// The fight ends on timeout or when the core in gam_tr[0] reaches 5000; in 4000 the
		// background is reset once and the attack slots are put to sleep each frame.
		if(gam_tr[0].GetComponent<cat_enemy>().sct == 5000 && sct < 4000){
			movesct(4000,0f);
		}
		if(sct == 4000){
			if(do_once(0f)){
				emit(gam_tr[19],Vector3.zero,Vector3.zero,3f);
				
				hr.tamakesi = 5f;
				
				//tkoduyo
				slpgamtr(24);//motoniwa
				slpgamtr(25);//ascn
				wakegamtr(26);//scrl
				bgscr.transform.localPosition = Vector3.zero;
				
				bgscr.loopx[0] = 0f;
				bgscr.loopx[1] = 112.7f;
			}
			
			//soko
			slpgamtr(3);
			slpgamtr(4);
			
			slpgamtr(30);
			slpgamtr(31);
			slpgamtr(32);
			slpgamtr(33);
			slpgamtr(34);
			slpgamtr(35);
			slpgamtr(36);
			slpgamtr(37);
			
			slpgamtr(40);
		}
		
		renbaku_boss(pos_tr[0]);
		
		if(sct == 5000){
			wakegamtr(1);
			gam_tr[1].transform.position = pos_tr[0].position;
			
		}
		
		death_kyo();
	}
	
	void boss_mokuren_engine(){
		
		if(sct == 0 && grd > 3f){
			wakegamtr(0);
		}
		
		if(sct == 4000){
			
			// Every 0.03 seconds pos_tr[0] steps 0.4 along local x with an explosion there, so the
			// blasts walk about 5 units during the 0.4 wait before 5000.
			deathbaku -= Time.deltaTime;
			if(deathbaku < 0f){
				Vector3 scp = pos_tr[0].localPosition;
				scp.x += 0.4f;
				pos_tr[0].localPosition = scp;
				
				emittrans(prefab_exp_sub,pos_tr[0],-1f);
				hr.playsnd (snd_exp_sub_shurui,pos_tr[0].position);
				deathbaku = 0.03f;
			}
			
			if(do_once(0f)){
				anim[0].Play("bakuha",0);
			}
			
			
			movesct(5000,0.4f);
			
		}
		
		death_kyo();
	}

	void boss_mokuren_ball(){

		death_kyo();

		if(do_once(0f)){
			hr.playsnd_num(27,pos);
			selfmoving.x = Random.Range(1f,6f);
			selfmoving_abs.y = Random.Range(-3f,3f);
		}
		
		//scahepa
		selfmoving_dec_x(6f,0f);
		
		
		selfmoving_dec_abs_x(3f,-3f);
		
		if(pos.y < -2.5f){
			selfmoving_dec_abs_y(3f,0f);
		}
		if(pos.y > 2.5f){
			selfmoving_dec_abs_y(3f,0f);
		}
		
		if(pos.x < -7f){
			Destroy(gameObject);
		}
		
		//ookikumi
		if(life < 400f){
			life += 200f * Time.deltaTime;
		}
		float kakidasi = life * 0.005f;
		kakidasi = Mathf.Max(kakidasi,0.4f);
		
		pos_tr[0].localScale = new Vector3(kakidasi,kakidasi,kakidasi);
		pos_tr[2].Rotate(new Vector3(180f,360f,60f) * 0.2f * Time.deltaTime);
		
		
		// Needs at least 66 children on pos_tr[2]. Each is kept upright, scaled by 0.5 / kakidasi,
		// and tinted by depth: at world z -0.5 the factor is 1, giving 1.2, 0.8, 0.5, with floors
		// of 0.5, 0.3 and 0.1.
		for(int i = 0;i < 66;i ++){
			
			Transform oko = pos_tr[2].GetChild(i);
			oko.rotation = Quaternion.identity;
			
			float okits = 1f/kakidasi * 0.5f;
			oko.localScale = new Vector3(okits,okits,okits);
			
			float irokyou = 1f + (-oko.position.z - 0.5f);
			
			Color iro = new Color(irokyou * 1.2f,irokyou * 0.8f,irokyou * 0.5f,1f);
			
			iro.r = Mathf.Max(iro.r,0.5f);
			iro.g = Mathf.Max(iro.g,0.3f);
			iro.b = Mathf.Max(iro.b,0.1f);
			
			oko.GetComponent<SpriteRenderer>().color = iro;
		}
		
	}

	void boss_mokuren_missile(){
		
		death_kyo();
		
		if(sct == 0){
			if(do_second(0f)){
				hr.playsnd_num(16,pos);
			}
			// At 1.2 seconds it emits gam_tr[0] at pos_tr[0] and destroys itself.
			if(do_once(1.2f)){
				hr.playsnd_num(17,pos);
				emittrans(gam_tr[0],pos_tr[0]);
				Destroy(gameObject);
			}
		}
		
		
		selfmoving_dec_x(11f,1f);
	
	}

	void boss_tutinoko_head(){
		// Weapon cycle through slots 0 to 3, one awake per state, with waits of 6, 5, 6 and 5.
		if(sct == 0){
			
			if(grd > 2f){
				wakegamtr(0);
			}
			
			if(do_once(0f)){
				
				slpgamtr(1);
				slpgamtr(2);
				slpgamtr(3);
			}
			
			movesct (1,6f);
		}
		if(sct == 1){
			
			if(do_once(0f)){
				slpgamtr(0);
				
				wakegamtr(1);
				
				slpgamtr(2);
				slpgamtr(3);
			}
			
			movesct (2,5f);
		}
		if(sct == 2){
			
			if(grd > 2f){
				wakegamtr(2);
			}
			
			if(do_once(0f)){
				slpgamtr(0);
				slpgamtr(1);
				
				slpgamtr(3);
				
			}
			
			movesct (3,6f);
		}
		if(sct == 3){
			if(do_once(0f)){
				wakegamtr(3);
				
				slpgamtr(0);
				slpgamtr(1);
				slpgamtr(2);
			}
			
			movesct (0,5f);
		}
		
		
		
		// When the body in gam_tr[5] reaches 4000 the head stops attacking.
		if(gam_tr[5].GetComponent<cat_enemy>().sct == 4000){
			movesct (3000,0f);
			
			slpgamtr(0);
			
			slpgamtr(1);
			
			slpgamtr(2);
			
			slpgamtr(3);
		}
		
	}
	
	void boss_tutinoko_missile(){
		if(sct == 0){
			
			wakegamtr(1);
			
			if(do_second(0f)){
				
				hr.playsnd_num (16,pos);
				
			}
			
			
			
			if(do_once(0.6f)){
				wakegamtr(0);
				
				}
			
			selfmoving_abs.y = 0f;
			
			selfmoving_dec_x(6f,9f);
			
			// Same fading homing as the trucker missile, starting at 0.6 and gone from grd 3.
			turn2pos(transform,hr.transform.position,Mathf.Max((3f - grd) * 0.2f, 0f));
		}
		if(sct == 5000){
			gam_tr[1].transform.parent = null;

			ParticleSystem.EmissionModule emis = gam_tr[1].GetComponent<ParticleSystem> ().emission;
        	emis.enabled = false;
			// On death it also leaves a gam_tr[2] effect for 1 second.
			Destroy(Instantiate(gam_tr[2],pos,transform.rotation),1f);
			Destroy(gam_tr[1],1f);
		}
		if(pos.x < -6f){
			Destroy(gameObject);
		}
		
		gamengai_dest();
		death_kyo();
	}
	
	void boss_tutinoko(){
		
		//neutral
		shoukaimade += Time.deltaTime;
		if(shoukaimade > 1f){
			wakegamtr(5);
		}
		//shippo fly
		if(sct == -1){
			// The seven tail segments ripple on a sine, each 0.14 seconds ahead of the last; after
			// 3 seconds the eight colliders in slots 9 to 16 turn on and the fight starts.
			for(int i = 0;i < 7;i ++){
				
				Vector3 shappy = pos_tr[i].localPosition;
				shappy.y = 0f;
				
				shappy.y = Mathf.Sin((Time.time + i * 0.14f) * 10f) * 0.3f;
				
				pos_tr[i].localPosition = shappy;
				
			}
			
			if(grd > 3f){
				for(int i = 0;i < 8;i ++){
					gam_tr[i + 9].GetComponent<Collider2D>().enabled = true;
				}
				
				movesct(0,0f);
			}
			
		}
		
		if(sct == 0){
			selfmoving.x = 0f;
			
			if(do_once(0f)){
				// A random target with x from -1 to 5 and y from -4.2 to 4.2, approached at spd;
				// within 1 unit, squared distance under 1, state 0 is requested again.
				randmoku = new Vector3(Random.Range(-1f,5f),Random.Range(-4.2f,4.2f),0f);
			}
			
			Vector3 mokusa = randmoku - pos;
			pos += mokusa.normalized * spd * Time.deltaTime;
			
			turn2pos(transform,pos,2f);
			
			transform.position = pos;
			
			if(mokusa.sqrMagnitude < 1f){
				movesct(0,0f);
			}
			// A new tail coroutine starts every frame; each places segment i after (i + 1) times
			// 0.03 seconds, so segment 3 trails the head by 0.12 seconds and the overlapping runs
			// make the tail follow its path.
			StartCoroutine("tail",0.03f);
		}
		
		// After 100 seconds the fight ends as if beaten.
		if(entiretime > 100f && sct < 4000){
			movesct(4000,0f);
		}
		
		if(sct == 4000){
			
			
			
			
			if(do_once(0f)){
				selfmoving.x = 0f;
				
				// The colliders in slots 9 to 16, enabled when the fight began, are switched off.
				for(int i = 0;i < 8;i ++){
					gam_tr[i + 9].GetComponent<Collider2D>().enabled = false;
				}
				
				// Both music objects must exist by these names, or Find returns null and the call
				// throws.
				GameObject.Find("bgm_stage").GetComponent<ud_sound>().fadeout = true;
				GameObject.Find("bgm_boss").GetComponent<ud_sound>().fadeout = true;
				emit(gam_tr[19],Vector3.zero,Vector3.zero,3f);
				hr.getcleared(2);
			}
			
			
			// Stops every running tail coroutine so the segments hold still during the explosions.
			StopCoroutine("tail");
		}
		
		
		renbaku_lastboss(transform);
		
		death_kyo();
	}
	//end shikabane
	
	IEnumerator tail(float rag = 0){
		
		// The head position is captured once before the first wait, so every segment is placed on
		// where the head was when this coroutine began, not where it is now.
		Vector3 pos = transform.position;
		
		for(int i = 0;i < 7;i ++){
			yield return new WaitForSeconds(rag);
			pos_tr[i].position = pos;
			
			Vector3 vrol = Vector3.zero;
			// Segment 0 faces the head's current position and each later one faces the segment
			// before it.
			if(i == 0){
				vrol.z = getZdir(pos_tr[i].position,transform.position);
			}
			if(i > 0){
				vrol.z = getZdir(pos_tr[i].position,pos_tr[i - 1].position);
			}
			pos_tr[i].rotation = Quaternion.Euler(vrol);
		}
		
	}
	//for jin
	IEnumerator nikujin_ins(float rag = 0){
		
		// Same trailing scheme as tail for 21 segments in pos_tr[0] to [20], with rag as the delay
		// per segment.
		Vector3 pos = transform.position;
		
		for(int i = 0;i < 21;i ++){
			yield return new WaitForSeconds(rag);
			pos_tr[i].position = pos;
			
			Vector3 vrol = Vector3.zero;
			if(i == 0){
				vrol.z = getZdir(pos_tr[i].position,transform.position);
			}
			if(i > 0){
				vrol.z = getZdir(pos_tr[i].position,pos_tr[i - 1].position);
			}
			pos_tr[i].rotation = Quaternion.Euler(vrol);
		}
		
	}
	
	
	
	
	
	
	
	void bgmfader(){
		// Fades the stage music once; bgmfader2 is destroyed right away, while bgmfader waits 5
		// seconds, starts the boss music and destroys itself.
		if(sct == 0){
			if(do_once(0f)){
				GameObject.Find ("bgm_stage").GetComponent<ud_sound>().fadeout = true;
			}
				
			if(charatype == "bgmfader2"){
				Destroy(gameObject);
			}
			
			movesct (1,5f);
		}
		if(sct == 1 && charatype == "bgmfader"){
			if(do_once(0f)){
				GameObject.Find ("bgm_boss").GetComponent<ud_sound>().sndplay(Vector3.zero);
				Destroy(gameObject);
			}
		}
	}
	


}
