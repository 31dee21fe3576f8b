/*
 * Runs per-type enemy AI. Each frame it caches position, rotation and local right direction,
 * requests death section 5000 when chr.dead is 1, and dispatches on chr.objtype to a state machine
 * keyed by chr.sct before the inherited run step. A coroutine checks every half second whether the
 * enemy is on screen, which each type needs before leaving its idle section 0. Hero bullets
 * hitting it subtract their atk from life and are consumed.
 */
using UnityEngine;
using System.Collections;

public class jo_enemy : ud_basic 
{
	float nowspd;
	bool gamennnai;
	
	public GameObject[] bloodprefab;
	
	Vector3 nowpos=Vector3.zero;
	Vector3 nowrol=Vector3.zero;
	Vector3 trsdir=Vector3.zero;
	Vector3 gamenpos=Vector3.zero;
	
	/// <summary>
	/// Random factor set in Start that stretches timing thresholds; e.g. 1.2 makes a musi's idle
	/// threshold 0.5*1.2 = 0.6.
	/// </summary>
	float kojinsa=1;
	
	// Use this for initialization
	void Start () 
	{
		kojinsa=Random.Range(0.9f,1.2f);
		StartCoroutine("searchgamenpoint");
	}
	
	// Update is called once per frame
	void Update () 
	{
		uniquerun();
		run();
	}
	
	IEnumerator searchgamenpoint()
    {
        while(true)
		{
			// The 0.1 margin counts points just past the edge as on screen; e.g. viewport x -0.05
			// still passes.
			float haba=0.1f;
			gamennnai=false;
			gamenpos=Camera.main.WorldToViewportPoint(transform.position);
			if(gamenpos.x>0-haba && gamenpos.x<=1+haba && gamenpos.y>0-haba && gamenpos.y<=1+haba)
			{
				gamennnai=true;
			}
			// On-screen status can therefore lag by up to half a second.
			yield return new WaitForSeconds(0.5f);
		}
    }
	
	void uniquerun()
	{
		nowpos=transform.position;
		nowrol=transform.rotation.eulerAngles;
		// Most movement below scales this local right axis by nowspd.
		trsdir=transform.TransformDirection(Vector3.right);
		
		// Placed before dispatch so every type is sent toward 5000, handled by death_pub at the
		// end of each handler.
		if(chr.dead==1)
		{
			movesct(5000);
		}
		
		if(chr.objtype=="musi")
		{
			teki_musi();
		}
		if(chr.objtype=="bee")
		{
			teki_bee();
		}
		if(chr.objtype=="kani")
		{
			teki_kani();
		}
		if(chr.objtype=="shooter")
		{
			teki_shooter();
		}
		// Both shooter types share one state machine; only the section-6 volley differs.
		if(chr.objtype=="shooter_en")
		{
			teki_shooter();
		}
		if(chr.objtype=="zombie")
		{
			teki_zombie();
		}
	}
	
	void teki_musi()
	{
		if(chr.sct==-1)
		{
			if(checkdandori(0,0))
			{
			}
			nowspd=3;
			if(chr.aerial<=0)
			{
				movesct(0,0.3f);
			}
		}
		
		// Idle: hides the pos_t[2] object and waits for the enemy to be on screen with chr.grd
		// above 0.5*kojinsa.
		if(chr.sct==0)
		{
			if(checkdandori(0,0))
			{
				chr.pos_t[2].gameObject.SetActive(false);
				playanm_id(0,"wait",false);
			}
			nowspd=0;
			if(gamennnai)
			{
				if(chr.grd>0.5f*kojinsa)
				{
					movesct(1);
				}
			}
		}
		
		if(chr.sct==1)//chikazuki
		{
			if(checkdandori(0,0))
			{
				playanm_id(0,"walk",false);
			}
			Turn2Hero_Y_id(0,1.0f);
			nowspd=Dec2float(nowspd,chr.spd,8,true);
			// Squared distance under 5 is about 2.24 units.
			if(chr.nearesthero_kyori_sq<5)
			{
				movesct(5);
			}
			
			movesct(0,1.0f*kojinsa);
		}
		
		//stump
		if(chr.sct==5)
		{
			if(checkdandori(0,0))
			{
				playanm_id(0,"wait",false);
			}
			Turn2Hero_Y_id(0,0.6f);
			chr.selfmoving=Vector3.zero;
			movesct(6,0.8f);
			nowspd=Dec2float(nowspd,0,10,true);
		}
		
		// Jump attack: pos_t[2] is shown on entry and hidden again when idle is re-entered.
		if(chr.sct==6)
		{
			if(checkdandori(0,0))
			{
				chr.grav_now=chr.grav_jump;
				chr.pos_t[2].gameObject.SetActive(true);
				playanm_id(0,"attack",false);
			}
			movesct(0,0.8f);
			nowspd=Dec2float(nowspd,chr.spd,8,true);
		}
		
		// Runs after every section, so it overwrites the zero set in section 5; section 5 slows
		// down through nowspd instead.
		chr.selfmoving=trsdir*nowspd;
		
		death_pub();
	}
	
