using UnityEngine;

/// <summary>
/// Plays the AudioSource on its object; fadeout lowers the volume to 0 over fadebyou seconds of
/// unscaled time, then stops it.
/// </summary>
public class ud_sound : MonoBehaviour {
	public bool fadeout;
	public float fadebyou = 1;

	public void sndplay (Vector3 pos) {
		AudioSource aud = GetComponent<AudioSource> ();
		transform.position = pos;
		aud.volume = 1;
		fadeout = false;
		aud.Play ();
	}

	public void sndstop () {
		GetComponent<AudioSource> ().Stop ();
	}

	void Update () {
		if (fadeout) {
			AudioSource aud = GetComponent<AudioSource> ();
			aud.volume -= Time.unscaledDeltaTime / fadebyou;
			if (aud.volume <= 0) {
				aud.volume = 0;
				aud.Stop ();
			}
		}
	}
}
