/*
 * Drifts left at the hero's scroll speed, then calls run.
 */
using UnityEngine;

public class dsm_enemy : ud_basic 
{
	dsm_hero hr;
	
	void Start () 
	{
		hr=GameObject.Find("hero").GetComponent<dsm_hero>();
	}
	
	void Update () 
	{
		chr.selfmoving.x=-hr.scrollspd;
		run();
	}
}