	void death_pub()
	{
		//death
		if(chr.sct==5000)
		{
			// Destroy is deferred to the end of the frame, so the rest of Update, including run(),
			// still executes.
			playsnd("snd_defeat_mini");
			shoottama_id(10,0,0,20,false);
			shoottama_id(0,0,1,3,false);
			Destroy(gameObject);
		}
	}
	
	void teki_bee()
	{
		if(chr.sct==0)
		{
			if(checkdandori(0,0))
			{
				chr.pos_t[2].gameObject.SetActive(false);
				playanm_id(0,"wait",false);
			}
			nowspd=0;
			if(gamennnai)
			{
				if(chr.grd>0.5f*kojinsa)
				{
					movesct(1);
				}
			}
		}
		
		chr.selfmoving=trsdir*nowspd;
		
		death_pub();
	}
	
	void teki_kani()
	{
		if(chr.sct==0)
		{
			if(checkdandori(0,0))
			{
				chr.anim[0].SetInteger("walk",0);
			}
			nowspd=0;
			if(gamennnai)
			{
				if(chr.grd>0.5f*kojinsa)
				{
					// The int overload excludes the max, so this picks section 1, 2 or 3: move
					// along local right, forward or back.
					movesct(Random.Range(1,4));
				}
			}
			chr.selfmoving=trsdir*nowspd;
		}
		
		if(chr.sct==1 || chr.sct==2 || chr.sct==3)
		{
			if(checkdandori(0,0))
			{
				chr.anim[0].SetInteger("walk",1);
			}
			Turn2Hero_Y_id(0,1.0f);
			nowspd=Dec2float(nowspd,chr.spd,8,true);
			// Squared distance under 8 is about 2.83 units.
			if(chr.nearesthero_kyori_sq<8)
			{
				movesct(50);
			}
			
			movesct(0,1.0f*kojinsa);
			
			if(chr.sct==1)
			{
				chr.selfmoving=trsdir*nowspd;
			}
			if(chr.sct==2)
			{
				chr.selfmoving=transform.TransformDirection(Vector3.forward)*nowspd;
			}
			if(chr.sct==3)
			{
				chr.selfmoving=transform.TransformDirection(Vector3.back)*nowspd;
			}
		}
		
		if(chr.sct==50)
		{
			if(checkdandori(0,0))
			{
				playanm_id(0,"kamae",false);
				playsnd("snd_kani_naki");
				chr.grav_now=chr.grav_jump;
			}
			// Turns toward the hero only while chr.grd is under 0.3, then holds the heading for
			// the lunge.
			if(chr.grd<0.3f)
			{
				Turn2Hero_Y_id(0,2.0f);
			}
			nowspd=Dec2float(nowspd,0,10,true);
			chr.selfmoving=trsdir*nowspd;
			
			movesct(60,0.5f);
		}
		
		if(chr.sct==60)
		{
			if(checkdandori(0,0))
			{
				chr.pos_t[2].gameObject.SetActive(true);
				playsnd("snd_kani_swing");
				playanm_id(0,"attack",false);
				// Lunge speed 13 is set on entry and eased toward 0 afterwards.
				nowspd=13;
			}
			
			movesct(0,0.8f);
			if(chr.grd>0.3f)
			{
				chr.pos_t[2].gameObject.SetActive(false);
			}
			nowspd=Dec2float(nowspd,0,6,true);
			chr.selfmoving=trsdir*nowspd;
		}
		
		// Hides pos_t[2] in every section except 60.
		if(chr.sct!=60)
		{
			chr.pos_t[2].gameObject.SetActive(false);
		}
		
		if(chr.sct==200)
		{
			if(checkdandori(0,0))
			{
				playanm_id(0,"stand",false);
			}
			Turn2Hero_Y_id(0,0.6f);
			nowspd=Dec2float(nowspd,0,10,true);
			chr.selfmoving=trsdir*nowspd;
			movesct(0,2.0f);
		}
		
		death_pub();
	}
	
