/*
 * Base behaviour for scripted objects: a subclass calls run() every frame, which advances the step
 * timer grd, decays tenmetsu and applies selfmoving in local space and selfmoving_abs in world
 * space. Subclasses drive a step sequence through sct, switch steps with movesct and fire per-step
 * setup with do_once or do_second, which all read grd. Other helpers ease velocities toward
 * targets, turn a transform about z, toggle gam_tr objects and spawn prefabs with an optional
 * lifetime.
 */
using UnityEngine;
using System.Xml.Schema;
using System;
using System.Xml.Serialization;

public class cat_basic : MonoBehaviour
{
	//てんめつ型
	//0通常
	//1てんめつ中
	
	public string charatype;
	public Transform[] pos_tr;
	public GameObject[] gam_tr;
	public SpriteRenderer[] sprren;
	public Sprite[] spr;
	public int sct;
	public float grd;
	/// <summary>
	/// One-shot flags behind do_once and do_second; movesct clears both so each new step can fire
	/// its setup again.
	/// </summary>
	private bool hajime;
	private bool hajime_2;
	public float tenmetsu;
	public float life=100;
	public float spd=5;
	public	float firstlife=100;
	public Vector3 selfmoving=Vector3.zero;
	public Vector3 selfmoving_abs=Vector3.zero;

	public Vector3 selfrotate=Vector3.zero;
	public Vector3 firstrotate=Vector3.zero;
	public bool manualrotate;

	void Start ()
	{
		selfrotate=transform.rotation.eulerAngles;
	}
	
	public	void	run()
	{
		//もし継承先で継承先のスタートが使われてたら、ここは呼ばないといけないぜ
		sectioncheck ();
		tenmetsu=Mathf.Clamp01(tenmetsu-Time.deltaTime);
		// Translate without a space argument moves along the object's own axes; the next line
		// moves along world axes, so both velocities add each frame.
		transform.Translate(selfmoving*Time.deltaTime);
		transform.Translate(selfmoving_abs*Time.deltaTime,Space.World);
		if(manualrotate)
		{
			transform.rotation=Quaternion.Euler(selfrotate);
		}
	}
	
	/// <summary>
	/// Moves hairu toward dest by dosuu per second and never past it. Example: hairu 1, dosuu 4, a
	/// 0.1 s frame and dest 0 give 0.6; from 0.2 the step reaches -0.2 and is snapped to 0. A value
	/// landing on dest fails the second test, so only one branch acts per call.
	/// </summary>
	public	float	kazu_dec(float hairu,float dosuu,float dest=0)
	{
		if(hairu>=dest)
		{
			hairu-=dosuu*Time.deltaTime;
			
			//0より-の方に行き過ぎちゃった時
			if(hairu<dest)
			{
				hairu=dest;
			}
		}
		
		if(hairu<dest)
		{
			hairu+=dosuu*Time.deltaTime;
			
			//0より+の方に行き過ぎちゃった時
			if(hairu>=dest)
			{
				hairu=dest;
			}
		}
		return hairu;
	}
	
	
	public	void	selfmoving_dec_x(float dosuu,float dest=0)
	{
		if(selfmoving.x>=dest)
		{
			selfmoving.x-=dosuu*Time.deltaTime;
			
			//0より-の方に行き過ぎちゃった時
			if(selfmoving.x<dest)
			{
				selfmoving.x=dest;
			}
		}
		
		if(selfmoving.x<dest)
		{
			selfmoving.x+=dosuu*Time.deltaTime;
			
			//0より+の方に行き過ぎちゃった時
			if(selfmoving.x>=dest)
			{
				selfmoving.x=dest;
			}
		}
	}
	
	public	void	selfmoving_dec_y(float dosuu,float dest=0)
	{
		if(selfmoving.y>=dest)
		{
			selfmoving.y-=dosuu*Time.deltaTime;
			
			//0より-の方に行き過ぎちゃった時
			if(selfmoving.y<dest)
			{
				selfmoving.y=dest;
			}
		}
		
		if(selfmoving.y<dest)
		{
			selfmoving.y+=dosuu*Time.deltaTime;
			
			//0より+の方に行き過ぎちゃった時
			if(selfmoving.y>=dest)
			{
				selfmoving.y=dest;
			}
		}
	}
	public	Vector3	randxy(float yoko,float tate)
	{
		return new  Vector3(UnityEngine.Random.Range(-yoko,yoko),UnityEngine.Random.Range(-tate,tate),0);
		}
		
	public	float	randrange(float yoko)
	{
		return UnityEngine.Random.Range(-yoko,yoko);
	}
	public	void	wakegamtr(int k)
	{
		if(gam_tr[k]!=null)
		{
			gam_tr[k].SetActive(true);
		}
	}
	public	void	slpgamtr(int k)
	{
		if(gam_tr[k]!=null)
		{
			gam_tr[k].SetActive(false);
		}
	}
	public void mutegamtr_hitbox(int k)
	{
		if (gam_tr[k] != null)
		{
			gam_tr[k].GetComponent<Collider2D>().enabled = false;
		}
	}
	/// <summary>
	/// A deathtime of zero or below, the default -1 included, leaves the spawned object alive.
	/// </summary>
	public	void	emit_prefab_from_postr(GameObject emitpre,int postr_num,float deathtime=-1)
	{
		if((emitpre!=null)&&(pos_tr[postr_num]!=null))
		{
			GameObject em=Instantiate(emitpre,
			                                      pos_tr[postr_num].position,
			                                      pos_tr[postr_num].rotation);
			
			if(deathtime>0)
			{
				Destroy(em,deathtime);
			}
		}
	}
	
