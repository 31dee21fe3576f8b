using UnityEngine;

[ExecuteInEditMode]
public class eu_textshadow : MonoBehaviour {

	public TextMesh txt;
	string moji_old;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Copies only when the text changes. It runs in the editor too.
		if (txt.text != moji_old) {
			GetComponent<TextMesh> ().text = txt.text;
			moji_old = txt.text;
		}
	}
}
