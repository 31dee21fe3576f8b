// The side-view action game (eu_*) through all_area + area_0: one test per feature, then the rules
// they rest on (combo timing, jump height, knockback by bullet type, invulnerability, the controller).
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static UnityEngine.KeyCode;

public class EuTests
{
	/// <summary>
	/// Every test begins from the same point: a Host with the save from fresh.save(), the all_area
	/// scene started, and 30 frames already run.
	/// </summary>
	static Host start()
	{
		var h = new Host { save = fresh.save() };
		h.start("all_area");
		h.run(30);
		return h;
	}
	/// <summary>
	/// Looked up by name on every read, so it always follows whatever object is called hero now; if
	/// none is found, GameObject.Find gives null and the GetComponent call throws
	/// NullReferenceException.
	/// </summary>
	static eu_hero hero { get { return GameObject.Find("hero").GetComponent<eu_hero>(); } }
	static eu_enemy kani(string name = "kani1") { return GameObject.Find(name).GetComponent<eu_enemy>(); }
	static float y { get { return hero.transform.position.y; } }
	/// <summary>Highest y over the frames, Z held for the first held frames.</summary>
	static float peak(Host h, int held, int frames)
	{
		// Starting from the current y means the result is never below where the hero began. With
		// peak(h, 4, 40), Z is held on frames 0 to 3 and released for the other 36.
		float top = y;
		for (int i = 0; i < frames; i++) { h.run(1, i < held ? new[] { Z } : new KeyCode[0]); top = Math.Max(top, y); }
		return top;
	}
	static GameObject shot(GameObject prefab, Vector3 at, float zrot = 0)
	{
		// Only the z angle is set, so zrot 180 turns the shot around within the side-view plane.
		return UnityEngine.Object.Instantiate(prefab, at, Quaternion.Euler(0, 0, zrot));
	}

