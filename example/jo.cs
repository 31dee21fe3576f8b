// Scene builder of the top-down game (jo_*): stage_0, the scene jo_hero loads additively for
// nowstage 0 (already loaded when it is the scene started, so it is not stacked). Only the objects
// and prefabs the scripts look up; blank meshes. Two rooms joined by a doorway: room A (start,
// examine sign, key, health, a bee), room B behind the door (the other enemies and a spawner).
// Walls are layer 10, the examine target layer 11; each room is a camera zone.
using UnityEngine;

public static partial class others
{
	const int jo_wall = 10, jo_searchlayer = 11;

	static partial void jo()
	{
		Host.scene("stage_0", jo_stage);
		Host.show("stage_0", () =>
		{
			jo_hero h = Object.FindObjectOfType<jo_hero>();
			jo_door d = Object.FindObjectOfType<jo_door>();
			Transform c = GameObject.Find("camera_control").transform;
			return "life " + (h == null ? 0 : h.chr.life) + " door " + (d == null ? "-" : (d.open ? "unlocked" : "locked") + (d.anim.GetBool("open") ? ",open" : ",shut")) + " camera " + Host.f(c.position.x) + "," + Host.f(c.position.z) + " shake " + Host.f(c.GetComponent<ud_camera>().shake)
				+ " text " + (h == null ? "" : h.search_text.text);
		});
	}

