/*
 * Runs a mouse-look controller: mouse input builds a smoothed rotation of chr.pos_t[0], the lever
 * moves the character flat relative to that view, a ray from the screen center places aimat, and
 * holding keyz fires toward aimat every 0.08 s. R reloads the scene and Escape toggles cursor
 * locking.
 */
using UnityEngine;

public class pi_hero : ud_basic
{
	public Transform aimat;
	public LayerMask aimmask;
	private float gungrd;

	private Vector3 rawrotate = Vector3.zero;
	private bool mouselocked = true;

	public float camspd = 3;
	private Vector3 camerarotate = Vector3.zero;

	private Vector3 neraupoint = Vector3.zero;

	// Update is called once per frame
	void Update()
	{
		uniquerun();
		run();
	}

	void uniquerun()
	{
		manualmove();
		raycasting();
		character_pink();
		debug_com();
	}

	void debug_com()
	{
		if (Input.GetKeyUp(KeyCode.R))
		{
			Application.LoadLevel(Application.loadedLevel);
		}
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			mouselocked = !mouselocked;
		}
	}

	void manualmove()
	{
		if(mouselocked)
		{
			Cursor.lockState = CursorLockMode.Locked;
		}
		if(!mouselocked)
		{
			Cursor.lockState = CursorLockMode.None;
		}
		rawrotate += new Vector3(Input.GetAxis("Mouse Y") * -1 * camspd , Input.GetAxis("Mouse X") * camspd , 0);
		// Pitch is kept between -45 and 50 degrees; yaw is unbounded.
		rawrotate.x = Mathf.Clamp(rawrotate.x, -45, 50);

		// Exponential smoothing: at 60 fps each frame closes a quarter of the gap to rawrotate.
		camerarotate += (rawrotate - camerarotate) * 15 * Time.deltaTime;
		chr.pos_t[0].localRotation = Quaternion.Euler(camerarotate);


		//カメラのまえうしろと左右をXとZの方向に換える
		Vector3 lever = chr.godde.leverdir;
		lever.z = lever.y;
		lever.y = 0;


		Vector3 dir = chr.pos_t[0].TransformDirection( lever) ;
		dir.y = 0;
		// y is cleared before normalizing, so looking up or down does not slow walking; any lever
		// tilt gives full speed chr.spd, and no tilt gives zero.
		dir = dir.normalized;
		chr.selfmoving = dir * chr.spd;
	}

	void raycasting()
	{
		Ray r = Camera.main.ScreenPointToRay(new Vector3( Camera.main.pixelWidth / 2, Camera.main.pixelHeight / 2 , 0 ) );

		RaycastHit hit;
		if(Physics.Raycast(r.origin,r.direction, out hit, 30, aimmask))
		{
			neraupoint = hit.point;
		}
		else
		{
			// With no hit within 30 units, the aim point sits 30 units along the ray.
			neraupoint = r.origin + r.direction * 30;
		}


		// aimat eases toward the aim point at a rate of 20 per second rather than jumping.
		aimat.position = aimat.position + (neraupoint - aimat.position) * 20 * Time.deltaTime;
	}

	void character_pink()
	{
		if (chr.godde.keyz > 0)
		{
			gungrd -= Time.deltaTime;

			if(gungrd < 0)
			{
				gungrd = 0.08f;

				chr.pos_t[1].LookAt(aimat.position);
				// After pointing the muzzle at aimat, randXY adds a random spread before the shot.
				chr.pos_t[1].Rotate(randXY(1,-1));

				shoottama_id(0,1,1,2);
			}

		}
	}

}