	void teki_shooter()
	{
		if(chr.sct==0)
		{
			if(checkdandori(0,0))
			{
				chr.selfmoving=Vector3.zero;
				playanm(chr.anim[0],"stand",false);
			}
			// Squared distance 500 is about 22.4 units.
			if(gamennnai && chr.nearesthero_kyori_sq<500)
			{
				movesct(1);
			}
		}
		
		if(chr.sct==1)
		{
			if(checkdandori(0,0))
			{
				chr.selfmoving=Vector3.zero;
			}
			if(chr.grd>0.2f)
			{
				if(!Turn2Hero_Y_id(0,0.5f))
				{
					playanm(chr.anim[0],"walk",false);
					// Backs away along negative local right when squared distance is under 15,
					// about 3.87 units; at exactly 15 neither branch sets movement.
					if(chr.nearesthero_kyori_sq<15)
					{
						chr.selfmoving= trsdir*-1*chr.spd;
					}
					if(chr.nearesthero_kyori_sq>15)
					{
						chr.selfmoving=Vector3.zero;
					}
				}
				else
				{
					chr.selfmoving=Vector3.zero;
					movesct(5);
				}
			}
			// Also requests section 5 with grade 1.2*kojinsa, so firing does not depend only on
			// the turn result.
			movesct(5,1.2f*kojinsa);
		}
		
		if(chr.sct==5)
		{
			if(checkdandori(0,0))
			{
				playanm(chr.anim[0],"shoot",false);
			}
			movesct(6,0.5f);
		}
		
		if(chr.sct==6)
		{
			if(checkdandori(0,0))
			{
				playsnd("snd_shooter_shoot");
				if(chr.objtype=="shooter")
				{
					shoottama_id(1,2,1.0f,3,false);
					shoottama_id(1,3,0.7f,3,false);
					shoottama_id(1,4,0.7f,3,false);
					shoottama_id(1,5,0.5f,3,false);
					shoottama_id(1,6,0.5f,3,false);
				}
				if(chr.objtype=="shooter_en")
				{
					// shooter_en fires 12 shots with second argument 2 to 13; shooter fires 5 with
					// 2 to 6.
					for(int ii=0;ii<12;ii++)
					{
						shoottama_id(1,2+ii,0.7f,3,false);
					}
				}
			}
			movesct(0,0.8f*kojinsa);
		}
		
		death_pub();
	}
	
	void teki_zombie()
	{
		if(chr.sct==0)
		{
			if(checkdandori(0,0))
			{
				chr.selfmoving=Vector3.zero;
				chr.anim[0].SetBool("walk",false);
			}
			if(gamennnai)
			{
				movesct(1);
			}
		}
		
		if(chr.sct==1)
		{
			if(checkdandori(0,0))
			{
				chr.selfmoving=Vector3.zero;
			}
			// Overwrites the zero set on entry; the zombie creeps at speed 1 here, then walks at
			// chr.spd in section 5.
			chr.selfmoving=trsdir*1;
			Turn2Hero_Y_id(0,1);
			movesct(5,1.5f*kojinsa);
		}
		
		if(chr.sct==5)
		{
			if(checkdandori(0,0))
			{
				chr.anim[0].SetBool("walk",true);
			}
			Turn2Hero_Y_id(0,0.2f);
			chr.selfmoving=trsdir*chr.spd;
			movesct(0,2.5f*kojinsa);
		}
		
		if(chr.sct==10)
		{
			if(checkdandori(0,0))
			{
				chr.selfmoving=Vector3.zero;
				playanm(chr.anim[0],"bite",false);
			}
		}
		
		death_pub();
	}
	
	void OnTriggerEnter(Collider aite)
	{
		jo_bullet hfbl=aite.GetComponent<jo_bullet>();
		if(hfbl!=null && aite.tag=="bullet_hero")
		{
			shoottama_id(0,0,1.0f,3,false);
			chr.life-=hfbl.atk;
			// ud_tenmetsu reads chr.damaged_lit to flash the renderer.
			chr.damaged_lit=0.1f;
			hfbl.atatta_meat();
			playsnd("snd_damage");
		}
	}
	
}