	static void jo_stage()
	{
		build.with<ud_god>("god");

		// sounds the scripts find by name (playsnd wants ud_sound, the others the AudioSource)
		Transform snd = build.obj("sounds").transform;
		foreach (string s in new[] { "snd_submachine", "snd_swing", "snd_vo_ite", "snd_damage_hero", "snd_getitem", "snd_getbullet",
			"snd_spawn", "snd_defeat_mini", "snd_damage", "snd_kani_naki", "snd_kani_swing", "snd_shooter_shoot" })
		{
			GameObject g = build.obj(s, snd);
			g.AddComponent<AudioSource>().playOnAwake = false;
			g.AddComponent<ud_sound>();
		}

		// floor and walls (higher than a jump): room A x -12..10, room B x 10..34, z -8..8, a doorway at x 10, z -1.5..1.5
		GameObject floor = jo_block("floor", 11, -0.5f, 0, 50, 1, 22, 0);
		floor.AddComponent<jo_ita>().bai = 2;
		jo_block("wall_n", 11, 4, 8.5f, 46, 8, 1, jo_wall);
		jo_block("wall_s", 11, 4, -8.5f, 46, 8, 1, jo_wall);
		jo_block("wall_w", -12.5f, 4, 0, 1, 8, 18, jo_wall);
		jo_block("wall_e", 34.5f, 4, 0, 1, 8, 18, jo_wall);
		jo_block("wall_mid_n", 10, 4, 4.75f, 1, 8, 6.5f, jo_wall);
		jo_block("wall_mid_s", 10, 4, -4.75f, 1, 8, 6.5f, jo_wall);

		// prefabs
		GameObject hit = build.prefab("eff_hit", g => g.AddComponent<MeshRenderer>());
		GameObject blood = build.prefab("blood", g => g.AddComponent<MeshRenderer>());
		GameObject corpse = build.prefab("corpse", g => g.AddComponent<MeshRenderer>());
		GameObject geteff = build.prefab("eff_getitem", g => g.AddComponent<MeshRenderer>());
		GameObject warn = build.prefab("eff_spawnwarn", g => g.AddComponent<MeshRenderer>());
		GameObject eshot = build.prefab("shot_enemy", g => jo_shot(g, "bullet_enemy", 8, 10, hit));
		GameObject[] hshots = {
			build.prefab("shot_hero", g => jo_shot(g, "bullet_hero", 24, 10, hit)),
			build.prefab("shot_hero_b", g => jo_shot(g, "bullet_hero", 20, 5, hit)),
			build.prefab("shot_hero_c", g => jo_shot(g, "bullet_hero", 28, 5, hit)) };
		GameObject spawnee = build.prefab("musi_spawned", g => jo_foe(g, "musi", blood, eshot, corpse));

		// hero: CharacterController, nakami turned toward the cursor with the muzzles and swing boxes
		jo_hero h = jo_chara<jo_hero>(build.obj("hero", null, -8, 0, 0), 100, 6);
		h.tag = "hero";
		Transform nak = build.obj("nakami", h.transform).transform;
		MeshRenderer body = build.with<MeshRenderer>("hero_body", nak, 0, 1, 0);
		Animator an = body.gameObject.AddComponent<Animator>();
		ud_tenmetsu tm = body.gameObject.AddComponent<ud_tenmetsu>();
		tm.sprite_or_3d = true;
		tm.affectchr = h;
		h.anim = new[] { an };
		h.houdai = new[] { build.obj("houdai", nak, 0.6f, 1, 0).transform };
		h.chr.anim = new[] { an };
		h.chr.pos_t = new[] { h.transform, jo_muzzle("muzzle_c", nak, 0, 0), jo_muzzle("muzzle_r", nak, -0.25f, 8),
			jo_swing("swing_1", nak), jo_swing("swing_2", nak), jo_muzzle("muzzle_l", nak, 0.25f, -8) };
		h.chr.pass_prefab = hshots;
		h.bloodprefab = new[] { blood };
		h.search_objs = 1 << jo_searchlayer;
		h.cursorpos = build.with<MeshRenderer>("cursor").transform;

		// camera_control (ud_camera) -> main camera as its shaking child ko; the parallax back
		Vector3 off = new Vector3(0, 10, -5.77f);
		ud_camera cam = build.with<ud_camera>("camera_control", null, -5, 10, -5.77f);
		Camera mc = build.camera("main_camera");
		mc.transform.SetParent(cam.transform, false);
		mc.transform.localPosition = Vector3.zero;
		cam.ko = mc.transform;
		cam.tgt = h.transform;
		cam._3d = true;
		cam.offset = off;
		cam.transform.rotation = Quaternion.Euler(60, 0, 0);
		cam.limitation = new[] { new Vector3(-5, 10, -8.77f), new Vector3(3, 10, -2.77f) };
		// a landing shake as the stage opens
		cam.shake = 0.5f;
		build.with<ud_camera_back>("camera_back", null, 0, -5, 0).maincam = mc.transform;

		// examine text on the camera, hidden until examining; its shadow goes with it
		TextMesh st = build.with<TextMesh>("search_text", mc.transform, 0, -1, 4);
		h.search_text = st;
		h.search_text_shadow = build.with<TextMesh>("search_text_shadow", st.transform, 0.02f, -0.02f, 0);
		st.gameObject.SetActive(false);

		// camera zones: x/z boxes by scale, each with its camera limits
		jo_zone("zone_a", -1, 22, new Vector3(-5, 10, -8.77f), new Vector3(3, 10, -2.77f), off);
		jo_zone("zone_b", 22, 24, new Vector3(16, 10, -8.77f), new Vector3(28, 10, -2.77f), off);

		// room A: the examine sign, the key, a health item, a bee
		GameObject sign = build.obj("sign", null, -8, 0.5f, 2.5f);
		sign.layer = jo_searchlayer;
		sign.AddComponent<BoxCollider>().isTrigger = true;
		sign.AddComponent<MeshRenderer>();
		sign.AddComponent<jo_search>().text_search = "A worn sign: the key opens the east door.";
		GameObject key = jo_item("key", 6, -3, "key", geteff);
		jo_item("health", -1, 5, "health", geteff);
		jo_foe(build.obj("bee", null, -2, 0, -4), "bee", blood, eshot, corpse);

		// the door in the doorway, in zone A, opened by the key's absence
		jo_door door = build.with<jo_door>("door", null, 9.5f, 0, 0);
		door.anim = door.gameObject.AddComponent<Animator>();
		door.keys = key;

		// room B: one of each other enemy type, and a spawner that drops a musi when the hero enters
		jo_foe(build.obj("musi", null, 22, 0, 4), "musi", blood, eshot, corpse);
		jo_foe(build.obj("kani", null, 22, 0, -4), "kani", blood, eshot, corpse);
		jo_foe(build.obj("zombie", null, 26, 0, 0), "zombie", blood, eshot, corpse);
		jo_foe(build.obj("shooter", null, 30, 0, 5), "shooter", blood, eshot, corpse);
		jo_foe(build.obj("shooter_en", null, 28, 0, -3), "shooter_en", blood, eshot, corpse);
		jo_spawner sp = build.with<jo_spawner>("spawner", null, 16, 2, -5);
		sp.hann_i = new Vector3(4, 1.5f, 10);
		sp.prefab_spwn = new[] { spawnee, warn };
	}

	static GameObject jo_block(string name, float x, float y, float z, float sx, float sy, float sz, int layer)
	{
		GameObject g = build.obj(name, null, x, y, z);
		g.transform.localScale = new Vector3(sx, sy, sz);
		g.layer = layer;
		g.AddComponent<BoxCollider>();
		g.AddComponent<MeshRenderer>();
		return g;
	}

	/// <summary>A character: CharacterController standing on its feet, falling and landing.</summary>
	static T jo_chara<T>(GameObject g, float life, float spd) where T : ud_basic
	{
		g.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
		T b = g.AddComponent<T>();
		b.chr.fall_and_land = true;
		b.chr.grav_ity_on = true;
		b.chr.life = life;
		b.chr.spd = spd;
		return b;
	}

