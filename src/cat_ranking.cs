/*
 * Ranking screen: steps 0 to 9 wake gam_tr entries every 0.5 s, step 10 eases selfmoving_abs.y to
 * 0, and step 11 scrolls pos_tr[0] between 15.21 and 20.1.
 */
using UnityEngine;

public class cat_ranking : cat_basic
{
	ud_god godde;
	float scroll_manual=15.21f;
	void Start ()
	{
		godde=GameObject.Find("god").GetComponent<ud_god>();
	}

	// Update is called once per frame
	void Update ()
	{

			if(sct<10)
			{
				if(do_once(0))
				{
					wakegamtr(sct);
				}
				movesct(sct+1,0.5f);
			}

			if(sct==10)
			{
				selfmoving_dec_abs_y(2);
				movesct(11,1.0f);
			}
		if(sct==11)
		{
			float scrollspd=3.0f;
			if(godde.keyup>0){scroll_manual-=scrollspd*Time.deltaTime;}
			if(godde.keyup<0){scroll_manual+=scrollspd*Time.deltaTime;}

			scroll_manual=Mathf.Clamp(scroll_manual,15.21f,20.1f);
			Vector3 kre=pos_tr[0].localPosition;
			kre.y=scroll_manual;
			pos_tr[0].localPosition=kre;
		}
		run();
	}
}
