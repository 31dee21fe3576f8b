// The top-down game through the example's stage_0, then the rules they rest on: the door's
// key and zone, examine's reach and wait, knockback's invulnerability.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class JoTests
{
	/// <summary>
	/// Set by start(), which each test calls first; xUnit makes a new JoTests instance for every
	/// test.
	/// </summary>
	Host h;
	/// <summary>
	/// Looked up by name on every read, so after a restart it gives the new hero while an older
	/// reference compares equal to null.
	/// </summary>
	jo_hero hero { get { return GameObject.Find("hero").GetComponent<jo_hero>(); } }
	static T find<T>(string name) { return Host.find(name).GetComponent<T>(); }

	void start()
	{
		h = new Host { save = fresh.save() };
		h.start("stage_0");
		h.run(1);
	}
	/// <summary>The mouse point that makes jo_hero aim at p: its ray meets the plane y = 2 above p.</summary>
	static Vector3 aim(Vector3 p) { return Camera.main.WorldToScreenPoint(new Vector3(p.x, 2, p.z)); }
	/// <summary>Puts the hero somewhere, then lets the zones and the camera see it.</summary>
	void put(float x, float z, int frames = 2)
	{
		// y is always set to 0, so only x and z are chosen.
		hero.transform.position = new Vector3(x, 0, z);
		h.run(frames);
	}
	/// <summary>
	/// Counts exact matches, so an event logged twice counts twice.
	/// </summary>
	int count(string e) { return h.events.Count(x => x == e); }
	/// <summary>
	/// Inclusive on both ends; near(-2, z) accepts z from -2.02 to -1.98.
	/// </summary>
	static void near(float want, float got, float tol = 0.02f) { Assert.InRange(got, want - tol, want + tol); }

	[Fact]
	public void Mouse_aims_lever_moves_and_z_held_auto_fires()
	{
		start();
		Vector3 p = new Vector3(-8, 0, -5);
		h.run(60);
		h.run(8, null, aim(p));
		// After 8 frames of aiming, cursorpos must be within 0.05 of p. nakami.right must point at
		// Vector3.back within a dot of 0.99, about 8.1 degrees.
		Assert.True((hero.cursorpos.position - p).magnitude < 0.05f);
		Assert.True(Vector3.Dot(hero.chr.nakami.right, Vector3.back) > 0.99f);
		h.run(1, new[] { KeyCode.Z }, aim(p));
		// A single frame of Z creates two shot_hero, one shot_hero_b and one shot_hero_c.
		Assert.Equal(2, count("created shot_hero(Clone)"));
		Assert.Equal(1, count("created shot_hero_b(Clone)"));
		Assert.Equal(1, count("created shot_hero_c(Clone)"));
		h.run(11, new[] { KeyCode.Z }, aim(p));
		Assert.InRange(count("sound played snd_submachine"), 2, 3);
		Assert.True(GameObject.Find("shot_hero(Clone)").transform.position.z < -1.5f);
		float x = hero.transform.position.x;
		h.run(30, new[] { KeyCode.RightArrow }, aim(p));
		// 30 frames of RightArrow must move the hero 3 units, 0.1 per frame, to within 0.02.
		near(x + 3, hero.transform.position.x);
		Assert.Contains("created eff_hit(Clone)", h.events);
		h.run(20, new[] { KeyCode.DownArrow }, aim(p));
		near(-2, hero.transform.position.z);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void X_swings_and_a_second_x_chains_the_other_swing()
	{
		start();
		jo_enemy bee = find<jo_enemy>("bee");
		put(-3.5f, -4);
		// From (-3.5, -4), the swing aimed at bee takes its life to 10 within 2 frames. 14 frames
		// later pos_t[3] is off, pos_t[4] is on and bee is gone, with one corpse created.
		h.run(1, new[] { KeyCode.X }, aim(bee.transform.position));
		Assert.Equal(100, hero.chr.sct);
		Assert.Equal("swing_1", hero.chr.anim[0].state);
		Assert.True(hero.chr.pos_t[3].gameObject.activeSelf);
		h.run(2);
		Assert.Equal(10, bee.chr.life);
		h.run(14);
		Assert.False(hero.chr.pos_t[3].gameObject.activeSelf);
		Assert.True(hero.chr.pos_t[4].gameObject.activeSelf);
		Assert.True(bee == null);
		Assert.Equal(1, count("created corpse(Clone)"));
		h.run(5);
		// X pressed 5 frames later chains to sct 101 and swing_2, and a second snd_swing plays.
		h.run(1, KeyCode.X);
		Assert.Equal(101, hero.chr.sct);
		Assert.Equal("swing_2", hero.chr.anim[0].state);
		Assert.Equal(2, count("sound played snd_swing"));
		h.run(30);
		Assert.Equal(0, hero.chr.sct);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Enemies_act_by_type_take_hero_bullets_and_die()
	{
		start();
		// Moves the hero to (16, 0) before watching the enemies for 200 frames.
		put(16, 0);
		var seen = new Dictionary<string, HashSet<int>>();
		var start_pos = new Dictionary<string, Vector3>();
		// Keyed by name, so of enemies that share a name only the last one enumerated is kept.
		foreach (jo_enemy e in UnityEngine.Object.FindObjectsOfType<jo_enemy>()) start_pos[e.name] = e.transform.position;
		for (int i = 0; i < 200; i++)
		{
			h.run(1);
			foreach (jo_enemy e in UnityEngine.Object.FindObjectsOfType<jo_enemy>())
				(seen.TryGetValue(e.name, out var set) ? set : seen[e.name] = new HashSet<int>()).Add(e.chr.sct);
		}
		Assert.Contains(1, seen["musi"]);
		Assert.True(seen["kani"].Overlaps(new[] { 1, 2, 3 }));
		Assert.Contains(1, seen["zombie"]);
		Assert.Contains(6, seen["shooter"]);
		Assert.Contains(6, seen["shooter_en"]);
		Assert.True(count("created shot_enemy(Clone)") >= 17);
		float d0 = (start_pos["zombie"] - hero.transform.position).magnitude;
		// The zombie must have closed more than 1 unit of its first distance to the hero.
		Assert.True((Host.find("zombie").transform.position - hero.transform.position).magnitude < d0 - 1);
		jo_enemy z = find<jo_enemy>("zombie");
		float life = z.chr.life;
		// Fires Z aimed at the zombie for at most 90 frames. The loop stops as soon as z compares
		// equal to null, which is how a destroyed component compares.
		for (int i = 0; i < 90 && z != null; i++)
			h.run(1, new[] { KeyCode.Z }, aim(z.transform.position));
		Assert.True(z == null);
		Assert.Contains("destroyed zombie", h.events);
		Assert.Contains("sound played snd_defeat_mini", h.events);
		Assert.Contains("created corpse(Clone)", h.events);
		Assert.Empty(Engine.errors);
		// With every hero it found gone (null, as a destroyed one compares), an enemy goes on without one.
		find<jo_enemy>("musi").chr.heroes = new GameObject[1];
		h.run(2);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Enemy_bullets_hurt_with_knockback_and_death_when_life_runs_out()
	{
		start();
		GameObject shot = find<jo_enemy>("shooter").chr.pass_prefab[1];
		Vector3 p = hero.transform.position;
		UnityEngine.Object.Instantiate(shot, p + new Vector3(-1.5f, 1, 0), Quaternion.identity);
		Material body = find<MeshRenderer>("hero_body").material;
		// Runs at most 20 frames and stops on the first frame life leaves 100. The emission is
		// therefore checked right after the hit, and it must be black again 10 frames later.
		for (int i = 0; i < 20 && hero.chr.life == 100; i++) h.run(1);
		Assert.NotEqual(Color.black, body.GetColor("_Emission"));
		h.run(10);
		Assert.Equal(Color.black, body.GetColor("_Emission"));
		Assert.Equal(90, hero.chr.life);
		Assert.Equal(1000, hero.chr.sct);
		// The shot spawned 1.5 to the left, so the hero being more than 1 unit right of p is the
		// knockback. Only that one shot_enemy is destroyed.
		Assert.True(hero.transform.position.x > p.x + 1);
		Assert.Equal(1, count("destroyed shot_enemy(Clone)"));
		Assert.Contains("sound played snd_damage_hero", h.events);
		Assert.Contains("created blood(Clone)", h.events);
		h.run(40);
		Assert.Equal(0, hero.chr.sct);
		hero.chr.life = 5;
		UnityEngine.Object.Instantiate(shot, hero.transform.position + new Vector3(-1.5f, 1, 0), Quaternion.identity);
		h.run(10);
		// A hit costs 10 here as before (100 to 90), so life 5 falls to -5. sct 5000 then holds
		// through 60 frames of RightArrow.
		Assert.Equal(-5, hero.chr.life);
		Assert.Equal(5000, hero.chr.sct);
		h.run(60, KeyCode.RightArrow);
		Assert.Equal(5000, hero.chr.sct);
		// Revive (-1) brings the hero back, even when set on the very frame it dies.
		hero.chr.sct = -1;
		h.run(1);
		Assert.Equal(0, hero.chr.sct);
		UnityEngine.Object.Instantiate(shot, hero.transform.position + new Vector3(-1.5f, 1, 0), Quaternion.identity);
		// Waits up to 20 frames for dead to become nonzero. The revive after that gives sct 0 and
		// life 1.
		for (int i = 0; i < 20 && hero.chr.dead == 0; i++) h.run(1);
		Assert.Equal(1, hero.chr.dead);
		hero.chr.sct = -1;
		h.run(1);
		Assert.Equal(0, hero.chr.sct);
		Assert.Equal(1, hero.chr.life);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void The_spawner_releases_its_enemy_when_the_hero_enters_its_zone()
	{
		start();
		// After 120 frames the spawner is still there, since the hero has not entered its zone.
		h.run(120);
		Assert.NotNull(Host.find("spawner"));
		// At (13, 0) for 40 frames, only zone_b counts the hero as inner. The sound and the
		// warning effect come first, and musi_spawned appears only 45 frames later, as the spawner
		// goes.
		put(13, 0, 40);
		Assert.True(find<ud_camerazone>("zone_b").inner);
		Assert.False(find<ud_camerazone>("zone_a").inner);
		Assert.Contains("sound played snd_spawn", h.events);
		Assert.Contains("created eff_spawnwarn(Clone)", h.events);
		Assert.Null(Host.find("musi_spawned(Clone)"));
		h.run(45);
		Assert.Null(Host.find("spawner"));
		jo_enemy m = find<jo_enemy>("musi_spawned(Clone)");
		Assert.Equal("musi", m.chr.objtype);
		h.run(60);
		// 60 frames after it appears, the spawned enemy is at y 0 within 0.02.
		near(0, m.transform.position.y);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void The_door_opens_when_its_key_is_gone_and_the_hero_is_near()
	{
		start();
		Animator door = find<Animator>("door");
		put(9, 0, 5);
		Assert.False(door.GetBool("open"));
		// At (6, -3) the key is no longer found and jo_door.open is true. The animator's open bool
		// stays false until the hero is back at (9, 0).
		put(6, -3, 5);
		Assert.Null(Host.find("key"));
		Assert.True(find<jo_door>("door").open);
		Assert.False(door.GetBool("open"));
		put(9, 0);
		Assert.True(door.GetBool("open"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Health_adds_life()
	{
		start();
		hero.chr.life = 90;
		put(-1, 5, 5);
		// 90 becomes 190, so the health pickup adds 100. At (6, -3) a second eff_getitem appears
		// and life does not change.
		Assert.Equal(190, hero.chr.life);
		Assert.Null(Host.find("health"));
		Assert.Contains("sound played snd_getitem", h.events);
		Assert.Equal(1, count("created eff_getitem(Clone)"));
		put(6, -3, 5);
		Assert.Equal(190, hero.chr.life);
		Assert.Equal(2, count("created eff_getitem(Clone)"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Examine_reveals_text_while_time_is_frozen_and_z_closes()
	{
		start();
		jo_search sign = find<jo_search>("sign");
		// The sign's renderer starts off.
		Assert.False(Host.find("sign").GetComponent<Renderer>().enabled);
		put(-8, 1);
		h.run(1, KeyCode.C);
		// At (-8, 1), C sets sct 30 and Time.timeScale 0, and the sign's kaisuu becomes 1.
		Assert.Equal(30, hero.chr.sct);
		Assert.Equal(0, Time.timeScale);
		Assert.True(hero.search_text.gameObject.activeInHierarchy);
		Assert.Equal(1, sign.kaisuu);
		jo_enemy bee = find<jo_enemy>("bee");
		float grd = bee.chr.grd;
		h.run(10, KeyCode.RightArrow);
		int n = hero.search_text.text.Length;
		// Even with timeScale 0, 10 frames reveal 10 or 11 characters, about one per frame.
		// RightArrow in those frames leaves the hero at x -8, and bee's grd does not change.
		Assert.InRange(n, 10, 11);
		Assert.Equal(sign.text_search.Substring(0, n), hero.search_text.text);
		Assert.Equal(hero.search_text.text, hero.search_text_shadow.text);
		near(-8, hero.transform.position.x);
		h.run(60);
		Assert.Equal(sign.text_search, hero.search_text.text);
		Assert.Equal(grd, bee.chr.grd);
		h.run(1, KeyCode.Z);
		Assert.Equal(0, hero.chr.sct);
		Assert.Equal(1, Time.timeScale);
		Assert.False(hero.search_text.gameObject.activeSelf);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Camera_follows_within_zone_limits_and_shakes_and_r_restarts_even_while_examining()
	{
		start();
		ud_camera cam = find<ud_camera>("camera_control");
		// At first ko is offset from its parent; after 60 frames it is back at zero.
		Assert.NotEqual(Vector3.zero, cam.ko.localPosition);
		h.run(60);
		Assert.Equal(Vector3.zero, cam.ko.localPosition);
		near(-5, cam.transform.position.x);
		put(-2, 0, 120);
		// Hero x -2 gives camera x -1, while x 13 later gives 16, so the camera does not keep a
		// fixed x offset. Hero z 0 gives camera z -5.77, and z 7 gives -2.77.
		near(-1, cam.transform.position.x);
		near(-5.77f, cam.transform.position.z);
		put(-2, 7, 120);
		near(-2.77f, cam.transform.position.z);
		// camera_back stays at half the camera's x, to within 0.001.
		near(cam.transform.position.x * 0.5f, Host.find("camera_back").transform.position.x, 0.001f);
		put(13, 0, 120);
		near(16, cam.transform.position.x);
		ud_god god = GameObject.Find("god").GetComponent<ud_god>();
		// zanki is set to 0 before R is pressed during examine.
		god.zanki = 0;
		jo_hero old = hero;
		put(-8, 1);
		h.run(1, KeyCode.C);
		Assert.Equal(0, Time.timeScale);
		h.run(1, KeyCode.R);
		h.run(1);
		// After R the old hero compares equal to null, and a new one stands at (-8, 0, 0) and can
		// walk. god is the same instance, now with zanki 2, stage_0 has loaded twice and the
		// spawner is back.
		Assert.True(old == null);
		Assert.Equal(new Vector3(-8, 0, 0), hero.transform.position);
		h.run(10, KeyCode.RightArrow);
		Assert.True(hero.transform.position.x > -7.5f);
		Assert.Same(god, GameObject.Find("god").GetComponent<ud_god>());
		Assert.Equal(2, god.zanki);
		Assert.Equal(2, count("scene loaded stage_0"));
		Assert.NotNull(Host.find("spawner"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Door_rules_key_present_or_hero_in_another_zone_keeps_it_shut()
	{
		start();
		Animator door = find<Animator>("door");
		put(9, 0, 5);
		Assert.False(door.GetBool("open"));
		// The key is destroyed directly here instead of being picked up.
		UnityEngine.Object.Destroy(Host.find("key"));
		put(6, 0, 5);
		Assert.True(find<jo_door>("door").open);
		Assert.False(door.GetBool("open"));
		// With the key gone, (6, 0) and (10.5, 0) leave the animator's open bool false, while (9,
		// 0.5) sets it.
		put(10.5f, 0, 5);
		Assert.False(door.GetBool("open"));
		put(9, 0.5f, 5);
		Assert.True(door.GetBool("open"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Examine_rules_out_of_reach_nothing_and_z_in_the_first_fifth_second_does_not_close()
	{
		start();
		// C from the starting position reaches nothing, so sct stays 0.
		h.run(1, KeyCode.C);
		Assert.Equal(0, hero.chr.sct);
		h.run(5);
		put(-8, 1);
		h.run(1, KeyCode.C);
		Assert.Equal(30, hero.chr.sct);
		h.run(5);
		// Z pressed 6 frames after examine opens is ignored. Z 11 frames after that closes it, and
		// kaisuu is still 1.
		h.run(1, KeyCode.Z);
		Assert.Equal(30, hero.chr.sct);
		h.run(10);
		h.run(1, KeyCode.Z);
		Assert.Equal(0, hero.chr.sct);
		Assert.Equal(1, find<jo_search>("sign").kaisuu);
	}

	[Fact]
	public void Knockback_rules_hits_during_knockback_are_ignored()
	{
		start();
		GameObject shot = find<jo_enemy>("shooter").chr.pass_prefab[1];
		UnityEngine.Object.Instantiate(shot, hero.transform.position + new Vector3(-1.5f, 1, 0), Quaternion.identity);
		h.run(10);
		// This second shot comes 10 frames into the knockback and is neither destroyed nor costs
		// life, so life stays 90.
		UnityEngine.Object.Instantiate(shot, hero.transform.position + new Vector3(0, 1, 0), Quaternion.identity);
		h.run(10);
		Assert.Equal(90, hero.chr.life);
		Assert.Equal(1, count("destroyed shot_enemy(Clone)"));
		h.run(40);
		// 50 frames after the first hit, a shot placed the same way hits again, 90 to 80.
		UnityEngine.Object.Instantiate(shot, hero.transform.position + new Vector3(-1.5f, 1, 0), Quaternion.identity);
		h.run(10);
		Assert.Equal(80, hero.chr.life);
	}
}
