/*
 * Moves an object each frame by its own velocity plus an ever-growing downward gravity, and keeps
 * a section number whose timer gates section changes and one-shot actions.
 */
using UnityEngine;

public class dsm_basic : MonoBehaviour 
{
	public CharacterController chrcon;
	public int sct;
	public float grd;
	public Vector3 selfmoving_abs=Vector3.zero;
	public float grav_jumpstrength=20;
	public float grav_fallspd=40;
	public float grav_now;
	
	bool[] doonce=new bool[10];
	
	void Start () 
	{
		
	}
	
	public void run()
	{
		grd+=Time.deltaTime;
		
		// grav_now keeps falling without limit; move_abs2 adds it to the controller's move.
		grav_now-=grav_fallspd*Time.deltaTime;
		Vector3 move_abs2=selfmoving_abs;
		move_abs2.y+=grav_now;
		if(chrcon!=null)
		{
			chrcon.Move(move_abs2*Time.deltaTime);
		}
		if(chrcon==null)
		{
			transform.Translate(selfmoving_abs*Time.deltaTime,Space.World);
		}
	}
	
	public void movesct(int section,float grade=0)
	{
		// With grade 0 the switch happens at once; grd resets so the new section's timer starts at
		// zero.
		if(grd>=grade)
		{
			sct=section;
			grd=0;
		}
	}
	
	public bool do_once(float grade=0,int num=0)
	{
		bool hfbol=false;
		// doonce flags are never cleared here, so each num fires once per object.
		if(grd>=grade && !doonce[num])
		{
			doonce[num]=true;
			hfbol=true;
		}
		return hfbol;
	}
}
