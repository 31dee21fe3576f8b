/*
 * At Start, sets the main texture tiling to the object's x and y scale divided by bai, so scale
 * (4, 2) with bai 2 gives tiling (2, 1).
 */
using UnityEngine;


public class jo_ita : MonoBehaviour
{
	private Vector3 lossc = Vector3.zero;
	public float bai = 1;

	// Use this for initialization
	void Start () 
	{
		setloop();
	}

	void Update()
	{

	}


	void setloop()
	{
		if (transform.localScale.y != lossc.y || transform.localScale.x != lossc.x)
		{
			lossc = transform.localScale;
			GetComponent<Renderer>().material.SetTextureScale("_MainTex", new Vector2(lossc.x / bai, lossc.y / bai));
		}
	}
}
