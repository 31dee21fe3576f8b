/*
 * Runs the ending: a staff roll scrolls left to shuuten while backgrounds bob and zoom; once
 * nagasa reaches lasttiming it wakes a closing object and loads the ranking scene.
 */
using UnityEngine;

public class cat_ending : cat_basic {

	ud_god godde;
	public numberss	sco;
	public	Transform	hum;//うごくアニメパート
	public	Sprite[]	herosprite;
	public	Sprite[]	lastpicsprite;
	public	Transform	staffroll;
	public	Transform	bgcam;
	float	tim;
	float	nagasa;
	float	rollspd=1.5f;
	float	baispd=1.0f;
	public	float	shuuten=-164.25f;
	public	float	lasttiming=135;
	// Use this for initialization
	void Start ()
	{
		godde=GameObject.Find("god").GetComponent<ud_god>();
		sco.allnum=godde.now_score;//スコアを出す
		sprren[0].sprite=herosprite[godde.jikitype];
		sprren[1].sprite=lastpicsprite[godde.jikitype];
	}

	// Update is called once per frame
	void Update ()
	{
		tim+=Time.deltaTime;
		// Holding z sets baispd to 20, speeding both the roll and this counter: lasttiming 135
		// then takes 6.75 s instead of 135.
		nagasa+=baispd*Time.deltaTime;
		Vector3 humv=new Vector3(0.0f,Mathf.Sin(Time.time*2.0f)*0.5f,0);
		hum.position=humv;
		if(staffroll.localPosition.x>shuuten)
		{		
		staffroll.Translate(Vector3.left*rollspd*baispd*Time.deltaTime);
		}

		if(staffroll.localPosition.x<=shuuten)		
		{
			staffroll.localPosition=new  Vector3(shuuten,0,0);
		}
		Vector3 cam=new Vector3(1,Mathf.Sin(Time.time*0.25f)*0.3f,0);
		bgcam.Translate(cam*Time.deltaTime);
		float zoom=2.4f+Mathf.Sin(Time.time*4)*0.3f;
		Vector3 bomv=new Vector3(zoom,zoom,zoom);
		pos_tr[0].localScale=bomv;
		if(sct==0)
		{
			if(godde.keyz>0){baispd=20.0f;}
			if(godde.keyz==0){baispd=1.0f;}//最後の早送り操作
			// be_continued goes straight to step 10; otherwise step 9 first fades gam_tr[2]'s
			// sound and wakes gam_tr[0].
			if(nagasa>=	lasttiming)	{	if(godde.be_continued==false){movesct(9,0);}	if(godde.be_continued==true)	{movesct(10,0);	}	}//とりあえずせり上がり
		}
		if(sct==9)
		{

			if(do_once(0))
			{
				gam_tr[2].GetComponent<ud_sound>().fadeout=true;

				wakegamtr(0);
			}
			// A z press can skip after 0.5 s; without one the step ends after 30 s.
			if(godde.keyz==1){movesct(10,0.5f);}
			movesct(10,30.0f);
		}

		if(sct==10)
		{
			
			if(do_once(0))
			{
				wakegamtr(1);

			}
			if(grd>1.0f)
			{
			UnityEngine.SceneManagement.SceneManager.LoadScene ("03_ranking");
			}
		}
	



		
	// run() advances grd, which every movesct and do_once above depends on.
	run ();
	}

}
