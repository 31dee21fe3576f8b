/*
 * Flip-book animation advancing one animat frame every animspd seconds, looping to loopin or
 * destroying the object at the end.
 */
using UnityEngine;

public class cat_rollanimation : MonoBehaviour
{
	SpriteRenderer spr;
	public	Sprite[] animat;

	public 	float animspd=0.1f;
	public int loopin;
	float animgrd=0;
	int	animlength=1;
	int animnow;
	public	bool enddestroy;
	public	bool randomstart;

	// Use this for initialization
	void Start ()
	{
		spr=this.gameObject.GetComponent<SpriteRenderer>();
		animlength=animat.Length;
		if(randomstart)
		{
			animnow=UnityEngine.Random.Range(0,animlength);
		}
	}
	//他の継承されたクラスからもこれが実行できるようにしてね。
	public	void run()
	{
		if(animat.Length==0){return;}
		if( spr==null){return;}
		animgrd+=Time.deltaTime;
		if(animgrd>animspd)
		{
			// Resetting to 0 drops leftover time, so each frame lasts slightly over animspd.
			animgrd=0;
			animnow++;
			if(animnow>=animlength)
			{
				if(enddestroy)
				{
					// Destroy takes effect after the frame, so the sprite is still set below;
					// loopin must be a valid index.
					Destroy(this.gameObject);
				}
				animnow=loopin;
			}
			spr.sprite=animat[animnow];
			
		}
	}
	// Update is called once per frame
	void Update ()
	{
		run();
	}
}
