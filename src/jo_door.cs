/*
 * Drives a door's open animation. The door counts as unlocked once its keys object is gone. At
 * start it finds its camera zone by testing its position against every ud_camerazone, and the last
 * match wins. While unlocked, it opens only when the hero is inside that zone and near the door,
 * and closes otherwise.
 */
using UnityEngine;

public class jo_door : MonoBehaviour
{
	ud_basic hr;
	public GameObject keys;
    public bool open;
	public Animator anim;
	Vector3 pos;
	ud_camerazone myzone;
	
	/// <summary>
	/// Compared with squared distance, so 2 opens within about 1.41 units.
	/// </summary>
	public float kyori=2;
    
	// Use this for initialization
	void Start () 
	{
		hr=GameObject.Find("hero").GetComponent<ud_basic>();
        searchboxes();
	}

    void searchboxes()
    {
        ud_camerazone[] zones=(ud_camerazone[])FindObjectsOfType(typeof(ud_camerazone));
        for(int i=0;i<zones.Length;i++ )
        {
            if (zones[i].check_inner(transform.position))
            {
                myzone = zones[i];
            }
        }
    }
    
	// Update is called once per frame
	void Update () 
	{
        if (keys == null)
        {
            // open is never set back to false, so once keys is gone the door stays unlocked.
            open = true;
        }
        if (open)
        {
            Vector3 hfvec = hr.transform.position - transform.position;
            if (myzone.inner)
            {
                if (hfvec.sqrMagnitude < kyori)
                {
                    anim.SetBool("open", true);
                }
                if (hfvec.sqrMagnitude >= kyori)
                {
                    anim.SetBool("open", false);
                }
            }
            if (!myzone.inner)
            {
                anim.SetBool("open", false);
            }
        }
    }
}
