/*
 * Holds back a spawn until the camera zone that holds its start position reports inner, then moves
 * by movemen per second in local space until its y is below hann_i.y. It then plays the spawn
 * sound and an optional warning prefab after 0.05 s, and at 0.8 s creates prefab_spwn[0], parents
 * it to yokoscroll or to its own parent, and destroys itself. spawnstart tracks the phase: 0
 * waiting, 1 armed, 2 warned, 3 done.
 */
using UnityEngine;


public class jo_spawner : MonoBehaviour
{
	private ud_camerazone myzone;
	public Transform setko;
	public Transform anotherpos;
	public int prefab_movepattern;

	public Transform campos;
	public Vector3 hann_i = new Vector3(4, 8, 10);
	public Vector3 movemen = new Vector3(0, -1, 0);

	private Vector3 pos;
	private Vector3 spawnhanni;
	private int spawnstart;
	private float jikan;

	public GameObject[] prefab_spwn = new GameObject[1];
    public bool betsu = false;


	
	// Use this for initialization
	void Start ()
	{
		campos = Camera.main.transform;
		pos = transform.position;
		searchboxes();
	}

	void searchboxes()
	{
		ud_camerazone[] zones = FindObjectsOfType(typeof(ud_camerazone)) as ud_camerazone[];
		for (int a = 0; a < zones.Length; a++)
		{
			// If zones overlap, the last one containing the position wins.
			if(zones[a].check_inner(pos))
			{
				myzone = zones[a];
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		//どっかの判定ボックス内に侵入したら
        if (spawnstart == 0)
        {
            if (myzone.inner)
            {

                //ここを通った次のフレームでスポーン開始
                if (spawnstart == 0)
                {
                    transform.Translate(movemen * Time.deltaTime);
                }

                pos = transform.position;
                if (conparepos())
                {
                    transform.position = pos;

                    spawnstart = 1;
                }
            }
        }

		//ちょっと時間おいてスポーン
		if(spawnstart > 0)
		{
			// jikan counts from arming, so both delays are measured from the same moment.
			jikan += Time.deltaTime;
			Vector3 p = transform.position;
			Quaternion q = transform.rotation;

			//演出用ディレイ(スポーン音とか)
			if (spawnstart == 1 && jikan > 0.05f)
			{
				GameObject.Find("snd_spawn").GetComponent<AudioSource>().Play();

				if(prefab_spwn.Length > 1 && prefab_spwn[1] != null)
				{
					Instantiate(prefab_spwn[1],p,q);
				}
				spawnstart = 2;
			}
			if (spawnstart == 2 && jikan > 0.8f)
			{
                GameObject g = Instantiate(prefab_spwn[0], p, q);
                if(betsu)
				{
                    g.transform.parent = GameObject.Find("yokoscroll").transform;
                }
                if (!betsu)
                {
                    g.transform.parent = transform.parent;
                }

				Destroy(gameObject);
				spawnstart = 3;
			}
		}



	}

	private bool conparepos()
	{
		spawnhanni = hann_i;
		bool ok = false;
		// Only the y of hann_i is used; with the default 8, a spawner already below y = 8 arms on
		// its first frame inside the zone.
		if (pos.y < spawnhanni.y)
		{
			ok = true;
		}

		return ok;
	}
}
