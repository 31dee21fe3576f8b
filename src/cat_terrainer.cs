/*
 * Sets x to minus one third of moku's z, in the editor as well; for example, z 9 gives x -3. It
 * writes only when that value changes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class cat_terrainer : MonoBehaviour
{
	public Transform moku;
	Vector3 pastpos = Vector3.zero;
	// Update is called once per frame
	void Update ()
	{
		if(moku==null){
			return;
		}
		Vector3 newpos = new Vector3(-moku.transform.position.z/3,0,0);
		if(pastpos!=newpos){
		    transform.position = newpos;
			pastpos = newpos;
		}
	}
}
