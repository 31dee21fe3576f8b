using UnityEngine;

/// <summary>
/// Pause menu run by the hero each frame. settingnowstate: 0 closed, 1-9 open, or the choice taken
/// (10 restart the stage, 50 title, 114514 reset the run). setgrd: unscaled seconds since the
/// state last changed.
/// </summary>
public class ud_pausemenu : MonoBehaviour {
	public int settingnowstate;
	public float setgrd;
	public GameObject panel;
	public GameObject cursor;
	public float cursor_y = 0.75f, cursor_haba = 0.5f;
	int cursornum;
	//再開・ステージやり直し・タイトルへ・最初から
	int[] sentakusi = { 0, 10, 50, 114514 };
	ud_god godde;

	void changestate (int st) {
		settingnowstate = st;
		setgrd = 0;
		if (panel != null) {
			panel.SetActive (st > 0 && st < 10);
		}
	}

	public void openmenu (int st) {
		changestate (st);
		cursornum = 0;
		Time.timeScale = 0;
	}

	public void run () {
		setgrd += Time.unscaledDeltaTime;
		if (settingnowstate <= 0 || settingnowstate >= 10) {
			return;
		}
		if (godde == null) {
			godde = GameObject.Find ("god").GetComponent<ud_god> ();
		}

		if (godde.keyup == 1) {
			cursornum--;
		}
		if (godde.keyup == -1) {
			cursornum++;
		}
		cursornum = (cursornum + sentakusi.Length) % sentakusi.Length;
		if (cursor != null) {
			Vector3 cp = cursor.transform.localPosition;
			cp.y = cursor_y - cursornum * cursor_haba;
			cursor.transform.localPosition = cp;
		}

		//Zで決定、Cで閉じる
		if (godde.keyz == 1) {
			Time.timeScale = 1;
			changestate (sentakusi [cursornum]);
		} else if (godde.keyc == 1) {
			Time.timeScale = 1;
			changestate (0);
		}
	}
}
