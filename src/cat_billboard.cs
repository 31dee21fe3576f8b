/*
 * Each frame resets the sprite's rotation to rol and, by type, shades it by depth or scales it by
 * its y angle; type 3 also mirrors it by the parent's y angle.
 */
using UnityEngine;

public class cat_billboard : MonoBehaviour
{
	public int type;
	public Vector3 rol;
	SpriteRenderer sps;
	public float deapth = 5;
	public float ratio = 0.5f;
	// Use this for initialization
	void Start ()
	{
		sps = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (sps == null)
		{
			sps = GetComponent<SpriteRenderer>();
		}
		Vector3 na = transform.rotation.eulerAngles;
		float als = 1;
		if (type == 0)
		{
			transform.rotation = Quaternion.Euler(rol);			
			// Brightness falls as z rises: with deapth 5 and ratio 0.5, z 3 gives 1 and z 5 gives
			// 0.
			float za = -(transform.position.z - deapth) * ratio;
			if (sps != null)
			{
				sps.color = new Color(za, za, za, sps.color.a);
			}
		}
		
		
		
		
		
		if (type == 1)
		{
			if ((na.y > 0) && (na.y < 180))
			{
				// Scale is 1 at y 0 or 180 and shrinks to 0.5 at y 90.
				als = 1 - ((0.5f - Mathf.Abs(na.y - 90) / 180));			
				transform.localScale = new Vector3(als, als, als);
				
			}
		}
		
		if (type == 2)
		{
			transform.rotation = Quaternion.Euler(rol);
			float za = -(transform.position.z - 1);
			if (sps != null)
			{
				sps.color = new Color(za, za, za, sps.color.a);
			}
		}
		if (type == 3)
		{
			bool hanten=false;
			// eulerAngles.y lies in 0 to 360, so only the last check decides: the sprite is
			// mirrored when y is 90 or more.
			if (transform.parent.rotation.eulerAngles.y < 90) hanten = false;
			if (transform.parent.rotation.eulerAngles.y <= -90) hanten = true;
			if (transform.parent.rotation.eulerAngles.y >= -90) hanten = false;
			if(transform.parent.rotation.eulerAngles.y >= 90) hanten = true;
			
			GetComponent<SpriteRenderer>().flipX = hanten;
			transform.rotation = Quaternion.Euler(rol);
			float za = -(transform.position.z - deapth) * ratio;
			if (sps != null)
			{
				sps.color = new Color(za, za, za, sps.color.a);
			}
		}
		
	}
}
