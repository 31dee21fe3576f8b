using UnityEngine;

public class cat_changesprite : MonoBehaviour
{
	//入れ替え先の、子スプライトレンダラー
	public	SpriteRenderer	modesprren;
	public	Sprite[]		modespr;
	//最終的にスプライトを決定する数
	public	int				spritenum;
	public	int				nantoka;
	public	SpriteRenderer	sprren_hide;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	/// <summary>
	/// Both arrays must cover spritenum; nantoka values other than 0 or 1 leave sprren_hide as it
	/// is.
	/// </summary>
	public	void henkasprite()
	{
		modesprren.sprite=modespr[spritenum];
		if(nantoka==0){sprren_hide.enabled=false;}
		if(nantoka==1){sprren_hide.enabled=true;}
	}
	// Update is called once per frame
	void Update ()
	{
	
	}
}
