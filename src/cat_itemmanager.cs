/*
 * Drives pickups and sprite effects as records in one list, moving their GameObjects by hand. The
 * emit methods instantiate a prefab and add a cat_item_koes record. Each Update runs types 0 and 1
 * through runitem and types 2 and up through runeff, then destroys and removes records marked
 * dead. Both runners build a velocity from a heading in degrees, a speed and a vertical grav term,
 * then write the position back to the GameObject. They read the hero's sct and position, so hr
 * must be assigned.
 */
using UnityEngine;
using System.Collections.Generic;

public class cat_itemmanager : cat_basic
{
	public cat_hero hr;
	public GameObject prefab_itm;
	public GameObject prefab_itm2;
	public GameObject[] prefab_eff;
	public Sprite[] spr_mazzle1;
	public Sprite[] spr_hahen;
	public Sprite[] spr_exp;
	public Sprite[] spr_ase;
	public Sprite[] spr_exp_sml;
	public Sprite[] spr_smoke_min;
	public Color[] keycolors;
	public Transform tss;
	/// <summary>
	/// Records stay here until marked dead, and itemslist_run is the only place that removes them.
	/// </summary>
	List<cat_item_koes> itemslist = new List<cat_item_koes>();
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	    itemslist_run();
	}
	/// <summary>
	/// Types 0 and 1 pick prefab_itm or prefab_itm2. The item starts with a random integer heading
	/// 0–359, speed 3–5 and upward grav 3–5. grav_first keeps the negated start grav, the level at
	/// which runitem counts the first landing.
	/// </summary>
	public void emititem(Vector3 positi, int typo = 0)
	{
		cat_item_koes t = new cat_item_koes();
		t.pos = positi;
		if (typo == 0)
		{
			t.gam = Instantiate(prefab_itm, positi, Quaternion.identity);
		}
		if (typo == 1)
		{
			t.gam = Instantiate(prefab_itm2, positi, Quaternion.identity);
		}
		// Depth is forced to 0, or to 1 for type 9, whatever z the caller passed.
		t.pos.z = 0;
		if(typo==9){
			t.pos.z = 1;
		}
		t.tyoe = typo;
		t.houkou = Random.Range(0, 360);
		t.spd = Random.Range(3, 6);
		t.grav = Random.Range(3, 6);
		t.grav_first = -t.grav;
		itemslist.Add(t);
	}
	/// <summary>
	/// Spawns the first effect prefab at the transform, heading along its z rotation at speed 1. z
	/// is set to -1, where the _pro variants use 1.
	/// </summary>
	public void emiteff(Transform trs, int typo = 0)
	{
		if(trs==null){
			return;
		}
		cat_item_koes t = new cat_item_koes();
		t.pos = trs.position;
		t.gam = Instantiate(prefab_eff[0], trs.position, trs.rotation);
		t.pos.z = -1;
		t.tyoe = typo;
		t.houkou = trs.rotation.eulerAngles.z;
		t.spd = 1;
		t.sprren = t.gam.GetComponent<SpriteRenderer>();
		itemslist.Add(t);
	}
	/// <summary>
	/// Like emiteff, but the speed comes from the caller and houkouplus is added to the heading.
	/// For example, a transform at 90° with houkouplus 30 moves at 120°.
	/// </summary>
	public void emiteff_pro(Transform trs, int typo = 0,float speeed=0,float houkouplus=0)
	{
		if(trs==null){
			return;
		}
		cat_item_koes t = new cat_item_koes();
		t.pos = trs.position;
		t.gam = Instantiate(prefab_eff[0], trs.position,trs.rotation);
		t.pos.z = 1;
		t.tyoe = typo;
		t.houkou = trs.rotation.eulerAngles.z + houkouplus;
		t.spd = speeed;
		t.sprren = t.gam.GetComponent<SpriteRenderer>();
		itemslist.Add(t);
	}
	/// <summary>
	/// Takes a position and Euler angles in place of a transform; only rols.z feeds the heading.
	/// </summary>
	public void emiteff_pro_vec(Vector3 poss,Vector3 rols, int typo = 0,float speeed=0,float houkouplus=0)
	{
		cat_item_koes t = new cat_item_koes();
		t.pos = poss;
		t.gam = Instantiate(prefab_eff[0], poss,Quaternion.Euler(rols));
		t.pos.z = 1;
		t.tyoe = typo;
		t.houkou = rols.z + houkouplus;
		t.spd = speeed;
		t.sprren = t.gam.GetComponent<SpriteRenderer>();
		itemslist.Add(t);
	}
	/// <summary>
	/// On the first call (sct 0), a per-type setup jitters position and heading and sets the
	/// lifetime and frame interval. Every call then moves the record, advances its sprite frame and
	/// marks it dead once its life runs out.
	/// </summary>
	void runeff(int i)
	{
		int ty = itemslist[i].tyoe;
		float grdss = itemslist[i].grd;
		if(itemslist[i].sct==0){
			itemslist[i].sct = 1;
			switch (ty)
			{
				case 2:
					itemslist[i].life = 0.2f;
					break;
				case 7:
					// Types 7 and 9 share one setup: 0.3 s of life, a frame every 0.04 s, and a
					// speed drawn between the emit speed and 2 more.
					itemslist[i].pos.x+=randrange(0.2f);
					itemslist[i].pos.y+=randrange(0.2f);
				    itemslist[i].houkou += randrange(15);
					itemslist[i].life = 0.3f;
					itemslist[i].spd = Random.Range(itemslist[i].spd,itemslist[i].spd+2);
					itemslist[i].sprgrd_rate = 0.04f;
				    break;
				case 9:
					itemslist[i].pos.x+=randrange(0.2f);
					itemslist[i].pos.y+=randrange(0.2f);
				    itemslist[i].houkou += randrange(15);
					itemslist[i].life = 0.3f;
					itemslist[i].spd = Random.Range(itemslist[i].spd,itemslist[i].spd+2);
					itemslist[i].sprgrd_rate = 0.04f;
				    break;
				case 10:
					itemslist[i].pos.x+=randrange(0.5f);
					itemslist[i].pos.y+=randrange(0.5f);
				    itemslist[i].houkou += randrange(15);
					itemslist[i].life = 0.5f;
					itemslist[i].spd = Random.Range(itemslist[i].spd,itemslist[i].spd+2);
					itemslist[i].sprgrd_rate = 0.04f;
				    break;
				case 20:
					// Type 20 gets wider vertical jitter, moves 1 lower on z and lives 0.5 s.
					itemslist[i].pos.x+=randrange(0.4f);
					itemslist[i].pos.y+=randrange(0.9f);
					itemslist[i].pos.z+=-1;
				    itemslist[i].houkou += randrange(15);
					itemslist[i].life = 0.5f;
					itemslist[i].spd = Random.Range(itemslist[i].spd,itemslist[i].spd+2);
					itemslist[i].sprgrd_rate = 0.04f;
				    break;
			}
		}
		
		switch (ty)
		{
				case 20:
		// Type 20 turns rol toward -90 at 180° per second, and its grav falls 5 per second, so it
		// sinks faster over time.
		itemslist[i].rol = Mathf.MoveTowardsAngle(itemslist[i].rol,-90,180*Time.deltaTime);
		itemslist[i].grav-=5*Time.deltaTime;
				    break;
		}
		Vector3 vel =Vector3.zero;
		Vector3 a = itemslist[i].pos;
		// Velocity comes from the heading. At houkou 90, spd 3 and grav 0, the record rises 3 per
		// second.
		vel.x = Mathf.Cos(itemslist[i].houkou*Mathf.Deg2Rad) * itemslist[i].spd;
		vel.y = Mathf.Sin(itemslist[i].houkou*Mathf.Deg2Rad) * itemslist[i].spd;
		vel.y += itemslist[i].grav;
		
		if(hr.sct<5000){
		    itemslist[i].tgtpos = hr.transform.position;
		}
		itemslist[i].grd+=Time.deltaTime;
		itemslist[i].life-=Time.deltaTime;
		
		// A frame advances when the sprgrd countdown drops below zero, and the countdown then
		// restarts at sprgrd_rate. Because sprflame is raised before use, the first frame shown is
		// index 1. Each type caps the index so its last frame holds; for example, type 9 stops at
		// index 8 and needs at least 9 sprites.
		if(itemslist[i].noanim==false){
			itemslist[i].sprgrd -= Time.deltaTime;
			if(itemslist[i].sprgrd<0){
				itemslist[i].sprflame++;
				itemslist[i].sprgrd = itemslist[i].sprgrd_rate;
				int framenum = itemslist[i].sprflame;
				switch (ty)
				{
					case 2:
						framenum = Mathf.Min(framenum, 6);
						itemslist[i].sprren.sprite = spr_mazzle1[framenum];
					    break;
					case 3:
						framenum = Mathf.Min(framenum, 6);
						itemslist[i].sprren.sprite = spr_mazzle1[framenum];
					    break;

					case 7:
						// Smoke is tinted with the key colour of the hero's current stage.
						itemslist[i].sprren.color = keycolors[hr.godde.nowstage];
						framenum = Mathf.Min(framenum, 5);
						itemslist[i].sprren.sprite = spr_smoke_min[framenum];
					    break;
					case 9:
						framenum = Mathf.Min(framenum, 8);
						itemslist[i].sprren.sprite = spr_exp_sml[framenum];
				        break;
					case 10:
						framenum = Mathf.Min(framenum, 8);
						itemslist[i].sprren.sprite = spr_exp[framenum];
				        break;
					case 11:
						framenum = Mathf.Min(framenum, 8);
						itemslist[i].sprren.sprite = spr_exp[framenum];
				        break;
					case 20:
						framenum = Mathf.Min(framenum, 6);
						itemslist[i].sprren.sprite = spr_ase[framenum];
				        break;
				}
				
			}
			
		}
		// Explosion types push z up 10 per second and brake 30 per second down to a floor of 2.
		// Once the age read at the start of this call passes 0.1 s, they drop to sortingOrder -1.
		if(ty==10||ty==9||ty==11){
			a.z += 10*Time.deltaTime;
			if(grdss>0.1f){
			    itemslist[i].sprren.sortingOrder = -1;
			}
			itemslist[i].spd = Mathf.Max(itemslist[i].spd - Time.deltaTime*30,2);
		}
		
		// An expired record takes state 5000 and is flagged dead below, after this frame's move.
		if(itemslist[i].life<0){
			itemslist[i].sct = 5000;
		}
		a += vel*Time.deltaTime;
		itemslist[i].pos = a;
	    itemslist[i].gam.transform.position = itemslist[i].pos;
		if(itemslist[i].sct==5000){
			itemslist[i].dead=true;
		}
	}
	/// <summary>
	/// Every record runs before any is removed, so indices stay fixed while the runners work. The
	/// i-- after RemoveAt stops the next record from being skipped.
	/// </summary>
	void itemslist_run()
	{
		if (itemslist.Count<=0){
			return;
		}
		for (int i = 0; i < itemslist.Count; i++)
		{
			if(itemslist[i].tyoe<2){
			    runitem(i);
			}
			if(itemslist[i].tyoe>=2){
			    runeff(i);
			}
		}
		for (int i = 0; i < itemslist.Count; i++){
			if(itemslist[i].dead==true){
				Destroy(itemslist[i].gam);
				itemslist.RemoveAt(i);
				i--;
			}
		}
	}
	/// <summary>
	/// Speed falls 10 per second to 0, and grav falls 20 per second, which traces a hop.
	/// </summary>
	void runitem(int i)
	{
		Vector3 vel =Vector3.zero;
		Vector3 a = itemslist[i].pos;
		vel.x = Mathf.Cos(itemslist[i].houkou*Mathf.Deg2Rad) * itemslist[i].spd;
		vel.y = Mathf.Sin(itemslist[i].houkou*Mathf.Deg2Rad) * itemslist[i].spd;
		if(hr.sct<5000){
		    itemslist[i].tgtpos = hr.transform.position;
		}
		itemslist[i].grd+=Time.deltaTime;
		itemslist[i].spd -= Time.deltaTime*10;
		itemslist[i].spd = Mathf.Max(itemslist[i].spd,0);
		itemslist[i].grav -= Time.deltaTime*20;
		// Landing comes in stages. When grav first drops below grav_first (-4 for a start of 4),
		// it resets to 2 as a bounce (chakuti 1). Below -2 it settles at 0 (chakuti 2) and stays
		// there.
		if (itemslist[i].grav < itemslist[i].grav_first && itemslist[i].chakuti == 0)
		{
			itemslist[i].grav = 2;
			itemslist[i].chakuti = 1;
		}
		if (itemslist[i].grav < -2 && itemslist[i].chakuti == 1)
		{
			itemslist[i].grav = 0;
			itemslist[i].chakuti = 2;
		}
		if (itemslist[i].chakuti == 2)
		{
			itemslist[i].grav = 0;
		}
		// State 0 adds a leftward drift of 1.5 per second. It spins two turns per second in the
		// air and half a turn once settled.
		if(itemslist[i].sct == 0){
			vel.x -= 1.5f;
			// Past x -4.5 the item turns and moves right at 3 units per second until x 4.7.
			if(a.x<-4.5f){
				itemslist[i].sct = 1;
			}
			if (itemslist[i].chakuti < 2)
			{
			    itemslist[i].gam.transform.Rotate(new Vector3(0, 0, -360) * 2 * Time.deltaTime);
			}
			if (itemslist[i].chakuti == 2)
			{
			    itemslist[i].gam.transform.Rotate(new Vector3(0, 0, -360) * 0.5f * Time.deltaTime);
			}
		}
		if(itemslist[i].sct == 1){
			vel.x = 3;
			if(a.x>4.7f){
				itemslist[i].dead = true;
			}
			itemslist[i].gam.transform.Rotate(new Vector3(0, 0, -360) * Time.deltaTime);
		}
		vel.y += itemslist[i].grav;
		a += vel*Time.deltaTime;
		// Height is clamped to ±3.34.
		a.y = Mathf.Clamp(a.y, -3.34f,3.34f);
		if(hr.sct<5000){
		//マグネット上昇
		Vector3 tgtsa = itemslist[i].tgtpos - a;
		float tgtkyori_sq = tgtsa.sqrMagnitude;
		// Within squared distance 3 the item enters state 10. After 0.3 s of age it flies to the
		// hero at 20 per second and is collected below squared distance 0.1.
		if(tgtkyori_sq<3){ itemslist[i].sct = 10;}
		if(itemslist[i].sct==10 && itemslist[i].grd>0.3f){
			a+=tgtsa.normalized*Time.deltaTime*20;
			if(tgtkyori_sq<0.1f){
				itemslist[i].sct = 20;
			}
		}
		// On collection, type 0 plays the item sound, calls addneko(false) and adds 10 score. Type
		// 1 plays sound 15, calls addneko(true) and adds 55550 raw score.
		if(itemslist[i].sct == 20){
				if(itemslist[i].tyoe==0){
					hr.playsnd("snd_item",a);
				    hr.addneko(false);
					hr.addscore(10, false);
				}
				if(itemslist[i].tyoe==1){
				    hr.playsnd_num(15,a);
					hr.addneko(true);
					hr.addscore_raw(55550);
				}
			
			itemslist[i].dead = true;

		}
		}
		// While the hero's sct is 5000 or more, homing or collecting items fall back to state 0
		// and drift again.
		if(hr.sct>=5000 && itemslist[i].sct>=10){
			itemslist[i].sct = 0;
		}
		itemslist[i].pos = a;
	    itemslist[i].gam.transform.position = itemslist[i].pos;
	}
}

/// <summary>
/// Holds one record's state. In runitem, sct 0 and 1 drift, 10 homes and 20 collects; in runeff, 0
/// is setup, 1 is running and 5000 is expired. chakuti counts landing stages.
/// </summary>
public class cat_item_koes:Object{
	public GameObject gam;
	public bool noanim=false;
    public float spd = 0;
	public float rol = 0;
	public float houkou = 0;
	public int chakuti = 0;
    public int sct=0;
    public float grd=0;
	public Vector3 tgtpos = Vector3.zero;
	public float grav_first;
	public float grav=1;
    public Vector3 pos = Vector3.zero;
	public float life = 5;
	public int tyoe = 0;
	public SpriteRenderer sprren;
	public float sprgrd = 0;
	public int sprflame=0;
	public float sprgrd_rate = 0.03f;
	public bool dead=false;
}
