// 01_play_all (the run: god, hero, HUD, item manager, pause menu, music) and stage0..stage6 (one short
// stage, the same for each number, loaded additively by the hero). Blank sprites; only what the scripts read.
using System;
using System.Linq;
using UnityEngine;

public static partial class shooter
{
	/// <summary>
	/// Registers scenes with Host.scene: "01_play_all" is built by pl_playall, and stage0 to stage6
	/// all use pl_stage, so every stage number builds the same layout. Host.show attaches to each
	/// scene a function that composes a text line from the live objects.
	/// </summary>
	static partial void play()
	{
		Host.scene("01_play_all", pl_playall);
		for (int i = 0; i <= 6; i++)
		{
			// In the stage text, each ?. gives an empty part when the object or renderer is
			// missing. The tree part is empty without a renderer; otherwise it is "flipped " when
			// flipX is set, followed by the red channel of its color.
			Host.scene("stage" + i, pl_stage);
			// Sprite effects: flipbook frames, the billboard's flip and shade, the swapped and the random sprite
			Host.show("stage" + i, () => "| effects " + string.Join(" ", new[] { "torch", "flag", "sign_mode", "rubble" }.Select(n => n + " " + GameObject.Find(n)?.GetComponent<SpriteRenderer>()?.sprite))
				+ " sign_hide " + (GameObject.Find("sign_hide")?.GetComponent<SpriteRenderer>()?.enabled == true ? "on" : "off")
				+ " tree " + (GameObject.Find("tree")?.GetComponent<SpriteRenderer>() is SpriteRenderer t ? (t.flipX ? "flipped " : "") + Host.f(t.color.r) : ""));
		}
		// The text is empty until a cat_hero exists. Otherwise it reports, in order: craft and
		// difficulty from ud_god, live cat_bullet count, hero graphic state, zoom scale,
		// Time.timeScale, pause state (0 with no menu), the three HUD numbers read back by pl_hud,
		// active life icons and enabled gauge sprites.
		Host.show("01_play_all", () =>
		{
			cat_hero h = UnityEngine.Object.FindObjectOfType<cat_hero>();
			ud_pausemenu p = UnityEngine.Object.FindObjectOfType<ud_pausemenu>();
			ud_god g = GameObject.Find("god").GetComponent<ud_god>();
			return h == null ? "" : "craft " + g.jikitype + " difficulty " + g.nannidotype + " shots " + UnityEngine.Object.FindObjectsOfType<cat_bullet>().Length
				+ " graphic " + (h.graph.activeSelf ? "shown" : "hidden") + " zoom " + Host.f(h.pos_tr[8].localScale.x)
				+ " speed " + Host.f(Time.timeScale) + " pause " + (p == null ? 0 : p.settingnowstate)
				+ " hud score " + pl_hud(h.num_score) + " cats " + pl_hud(h.num_neko) + " credits " + pl_hud(h.num_credit)
				+ " lifeicons " + h.zanki_icon.Count(g => g.activeSelf) + " gauge " + h.gaugespr.Count(r => r.enabled);
		});
	}