	public	void	selfmoving_dec_abs_y(float dosuu,float dest=0)
	{
		if(selfmoving_abs.y>=dest)
		{
			selfmoving_abs.y-=dosuu*Time.deltaTime;
			
			//0より-の方に行き過ぎちゃった時
			if(selfmoving_abs.y<dest)
			{
				selfmoving_abs.y=dest;
			}
		}
		
		if(selfmoving_abs.y<dest)
		{
			selfmoving_abs.y+=dosuu*Time.deltaTime;
			
			//0より+の方に行き過ぎちゃった時
			if(selfmoving_abs.y>=dest)
			{
				selfmoving_abs.y=dest;
			}
		}
		
	}
	public	void	selfmoving_dec_abs_x(float dosuu,float dest=0)
	{
		if(selfmoving_abs.x>=dest)
		{
			selfmoving_abs.x-=dosuu*Time.deltaTime;
			
			//0より-の方に行き過ぎちゃった時
			if(selfmoving_abs.x<dest)
			{
				selfmoving_abs.x=dest;
			}
		}
		
		if(selfmoving_abs.x<dest)
		{
			selfmoving_abs.x+=dosuu*Time.deltaTime;
			
			//0より+の方に行き過ぎちゃった時
			if(selfmoving_abs.x>=dest)
			{
				selfmoving_abs.x=dest;
			}
		}
	}
	
	/// <summary>
	/// The step changes only once grd has reached _grd, so calling this every frame with a wait
	/// acts as a delayed jump; with the default 0 it switches at once.
	/// </summary>
	public	void	movesct(int _sec,float _grd=0)
	{
		if(grd>=_grd)
		{
			grd=0;
			sct=_sec;
			hajime=false;
			hajime_2=false;
		}
		
	}
	/// <summary>
	/// True on the first call in the current step where grd has reached taimu, then false until
	/// movesct resets hajime; do_second keeps its own flag for a second one-shot moment.
	/// </summary>
	public	bool	do_once(float taimu=0)
	{
		bool na=false;
		
		//このflameでdo_oneを通過するかどうかが得られて、なおかつ次のflameから先はhajimeは強制trueになるっぽい？
		if(grd>=taimu
		   &&(hajime==false))
		{
			hajime=true;
			na=true;
		}
		return	na;
	}
	public	bool	do_second(float taimu=0)
	{
		bool na=false;
		
		//このflameでdo_oneを通過するかどうかが得られて、なおかつ次のflameから先はhajimeは強制trueになるっぽい？
		if(grd>=taimu
		   &&(hajime_2==false))
		{
			hajime_2=true;
			na=true;
		}
		return	na;
	}	
	
	void	sectioncheck()
	{
		grd+=Time.deltaTime;
	}
	
	/// <summary>
	/// Angle from me to you in the xy plane, 0 to 360 counterclockwise from +x. The cross product's
	/// z equals minus the y offset, so targets below get 360 minus the unsigned angle: straight up
	/// gives 90, straight down 270.
	/// </summary>
	public float getZdir(Vector3 me, Vector3 you)
	{
		Vector3 a = you - me;
		Vector2 a2 = new Vector2(a.x, a.y);
		Vector2 b = Vector2.right;
		float dir= Vector2.Angle(a2, b);
		if (Vector3.Cross(a2, b).z > 0) dir = 360f - dir;
		return dir;
	}
	/// <summary>
	/// Turns trs about z by at most spee_360delta full turns per second, keeping its x and y
	/// angles; at 1.0 and a 0.02 s frame that is 7.2 degrees. Returns true once under one degree
	/// remains, so callers can poll it each frame.
	/// </summary>
	public bool turn2pos(Transform trs, Vector3 pos, float spee_360delta= 1.0f)
	{
		bool na = false;
		Vector3 k = trs.rotation.eulerAngles;
		float p = getZdir(trs.position, pos);
		
		k.z = Mathf.MoveTowardsAngle(k.z, p, spee_360delta * 360f * Time.deltaTime);
		
		if (Mathf.Abs(Mathf.DeltaAngle(k.z, p)) < 1)
		{
			na = true;
		}
		
		trs.rotation = Quaternion.Euler(k);
		
		return na;
	}
	public bool turn2dir(Transform trs, float dir, float spee360td = 1.0f)
	{
		bool na = false;
		Vector3 k = trs.rotation.eulerAngles;
		float p = dir;
		
		k.z = Mathf.MoveTowardsAngle(k.z, p, spee360td * 360f * Time.deltaTime);
		
		if (Mathf.Abs(Mathf.DeltaAngle(k.z, p)) < 1)
		{
			na = true;
		}
		
		trs.rotation = Quaternion.Euler(k);
		
		return na;
	}
	//基本変数に実装されたオリジナルのインスタンス化のメソッド。
	public void emit(GameObject pref, Vector3 pos, Vector3 rol ,float death = -1)
	{
		GameObject em = Instantiate(pref,
		                                        pos,
		                                        Quaternion.Euler(rol));
		if (death > 0)
		{
			Destroy(em, death);
		}
	}
	public void emittrans(GameObject pref, Transform trs, float death = -1)
	{
		GameObject em = Instantiate(pref,
		                                        trs.position,
		                                        trs.rotation);
		if (death > 0)
		{
			Destroy(em, death);
		}
	}
	public void emittrans_rol(GameObject pref, Transform trs,float roloffset=0, float death = -1)
	{
		Vector3 na = trs.rotation.eulerAngles;
		na.z += roloffset;
		GameObject em = Instantiate(pref,
		                                        trs.position,
		                                        Quaternion.Euler(na));
		if (death > 0)
		{
			Destroy(em, death);
		}
	}
}
