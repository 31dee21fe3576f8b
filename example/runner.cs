// Scene builders of the logo (ud_circlelogo), the runner (dsm_*), the shooting test (pi_*) and the
// shared scripts (ud_bullet, ud_chara, ud_tenmetsu, ud_effects, ud_billboard, ud_uvscroller,
// scrnsht, jo_test): only the objects and prefabs the scripts look up, blank sprites. Each scene adds
// what a screen would show to the status line (Host.show).
using System.Linq;
using UnityEngine;

public static partial class others
{
	/// <summary>logo at build index 0: Z or 4 s fades it and loads scene 1.</summary>
	static partial void logo()
	{
		Host.scene("logo", rs_logo);
		Host.show("logo", () => "logo " + rs_get<SpriteRenderer>("logo")?.sprite + " " + rs_get<Animator>("logo")?.state);
	}
	/// <summary>runner (dsm_*) and pi_test (pi_*).</summary>
	static partial void runner()
	{
		Host.scene("runner", rs_runner);
		Host.show("runner", () => "floor offset " + Host.f(rs_get<MeshRenderer>("floor").material.mainTextureOffset.x)
			+ " coins " + Engine.live().Count(g => g.name == "coin(Clone)"));
		Host.scene("pi_test", rs_pi);
		Host.show("pi_test", () =>
		{
			Transform view = Host.find("view").transform, aim = Host.find("aim").transform;
			return "view yaw " + Host.f(view.eulerAngles.y) + " pitch " + Host.f(view.eulerAngles.x) + " aim " + rs_v(aim.position);
		});
	}
	/// <summary>shared: ud_bullet shots, a ud_chara character, the effect scripts, scrnsht and jo_test.</summary>
	static partial void shared()
	{
		Host.scene("shared", rs_shared);
		Host.show("shared", () =>
		{
			ud_bullet shot = rs_get<ud_bullet>("shot");
			Renderer blink = Host.find("jo_test").transform.Find("nakami").GetComponent<Renderer>();
			return "| shot " + (shot ? Host.f(shot.chr.spd) : "gone") + " itemcnt " + rs_get<ud_god>("god").itemcnt
				+ " | hero aerial " + rs_get<ud_chara>("hero").aerial + " | jo_test sa " + Host.f(rs_get<jo_test>("jo_test").sa)
				+ " | blink " + (blink.enabled ? "shown" : "hidden") + " tint " + Host.f(blink.material.GetColor("_Tenmetsu").r)
				+ " | effect z " + Host.f(Host.find("effect").transform.eulerAngles.z) + " kotei z " + Host.f(Host.find("effect_kotei").transform.eulerAngles.z)
				+ " step z " + Host.f(Host.find("billboard_step").transform.eulerAngles.z) + " billboard fwd " + rs_v(Host.find("billboard").transform.forward)
				+ " | floor offset " + Host.f(rs_get<MeshRenderer>("floor").material.mainTextureOffset.x);
		});
	}

	static T rs_get<T>(string name) where T : Component { GameObject g = Host.find(name); return g == null ? null : g.GetComponent<T>(); }
	static string rs_v(Vector3 v) { return Host.f(v.x) + "," + Host.f(v.y) + "," + Host.f(v.z); }
	/// <summary>A hero of type T (a ud_basic) standing at 0,1,0 on a CharacterController, falling and landing, speed 4.</summary>
	static T rs_hero<T>() where T : ud_basic
	{
		GameObject hero = build.obj("hero", null, 0, 1, 0);
		hero.tag = "hero";
		hero.AddComponent<CharacterController>();
		T h = hero.AddComponent<T>();
		h.chr.fall_and_land = h.chr.grav_ity_on = true;
		h.chr.spd = 4;
		return h;
	}

	static void rs_logo()
	{
		build.with<ud_god>("god");
		SpriteRenderer r = build.spr("logo");
		ud_circlelogo l = r.gameObject.AddComponent<ud_circlelogo>();
		l.animat = build.sprites("logo", 8);
		l.animmmmm = r.gameObject.AddComponent<Animator>();
	}

