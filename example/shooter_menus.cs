// Scene builders of the shooter's menus: 00_title (empty: nothing in src/ runs there), 02_ending
// (cat_ending) and 03_ranking (cat_nameentry, cat_ranking, cat_rank_koumoku). Each has a "god" so it
// can start alone; coming from play, the god kept from there wins (ud_god's duplicate rule).
using UnityEngine;

public static partial class shooter
{
	static partial void menus()
	{
		Host.scene("00_title", () => { });
		Host.scene("02_ending", menu_ending);
		Host.scene("03_ranking", menu_ranking);
		Host.show("02_ending", () =>
		{
			cat_ending e = Object.FindObjectOfType<cat_ending>();
			return e == null ? "" : "ending " + e.sct + " roll " + Host.f(e.staffroll.localPosition.x) + " hero " + Host.f(e.hum.localPosition.y);
		});
		Host.show("03_ranking", () =>
		{
			cat_nameentry n = Object.FindObjectOfType<cat_nameentry>();
			string s = n == null ? "" : "entry " + n.sct + " name " + string.Join("", n.nameentry_mojis);
			cat_ranking r = Object.FindObjectOfType<cat_ranking>();
			if (r != null) s += " list " + Host.f(r.pos_tr[0].localPosition.y);
			foreach (cat_rank_koumoku k in Object.FindObjectsOfType<cat_rank_koumoku>())
				s += " | " + (k.arraynum + 1) + " " + k.namae.text + " " + k.scorenum.allnum;
			return s;
		});
	}

	/// <summary>A numberss with the 20 digit renderers numbers_mkf walks.</summary>
	static numberss menu_num(string name, Transform parent, float x, float y)
	{
		numberss n = build.with<numberss>(name, parent, x, y);
		n.suujis = new SpriteRenderer[20];
		for (int i = 0; i < 20; i++) n.suujis[i] = build.spr("digit" + i, n.transform);
		return n;
	}

	static GameObject menu_asleep(GameObject g) { g.SetActive(false); return g; }

	static void menu_ending()
	{
		build.with<ud_god>("god");
		build.camera("Main Camera");
		GameObject bgcam = build.obj("bgcam", null, 0, 0, 10);
		cat_ending e = build.with<cat_ending>("ending");
		Transform et = e.transform;
		// hum bobs with the hero's picture; staffroll slides left from x 0 to shuuten.
		e.hum = build.obj("hum", et).transform;
		SpriteRenderer hero = build.spr("ending_hero", e.hum);
		e.staffroll = build.obj("staffroll", et).transform;
		build.spr("staffroll_text", e.staffroll);
		e.bgcam = bgcam.transform;
		e.sco = menu_num("ending_score", et, 3, -3);
		// gam_tr: 0 the finale picture, 1 the closing curtain, 2 the music (plays on awake).
		GameObject finale = menu_asleep(build.obj("finale", et));
		SpriteRenderer last = build.spr("ending_lastpic", finale.transform);
		GameObject curtain = menu_asleep(build.spr("ending_curtain", et).gameObject);
		AudioSource music = build.with<AudioSource>("bgm_ending", et);
		music.gameObject.AddComponent<ud_sound>();
		music.loop = true;
		music.Play();
		e.pos_tr = new Transform[] { build.spr("ending_zoom", bgcam.transform).transform };
		e.gam_tr = new GameObject[] { finale, curtain, music.gameObject };
		e.sprren = new SpriteRenderer[] { hero, last };
		e.herosprite = build.sprites("ending_hero", 6);
		e.lastpicsprite = build.sprites("ending_lastpic", 6);
	}

	static readonly string[] menu_grid = { "ABCDEFG123@", "HIJKLMN456#", "OPQRSTU789", "VWXYZ-_!0?" };

	static void menu_ranking()
	{
		ud_god god = build.with<ud_god>("god");
		// The record a run that reaches this board would leave, so a start here alone has a score
		// to enter; a god kept from play replaces this one.
		god.record_score = 123450;
		god.record_stage = 3;
		build.camera("Main Camera");
		AudioSource bgm = build.with<AudioSource>("bgm");
		bgm.loop = true;
		bgm.Play();

		cat_nameentry n = build.with<cat_nameentry>("nameentry");
		n.sct = -1;
		Transform nt = n.transform;
		n.sprren = new SpriteRenderer[] { build.spr("difficulty", nt, 0, 4) };
		n.spr = build.sprites("difficulty", 3);
		n.aud = new AudioSource[] { build.with<AudioSource>("snd_cursor", nt), build.with<AudioSource>("snd_decide", nt) };
		n.nameentry_mojis = new string[] { "", "", "" };

		// The entry panel: the letter grid (column x, row -y; back at row 2 and end at row 3 of
		// column 10), the cursor over it and the three letters entered.
		GameObject panel = menu_asleep(build.obj("entrypanel", nt));
		Transform grid = build.obj("lettergrid", panel.transform, -5, 1).transform;
		for (int y = 0; y < 4; y++)
			for (int x = 0; x < 11; x++)
			{
				string moji = x < menu_grid[y].Length ? menu_grid[y][x].ToString() : y == 2 ? "BACK" : "END";
				build.with<TextMesh>("cell" + x + "_" + y, grid, x, -y).text = moji;
			}
		GameObject cursor = build.spr("cursor", grid).gameObject;
		n.curanim = cursor.AddComponent<Animator>();
		n.pos_tr = new Transform[] { cursor.transform };
		n.nameentry_mojis_hyouji = new TextMesh[3];
		for (int i = 0; i < 3; i++) n.nameentry_mojis_hyouji[i] = build.with<TextMesh>("entry" + i, panel.transform, i - 1, 2.5f);

		// The board, shown once the name is stored: ten rows woken one by one, sliding up into place.
		cat_ranking r = build.with<cat_ranking>("ranking", null, 0, -11);
		menu_asleep(r.gameObject);
		r.selfmoving_abs = new Vector3(0, 2, 0);
		Transform list = build.obj("rankrows", r.transform, 0, 15.21f).transform;
		r.pos_tr = new Transform[] { list };
		r.gam_tr = new GameObject[10];
		Sprite[] crafts = build.sprites("rank_craft", 6), places = build.sprites("rank_place", 10);
		for (int i = 0; i < 10; i++)
		{
			cat_rank_koumoku k = build.with<cat_rank_koumoku>("rankrow" + i, list, 0, -15.21f - i * 1.2f);
			Transform kt = k.transform;
			k.arraynum = i;
			k.ranksprren = build.spr("rank_place", kt, -6, 0);
			k.ranksprite = places;
			k.namae = build.with<TextMesh>("rankname", kt, -4, 0);
			k.scorenum = menu_num("rankscore", kt, 3, 0);
			k.stagesprren = build.spr("rank_craft", kt, 4, 0);
			k.stagesprite = crafts;
			k.stagename = build.with<TextMesh>("rankstage", kt, 5, 0);
			k.nichiji = build.with<TextMesh>("rankdate", kt, 6, 0);
			r.gam_tr[i] = menu_asleep(k.gameObject);
		}
		GameObject curtain = menu_asleep(build.spr("ranking_curtain", nt).gameObject);
		n.gam_tr = new GameObject[] { panel, r.gameObject, curtain };
	}
}
