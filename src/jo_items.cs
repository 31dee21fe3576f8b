/*
 * A spinning pickup: when the hero touches it, a health item adds 100 life, sounds play and the
 * state turns 1000, so the next Update fires shot 0 and destroys it.
 */
using UnityEngine;

public class jo_items : ud_basic
{
	void Start () 
	{
	
	}

	void Update()
	{
		transform.Rotate(Vector3.up * 360 * Time.deltaTime);

		if(chr.sct == 1000)
		{
			shoottama_id(0,0,1,0);

			Destroy(gameObject);
		}
	}

	private void OnTriggerEnter(Collider aite)
	{
		if(aite.gameObject.tag == "hero" && chr.sct < 1000)
		{
			jo_hero hero = aite.GetComponent<jo_hero>();
			if(chr.objtype == "health")
			{
				hero.chr.life += 100f;
			}

			playsnd("snd_getitem");
			playsnd("snd_getbullet");
			movesct(1000);
		}
	}
}
