/*
 * Drives the player. In section 0 the lever input becomes movement on the x/z plane and an eased
 * facing angle, and key input starts a jump unless godde.smafo is set. Enemy triggers of type bomb
 * or toge send it to section 1000 or 1100, which play the damage animation and push it left at the
 * scroll speed. Each frame it also spawns coins, scrolls the background texture and clamps its
 * position into the play box.
 */
using UnityEngine;
using UnityEngine.UI;

public class dsm_hero : ud_basic 
{
	ud_god godde;
    public ud_uvscroller uvs;
    public Button[] but;
	
	float jikimuki;
	float jikimuki_moku;
	
	public float scrollspd=2;
	
	
	float test_coingrd;
	public GameObject prefab_coin;
	
	public AudioSource[] auds;
	// Use this for initialization
    void Start () 
	{
		godde=GameObject.Find("god").GetComponent<ud_god>();
	}
	
    public void startjump()
    {
		if(chr.aerial<0)
        {
			playsnd(0,transform.position.x);
			chr.anim[0].Play("jump");
            chr.grav_now=chr.grav_jump;
        }
    }
	
	// Update is called once per frame
	void Update () 
	{
        if (chr.sct==0)
        {
			Vector3 hfmuki=godde.leverdir;
			// Lever y becomes depth: lever (1,0.5) gives movement (1,0,0.5) and a target yaw of
			// -0.5*90 = -45 degrees.
			hfmuki.z=hfmuki.y;
			hfmuki.y=0;
			jikimuki_moku=-hfmuki.z*90;
			jikimuki=Dec2float(jikimuki,jikimuki_moku,3,true);
			chr.pos_t[0].rotation=Quaternion.Euler(0,jikimuki,0);
			
			chr.selfmoving=hfmuki*chr.spd;
			if(chr.aerial==-1)
			{
				playsnd(1,transform.position.x);
				chr.anim[0].Play("chakuti");
			}
			if(!godde.smafo)
			{
				if(godde.keyz==1)
				{
					startjump();
				}
			}
		}
		
		if(chr.sct==1000)
		{
			if(checkdandori(0,0))
			{
				chr.anim[0].Play("damage");
				chr.selfmoving.z=0;
				chr.selfmoving.x=-scrollspd;
			}
			movesct(0,1.0f);
		}
		
		if(chr.sct==1100)
		{
			if(checkdandori(0,0))
			{
				chr.anim[0].Play("damage");
				chr.selfmoving.z=0;
				chr.selfmoving.x=-scrollspd;
			}
			movesct(0,1.0f);
		}
		
		test_coingrd-=Time.deltaTime;
		if(test_coingrd<0)
		{
            // Resetting to 0.3 spawns one coin every 0.3 seconds at x 13, with z from rand(4).
            Instantiate(prefab_coin, new Vector3(13, 0, rand(4)), Quaternion.identity);
            test_coingrd = 0.3f;
		}
		run();
		// e.g. scrollspd 2 changes the texture offset by -0.2 per second.
		uvs.scrolspd.x=-scrollspd*0.1f;
		
		Vector3 hfpos=transform.position;
		// Clamped after run(), keeping the hero within x -9..9 and z -5..5.
		hfpos.x=Mathf.Clamp(hfpos.x,-9,9);
		hfpos.z=Mathf.Clamp(hfpos.z,-5,5);
		transform.position=hfpos;
    }
	
	void OnTriggerEnter(Collider aite)
	{
		if(aite.gameObject.tag=="enemy")
		{
			// Any collider tagged enemy is expected to carry dsm_enemy; objtypes other than bomb
			// and toge do nothing.
			dsm_enemy hfen=aite.GetComponent<dsm_enemy>();
			if(hfen.chr.objtype=="bomb")
			{
				movesct(1000);
			}
			
			if(hfen.chr.objtype=="toge")
			{
				movesct(1100);
			}
		}
	}
	
	public void playsnd(int num=0,float xzahyou=0)
    {
		// Empty slots are skipped; the source moves to the given x before playing.
		if (auds[num] == null) { return; }
		auds[num].transform.position = new Vector3(xzahyou, 0, 0);
			auds[num].Play();
    }
}
