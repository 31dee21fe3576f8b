// The side-view action game (eu_*): all_area (god, hero, camera rig, wipe tiles, text shadow) and
// area_0, which the hero loads additively (eu_hero.Start: "area_" + nowstage): floor, wall, a
// one-way platform (tag "oneway", see stubs/Prime31), a weapon, two kani1 enemies and enemy shots.
// Characters carry Prime31.CharacterController2D with a trigger BoxCollider2D (feet at the pivot),
// so they pass through each other and only the floor, wall and platform stop them.
using System.Linq;
using UnityEngine;
using Prime31;

public static partial class others
{
	static partial void eu()
	{
		Host.scene("all_area", all_area);
		Host.scene("area_0", area_0);
		// Status: the camera rig, the middle wipe tile's size, the shadow text; each kani1 (x, state, life) and debris.
		Host.show("all_area", () => "camera " + Host.f(GameObject.Find("camera_rig").transform.position.x) + "," + Host.f(GameObject.Find("camera_rig").transform.position.y)
			+ " wipe " + Host.f(GameObject.Find("wipe").transform.GetChild(31).localScale.x) + " text '" + GameObject.Find("dbgtxt_shadow").GetComponent<TextMesh>().text + "'"
			+ eu_blink(Host.find("hero_body")?.GetComponent<SpriteRenderer>()));
		Host.show("area_0", () => string.Join(" ", Engine.live().Select(g => g.GetComponent<eu_enemy>()).Where(e => e != null)
			.Select(e => e.name + " " + Host.f(e.transform.position.x) + " s" + e.sct + " life " + e.life))
			+ " debris " + Engine.live().Count(g => g.name == "hahen_piece"));
	}

	/// <summary>The hero's blink (sprite shown or hidden) and tint (eu_tenmetsu's _Tenmetsu colour).</summary>
	static string eu_blink(SpriteRenderer body)
	{
		return body == null ? "" : " body " + (body.enabled ? "shown" : "hidden") + " tint " + Host.f(body.material.GetColor("_Tenmetsu").r);
	}

	/// <summary>A character's rig: quaker (shakes) > fliper (turns) > the body sprite, which blinks and tints (eu_tenmetsu) and animates.</summary>
	static SpriteRenderer eurig(eu_basic c, string body, float y)
	{
		c.quaker_trs = build.obj("quaker", c.transform).transform;
		c.fliper = build.obj("fliper", c.quaker_trs).transform;
		SpriteRenderer r = build.spr(body, c.fliper, 0, y);
		r.gameObject.AddComponent<eu_tenmetsu>().affectchr = c;
		c.anime = new[] { r.gameObject.AddComponent<Animator>() };
		return r;
	}

	/// <summary>The character's own box: a trigger, so shots and pickups find it, and the controller moves it.</summary>
	static BoxCollider2D eubox(GameObject g, float w, float h)
	{
		BoxCollider2D b = g.AddComponent<BoxCollider2D>();
		b.size = new Vector2(w, h);
		b.offset = new Vector2(0, h / 2);
		b.isTrigger = true;
		return b;
	}

	static void solid(string name, float x, float y, float w, float h, string tag = "Untagged")
	{
		BoxCollider2D b = build.with<BoxCollider2D>(name, null, x, y);
		b.size = new Vector2(w, h);
		b.gameObject.tag = tag;
	}

	/// <summary>An eu_bullet prefab with its three effect slots (0 vanish, 1 and 2 hit sparks).</summary>
	static GameObject eushot(string name, string tag, int bultype, float spd, float lifetime, float atk)
	{
		GameObject[] eff = { build.prefab("eff_vanish", g => build.spr("eff_vanish", g.transform)),
			build.prefab("eff_hit", g => build.spr("eff_hit", g.transform)), build.prefab("eff_spark", g => build.spr("eff_spark", g.transform)) };
		return build.prefab(name, g => eushotsetup(g, tag, bultype, spd, lifetime, atk, eff));
	}
	static eu_bullet eushotsetup(GameObject g, string tag, int bultype, float spd, float lifetime, float atk, GameObject[] eff)
	{
		g.tag = tag;
		build.spr(name: g.name + "_spr", parent: g.transform);
		BoxCollider2D b = g.AddComponent<BoxCollider2D>();
		b.size = new Vector2(0.3f, 0.3f);
		b.isTrigger = true;
		eu_bullet u = g.AddComponent<eu_bullet>();
		u.bultype = bultype; u.spd = spd; u.lifetime = lifetime; u.atk = atk; u.soundtype = 4;
		u.eff_prefab = eff;
		return u;
	}

