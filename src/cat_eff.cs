/*
 * Shows a visual effect that is destroyed after autokill seconds, moves by vec per second in world
 * space and steps through animat sprites. Every charatype but brave gets a random z rotation at
 * Start. The lightning type picks a new random velocity every 0.06 to 0.12 s, bounces inside a 9
 * by 7 box around the origin and stands still for the last quarter of its life.
 */
using UnityEngine;

public class cat_eff : MonoBehaviour
{
	public string charatype;
	public float autokill = 2;
	private float grd;
	public Vector3 vec;

	public SpriteRenderer spr;
	public Sprite[] animat;
	public float animspd = 0.1f;
	private float animgrd;
	private int animnow;
	private int animlength;
	public bool looping;

	private float life;
    // Use this for initialization
    void Start ()
	{
		//時間が経てば消える
		Destroy(gameObject, autokill);

		if (charatype != "brave")
		{
			transform.rotation = Quaternion.Euler(0, 0, Random.Range(0, 360));
		}
		animlength = animat.Length;
	}
	
	// Update is called once per frame
	void Update ()
	{
		grd -= Time.deltaTime;
		life += Time.deltaTime;


		//稲妻だけ独特の動き
		if (charatype == "lightning")
		{
			if(grd < 0)
			{
				grd = Random.Range(0.06f, 0.12f);
				vec = new Vector3(Random.Range(-50f, 50f), Random.Range(-50f, 50f), 0);
			}

            Vector3 p = transform.position;
			// A component flips only while it still points outward, so a bolt past the edge is not
			// turned back and forth each frame.
			if(p.x > 4.5f && vec.x > 0)
			{
				vec.x = -vec.x;
			}
            if (p.x < -4.5f && vec.x < 0)
            {
                vec.x = -vec.x;
            }
            if (p.y > 3.5f && vec.y > 0)
            {
                vec.y = -vec.y;
            }
            if (p.y < -3.5f && vec.y < 0)
            {
                vec.y = -vec.y;
            }

            //稲妻は消す前になんも動かないように
            if (life > autokill * 0.75f)
            {
                vec = Vector3.zero;
            }
        }



        
        transform.Translate( vec * Time.deltaTime, Space.World);


        animatio();
    }


    private void animatio()
    {
        if (spr == null) return;

        animgrd += Time.deltaTime;
        if (animgrd > animspd)
        {
            animgrd = 0;
            animnow++;

            // At the end a non-looping animation holds its last sprite, while a looping one
            // restarts at 0.
            if (animnow >= animlength)
            {
                animnow = animlength - 1;
                
                if(looping)
                {
                    animnow = 0;
                }
            }

            spr.sprite = animat[animnow];
        }
    }
}
