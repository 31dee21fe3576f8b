/*
 * Shows the hit effects of the linked character on this sprite: a tint through the shader property
 * _Tenmetsu while tenmetsu_flash is positive, and a blink while tenmetsu_visi is positive.
 */
using UnityEngine;

public class eu_tenmetsu : MonoBehaviour {

	SpriteRenderer spr;
	public eu_basic affectchr;

	void Start(){
		spr = GetComponent<SpriteRenderer> ();
	}

	// Update is called once per frame
	void Update () {
		if (affectchr == null) {
			return;
		}

		Color tenme_ka = new Color (0.0f, 0.0f, 0, 0);

		if (affectchr.tenmetsu_flash > 0) {
			tenme_ka = new Color (0.5f, 0.3f, 0, 0);

			// Alternates the two tints every 0.03 of the tenmetsu_flash value.
			if(affectchr.tenmetsu_flash %0.06f<0.03f){
				tenme_ka = new Color (0.2f, 0.1f, 0, 0);
			}
		}

		spr.material.SetColor ("_Tenmetsu", tenme_ka);



		if (affectchr.tenmetsu_visi > 0) {
			spr.enabled = true;
			if(Time.time %0.08f<0.04f){
				spr.enabled = false;
			}
			// Below 0.1 the sprite is forced visible, so it is not left hidden when blinking ends.
			if (affectchr.tenmetsu_visi < 0.1f) {
				spr.enabled = true;

			}
		}
	}
}
