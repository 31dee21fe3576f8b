/*
 * Adds one to hr.godde.zanki when the object named hero comes near, plays sound 6, leaves a
 * two-second effect and destroys this pickup.
 */
using UnityEngine;

public class cat_1up : MonoBehaviour
{
	private cat_hero hr;
	public GameObject eff;

    // Use this for initialization
    void Start()
    {
		hr = GameObject.Find("hero").GetComponent<cat_hero>();
    }
	
	// Update is called once per frame
	void Update ()
	{
		// 25 * 0.04 is 1, so the pickup triggers once the hero is closer than 1 unit.
		if((hr.transform.position - transform.position).sqrMagnitude < 25 * 0.04f )
		{
			totta();
		}
	}

	void totta()
	{
		hr.godde.zanki++;
		hr.playsnd_num(6,transform.position);
		Destroy(Instantiate(eff,transform.position,Quaternion.identity),2);
		Destroy(gameObject);
	}
}
