/*
 * Scales the first 63 children between 1.2 and 0. They shrink when fadeout is false and grow when
 * it is true, at 4 units per second, so each child takes 0.3 s. Children start in waves from both
 * ends toward the middle at 120 indices per second.
 */
using UnityEngine;

public class eu_fadeout : MonoBehaviour {

	public bool fadeout;

	float grd;

	/// <summary>
	/// Needs at least 63 children, because GetChild throws otherwise.
	/// </summary>
	Transform[] trs = new Transform[63];
	bool[] go = new bool[63];
	float[] siz = new float[63];
	// Use this for initialization
	void Start () {
		for( int i = 0 ; i < trs.Length ; i++ )
		{
			if( fadeout == false )
			{
				siz[i] = 1.2f;
			}
			if( fadeout == true )
			{
				siz[i] = 0;
			}
			trs[i] = transform.GetChild(i).transform;
		}
	}
	
	// Update is called once per frame
	void Update () {
		grd += Time.deltaTime;
		for( int i = 0 ; i < trs.Length ; i++ )
		{
			// After 0.1 s the ceiling is 12, so indices 0 to 12 and 51 to 62 are running.
			if( i <= Mathf.CeilToInt( grd * 120 ) )
			{
				go[i] = true;
			}
		}
		for( int i = trs.Length-1 ; i > 0 ; i-- )
		{
			if( i >= 63 - Mathf.CeilToInt( grd * 120 ) )
			{
				go[i] = true;
			}
		}

		for( int i = 0 ;  i < trs.Length ; i++ )
		{
			if( go[i] == true )
			{
				if( fadeout == false )
				{
					siz[i] -= 4 * Time.deltaTime;
					if( siz[i] < 0 )
					{
						siz[i] = 0;
					}
				}
				if( fadeout == true )
				{
					siz[i] += 4 * Time.deltaTime;
					if( siz[i] > 1.2f )
					{
						siz[i] = 1.2f;
					}
				}

				trs[i] = transform.GetChild(i).transform;
				trs[i].localScale = new Vector3( siz[i] , siz[i] , siz[i] );
			}
		}
	}
}
