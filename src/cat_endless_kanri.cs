/*
 * Endless-mode controller built on cat_basic, whose Update simply hands each frame to the base run
 * method.
 */
using UnityEngine;
using UnityEngine.UI;
public class cat_endless_kanri:cat_basic{
	public GameObject[] arrays_easy;
	public GameObject[] arrays_normal;
	public GameObject[] arrays_hard;
	public GameObject[] arrays_inferno;
	void Start (){
	}
	void Update (){
		if(sct==0){//最初に一回きり
		}
		run();//これをされないとシナリオが進まない
	}
}
