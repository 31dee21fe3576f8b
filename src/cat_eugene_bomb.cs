using UnityEngine;

public class cat_eugene_bomb : MonoBehaviour
{
	public	Sprite[]	sprrrr;
	// Use this for initialization
	void Start ()
	{
		SpriteRenderer sp = GetComponent<SpriteRenderer> ();
		// Random.Range with integers excludes the maximum, so every sprite can be picked; an empty
		// array throws.
		sp.sprite = sprrrr [Random.Range (0, sprrrr.Length)];
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
