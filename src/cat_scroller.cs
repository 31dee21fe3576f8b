/*
 * Moves the local position by spd each second. With looping on, x wraps between loopx[0] and
 * loopx[1] and the overshoot is kept.
 */
using UnityEngine;

public class cat_scroller : MonoBehaviour
{
	public Vector3 spd;
	public float[] loopx;
	public bool loopenable = false;
	public bool loopmuki = false;
	// Update is called once per frame
	void Update ()
	{
		Vector3 newPos = transform.localPosition;
		newPos += spd*Time.deltaTime;
		if(loopenable==true){
			if(loopmuki==false){
			    if (newPos.x > loopx[1])
			    {
			    	// For example, with loopx {-10, 10}, x reaching 10.3 wraps to -9.7. The
			    	// leftward branch mirrors this.
			    	float amari = newPos.x - loopx[1];
			    	newPos.x = loopx[0] + amari;
			    }
			}
			if(loopmuki==true){
			    if (newPos.x < loopx[0])
			    {
			    	float amari = newPos.x - loopx[0];
			    	newPos.x = loopx[1] + amari;
			    }
			}
		}
		transform.localPosition = newPos;
	}
	/// <summary>
	/// Eases spd.x toward dest at dosuu per second and snaps to dest rather than passing it. It
	/// needs a call every frame to get there.
	/// </summary>
	public void dectospd(float dosuu=1,float dest=0){
		if(spd.x > dest){
			spd.x-=dosuu*Time.deltaTime;
			if(spd.x <=dest){
				spd.x = dest;
			}
		}
		if(spd.x < dest){
			spd.x+=dosuu*Time.deltaTime;
			if(spd.x >=dest){
				spd.x = dest;
			}
		}
	}
	void looper(){
		Vector3 pos = transform.position;
	}
}
