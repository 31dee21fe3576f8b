/*
 * Fills one ranking row, picked by arraynum, from the current difficulty's saved arrays: stage
 * icon, score, name and two further text fields, plus a rank sprite.
 */
using UnityEngine;

public class cat_rank_koumoku : MonoBehaviour
{
	ud_god godde;
	//あるflameからのみこのコーションは実行してね、対応する素材のセットが終わってるからね。
	bool hyoujied;
	public	int arraynum;
	public	TextMesh namae;
	public	TextMesh nichiji;
	public	TextMesh	stagename;
	public	numberss scorenum;
	public	SpriteRenderer	stagesprren;
	public	Sprite[]	stagesprite;
	public	SpriteRenderer	ranksprren;
	public	Sprite[]	ranksprite;
	// Use this for initialization
	void Start ()
	{
		godde=GameObject.Find("god").GetComponent<ud_god>();
	}
	void Update ()
	{
		// The row is filled once, on the first Update rather than in Start, and never refreshed.
		if(hyoujied==false){hyoujied=true;
		if(godde.nannidotype==0){
		// The stored ranktype indexes stagesprite, so it must stay below that array's length;
		// arraynum must be valid for every array read here.
		stagesprren.sprite=stagesprite[godde.myData._iUser.ranktype[arraynum]];
		scorenum.allnum=godde.myData._iUser.rankscore[arraynum];
		namae.text=godde.myData._iUser.rankname[arraynum];
		nichiji.text=godde.myData._iUser.ranknichiji[arraynum];
		stagename.text=godde.myData._iUser.rankstage[arraynum];
	}
		if(godde.nannidotype==1){
		stagesprren.sprite=stagesprite[godde.myData._iUser.ranktype_easy[arraynum]];
		scorenum.allnum=godde.myData._iUser.rankscore_easy[arraynum];
		namae.text=godde.myData._iUser.rankname_easy[arraynum];
		nichiji.text=godde.myData._iUser.ranknichiji_easy[arraynum];
		stagename.text=godde.myData._iUser.rankstage_easy[arraynum];
	}
		if(godde.nannidotype==2){
		stagesprren.sprite=stagesprite[godde.myData._iUser.ranktype_death[arraynum]];
		scorenum.allnum=godde.myData._iUser.rankscore_death[arraynum];
		namae.text=godde.myData._iUser.rankname_death[arraynum];
		nichiji.text=godde.myData._iUser.ranknichiji_death[arraynum];
		stagename.text=godde.myData._iUser.rankstage_death[arraynum];
	}

		// ranksprite needs one sprite per row index.
		ranksprren.sprite=ranksprite[arraynum];}
	}

}