	/// <summary>A solid box on a layer.</summary>
	static GameObject rs_solid(string name, float x, float y, float z, Vector3 size, int layer = 0)
	{
		GameObject g = build.obj(name, null, x, y, z);
		g.AddComponent<BoxCollider>().size = size;
		g.layer = layer;
		return g;
	}

	/// <summary>A floor whose texture ud_uvscroller scrolls.</summary>
	static ud_uvscroller rs_floor(float y, Vector3 size)
	{
		GameObject g = rs_solid("floor", 0, y, 0, size);
		ud_uvscroller u = g.AddComponent<ud_uvscroller>();
		u.msh = g.AddComponent<MeshRenderer>();
		return u;
	}

	static void rs_runner()
	{
		build.with<ud_god>("god");
		build.camera("camera", 0, 6, -12);
		ud_uvscroller uvs = rs_floor(-0.5f, new Vector3(40, 1, 20));
		GameObject partic = build.prefab("coin_partic", g => g.AddComponent<ParticleSystem>());
		GameObject coin = build.prefab("coin", g =>
		{
			dsm_coin c = g.AddComponent<dsm_coin>();
			c.partic = partic;
			c.nakami = build.spr("coin_nakami", g.transform).transform;
		});

		dsm_hero h = rs_hero<dsm_hero>();
		GameObject hero = h.gameObject;
		h.chr.pos_t = new[] { build.spr("hero_body", hero.transform).transform };
		h.chr.anim = new[] { hero.AddComponent<Animator>() };
		h.uvs = uvs;
		h.prefab_coin = coin;
		// playsnd: 0 jump, 1 landing, 2 coin.
		h.auds = new[] { build.with<AudioSource>("snd_jump"), build.with<AudioSource>("snd_land"), build.with<AudioSource>("snd_coin") };

		// Obstacles drift left with the track into the hero's lane.
		foreach (var (type, x) in new[] { ("bomb", 8f), ("toge", 16f) })
		{
			dsm_enemy e = build.with<dsm_enemy>(type, null, x, 1, 0);
			e.tag = "enemy";
			e.chr.objtype = type;
			e.gameObject.AddComponent<BoxCollider>().isTrigger = true;
			build.spr(type + "_body", e.transform);
		}
	}

	static void rs_pi()
	{
		build.with<ud_god>("god");
		rs_solid("floor", 0, -0.5f, 0, new Vector3(40, 1, 40));
		// Walls on layer 10: the aim ray's mask and the bullets' stop.
		rs_solid("wall", 0, 2, 10, new Vector3(20, 4, 1), 10);
		rs_solid("wall_side", 10, 2, 0, new Vector3(1, 4, 20), 10);
		GameObject eff = build.prefab("eff_wall", g => g.AddComponent<ParticleSystem>());
		GameObject bullet = build.prefab("pi_bullet", g =>
		{
			g.AddComponent<pi_bullet>().eff_wall = eff;
			SphereCollider s = g.AddComponent<SphereCollider>();
			s.isTrigger = true;
			s.radius = 0.1f;
		});

		pi_hero p = rs_hero<pi_hero>();
		GameObject hero = p.gameObject;
		// pos_t: 0 the view (the camera turns with it), 1 the muzzle.
		Transform view = build.obj("view", hero.transform, 0, 0.6f, 0).transform;
		build.with<Camera>("camera", view).tag = "MainCamera";
		p.chr.pos_t = new[] { view, build.obj("muzzle", view, 0.3f, -0.3f, 0.8f).transform };
		p.chr.pass_prefab = new[] { bullet };
		p.aimat = build.obj("aim", null, 0, 1.6f, 9.5f).transform;
		p.aimmask = 1 << 10;
	}

