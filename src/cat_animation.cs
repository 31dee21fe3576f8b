/*
 * Steps a SpriteRenderer through the animat sprites, one frame every animspd seconds, with Update
 * calling run each frame. Start must run first so that the renderer and the frame count are
 * cached.
 */
using UnityEngine;

public class cat_animation : MonoBehaviour
{
	SpriteRenderer spr;
	public Sprite[] animat;
	public float animspd=0.1f;
	float animgrd = 0;
	int animnow = 0;
	int animlength = 1;
	public int loopin = 0;
	public bool enddestroy = false;
	public bool randomstart = false;
	// Use this for initialization
	void Start ()
	{
		spr = this.gameObject.GetComponent<SpriteRenderer>();
		animlength = animat.Length;
		if(randomstart==true){
			animnow = Random.Range(0,animlength);
		}
	}
	public void run(){
		if(animat.Length==0){
			return;
		}
		if(spr==null){
			return;
		}
		animgrd +=Time.deltaTime;
		if(animgrd>animspd){
			animgrd = 0;
			animnow++;
			// Past the last frame the index returns to loopin. For example, 4 sprites with loopin
			// 1 play 1,2,3,1,2,3. With enddestroy set, the object is also destroyed at that point.
			if(animnow>=animlength){
				if(enddestroy==true){
					Destroy(this.gameObject);
				}
				animnow = loopin;
			}
		    spr.sprite = animat[animnow];
		}
	}
	// Update is called once per frame
	void Update ()
	{
		run();
	}
}
