/*
 * Overwrites the object's rotation every frame in up to three passes, with later ones winning:
 * facing the main camera, resetting to identity when fix is set, and following seigenn_oya's
 * rotation minus the offset captured in Start.
 */
using UnityEngine;

public class ud_billboard : MonoBehaviour {

	public bool fix = true;
	public bool tomaincamera;
	public bool rolseigen;
	public int seigen_rol = 15;
	public Transform seigenn_oya;
	Vector3 seigen_sa;
	Quaternion nowrotate;

	// Use this for initialization
	void Start () {
		nowrotate = transform.rotation;
		if (rolseigen == true) {
			seigen_sa = seigenn_oya.rotation.eulerAngles - transform.rotation.eulerAngles;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (tomaincamera == true) {
			transform.LookAt (Camera.main.transform.position);
		}
		if (fix == true) {
			transform.rotation = Quaternion.identity;
		}
		if (rolseigen == true) {
			Vector3 keta = seigenn_oya.rotation.eulerAngles - seigen_sa;
		//ドットのズレが直らないのでseigen_rol度で丸める
		int ketac = Mathf.CeilToInt (keta.z);
			// For example, 37° with seigen_rol 15 becomes 30°. The remainder keeps its sign, so
			// -37 becomes -30.
			ketac -= ketac % seigen_rol;
		keta.z = ketac;
		transform.rotation = Quaternion.Euler (keta);
		}
	}

	void OnPreRender () {
	}
	void OnPostRender () {
	}

}
