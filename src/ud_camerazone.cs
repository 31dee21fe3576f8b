/*
 * Defines a box zone from the object's position and scale. Each frame it tests whether the hero is
 * inside and, if so, pushes its limits, rotation and offset onto the camera controller.
 * check_inner runs the same test on x and z only, so other scripts can find which zone holds a
 * point.
 */
using UnityEngine;

public class ud_camerazone : MonoBehaviour
{
	public ud_camera cam;
	public  Transform tgt;
	
	public bool inner=false;
	
	public int strength;
	
	public ud_cameralimits lmt;
	
	void Start () 
	{
		cam=GameObject.Find("camera_control").GetComponent<ud_camera>();
		tgt= GameObject.Find("hero").transform;
	}
	
	public bool check_inner(Vector3 pos)
	{
		bool hfbol=false;
		// localScale is the full box size, so a zone scaled (10,4,6) at the origin spans x -5..5
		// and z -3..3; bounds are exclusive and rotation is ignored.
		Vector3 haba=transform.localScale/2;
        if (pos.x > transform.position.x - haba.x)
        if (pos.x < transform.position.x + haba.x)
        if (pos.z > transform.position.z - haba.z)
        if (pos.z < transform.position.z + haba.z)
        {
            hfbol = true;
        }
        return hfbol;
	}
	
	void Update () 
	{
		inner=false;
		Vector3 haba=transform.localScale/2;
		if(tgt.position.x>transform.position.x-haba.x)
		if(tgt.position.x<transform.position.x+haba.x)
		if(tgt.position.y>transform.position.y-haba.y)
		if(tgt.position.y<transform.position.y+haba.y)
		{
			if(tgt.position.z>transform.position.z-haba.z)
			if(tgt.position.z<transform.position.z+haba.z)
			{
				inner=true;
			}
		}
		
		// Nothing is restored on exit, so the camera keeps the last zone's settings; with
		// overlapping zones, the one updated last in a frame wins.
		if(inner)
		{
			cam.limitation[0]=lmt.tgtlimit_in;
			cam.limitation[1]=lmt.tgtlimit_out;
			cam.transform.rotation=Quaternion.Euler(lmt.rol);
			cam.offset=lmt.offsetpos;
		}
    }
	
}

/// <summary>
/// Per-zone camera settings, editable in the inspector; rol holds Euler angles in degrees.
/// </summary>
[System.Serializable]
public class ud_cameralimits
{
	public Vector3 tgtlimit_in=Vector3.zero;
	public Vector3 tgtlimit_out=Vector3.zero;
	public Vector3 offsetpos=Vector3.zero;
	public Vector3 rol=Vector3.zero;
}