	static void all_area()
	{
		build.with<ud_god>("god");

		// Hero: hero > quaker > fliper > body (sprite, animator, blink) + weapon in hand + muzzle.
		GameObject hero = build.obj("hero", null, 0, 0.2f);
		hero.tag = "hero";
		BoxCollider2D box = eubox(hero, 0.6f, 1.2f);
		eu_hero h = hero.AddComponent<eu_hero>();
		h.charatype = "hero";
		h.chrcon = hero.AddComponent<CharacterController2D>();
		h.muteki_hantei = box;
		h.kasanari_pushed = true;
		h.kasanari_strengs = 2;
		h.cam_chase = true;
		SpriteRenderer body = eurig(h, "hero_body", 0.6f);
		h.sprren = new[] { body, build.spr("hero_weapon", h.fliper, 0.3f, 0.6f) };
		h.sprren[1].sprite = null;
		h.spr = build.sprites("eu_weapon", 2);
		Transform muzzle = build.obj("muzzle", h.fliper, 0.6f, 0.6f).transform;

		// Camera rig: eu_hero.cameracontrole puts pos_tr[1] at the hero's x and eases its y.
		GameObject rig = build.obj("camera_rig", null, 0, 0);
		Camera cam = build.camera("Main Camera");
		cam.transform.SetParent(rig.transform, false);
		cam.orthographic = true;
		eu_camera ec = cam.gameObject.AddComponent<eu_camera>();
		ec.tgt = h; ec.mokuhyou = rig.transform;
		h.pos_tr = new Transform[] { null, rig.transform, muzzle, body.transform };

		// Sounds by index: 0 landing, 1 damage, 2 swing, 3 shot, 4 bullet hit, 5 pickup.
		string[] se = { "se_land", "se_damage", "se_swing", "se_shot", "se_hit", "se_pickup" };
		h.aud = new ud_sound[se.Length];
		for (int i = 0; i < se.Length; i++)
		{
			h.aud[i] = build.with<ud_sound>(se[i]);
			h.aud[i].gameObject.AddComponent<AudioSource>();
		}

		h.gam_tr = new GameObject[4];
		h.gam_tr[1] = build.prefab("zanzou", g => g.AddComponent<SpriteRenderer>());
		h.gam_tr_blt = new[] { eushot("nerf", "bullet_hero", 100, 12, 0.6f, 20) };

		// Debug text (trigga_type) and its shadow copy, on the camera.
		h.dbgtxt = build.with<TextMesh>("dbgtxt", cam.transform, -5, 3, 10);
		TextMesh shadow = build.with<TextMesh>("dbgtxt_shadow", cam.transform, -4.95f, 2.95f, 10.1f);
		shadow.gameObject.AddComponent<eu_textshadow>().txt = h.dbgtxt;

		// Wipe: 63 tiles that shrink away from both ends (eu_fadeout reads its first 63 children).
		eu_fadeout wipe = build.with<eu_fadeout>("wipe", cam.transform, 0, 0, 5);
		for (int i = 0; i < 63; i++) build.spr("wipe_tile", wipe.transform, (i % 9) * 1.6f - 6.4f, (i / 9) * 1.3f - 3.9f);
	}

	static void area_0()
	{
		solid("floor", 5, -0.5f, 50, 1);
		solid("wall", -7, 1.5f, 1, 3);
		solid("platform", -3, 1, 3, 0.2f, "oneway");

		// The weapon: falls onto the floor and waits for the hero's "pick" (down+C or C empty-handed).
		GameObject wpn = build.obj("weapon", null, 2, 0.5f);
		eubox(wpn, 0.6f, 0.4f);
		build.spr("weapon_spr", wpn.transform, 0, 0.2f);
		eu_weapon w = wpn.AddComponent<eu_weapon>();
		w.chrcon = wpn.AddComponent<CharacterController2D>();

		// Debris: the parent piece goes after 0.5 s, the child pieces fly off on their Rigidbody2D.
		GameObject hahen = build.prefab("hahen", g =>
		{
			g.AddComponent<eu_hahen>().oyasan = true;
			for (int i = 0; i < 4; i++)
			{
				SpriteRenderer p = build.spr("hahen_piece", g.transform);
				p.gameObject.AddComponent<eu_hahen>();
				p.gameObject.AddComponent<Rigidbody2D>();
			}
		});
		kani1("kani1", 10, hahen);
		kani1("kani1 (1)", 14, hahen);

		// Enemy shots flying left along the floor (no eu script fires them; the area holds them).
		GameObject[] eff = { null, build.prefab("eff_hit_enemy", g => build.spr("eff_hit_enemy", g.transform)), null };
		for (int i = 0; i < 2; i++)
		{
			GameObject s = build.obj("enemy_shot", null, 27 + i, 0.6f);
			s.transform.rotation = Quaternion.Euler(0, 0, 180);
			eushotsetup(s, "bullet_enemy", 0, 1.5f, -1, 100, eff);
		}
	}

	static void kani1(string name, float x, GameObject hahen)
	{
		GameObject k = build.obj(name, null, x, 0.1f);
		eubox(k, 1, 0.8f);
		eu_enemy e = k.AddComponent<eu_enemy>();
		e.charatype = "kani1";
		e.spd = 1.5f;
		e.chrcon = k.AddComponent<CharacterController2D>();
		e.kasanari_pushed = true;
		SpriteRenderer body = eurig(e, "kani1_body", 0.4f);
		e.pos_tr = new[] { body.transform };
		e.gam_tr = new[] { hahen };
	}
}
