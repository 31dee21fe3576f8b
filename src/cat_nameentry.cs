/*
 * Handles high-score name entry: on arrival it ranks the last score and, if it placed, lets the
 * player pick three characters from an 11 by 4 grid. Steps 0 to 2 fill one slot each, step 3 waits
 * for end or back, and steps 10 to 12 write the name into the current difficulty's ranking, save,
 * and load the next scene. A nonzero ranking_kirikae instead switches difficulty and skips entry.
 */
using UnityEngine;

public class cat_nameentry : cat_basic {
	ud_god godde;
	int entrynum=20;
	GameObject bgm;
	GameObject bgm_loop;
	public	int	curx;
	public	int	cury;
	public	int	nowccur;
	public	string	[] nameentry_mojis;
	public	TextMesh[]	nameentry_mojis_hyouji;
	public	Animator	curanim;
	public	AudioSource	[]aud;
	string	tmpmoji=string.Empty;
	float	rendax;
	float	rendagrd;
	// Use this for initialization
	void Start ()
	{
		bgm=GameObject.Find("bgm");
		bgm_loop=GameObject.Find("bgm_loop");

		// A bgm_loop kept from an earlier scene wins and this scene's bgm is dropped; otherwise
		// this bgm survives scene loads as bgm_loop, so the next arrival finds it.
		if(bgm_loop!=null)
		{
			Destroy(bgm);
		}
		if(bgm_loop==null)
		{
			DontDestroyOnLoad(bgm);
			bgm.name="bgm_loop";
		}

		this.godde=GameObject.Find("god").GetComponent<ud_god>() ;
	}
	/// <summary>
	/// Returns 0 with no confirm, 1 when a character was put in tmpmoji, 2 for the back cell (row
	/// 2, column 10) and 3 for the end cell (row 3, column 10).
	/// </summary>
	int	getmoji()
	{
		int	na=0;
		if(godde.keyz==1)
		{
		// Each passing call plays the sound; since movesct zeroes grd, a call later in the same
		// frame after a step change returns 0, so one press enters one character.
		if(grd>0.1f)
		{
			//シークサウンド
			aud[1].Play();
		curanim.Play("dec",0,0);
		na=1;
		if(cury==0)
		{
			if(curx==0){tmpmoji="A";}
			if(curx==1){tmpmoji="B";}
			if(curx==2){tmpmoji="C";}
			if(curx==3){tmpmoji="D";}
			if(curx==4){tmpmoji="E";}
			if(curx==5){tmpmoji="F";}
			if(curx==6){tmpmoji="G";}
			if(curx==7){tmpmoji="1";}
			if(curx==8){tmpmoji="2";}
			if(curx==9){tmpmoji="3";}
			if(curx==10){tmpmoji="@";}

		}
		if(cury==1)
		{
			if(curx==0){tmpmoji="H";}
			if(curx==1){tmpmoji="I";}
			if(curx==2){tmpmoji="J";}
			if(curx==3){tmpmoji="K";}
			if(curx==4){tmpmoji="L";}
			if(curx==5){tmpmoji="M";}
			if(curx==6){tmpmoji="N";}
			if(curx==7){tmpmoji="4";}
			if(curx==8){tmpmoji="5";}
			if(curx==9){tmpmoji="6";}
			if(curx==10){tmpmoji="#";}

		}
		if(cury==2)
		{
			if(curx==0){tmpmoji="O";}
			if(curx==1){tmpmoji="P";}
			if(curx==2){tmpmoji="Q";}
			if(curx==3){tmpmoji="R";}
			if(curx==4){tmpmoji="S";}
			if(curx==5){tmpmoji="T";}
			if(curx==6){tmpmoji="U";}
			if(curx==7){tmpmoji="7";}
			if(curx==8){tmpmoji="8";}
			if(curx==9){tmpmoji="9";}
			if(curx==10){na=2;}
			}
		if(cury==3)
		{
			if(curx==0){tmpmoji="V";}
			if(curx==1){tmpmoji="W";}
			if(curx==2){tmpmoji="X";}
			if(curx==3){tmpmoji="Y";}
			if(curx==4){tmpmoji="Z";}
			if(curx==5){tmpmoji="-";}
			if(curx==6){tmpmoji="_";}
			if(curx==7){tmpmoji="!";}
			if(curx==8){tmpmoji="0";}
			if(curx==9){tmpmoji="?";}
			if(curx==10){na=3;}
		}
		}
		}
		return	na;
	}
	// Update is called once per frame
	void Update ()
	{
		//場所を動かしてから移動きりかえタイミングまでのながさをセットする場所
		if(godde.keyright!=0){rendax+=Time.deltaTime;}
		if(godde.keyup!=0){rendax+=Time.deltaTime;}
		// Holding right or up for over 0.5 s starts auto-repeat: rendagrd runs down and, each time
		// it drops below 0, is reset to 0.1, giving a move every 0.1 s. Releasing both keys resets
		// it.
		if(rendax>0.5f)
		{
		rendagrd-=Time.deltaTime;
		}
		if((godde.keyright==0)&&(godde.keyup==0)){rendagrd=0;rendax=0;}
		bool	keysyori=false;
		if(rendagrd<0)
		{
			rendagrd=0.1f;
			keysyori=true;
		}
		if((sct>=0)&&(sct<=3))
		{
			if((godde.keyright==1)||((godde.keyright>0)&&keysyori))
			{
				aud[0].Play();
				curx++;
			}
			if((godde.keyright==-1)||((godde.keyright<0)&&keysyori))
			{
				aud[0].Play();
				curx--;
			}
			if((godde.keyup==1)||((godde.keyup>0)&&keysyori))
			{
				aud[0].Play();
				// Up lowers cury because rows are laid out downward; the cursor target below uses
				// -cury.
				cury--;
			}
			if((godde.keyup==-1)||((godde.keyup<0)&&keysyori))
			{
				aud[0].Play();
				cury++;
			}
		}

		if(sct==-1)
		{
			if(do_once(0))
			{

				if(godde.ranking_kirikae==1)
				{
					// ranking_kirikae 1 steps the difficulty 0 to 2 to 1 to 0 and 2 steps it the
					// other way, then goes straight to step 10.
					if(godde.nannidotype==0){godde.nannidotype=2;}
					else if(godde.nannidotype==1){godde.nannidotype=0;}
					else if(godde.nannidotype==2){godde.nannidotype=1;}

					movesct(10,0);
					
				}
				if(godde.ranking_kirikae==2)
				{
					if(godde.nannidotype==0){godde.nannidotype=1;}
					else if(godde.nannidotype==1){godde.nannidotype=2;}
					else if(godde.nannidotype==2){godde.nannidotype=0;}
					
					movesct(10,0);
				}
				if(godde.ranking_kirikae==0)
				{
					//特定のスコアを入力されていれば何位入るかわかる
					entrynum=godde.pushranking();
					godde.record_score=0;
					
					if(entrynum==20)
					{
						//20位はないので名前入ってないよ
						movesct(10,0);
					}
					if(entrynum<20)
					{
						//名前入力したかったらここに行くのん
						wakegamtr(0);
						movesct(0,0);
					}
				}
				sprren[0].sprite=spr[godde.nannidotype];
			}
		}
		//もじを入力させる項目
		if(sct==0)
		{
			if(do_once(0))
			{
				nameentry_mojis[0]="_";
				nameentry_mojis[1]="_";
				nameentry_mojis[2]="_";
			}
			if(getmoji()==1)
			{
				nameentry_mojis[0]=tmpmoji;
				movesct(1,0);
			}
			if(getmoji()==3)
			{
				movesct(10);
			}
			
		}

		if(sct==1)
		{
			if(do_once(0))
			{
				nameentry_mojis[1]="_";
				nameentry_mojis[2]="_";
			}
			if(getmoji()==1)
			{
				nameentry_mojis[1]=tmpmoji;
				movesct(2,0);
			}
			if(getmoji()==2)
			{
				nameentry_mojis[1]="_";
				movesct(0,0);
			}
			if(getmoji()==3)
			{
				movesct(10);
			}
			
		}
		
		if(sct==2)
		{
			
			if(do_once(0))
			{
				nameentry_mojis[2]="_";
			}
			if(getmoji()==1)
			{
				nameentry_mojis[2]=tmpmoji;
				movesct(3,0);
				cury=3;
			}
			if(getmoji()==2)
			{
				nameentry_mojis[2]="_";
				movesct(1,0);
			}
			if(getmoji()==3)
			{
				movesct(10);
			}
			
		}
		//移動制限
		if(sct<3)
		{
			if(curx<0){curx=10;}
			if(cury<0){cury=3;}
			if(curx>10){curx=0;}
			if(cury>3){cury=0;}
		}

		if(sct==3)
		{
			// Only column 10 of rows 2 and 3 is reachable here, and up or down toggles between
			// back and end.
			curx=10;
			if(cury<2){cury=3;}
			if(cury>3){cury=2;}

			if(getmoji()==2)
			{
				nameentry_mojis[2]="_";

				movesct(2,0);
			}
			if(getmoji()==3)
			{
				movesct(10);
			}
		}
		if(sct==10)
		{
			
			
			
			if(do_once(0))
			{
			// The name is written only when entrynum indexes the name array; the save runs either
			// way.
			if(entrynum<godde.myData._iUser.rankname.Length)
			{
				if(godde.nannidotype==0)
				{
					godde.myData._iUser.rankname[entrynum]=nameentry_mojis[0]+nameentry_mojis[1]+nameentry_mojis[2];
				}
				if(godde.nannidotype==1)
				{
					godde.myData._iUser.rankname_easy[entrynum]=nameentry_mojis[0]+nameentry_mojis[1]+nameentry_mojis[2];
				}
				if(godde.nannidotype==2)
				{
					godde.myData._iUser.rankname_death[entrynum]=nameentry_mojis[0]+nameentry_mojis[1]+nameentry_mojis[2];
				}
			}
				godde.lets_data_save(false);
			}
			movesct(11,0.5f);
		}

		if(sct==11)
		{
			
			
			
			if(do_once(0))
			{
				slpgamtr(0);
				wakegamtr(1);
			}
			if(grd>0.5f)
			{
				if((godde.keyz==1)||(godde.keyc==1))
				{
					godde.ranking_kirikae=0;
					wakegamtr(2);
					movesct(12,0);
				}
				// With seihin_ba_n set, right or left chooses another difficulty's ranking instead
				// of the title.
				if(godde.seihin_ba_n)
				{
				if(godde.keyright==1)
				{
					godde.ranking_kirikae=1;
					wakegamtr(2);
					movesct(12,0);
				}
				if(godde.keyright==-1)
				{
					godde.ranking_kirikae=2;
					wakegamtr(2);
					movesct(12,0);
				}
				}

			}
			
		}
		if(sct==12)
		{
			
			
			
			
			if(grd>0.5f)
			{
				if(godde.ranking_kirikae==0)
				{
					// Both music objects are destroyed so neither carries into the title scene.
					Destroy(bgm);
					Destroy(bgm_loop);
		Application.LoadLevel ("00_title");
				}
				if(godde.ranking_kirikae>0){
		Application.LoadLevel ("03_ranking");
				}
			}
			
		}

		nameentry_mojis_hyouji[0].text=nameentry_mojis[0];
		nameentry_mojis_hyouji[1].text=nameentry_mojis[1];
		nameentry_mojis_hyouji[2].text=nameentry_mojis[2];

		Vector3 sr=new Vector3(curx,-cury,0);
		Vector3 df=sr-pos_tr[0].localPosition;
		// Eases the cursor toward its cell by 20 times the frame time of the gap: a 0.016 s frame
		// closes about 32 percent.
		pos_tr[0].localPosition=pos_tr[0].localPosition+df*20*Time.deltaTime;
		run();
	}
	
}
