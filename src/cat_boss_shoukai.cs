/*
 * Slows game time to a tenth after 0.1 s, restores it 3 real seconds later and destroys itself;
 * unscaled time keeps its own timer unaffected.
 */
using UnityEngine;

public class cat_boss_shoukai : MonoBehaviour
{
	public	AudioSource aud;
	
	public	GameObject kurasa;
	public	GameObject	telop;
	int sct;
	float grd;
	
	// Update is called once per frame
	void Update ()
	{
		grd+=Time.unscaledDeltaTime;
		if(sct==0)
		{
		if(grd>0.1f)
		{
			Time.timeScale=0.1f;
		}
		movesct(1,3.0f);
		}
		if(sct==1)
		{
			Time.timeScale=1.0f;
			Destroy(gameObject);
		}
		}
	void movesct(int mokusct,float mokugrd=0)
	{
		if(grd>=mokugrd)
		{
			sct=mokusct;
			grd=0;
		}
	}
}
