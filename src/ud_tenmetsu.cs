/*
 * Makes a character blink and flash while its damage timers are positive. Each frame it reads
 * damaged_flick and damaged_lit from affectchr.chr. The flick timer toggles the renderer on and
 * off every tensec. The lit timer pulses a colour between full and half strength every flasec, on
 * a sprite's _Tenmetsu property or a mesh's _Emission, chosen by sprite_or_3d.
 */
using UnityEngine;

public class ud_tenmetsu : MonoBehaviour 
{
	GameObject tenmesh;
	SpriteRenderer sprr;
	MeshRenderer mshren;
	SkinnedMeshRenderer skinren;
	
	public bool sprite_or_3d;
	public bool mesh_or_skinned;
	
	public float tensec=0.06f;
    public float flasec=0.06f;
	
	public float tenbyou;
	public float flabyou;
	public ud_basic affectchr;
	
	/// <summary>
	/// Alpha is 0, so the pulse scales only RGB; the half phase gives (0.5,0.25,0,0).
	/// </summary>
	public Color flairo= new Color(1,0.5f,0,0);
	
	float flayoko;

	void Start () 
	{
		tenmesh=gameObject;
		sprr=GetComponent<SpriteRenderer>();
		mshren=GetComponent<MeshRenderer>();
		skinren=GetComponent<SkinnedMeshRenderer>();
	}
	
	void Update () 
	{
		if(affectchr==null){return;}
		tenbyou=affectchr.chr.damaged_flick;
		if(tenbyou>0)
		{	
			// Works on the copy read above; the timer on chr is read afresh next frame.
			tenbyou-=Time.deltaTime;
			
			// With tensec 0.06 the renderer is off for the first 0.03 s of each 0.06 s period and
			// on for the rest.
			if(Time.time%tensec>=tensec*0.5f)
			{
				tenmesh.GetComponent<Renderer>().enabled=true;
			}
			if(Time.time%tensec<tensec*0.5f)
			{
				tenmesh.GetComponent<Renderer>().enabled=false;
			}
		
			// Re-enables the renderer so the blink does not end invisible.
			if(tenbyou<0)
			{
				tenmesh.GetComponent<Renderer>().enabled=true;
			}
		}
		
		flabyou=affectchr.chr.damaged_lit;
		if(flabyou>0)
		{	
			flabyou-=Time.deltaTime;
			
			float hfadevalue=0;
			
			if(Time.time%flasec>=flasec*0.5f)
			{
				hfadevalue=1;
			}
			if(Time.time%flasec<flasec*0.5f)
			{
				hfadevalue=0.5f;
			}
			
			if(!sprite_or_3d)
			{
				// Using .material gives this renderer its own material instance, so others sharing
				// it are not tinted.
				sprr.material.SetColor("_Tenmetsu",flairo*hfadevalue);
			}
			
			if(sprite_or_3d)
			{
				if(mshren!=null){mshren.material.SetColor("_Emission",flairo*hfadevalue);}
				if(skinren!=null){skinren.material.SetColor("_Emission",flairo*hfadevalue);}
			}
		}
		// Clears the colour on every frame the timer is out, so the flash never stays lit.
		if(flabyou<=0)
		{
			if(!sprite_or_3d)
			{
				sprr.material.SetColor("_Tenmetsu",new Color(0,0,0,0));
			}
			if(sprite_or_3d)
			{
				if(mshren!=null){mshren.material.SetColor("_Emission",Color.black);}
				if(skinren!=null){skinren.material.SetColor("_Emission",Color.black);}
				
			}
		}
		
		tenbyou=Mathf.Max(tenbyou,0);
		flabyou=Mathf.Max(flabyou,0);
    }
	
}
