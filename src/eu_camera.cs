using UnityEngine;

/// <summary>
/// Follow fields are declared here but Update does not move the camera yet.
/// </summary>
public class eu_camera : MonoBehaviour {
	Vector3 mokuhyou_pos = Vector3.zero;
	Vector3 mokuhyou_final = Vector3.zero;

	public Transform mokuhyou;

	public eu_hero tgt;

	public float ouspd = 10;

	public float movespd = 20f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