	// ---- small parts
	static GameObject pl_sprobj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		return build.spr(name, parent, x, y, z).gameObject;
	}
	/// <summary>
	/// Tags the object and adds a trigger collider of type T. size is the side of a square box, or
	/// the radius of a circle, so 1 gives a circle of width 2; any other collider type keeps its
	/// defaults.
	/// </summary>
	static T pl_trigger<T>(GameObject g, string tag, float size) where T : Collider2D
	{
		g.tag = tag;
		T c = g.AddComponent<T>();
		c.isTrigger = true;
		if (c is BoxCollider2D b) b.size = new Vector2(size, size);
		if (c is CircleCollider2D r) r.radius = size;
		return c;
	}
	/// <summary>
	/// Deactivates and returns the same object, so a builder call can be wrapped inline and the
	/// object stays asleep until something activates it.
	/// </summary>
	static GameObject pl_asleep(GameObject g) { g.SetActive(false); return g; }
	/// <summary>
	/// The source is a named child with playOnAwake off, so it stays silent until something calls
	/// Play on it.
	/// </summary>
	static AudioSource pl_sound(string name, Transform parent)
	{
		AudioSource a = build.with<AudioSource>(name, parent);
		a.playOnAwake = false;
		return a;
	}
	/// <summary>A flipbook effect (cat_eff) that removes itself.</summary>
	static GameObject pl_eff(string name, float autokill = 1, string charatype = "")
	{
		// The first frame is the sprite named name + "0", and four frames are loaded for the
		// flipbook. autokill defaults to 1, and charatype stays empty unless given, as for the
		// bomber lightning.
		return build.prefab(name, g => {
			cat_eff e = g.AddComponent<cat_eff>();
			e.spr = g.AddComponent<SpriteRenderer>();
			e.spr.sprite = build.sprite(name + "0");
			e.animat = build.sprites(name, 4);
			e.autokill = autokill;
			e.charatype = charatype;
		});
	}
	/// <summary>A digit display: numberss with 20 digit sprites.</summary>
	static numberss pl_num(string name, Transform parent, float x, float y)
	{
		// Each display has twenty child sprites, "digit0" to "digit19". pl_hud reads them back
		// from the highest index down.
		numberss n = build.with<numberss>(name, parent, x, y);
		n.suujis = new SpriteRenderer[20];
		for (int i = 0; i < 20; i++) n.suujis[i] = build.spr("digit" + i, n.transform);
		return n;
	}
	/// <summary>A shot: cat_bullet of a kind with a trigger, a hit spark and a two-frame flipbook.</summary>
	static GameObject pl_bullet(string name, string tag, string kind, float spd, float atk, GameObject spark, float radius = 0.15f)
	{
		// The collider is a circle trigger carrying the given tag and radius. The flipbook uses
		// sprites named name + "_", two frames.
		return build.prefab(name, g => {
			g.AddComponent<SpriteRenderer>().sprite = build.sprite(name);
			pl_trigger<CircleCollider2D>(g, tag, radius);
			cat_bullet b = g.AddComponent<cat_bullet>();
			b.bullettype = kind;
			b.spd = spd;
			b.atk = atk;
			b.prefab_haretu = spark;
			b.animat = build.sprites(name + "_", 2);
			// A tail child at x -0.2 is added only for the homing kinds and the empty kind. Plain
			// main shots and the enemy bullet therefore get one, while for example the sub shot
			// bulletA_j_0 of kind "grav" does not.
			if (kind == "hero_homing" || kind == "hero_homing_bomb" || kind == "") b.tail = build.spr("tail", g.transform, -0.2f).transform;
		});
	}

	// ---- 01_play_all
	static readonly string[] pl_sndnames = { "snd_shoot", "snd_item", "snd_hit", "snd_exp_small", "snd_exp_mid", "snd_exp_big", "snd_exp_huge", "snd_bomb_pre", "snd_bomber", "snd_bombkasu", "snd_bonus", "snd_bonus_jaku", "snd_charge", "snd_extend", "snd_imobreak", "snd_warning", "snd_missile", "snd_countdown" };
	// Shot kinds by craft: main, sub (_j_), extra (_5); levels 0-5 (A-C) or 0-4 (D-F), subs 0-2.
	static readonly string[,] pl_kinds = { { "", "grav", "hero_homing" }, { "", "fixed", "hero_homing" }, { "", "eu", "fire" }, { "", "grav", "" }, { "fire", "", "" }, { "", "", "" } };

	/// <summary>
	/// Builds the run scene in order: god, camera rig, music, hero with sockets and shots, HUD,
	/// sounds, item manager, pause menu and power-up. Every hero field is set directly; gam_tr has
	/// 23 slots (0 to 22) and pos_tr has 73 (0 to 72), and the unset slots stay null.
	/// </summary>
	static void pl_playall()
	{
		// The show function finds this object by the name "god", so the name must stay.
		ud_god god = build.with<ud_god>("god");

		// Camera rig (shake on pos_tr[72]) under the zoom root (pos_tr[8]).
		Transform zoom = build.obj("zoom").transform;
		// The hero holds the zoom root in pos_tr[8] and the rig in pos_tr[72]. SetParent with
		// false keeps the camera's local placement under the rig.
		Transform rig = build.obj("camera_rig", zoom).transform;
		build.camera("Main Camera").transform.SetParent(rig, false);
		// The background camera scrolls along x at 2, with loopx holding 0 and 120 and looping
		// enabled.
		cat_scroller bgcam = build.with<cat_scroller>("BG_camera");
		bgcam.gameObject.AddComponent<Camera>();
		bgcam.spd = new Vector3(2, 0, 0);
		bgcam.loopx = new float[] { 0, 120 };
		bgcam.loopenable = true;
		build.obj("homingaite", null, 6, 0);
		build.obj("yokoscroll");

		// Music
		ud_sound bgm_stage = build.with<ud_sound>("bgm_stage");
		AudioSource stagesrc = bgm_stage.gameObject.AddComponent<AudioSource>();
		stagesrc.loop = true;
		stagesrc.Play(); // playOnAwake: the stand-in does not start sources on load
		ud_sound bgm_boss = build.with<ud_sound>("bgm_boss");
		// The boss music source is created silent; only the stage music is started on load.
		bgm_boss.gameObject.AddComponent<AudioSource>().playOnAwake = false;

		// The hero
		GameObject heroobj = build.obj("hero", null, -1.5f, 0);
		// The tag is set here, and pl_trigger sets the same "Player" tag again on this object.
		heroobj.tag = "Player";
		pl_trigger<BoxCollider2D>(heroobj, "Player", 0.2f);
		// The hantei child carries a circle trigger of radius 1 tagged "hantei_hero", far wider
		// than the hero's 0.2 box.
		pl_trigger<CircleCollider2D>(build.obj("hantei", heroobj.transform), "hantei_hero", 1f);
		cat_hero hr = heroobj.AddComponent<cat_hero>();
		// The debug flag comes from the --debug option through Host.current.
		hr.nowdebugging = Host.current.debug;
		hr.life = 1;
		hr.godde = god;
		hr.gam_tr = new GameObject[23];
		hr.pos_tr = new Transform[73];
		hr.graph = build.obj("graph", heroobj.transform);
		// gam_tr[0] to gam_tr[5] hold one sprite per craft under graph. The show function reports
		// graph as shown or hidden.
		for (int i = 0; i < 6; i++) hr.gam_tr[i] = pl_sprobj("craft" + i, hr.graph.transform);
		hr.pos_tr[70] = build.spr("wheel0", hr.graph.transform, -0.2f, -0.2f).transform;
		hr.pos_tr[71] = build.spr("wheel1", hr.graph.transform, 0.2f, -0.2f).transform;
		hr.pos_tr[8] = zoom;
		hr.pos_tr[72] = rig;
		// Shot sockets: craft 0 uses 0-7, 1 uses 10-18, 2 uses 20-29, 3 uses 30-38, 4 uses 40-42, 5 uses 50 on turret 51.
		int[] socks = { 0, 1, 2, 3, 4, 5, 6, 7, 10, 11, 12, 13, 14, 15, 16, 17, 18, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37, 38, 40, 41, 42, 51 };
		// The sockets are created as direct children of the hero, all at x 0.4, except socket50,
		// which is made after the loop.
		foreach (int s in socks)
		{
			// The y position comes from the last digit of the socket number: (s % 10 - 4.5) *
			// 0.08. Socket 13 gives (3 - 4.5) * 0.08 = -0.12, socket 0 gives -0.36, and the turret
			// socket 51 sits at 0.
			float y = s == 51 ? 0 : (s % 10 - 4.5f) * 0.08f;
			hr.pos_tr[s] = build.obj("socket" + s, heroobj.transform, 0.4f, y).transform;
		}
		// socket50 is a child of the turret socket 51, 0.5 in front of it, so it follows the
		// turret. This needs pos_tr[51] from the loop to exist first.
		hr.pos_tr[50] = build.obj("socket50", hr.pos_tr[51], 0.5f, 0).transform;

		// Shots: every craft's bullets by level, of the kinds above.
		GameObject spark = pl_eff("hitspark", 0.3f);
		string crafts = "ABCDEF";
		for (int c = 0; c < 6; c++)
		{
			// Crafts A to C get levels 0 to 5 and crafts D to F get 0 to 4. Only level 5 takes the
			// extra kind from column 2; the rest take column 0. So A level 5 is "hero_homing" and
			// E level 0 is "fire".
			int levels = c < 3 ? 6 : 5;
			for (int l = 0; l < levels; l++)
			{
				string kind = l == 5 ? pl_kinds[c, 2] : pl_kinds[c, 0];
				string n = "bullet" + crafts[c] + "_" + l;
				// Each prefab is stored by reflection in the public field named, for example,
				// "bulletC_3"; a missing field makes GetField return null and SetValue throw. Main
				// shots fly at 14 with attack 10 + 2 * level, so level 3 gives 16.
				typeof(cat_hero).GetField(n).SetValue(hr, pl_bullet(n, "bullet_hero", kind, 14, 10 + 2 * l, spark));
			}
			for (int l = 0; l < 3; l++)
			{
				string n = "bullet" + crafts[c] + "_j_" + l;
				// Sub shots have levels 0 to 2 and use the kind from column 1, flying at 9 with
				// attack 6, 8 and 10.
				typeof(cat_hero).GetField(n).SetValue(hr, pl_bullet(n, "bullet_hero", pl_kinds[c, 1], 9, 6 + 2 * l, spark));
			}
		}
		hr.bomber_A = pl_bullet("bomber_A", "bullet_hero", "fire", 10, 40, spark, 0.4f);
		// Bombers B, C and E have speed 0 and large trigger radii of 3 and 6.
		hr.bomber_B = pl_bullet("bomber_B", "bullet_hero", "bomb", 0, 40, spark, 3f);
		hr.bomber_C = pl_bullet("bomber_C", "bullet_hero", "bomb", 0, 40, spark, 6f);
		hr.bomber_C_lit = pl_eff("bomber_C_lit", 0.5f, "lightning");
		hr.bomber_D = pl_bullet("bomber_D", "bullet_hero", "hero_homing_bomb", 8, 40, spark, 0.4f);
		hr.bomber_E = pl_bullet("bomber_E", "bullet_hero", "bomb", 0, 40, spark, 6f);
		hr.bomber_E.AddComponent<cat_eugene_bomb>().sprrrr = build.sprites("eugene", 4);
		// F reuses E's prefab, so the cat_eugene_bomb added to bomber_E is on bomber_F as well.
		hr.bomber_F = hr.bomber_E;
		hr.deathbaku = pl_explosion("deathbaku");
		// The death explosion uses the default of 10 effects, and the death item drop emits 12
		// items.
		hr.deathbaku_item = build.prefab("deathbaku_item", g => g.AddComponent<cat_emititem>().itemnum = 12);

		// HUD: score, cats, credits, life icons, gauge, subtitle, and the screens the hero shows.
		Transform hud = build.obj("hud").transform;
		hr.num_score = pl_num("num_score", hud, 4, 3.5f);
		hr.num_neko = pl_num("num_neko", hud, -2, 3.5f);
		hr.num_credit = pl_num("num_credit", hud, 4, -3.5f);
		// The credit display also gets an Animator, stored as creditnum.
		hr.creditnum = hr.num_credit.gameObject.AddComponent<Animator>();
		hr.zanki_icon = new GameObject[5];
		// Five life icons sit 0.4 apart from x -4.5, ending at -2.9.
		for (int i = 0; i < 5; i++) hr.zanki_icon[i] = pl_sprobj("life" + i, hud, -4.5f + 0.4f * i, 3.5f);
		hr.gaugespr = new SpriteRenderer[36];
		// Thirty-six gauge sprites sit 0.1 apart from x -4.5 to -1.0. The low color is dark grey,
		// and gaugemaxcolor holds six colors.
		for (int i = 0; i < 36; i++) hr.gaugespr[i] = build.spr("gauge" + i, hud, -4.5f + 0.1f * i, -3.5f);
		hr.gaugemincolor = new Color(0.3f, 0.3f, 0.3f);
		hr.gaugemaxcolor = new Color[] { Color.red, Color.blue, Color.green, Color.yellow, Color.cyan, Color.magenta };
		hr.subtitle_rdr = build.spr("subtitle", hud);
		hr.subtitles_spr = build.sprites("subtitle", 7);
		// The result screen starts asleep and carries its own cat-count display at (1, 0).
		hr.resulter = pl_asleep(pl_sprobj("resulter", hud));
		hr.num_neko_result = pl_num("num_neko_result", hr.resulter.transform, 1, 0);
		hr.wipeout = pl_asleep(pl_sprobj("wipeout", hud));
		// Screens go into gam_tr slots 7, 10, 11 and 19. Of these, only doping (slot 10) starts
		// active.
		hr.gam_tr[7] = pl_asleep(pl_sprobj("gameover", hud));
		hr.gam_tr[10] = pl_sprobj("doping", hud);
		hr.gam_tr[11] = pl_asleep(pl_sprobj("versus_end", hud));
		hr.gam_tr[19] = pl_asleep(pl_sprobj("continue", hud));
		// The continue screen gets a single digit renderer, and spr holds ten count sprites.
		hr.sprren = new SpriteRenderer[] { build.spr("continue_digit", hr.gam_tr[19].transform) };
		hr.spr = build.sprites("count", 10);

		// Sounds: the named ones and the numbered voices (playsnd_num).
		Transform snd = build.obj("sounds").transform;
		// Each entry of pl_sndnames must match a public cat_hero field exactly; reflection fills
		// it with a silent AudioSource under "sounds".
		foreach (string n in pl_sndnames) typeof(cat_hero).GetField(n).SetValue(hr, pl_sound(n, snd));
		hr.audios = new AudioSource[26];
		// The voices are numbered voice0 to voice25, filling the 26 slots.
		for (int i = 0; i < hr.audios.Length; i++) hr.audios[i] = pl_sound("voice" + i, snd);
		hr.bgm_gameover = pl_sound("bgm_gameover", snd);
		// bgm_snd is the looping stage music created above, not a new source.
		hr.bgm_snd = bgm_stage;

		// Item manager: items, effects and the sprite arrays its comments ask for.
		cat_itemmanager im = build.with<cat_itemmanager>("itemmanager");
		// The item manager and the hero point at each other.
		im.hr = hr;
		hr.itmmgr = im;
		im.tss = im.transform;
		im.prefab_itm = build.prefab("item_neko", g => g.AddComponent<SpriteRenderer>().sprite = build.sprite("item_neko"));
		im.prefab_itm2 = build.prefab("item_energy", g => g.AddComponent<SpriteRenderer>().sprite = build.sprite("item_energy"));
		im.prefab_eff = new GameObject[] { build.prefab("eff", g => g.AddComponent<SpriteRenderer>()) };
		im.spr_mazzle1 = build.sprites("mazzle", 7);
		im.spr_hahen = build.sprites("hahen", 7);
		im.spr_exp = build.sprites("exp", 9);
		im.spr_ase = build.sprites("ase", 7);
		im.spr_exp_sml = build.sprites("exp_sml", 9);
		im.spr_smoke_min = build.sprites("smoke_min", 6);
		// keycolors holds seven colors.
		im.keycolors = new Color[] { Color.white, Color.yellow, Color.green, Color.cyan, Color.blue, Color.magenta, Color.red };

		// Pause menu
		ud_pausemenu pm = build.with<ud_pausemenu>("pausemenu");
		// The pause panel starts asleep, with its cursor as a child at (-1, 0.75). The show
		// function reports settingnowstate, or 0 without a menu.
		pm.panel = pl_asleep(pl_sprobj("pausepanel", pm.transform));
		pm.cursor = pl_sprobj("pausecursor", pm.panel.transform, -1, 0.75f);

		// The power-up prefab goes into gam_tr[22], the last of the 23 slots.
		hr.gam_tr[22] = pl_powitem();
	}

	/// <summary>An explosion: cat_emiteff bursting sprite effects with a flash.</summary>
	static GameObject pl_explosion(string name, int effnum = 10)
	{
		// Each call makes its own flash prefab with autokill 0.5. The explosion bursts effnum
		// effects of emittype "random"; the boss uses 11.
		GameObject flash = pl_eff(name + "_flash", 0.5f);
		return build.prefab(name, g => {
			cat_emiteff e = g.AddComponent<cat_emiteff>();
			e.bakuhapos = g.transform;
			e.prefab_omake1 = flash;
			e.emittype = "random";
			e.effnum = effnum;
		});
	}
	static GameObject pl_powitem(GameObject g = null)
	{
		// Called with no object, it creates "powerup", equips it through itself and turns it into
		// a prefab with Engine.Prefab, so every such call makes a fresh prefab. Called with an
		// object, it equips that object in place, as the stage's loose power-up is.
		if (g == null) return Engine.Prefab(pl_powitem(new GameObject("powerup")));
		g.AddComponent<SpriteRenderer>().sprite = build.sprite("powerup");
		g.AddComponent<cat_powitem>().eff = pl_eff("powerup_eff");
		return g;
	}

	// ---- stage0..stage6
	/// <summary>An enemy: cat_enemy of a pattern with its trigger, explosion, debris and item drop.</summary>
	static cat_enemy pl_enemy(GameObject g, string charatype, float life, int suten, float spd, GameObject exp, GameObject hahen, GameObject item, float size = 0.6f)
	{
		// The sprite is named after charatype, and the collider is a box trigger tagged "enemy" of
		// side size, default 0.6. The cat_enemy is returned for further settings.
		g.AddComponent<SpriteRenderer>().sprite = build.sprite(charatype);
		pl_trigger<BoxCollider2D>(g, "enemy", size);
		cat_enemy e = g.AddComponent<cat_enemy>();
		e.charatype = charatype;
		e.life = life;
		e.suten = suten;
		e.spd = spd;
		e.prefab_exp = exp;
		e.prefab_hahen = hahen;
		e.prefab_item = item;
		return e;
	}
	/// <summary>The number a digit display shows: its shown digits' sprites, highest first.</summary>
	static string pl_hud(numbers_mkf n)
	{
		string shown = "";
		// Walks the digits from the highest index down. A digit counts only if it exists, is
		// enabled (index 0 is read even when disabled) and its sprite name starts with the
		// display's name, and what follows that prefix is appended. For a display "n", enabled
		// digits 1 and 0 with sprites "n4" and "n7" give "47".
		for (int i = n.suujis.Length - 1; i >= 0; i--)
			if (n.suujis[i] != null && (i == 0 || n.suujis[i].enabled) && n.suujis[i].sprite != null && n.suujis[i].sprite.name.StartsWith(n.name))
				shown += n.suujis[i].sprite.name.Substring(n.name.Length);
		return shown;
	}
	/// <summary>A gun: cat_emitbullet on a child, pointing left unless turned.</summary>
	static cat_emitbullet pl_gun(string name, Transform parent, GameObject bullet, float first, float rate, int ways = 1, float spread = 30, float rot = 180)
	{
		// The gun is a child rotated rot degrees about z, 180 by default. first goes to
		// interval_first and rate to grdrate, and repeater is always set.
		cat_emitbullet b = build.with<cat_emitbullet>(name, parent);
		b.transform.rotation = Quaternion.Euler(0, 0, rot);
		b.prefab_bullet = bullet;
		b.interval_first = first;
		b.grdrate = rate;
		b.repeater = true;
		b.ways = ways;
		b.wayspread = spread;
		return b;
	}
	static void pl_spawner(Transform parent, float x, float y, float z, GameObject what, bool horizon = false, cat_endless_array group = null)
	{
		// The spawner child is named "spawner_" plus the prefab's name. It always gets gamenhaba
		// (5, 3.5, 1), and its parenter is the endless group or null.
		cat_spawner s = build.with<cat_spawner>("spawner_" + what.name, parent, x, y, z);
		s.emitprefabs = what;
		s.horizon_pos = horizon;
		s.gamenhaba = new Vector3(5, 3.5f, 1);
		s.parenter = group;
	}
	static void pl_waker(Transform parent, float z, GameObject what)
	{
		// A waker spawner is set with the same object as both emitprefabs and waker2.
		cat_spawner s = build.with<cat_spawner>("waker_" + what.name, parent, 0, 0, z);
		s.waker = true;
		s.emitprefabs = what;
		s.waker2 = what;
	}

	/// <summary>
	/// Builds one stage: shared prefabs, enemies, depth and horizontal scrolls with spawners, an
	/// endless group, the music fader and boss wakers, terrain and background, items, then sprite
	/// effects. Each stage scene builds its own copies of all of these.
	/// </summary>
	static void pl_stage()
	{
		GameObject spark = pl_eff("hitspark_e", 0.3f);
		// The enemy bullet has the empty kind, so pl_bullet gives it a tail too. It flies at 3
		// with attack 30 and radius 0.1.
		GameObject ebullet = pl_bullet("bullet_enemy", "bullet_enemy", "", 3, 30, spark, 0.1f);
		GameObject exp = pl_explosion("explosion");
		// The debris prefab holds three sprites, each with its own cat_hahen.
		GameObject hahen = build.prefab("hahen", g => {
			for (int i = 0; i < 3; i++) build.spr("hahen" + i, g.transform).gameObject.AddComponent<cat_hahen>();
		});
		GameObject item = build.prefab("itemdrop", g => g.AddComponent<cat_emititem>().itemnum = 3);
		// This single power-up prefab is what the item carrier holds.
		GameObject powitem = pl_powitem();

		// Enemies of simple patterns; the shooting ones come along the hero's line (y 0).
		GameObject musi = build.prefab("musi", g => pl_enemy(g, "musi", 20, 100, -3, exp, hahen, item));
		GameObject aimer = build.prefab("plane_aim", g => {
			pl_enemy(g, "plane", 30, 200, 0, exp, hahen, item).selfmoving = new Vector3(-2, 0.3f, 0);
			// Both planes move by selfmoving (-2, 0.3, 0). The aimed gun fires first at 0.8, then
			// at rate 0.5, with jikinerai set.
			cat_emitbullet gun = pl_gun("gun_aimed", g.transform, ebullet, 0.8f, 0.5f);
			gun.jikinerai = true;
		});
		GameObject fanner = build.prefab("plane_fan", g => {
			pl_enemy(g, "plane", 30, 200, 0, exp, hahen, item).selfmoving = new Vector3(-2, 0.3f, 0);
			// The fan gun fires five ways over 60 degrees and has death_wayup set.
			pl_gun("gun_fan", g.transform, ebullet, 0.8f, 0.7f, 5, 60).death_wayup = true;
		});
		GameObject turret = build.prefab("torso", g => {
			pl_enemy(g, "torso", 60, 500, 1.5f, exp, hahen, item);
			// The torso carries four guns: a 12-way ring over 360 with easy_destroy, a rotating
			// two-way gun, a child gun under it, and a three-way gun with death_awake.
			pl_gun("gun_ring", g.transform, ebullet, 0.8f, 1.2f, 12, 360).easy_destroy = true;
			cat_emitbullet rot = pl_gun("gun_rotating", g.transform, ebullet, 0.6f, 0.2f, 2, 180);
			rot.rotating = true;
			rot.rot_z = 120;
			// The child gun sits under the rotating gun, rotated 90 with first and rate 0, and has
			// the rotating gun set as oyasan.
			cat_emitbullet child = pl_gun("gun_child", rot.transform, ebullet, 0, 0, 1, 0, 90);
			child.oyasan = rot;
			pl_gun("gun_death", g.transform, ebullet, 0.5f, 0.3f, 3, 40).death_awake = true;
		});
		GameObject kurage = build.prefab("kurage", g => {
			cat_enemy e = pl_enemy(g, "kurage", 20, 100, 0, exp, hahen, item);
			e.selfmoving = new Vector3(-2, -0.2f, 0);
			e.yokoscroll = true;
		});
		GameObject carrier = build.prefab("itemcarry", g => {
			cat_enemy e = pl_enemy(g, "itemcarry", 20, 300, 0, exp, hahen, item);
			e.gam_tr = new GameObject[] { powitem };
		});

		// Depth scroll: spawners release as the stage moves forward (z rises past 0), wakers wake the bgm fader and the boss.
		cat_scroller depth = build.with<cat_scroller>("stage_scroll");
		depth.spd = new Vector3(0, 0, 2);
		// Placed at z -1 to -5, the depth spawners are met in that order: musi, aimer, carrier,
		// fanner, turret.
		pl_spawner(depth.transform, 5.5f, 1.5f, -1, musi);
		pl_spawner(depth.transform, 5.5f, 0, -2, aimer);
		pl_spawner(depth.transform, 5.5f, 2.5f, -3, carrier);
		pl_spawner(depth.transform, 5.5f, 0.4f, -4, fanner);
		pl_spawner(depth.transform, 5.5f, -0.3f, -5, turret);
		// Horizontal scroll: spawners release when they pass x 5.
		cat_scroller yoko = build.with<cat_scroller>("yoko_scroll");
		yoko.spd = new Vector3(-2, 0, 0);
		// The horizontal scroll moves at x -2, so the spawner placed at x 6 passes x 5 before the
		// one placed at x 8.
		pl_spawner(yoko.transform, 6, 2.6f, 0, kurage, true);
		pl_spawner(yoko.transform, 8, -2.6f, 0, kurage, true);
		// Endless group: its spawners' enemies, once all gone, pay a time bonus.
		cat_endless_array group = build.with<cat_endless_array>("endless");
		// The group moves with its own depth scroller at the same speed as stage_scroll. Its
		// spawners at z -6 and -7 pass the group as parenter, and mokuhyou is 15.
		group.mokuhyou = 15;
		group.gameObject.AddComponent<cat_scroller>().spd = new Vector3(0, 0, 2);
		pl_spawner(group.transform, 5.5f, 0.2f, -6, musi, false, group);
		pl_spawner(group.transform, 5.5f, -0.2f, -7, musi, false, group);
		build.with<cat_endless_kanri>("endless_kanri").arrays_normal = new GameObject[] { group.gameObject };

		// Stage music fader, then the boss with its intro.
		GameObject fader = pl_asleep(build.obj("bgmfader"));
		fader.AddComponent<cat_enemy>().charatype = "bgmfader";
		pl_waker(depth.transform, -4, fader);
		pl_waker(depth.transform, -15, pl_boss(exp, hahen, ebullet));

		// Terrain follows the depth scroll; the background swaps once past x 80.
		cat_terrainer terrain = build.with<cat_terrainer>("terrain");
		// The terrain follows the depth scroll's transform, and the ground sprite sits at y -3.4.
		terrain.moku = depth.transform;
		build.spr("ground", terrain.transform, 0, -3.4f);
		cat_haikeichange haikei = build.with<cat_haikeichange>("haikei");
		// The background scrolls along x at 16; bg_a starts shown and bg_b asleep.
		haikei.gameObject.AddComponent<cat_scroller>().spd = new Vector3(16, 0, 0);
		haikei.haikeis = new GameObject[] { pl_sprobj("bg_a", haikei.transform), pl_asleep(pl_sprobj("bg_b", haikei.transform)) };

		// Items: a power-up, a 1up, a loose cat.
		pl_powitem(build.obj("powerup", null, -3.5f, -3));
		cat_1up one = build.with<cat_1up>("oneup", null, -4, 3);
		build.spr("oneup_spr", one.transform);
		one.eff = pl_eff("oneup_eff");
		cat_item cat = build.with<cat_item>("cat_item", null, 2, 2);
		cat.hr = GameObject.Find("hero")?.GetComponent<cat_hero>(); // cat_item does not look the hero up; the stage loads after it
		cat.prefab_get = pl_eff("get_eff", 0.5f);
		build.spr("cat_item_spr", cat.transform);

		// Sprite effects
		cat_animation an = build.with<cat_animation>("torch", null, -4, -3);
		an.gameObject.AddComponent<SpriteRenderer>();
		an.animat = build.sprites("torch", 4);
		// The torch has four frames with loopin 1, and the flag has three frames at animspd 0.05.
		an.loopin = 1;
		cat_rollanimation roll = build.with<cat_rollanimation>("flag", null, 4, -3);
		roll.gameObject.AddComponent<SpriteRenderer>();
		roll.animat = build.sprites("flag", 3);
		roll.animspd = 0.05f;
		cat_billboard bb = build.with<cat_billboard>("tree", null, 2, -3, 2);
		bb.gameObject.AddComponent<SpriteRenderer>().sprite = build.sprite("tree");
		// The billboard tree has deapth 5 and ratio 0.25.
		bb.deapth = 5;
		bb.ratio = 0.25f;
		cat_changesprite cs = build.with<cat_changesprite>("sign", null, 0, -3);
		cs.modesprren = build.spr("sign_mode", cs.transform);
		cs.sprren_hide = build.spr("sign_hide", cs.transform);
		cs.modespr = build.sprites("sign", 3);
		// The sign holds three mode sprites with spritenum 2, plus a separate hide renderer.
		cs.spritenum = 2;
		cs.Invoke("henkasprite", 1); // the scene's own call (an animation event in the engine)
		cat_eugene_bomb eb = build.with<cat_eugene_bomb>("rubble", null, -2, -3);
		eb.gameObject.AddComponent<SpriteRenderer>();
		eb.sprrrr = build.sprites("rubble", 4);
	}

	/// <summary>The boss (melt): two parts in front; losing both starts phase two; beaten, it clears the stage.</summary>
	static GameObject pl_boss(GameObject exp, GameObject hahen, GameObject ebullet)
	{
		// The boss starts asleep at (3.2, 0) until its waker reaches it. It has life 200, a 1.2
		// trigger and a drop of 20 items.
		GameObject g = pl_asleep(build.obj("boss", null, 3.2f, 0));
		cat_enemy boss = pl_enemy(g, "melt", 200, 20000, 0, exp, hahen, build.prefab("bossdrop", d => d.AddComponent<cat_emititem>().itemnum = 20), 1.2f);
		boss.bossdesu = true;
		boss.snd_exp_shurui = "snd_exp_huge";
		boss.anim = new Animator[] { g.AddComponent<Animator>() };
		boss.prefab_exp_sub = pl_eff("boss_exp_sub", 0.5f);
		boss.pos_tr = new Transform[2];
		// Two parts sit at x -0.8 and y ±0.35, each its own cat_enemy "test" with life 40 and no
		// item drop.
		for (int i = 0; i < 2; i++)
		{
			GameObject p = build.obj("boss_part" + i, g.transform, -0.8f, i == 0 ? 0.35f : -0.35f);
			pl_enemy(p, "test", 40, 1000, 0, exp, hahen, null);
			boss.pos_tr[i] = p.transform;
		}
		// Only gam_tr slots 0, 1, 5 and 19 are filled: guns, core and aura all asleep, plus the
		// big explosion; the rest stay null.
		boss.gam_tr = new GameObject[20];
		boss.gam_tr[0] = pl_asleep(build.obj("boss_guns", g.transform));
		pl_gun("gun_boss_aimed", boss.gam_tr[0].transform, ebullet, 0.2f, 0.6f).jikinerai = true;
		boss.gam_tr[1] = pl_asleep(build.obj("boss_core", g.transform));
		// The core gun fires six ways over 360 degrees and rotates with rot_z 45.
		cat_emitbullet core = pl_gun("gun_boss_core", boss.gam_tr[1].transform, ebullet, 0.2f, 0.3f, 6, 360);
		core.rotating = true;
		core.rot_z = 45;
		boss.gam_tr[5] = pl_asleep(pl_sprobj("boss_aura", g.transform));
		boss.gam_tr[19] = pl_explosion("boss_exp_big", 11);
		cat_boss_shoukai intro = build.with<cat_boss_shoukai>("boss_intro", g.transform);
		intro.aud = intro.gameObject.AddComponent<AudioSource>();
		intro.kurasa = build.obj("boss_intro_dark", intro.transform);
		intro.telop = pl_sprobj("boss_intro_telop", intro.transform);
		return g;
	}
}