	[Fact]
	public void Walks_jumps_lands_and_drops_through_the_one_way_platform()
	{
		Host h = start();
		Assert.Contains("area_0", Engine.scenes());
		Assert.Equal(0, y, 2);
		Assert.True(hero.chrcon.isGrounded);
		// After 36 frames of LeftArrow the hero stands at x -3. From there, 40 frames of Z end
		// grounded at y 1.1 with sct back to 0 and se_land played.
		h.run(36, LeftArrow);
		Assert.Equal(-3, hero.transform.position.x, 2);
		h.run(40, Z);
		Assert.Equal(1.1f, y, 2);
		Assert.True(hero.chrcon.isGrounded);
		Assert.Equal(0, hero.sct);
		Assert.Contains("sound played se_land", h.events);
		h.run(10);
		// DownArrow and Z pressed in the same frame set sct to 2 instead of jumping. 30 frames
		// later the hero is back at y 0 with sct 0, which is the drop through the platform.
		h.run(1, DownArrow, Z);
		Assert.Equal(2, hero.sct);
		h.run(30);
		Assert.Equal(0, y, 2);
		Assert.Equal(0, hero.sct);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void X_combo_slash1_slash2_kick_and_rising_slash_on_release()
	{
		Host h = start();
		Animator a = hero.anime[0];
		h.run(1, X);
		Assert.Equal(100, hero.sct);
		Assert.Equal("slash1", a.state);
		// Each next press comes 11 frames after the one before it (10 idle frames, then the
		// press). Two more frames let sct step from 100 to 110 and then to 120.
		h.run(10);
		h.run(1, X);
		h.run(2);
		Assert.Equal(110, hero.sct);
		Assert.Equal("slash2", a.state);
		h.run(10);
		h.run(1, X);
		h.run(2);
		Assert.Equal(120, hero.sct);
		Assert.Equal("kick", a.state);
		h.run(50);
		Assert.Equal(0, hero.sct);
		// Holding UpArrow with X for 10 frames keeps sct at 300 in slash_up_wait. The first frame
		// without the keys moves it to 301 and slash_up, so the rising slash comes on release.
		h.run(10, UpArrow, X);
		Assert.Equal(300, hero.sct);
		Assert.Equal("slash_up_wait", a.state);
		h.run(1);
		Assert.Equal(301, hero.sct);
		Assert.Equal("slash_up", a.state);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Dash_dodge_leaves_afterimages_and_is_invulnerable()
	{
		Host h = start();
		// One frame of RightArrow comes before A, and x0 is read after it, so the dash is measured
		// along +x: more than 1.2 units in 12 frames.
		h.run(1, RightArrow);
		float x0 = hero.transform.position.x;
		h.run(1, A);
		Assert.Equal(2000, hero.sct);
		h.run(12);
		Assert.True(hero.transform.position.x > x0 + 1.2f);
		Assert.False(hero.muteki_hantei.enabled);
		// Between 4 and 12 zanzou(Clone) objects are alive 12 frames into the dash.
		int clones = Engine.live().Count(g => g.name == "zanzou(Clone)");
		Assert.InRange(clones, 4, 12);
		h.run(40);
		Assert.Equal(0, hero.sct);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void C_over_the_weapon_picks_it_up_then_c_fires_nine_shots()
	{
		Host h = start();
		// C pressed where nothing is in reach changes nothing, and the weapon is still found 40
		// frames later. Only after 24 frames of RightArrow does C pick it up (sct 2050).
		h.run(1, C);
		h.run(40);
		Assert.NotNull(GameObject.Find("weapon"));
		h.run(24, RightArrow);
		h.run(1, C);
		h.run(1);
		Assert.Equal(2050, hero.sct);
		Assert.Null(GameObject.Find("weapon"));
		Assert.Equal("eu_weapon1", hero.sprren[1].sprite.name);
		h.run(40);
		h.run(1, C);
		Assert.Equal(1000, hero.sct);
		// Each angle goes through DeltaAngle to the signed range, then is rounded to one decimal.
		// For example, eulerAngles.z 337.5 gives -22.5, times 10 is -225, and divided by 10 is
		// -22.5. The nine shots sit 7.5 degrees apart.
		float[] angles = Engine.live().Where(g => g.name == "nerf(Clone)").Select(g => Mathf.Round(Mathf.DeltaAngle(0, g.transform.eulerAngles.z) * 10) / 10).OrderBy(a => a).ToArray();
		Assert.Equal(new[] { -30f, -22.5f, -15f, -7.5f, 0, 7.5f, 15f, 22.5f, 30f }, angles);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Kani1_comes_faces_and_attacks_then_shots_hurt_and_kill_it()
	{
		Host h = start();
		eu_enemy k = kani();
		// Waits at most 600 frames for kani1 to reach sct 100. It must then be left of x 3 with
		// fliper mirrored (x scale -1).
		for (int i = 0; i < 600 && k.sct != 100; i++) h.run(1);
		Assert.Equal(100, k.sct);
		Assert.Equal("attack1", k.anime[0].state);
		Assert.True(k.transform.position.x < 3);
		Assert.Equal(-1, k.fliper.localScale.x);
		h.run(70);
		GameObject nerf = hero.gam_tr_blt[0];
		// The nerf prefab is spawned 0.3 left of and 0.4 above kani1. One hit leaves life at 80
		// and sct at 3000. With life then set to 10, a second hit removes kani1 and spreads at
		// least four hahen_piece objects.
		shot(nerf, k.transform.position + new Vector3(-0.3f, 0.4f, 0));
		h.run(2);
		Assert.Equal(3000, k.sct);
		Assert.Equal(80, k.life);
		Assert.Contains("sound played se_hit", h.events);
		k.life = 10;
		shot(nerf, k.transform.position + new Vector3(-0.3f, 0.4f, 0));
		h.run(3);
		Assert.Null(GameObject.Find("kani1"));
		Assert.Contains("created hahen(Clone)", h.events);
		Assert.True(Engine.live().Count(g => g.name == "hahen_piece") >= 4);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Enemy_shot_knocks_the_hero_back_with_invulnerability_blink_and_tint()
	{
		Host h = start();
		GameObject es = GameObject.Find("enemy_shot");
		// The enemy_shot is moved to 0.3 right of and 0.6 above the hero. The hero must end up
		// left of x0 after 20 frames, pushed away from the side the shot came from.
		es.transform.position = hero.transform.position + new Vector3(0.3f, 0.6f, 0);
		float x0 = hero.transform.position.x;
		h.run(2);
		Assert.Equal(3000, hero.sct);
		Assert.Equal("damage", hero.anime[0].state);
		Assert.False(hero.muteki_hantei.enabled);
		SpriteRenderer body = GameObject.Find("hero_body").GetComponent<SpriteRenderer>();
		Assert.NotEqual(new Color(0, 0, 0, 0), body.material.GetColor("_Tenmetsu"));
		h.run(20);
		Assert.True(hero.transform.position.x < x0);
		h.run(30);
		Assert.Equal(0, hero.sct);
		bool hidden = false;
		// After sct has returned to 0, body.enabled must be off on at least one of the next 10
		// frames.
		for (int i = 0; i < 10; i++) { h.run(1); hidden |= !body.enabled; }
		Assert.True(hidden);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Camera_rig_follows_wipe_tiles_shrink_text_shadow_copies()
	{
		Host h = start();
		Transform rig = GameObject.Find("camera_rig").transform;
		h.run(40, RightArrow);
		Assert.Equal(hero.transform.position.x, rig.position.x, 3);
		Assert.InRange(rig.position.y, 0.01f, 1.2f);
		// Every child of wipe must have x scale 0 once the rig has followed the hero for 40
		// frames.
		Assert.All(GameObject.Find("wipe").transform.Cast<Transform>(), t => Assert.Equal(0, t.localScale.x));
		h.run(1, X);
		h.run(1);
		Assert.Equal("yoko", GameObject.Find("dbgtxt_shadow").GetComponent<TextMesh>().text);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Combo_chains_only_on_a_buffered_press_and_the_kick_loops_to_slash1()
	{
		Host h = start();
		h.run(1, X);
		h.run(40);
		// This second X comes 41 frames after the first, too late to chain. sct stays at 100 on
		// that frame and the next, then drops to 0.
		h.run(1, X);
		Assert.Equal(100, hero.sct);
		h.run(1);
		Assert.Equal(100, hero.sct);
		h.run(30);
		Assert.Equal(0, hero.sct);

		h.run(1, X);
		// Presses spaced 11 frames apart chain slash1, slash2 and kick (sct 120).
		h.run(11); h.run(1, X); h.run(2);
		h.run(11); h.run(1, X); h.run(2);
		Assert.Equal(120, hero.sct);
		// A press 22 frames after the kick gives sct 100 and slash1 again, so the chain starts
		// over instead of ending.
		h.run(22); h.run(1, X); h.run(2);
		Assert.Equal(100, hero.sct);
		Assert.Equal("slash1", hero.anime[0].state);
	}

	[Fact]
	public void Releasing_z_cuts_the_jump_and_the_double_jump_comes_once_per_landing()
	{
		Host h = start();
		// The same 0-to-top test with Z held 4 frames instead of 30 must peak more than 0.4 lower,
		// and the hero must be back at y 0 after the 50 frames.
		float low = peak(h, 4, 40);
		float high = peak(h, 30, 50);
		Assert.True(low < high - 0.4f);
		Assert.Equal(0, y, 2);
		// Z is held 18 frames and released for 2, so the jump is still under way. The next peak
		// call presses Z again mid-air, and that double jump must top the single full jump by more
		// than 0.5.
		peak(h, 18, 20);
		float twice = peak(h, 30, 20);
		Assert.True(twice > high + 0.5f);
		float top = y;
		// One frame without Z, then Z again: no third jump comes, so 5 frames later y is below
		// where it was.
		h.run(1);
		h.run(1, Z);
		h.run(5);
		Assert.True(y < top);
	}

	[Fact]
	public void Enemy_knockback_follows_the_bullet_type_and_only_type_100_is_spent()
	{
		Host h = start();
		eu_enemy k = kani();
		GameObject nerf = hero.gam_tr_blt[0];
		// Pairs of bultype and the kani sct it must cause. In each pass spd 0 keeps the shot where
		// it spawned, 0.4 above kani, life 1000 keeps kani alive, and 90 frames separate the
		// passes.
		foreach (var (type, sct) in new[] { (0, 3000), (10, 3100), (20, 3300), (100, 3000) })
		{
			k.life = 1000;
			GameObject s = shot(nerf, k.transform.position + new Vector3(0, 0.4f, 0), 180);
			s.GetComponent<eu_bullet>().bultype = type;
			s.GetComponent<eu_bullet>().spd = 0;
			h.run(2);
			Assert.Equal(sct, k.sct);
			// s == null uses the stub's == operator, which counts a destroyed object as null. So
			// only the bultype 100 shot must be gone after its hit.
			Assert.Equal(type == 100, s == null);
			if (s != null) UnityEngine.Object.Destroy(s);
			h.run(90);
		}
	}

	[Fact]
	public void A_second_enemy_shot_during_invulnerability_does_not_hit()
	{
		Host h = start();
		GameObject[] shots = Engine.live().Where(g => g.name == "enemy_shot").ToArray();
		shots[0].transform.position = hero.transform.position + new Vector3(0.3f, 0.6f, 0);
		h.run(60);
		Assert.Equal(0, hero.sct);
		// The first shot hit and sct is back to 0 after 60 frames, yet this second shot, placed
		// the same way, does not hit. Only 240 frames later is muteki_hantei enabled again.
		shots[1].transform.position = hero.transform.position + new Vector3(0.3f, 0.6f, 0);
		h.run(2);
		Assert.Equal(0, hero.sct);
		h.run(240);
		Assert.True(hero.muteki_hantei.enabled);
	}

	[Fact]
	public void Walls_stop_the_walk()
	{
		Host h = start();
		h.run(200, LeftArrow);
		// If 36 frames of LeftArrow cover 3 units, 200 frames would cover about 16.7. Stopping at
		// -6.2 means the wall held the hero.
		Assert.Equal(-6.2f, hero.transform.position.x, 2);
		Assert.True(hero.chrcon.isGrounded);
	}
}