	/// <summary>A moving ud_bullet with a small trigger, flying along its right axis.</summary>
	static ud_bullet rs_shot(GameObject g, float spd)
	{
		ud_bullet b = g.AddComponent<ud_bullet>();
		b.moving = true;
		b.chr.spd = spd;
		SphereCollider s = g.AddComponent<SphereCollider>();
		s.isTrigger = true;
		s.radius = 0.1f;
		return b;
	}

	static void rs_shared()
	{
		build.with<ud_god>("god");
		build.camera("camera").gameObject.AddComponent<scrnsht>();
		ud_uvscroller uvs = rs_floor(-4, new Vector3(20, 1, 4));
		uvs.scrolspd = new Vector2(0.5f, 0);

		// A character walking right falls onto the floor and lands.
		GameObject hero = build.obj("hero", null, -6, 0, 0);
		hero.AddComponent<CharacterController>();
		ud_chara c = hero.AddComponent<ud_chara>();
		c.auto_run = c.fall_and_land = c.grav_ity_on = true;
		c.selfmoving = new Vector3(1, 0, 0);
		build.spr("nakami", hero.transform);

		// jo_test and ud_tenmetsu: jo_test walks right past the origin, freshly damaged.
		jo_test t = build.with<jo_test>("jo_test", null, -3, 2, 0);
		t.chr.selfmoving = new Vector3(1, 0, 0);
		t.chr.damaged_flick = t.chr.damaged_lit = 1.5f;
		ud_tenmetsu blink = build.spr("nakami", t.transform).gameObject.AddComponent<ud_tenmetsu>();
		blink.affectchr = t;

		// ud_effects tilts at random and keeps kotei upright; the billboards face the camera or
		// follow the effect in 15-degree steps.
		ud_effects eff = build.with<ud_effects>("effect", null, 4, 2, 0);
		eff.randrol = 45;
		eff.kotei = build.spr("effect_kotei", eff.transform, 0, 1, 0).transform;
		ud_billboard step = build.spr("billboard_step", eff.transform, 1, 0, 0).gameObject.AddComponent<ud_billboard>();
		step.fix = false;
		step.rolseigen = true;
		step.seigenn_oya = eff.transform;
		ud_billboard face = build.spr("billboard", null, 6, 2, 0).gameObject.AddComponent<ud_billboard>();
		face.fix = false;
		face.tomaincamera = true;

		// ud_bullet: a shot that slows and expires, one that leaves the screen, one that stops on a wall,
		// and four that burst mid-way into a blast that hits (its life is below zero), the fourth
		// hit dropping an item.
		GameObject hit = build.prefab("hit", g => g.AddComponent<ParticleSystem>());
		GameObject item = build.prefab("item", g => g.AddComponent<SpriteRenderer>().sprite = build.sprite("item"));
		build.with<AudioSource>("snd_hit");
		GameObject blast = build.prefab("blast", g =>
		{
			ud_bullet b = g.AddComponent<ud_bullet>();
			b.life = -1;
			b.eff_hit = hit;
			b.eff_hit_item = item;
			b.snd_hit = "snd_hit";
		});
		ud_bullet slow = rs_shot(build.obj("shot", null, -8, 3, 0), 6);
		slow.gensoku = 2;
		slow.lifetime = 2.5f;
		ud_bullet away = rs_shot(build.obj("shot_out", null, 8, -1, 0), 8);
		away.immortaltime = away.gamengai_destroy = true;
		away.gamensiz = new Vector3(12, 8, 0);
		ud_bullet walled = rs_shot(build.obj("shot_wall", null, -8, 1, 0), 6);
		walled.immortaltime = true;
		walled.bullet_type = "normal";
		build.spr("wall", null, -4, 1, 0).gameObject.AddComponent<BoxCollider>().tag = "terrain";
		for (int i = 0; i < 4; i++)
		{
			ud_bullet b = rs_shot(build.obj("burst" + i, null, -8 - i, 5, 0), 4);
			b.immortaltime = b.tochu_blast = true;
			b.tochu_blast_pos = new Vector3(0, 5, 0);
			b.tochu_blast_obj = blast;
		}
	}
}
