/*
 * A weapon pickup that moves by eu_basic and gives the hero its bukitype when they touch.
 */
using UnityEngine;

public class eu_weapon : eu_basic {
	eu_hero hr;
	bool frimuki_ok=true;

	float herokyori=99999f;
	public int bukitype=1;

	void Start(){
		// Requires an object named "hero".
		hr = GameObject.Find ("hero").GetComponent<eu_hero> ();

	}
	// Update is called once per frame
	void Update () {
		herokyori = (nowpos - hr.transform.position).sqrMagnitude;
		run ();
	}

	void OnTriggerStay2D(Collider2D aite){
		// Taken only while the hero's buffered action is "pick", then destroyed.
		if (aite.tag == "hero" 
			&& hr.trigga_type == "pick") {
			hr.pickweapons (bukitype);
			Destroy (gameObject);
		}
	}


}
