/*
 * Calls the inherited run every frame and stores in sa the getZdir angle from this object toward
 * the origin.
 */
using UnityEngine;

public class jo_test : ud_basic
{
	public float sa;

	void Start () 
	{
	}

	void Update()
	{
		run();
		sa = getZdir(transform.position,Vector3.zero);
	}
}
