using UnityEngine;

[System.Serializable]
public class siraberu
{
	public string searchtext;
	public Animator searchanim;

}

/// <summary>
/// Hidden examine marker; kaisuu counts how often it has been examined.
/// </summary>
public class jo_search : MonoBehaviour
{
	public int kaisuu;

	public Animator[] anim = new Animator[1];
	public siraberu[] search_obj = new siraberu[1];
	public string text_search;
    // Use this for initialization
    void Awake()
    {
		// The marker is only a target, so its mesh is hidden at load.
		GetComponent<Renderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