	static Transform jo_muzzle(string name, Transform nak, float z, float rot)
	{
		Transform t = build.obj(name, nak, 0.8f, 1, z).transform;
		t.localRotation = Quaternion.Euler(0, rot, 0);
		return t;
	}

	/// <summary>A swing hit box: an immortal hero bullet shown during the swing.</summary>
	static Transform jo_swing(string name, Transform nak)
	{
		GameObject g = build.obj(name, nak, 1, 1, 0);
		g.tag = "bullet_hero";
		g.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		g.GetComponent<BoxCollider>().isTrigger = true;
		jo_bullet b = g.AddComponent<jo_bullet>();
		b.immortal = true;
		b.atk = 20;
		g.SetActive(false);
		return g.transform;
	}

	/// <summary>A shot: a trigger sphere flying along its right, its hit effect in pass_prefab[0].</summary>
	static void jo_shot(GameObject g, string tag, float spd, float atk, GameObject hit)
	{
		g.tag = tag;
		g.AddComponent<SphereCollider>().radius = 0.2f;
		g.GetComponent<SphereCollider>().isTrigger = true;
		g.AddComponent<Rigidbody>().useGravity = false;
		g.AddComponent<MeshRenderer>();
		jo_bullet b = g.AddComponent<jo_bullet>();
		b.chr.spd = spd;
		b.atk = atk;
		b.chr.pos_t = new[] { g.transform };
		b.chr.pass_prefab = new[] { hit };
	}

	/// <summary>An enemy of objtype: pos_t[0] itself (turned toward the hero), [1] nakami, [2] its attack
	/// box (musi, kani) or its muzzles from [2] (shooter 5, shooter_en 12); pass_prefab 0 blood,
	/// 1 its shot, 10 the corpse.</summary>
	static void jo_foe(GameObject g, string type, GameObject blood, GameObject eshot, GameObject corpse)
	{
		float spd = type == "musi" ? 3 : type == "kani" ? 4 : type == "zombie" ? 2.5f : type == "bee" ? 0 : 2;
		jo_enemy e = jo_chara<jo_enemy>(g, 30, spd);
		g.tag = "enemy";
		e.chr.objtype = type;
		e.chr.searchhero = true;
		Transform nak = build.obj("nakami", g.transform).transform;
		build.with<MeshRenderer>(type + "_body", nak, 0, 1, 0);
		Animator an = nak.gameObject.AddComponent<Animator>();
		e.chr.anim = new[] { an };
		var pos = new System.Collections.Generic.List<Transform> { g.transform, nak };
		if (type == "shooter" || type == "shooter_en")
		{
			int n = type == "shooter" ? 5 : 12;
			for (int i = 0; i < n; i++)
				pos.Add(jo_muzzle("muzzle_" + i, g.transform, 0, type == "shooter" ? (i - 2) * 15 : i * 30));
		}
		else
		{
			GameObject at = build.obj("attack", g.transform, 1, 1, 0);
			at.tag = "bullet_enemy";
			at.AddComponent<BoxCollider>().size = new Vector3(1.2f, 1.2f, 1.2f);
			at.GetComponent<BoxCollider>().isTrigger = true;
			jo_bullet ab = at.AddComponent<jo_bullet>();
			ab.immortal = true;
			ab.atk = 40;
			at.SetActive(false);
			pos.Add(at.transform);
		}
		e.chr.pos_t = pos.ToArray();
		e.chr.pass_prefab = new GameObject[11];
		e.chr.pass_prefab[0] = blood;
		e.chr.pass_prefab[1] = eshot;
		e.chr.pass_prefab[10] = corpse;
	}

	static GameObject jo_item(string name, float x, float z, string type, GameObject eff)
	{
		GameObject g = build.obj(name, null, x, 0.5f, z);
		g.AddComponent<SphereCollider>().isTrigger = true;
		g.AddComponent<MeshRenderer>();
		jo_items it = g.AddComponent<jo_items>();
		it.chr.objtype = type;
		it.chr.pos_t = new[] { g.transform };
		it.chr.pass_prefab = new[] { eff };
		return g;
	}

	static void jo_zone(string name, float x, float width, Vector3 lmin, Vector3 lmax, Vector3 off)
	{
		GameObject g = build.obj(name, null, x, 0, 0);
		g.transform.localScale = new Vector3(width, 10, 16);
		ud_camerazone z = g.AddComponent<ud_camerazone>();
		z.lmt.tgtlimit_in = lmin;
		z.lmt.tgtlimit_out = lmax;
		z.lmt.offsetpos = off;
		z.lmt.rol = new Vector3(60, 0, 0);
	}
}
