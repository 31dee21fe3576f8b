/*
 * Pressing K captures the finished frame into a texture, encodes it to PNG bytes, counts the
 * capture and destroys the texture.
 */
using UnityEngine;
using System.Collections;

public class scrnsht : MonoBehaviour 
{
	int count=0;

	void Update () 
	{
		if(Input.GetKeyDown("k"))
		{
			StartCoroutine(ScreenshotEncode());
		}
	}
	
	IEnumerator ScreenshotEncode()
    {
		// Waiting for end of frame lets ReadPixels read the completed image.
		yield return new WaitForEndOfFrame();
		
		Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, false);
		texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0,0);
		texture.Apply();
		
		yield return 0;
		byte[] bytes=texture.EncodeToPNG();
		
		count+=1;
        Object.DestroyObject(texture);
    }
}
