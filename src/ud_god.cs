using UnityEngine;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The run's keeper on the object named "god": key counters, the run's state and the save data. The
/// first one stays across scene loads; a later copy removes itself.
/// </summary>
public class ud_god : MonoBehaviour {
	//入力（0:離している 1:押した瞬間 2以上:押しっぱなし）
	public int keyz, keyx, keyc;
	// Signed: +1 on the first frame of up (right), -1 of down (left), growing while held.
	public int keyup, keyright;
	public Vector3 leverdir;
	// KeyCode.A, the side-view dodge.
	public int dashing_yoko;
	public bool smafo;

	//プレイ状況
	public long now_score, record_score, extendmade, nextextend_first = 100000000;
	public int zanki = 2, nowcredit, nowstage, jikitype, nannidotype, powerup_level, gametype, record_stage, ranking_kirikae, itemcnt = 3;
	public bool be_continued, be_damaged;
	//製品版フラグ（体験版のまま）
	public readonly bool seihin_ba_n = false;

	//セーブデータ
	public savedata myData = new savedata ();

	public class savedata {
		public userdata _iUser = new userdata ();
	}

	public class userdata {
		public int clearflag;
		public int stageavailable;
		public int kunshou_hard, kunshou_easy, kunshou_death;
		public float credit_increase_time;
		public int creditnum = 3;
		public bool no_continue_enabled;
		public string[] rankname = kara (), rankname_easy = kara (), rankname_death = kara ();
		public string[] ranknichiji = kara (), ranknichiji_easy = kara (), ranknichiji_death = kara ();
		public string[] rankstage = kara (), rankstage_easy = kara (), rankstage_death = kara ();
		public long[] rankscore = new long[20], rankscore_easy = new long[20], rankscore_death = new long[20];
		public int[] ranktype = new int[20], ranktype_easy = new int[20], ranktype_death = new int[20];

		static string[] kara () {
			string[] hairetu = new string[20];
			for (int i = 0; i < hairetu.Length; i++) {
				hairetu [i] = "";
			}
			return hairetu;
		}
	}

	string savepath () {
		return Path.Combine (Application.persistentDataPath, "savedata.xml");
	}

	void Awake () {
		// A god already kept from an earlier scene wins: this copy is renamed and switched off so
		// Find("god") never returns it, then destroyed.
		foreach (ud_god hoka in FindObjectsOfType (typeof(ud_god))) {
			if (hoka != this) {
				gameObject.name = "god(dup)";
				gameObject.SetActive (false);
				Destroy (gameObject);
				return;
			}
		}
		DontDestroyOnLoad (gameObject);

		if (File.Exists (savepath ())) {
			using (FileStream fs = new FileStream (savepath (), FileMode.Open)) {
				myData = (savedata)new XmlSerializer (typeof(savedata)).Deserialize (fs);
			}
		}

		extendmade = nextextend_first;
		nowcredit = myData._iUser.creditnum - 1;
		if (myData._iUser.no_continue_enabled || seihin_ba_n == false) {
			nowcredit = 0;
		}
	}

	// The argument is taken as the callers pass it; both forms write the file.
	public void lets_data_save (bool flg = true) {
		Directory.CreateDirectory (Application.persistentDataPath);
		using (FileStream fs = new FileStream (savepath (), FileMode.Create)) {
			new XmlSerializer (typeof(savedata)).Serialize (fs, myData);
		}
	}

	int keycount (int now, bool osu) {
		if (!osu) {
			return 0;
		}
		return now + 1;
	}

	int keycount_fugou (int now, bool plus, bool minus) {
		if (plus && !minus) {
			return Mathf.Max (now, 0) + 1;
		}
		if (minus && !plus) {
			return Mathf.Min (now, 0) - 1;
		}
		return 0;
	}

	void Update () {
		keyz = keycount (keyz, Input.GetKey (KeyCode.Z));
		keyx = keycount (keyx, Input.GetKey (KeyCode.X));
		keyc = keycount (keyc, Input.GetKey (KeyCode.C));
		dashing_yoko = keycount (dashing_yoko, Input.GetKey (KeyCode.A));
		keyup = keycount_fugou (keyup, Input.GetKey (KeyCode.UpArrow), Input.GetKey (KeyCode.DownArrow));
		keyright = keycount_fugou (keyright, Input.GetKey (KeyCode.RightArrow), Input.GetKey (KeyCode.LeftArrow));
		leverdir = new Vector3 (System.Math.Sign (keyright), System.Math.Sign (keyup), 0);
	}

	/// <summary>
	/// Adds to the score; on reaching the extend threshold gives one life and moves the threshold
	/// on by nextextend_first. True when it extended.
	/// </summary>
	public bool getscore (int num) {
		bool ketsu = false;
		now_score += num;
		if (now_score >= extendmade) {
			zanki++;
			extendmade += nextextend_first;
			ketsu = true;
		}
		return ketsu;
	}

	/// <summary>
	/// Puts record_score into the current difficulty's table below any equal score, shifting the
	/// lower rows down. Returns the row, or 20 when it does not place.
	/// </summary>
	public int pushranking () {
		userdata u = myData._iUser;
		string[] namae = u.rankname, nichiji = u.ranknichiji, stage = u.rankstage;
		long[] score = u.rankscore;
		int[] type = u.ranktype;
		if (nannidotype == 1) {
			namae = u.rankname_easy; nichiji = u.ranknichiji_easy; stage = u.rankstage_easy; score = u.rankscore_easy; type = u.ranktype_easy;
		}
		if (nannidotype == 2) {
			namae = u.rankname_death; nichiji = u.ranknichiji_death; stage = u.rankstage_death; score = u.rankscore_death; type = u.ranktype_death;
		}
		for (int i = 0; i < score.Length; i++) {
			if (record_score > score [i]) {
				for (int j = score.Length - 1; j > i; j--) {
					namae [j] = namae [j - 1];
					nichiji [j] = nichiji [j - 1];
					stage [j] = stage [j - 1];
					score [j] = score [j - 1];
					type [j] = type [j - 1];
				}
				score [i] = record_score;
				type [i] = jikitype;
				stage [i] = record_stage.ToString ();
				nichiji [i] = System.DateTime.Now.ToString ("yyyy/MM/dd");
				return i;
			}
		}
		return 20;
	}
}
