using UnityEngine;

/// <summary>
/// Scrolls the main texture offset at a constant rate per second.
/// </summary>
public class ud_uvscroller : MonoBehaviour {
	public Vector2 scrolspd;
	Vector2 scrol;
	public MeshRenderer msh;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The offset keeps growing without wrapping.
		scrol+=scrolspd*Time.deltaTime;
		msh.material.SetTextureOffset("_MainTex",scrol);
	}
}
