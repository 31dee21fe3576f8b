// The runner, pi_test and the shared scripts and logo through the example's scenes, then the
// rules they rest on.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class OtherTests
{
	/// <summary>
	/// Each scene starts on a new Host with the save folder from fresh.save(), so no test reads
	/// what another one wrote.
	/// </summary>
	static Host start(string scene)
	{
		var h = new Host { save = fresh.save() };
		h.start(scene);
		return h;
	}
	/// <summary>
	/// Host.find returns null for a missing name, so the object must exist or GetComponent is
	/// called on null.
	/// </summary>
	static T get<T>(string name) { return Host.find(name).GetComponent<T>(); }
	/// <summary>
	/// Counts only exact matches in the host's event log.
	/// </summary>
	static int count(Host h, string e) { return h.events.Count(x => x == e); }
	/// <summary>Runs frames until done holds (at most max); true when it did.</summary>
	static bool until(Host h, Func<bool> done, int max)
	{
		// done is checked before every frame, so a condition that already holds runs no frame; it
		// is read once more for the result.
		for (int i = 0; i < max && !done(); i++) h.run(1);
		return done();
	}

	[Fact]
	public void Lever_steers_in_x_and_z_and_z_jumps_and_lands()
	{
		Host h = start("runner");
		Transform hero = Host.find("hero").transform;
		h.run(20, KeyCode.RightArrow);
		Assert.InRange(hero.position.x, 1.2f, 1.4f);
		h.run(20, KeyCode.UpArrow);
		Assert.InRange(hero.position.z, 1.2f, 1.4f);
		// Clearing the log makes the jump and land events below come only from the Z press.
		h.events.Clear();
		h.run(10, KeyCode.Z);
		Assert.True(hero.position.y > 2);
		Assert.Contains("animation hero jump", h.events);
		Assert.Contains("sound played snd_jump", h.events);
		h.run(60);
		Assert.Equal(1, hero.position.y, 2);
		Assert.Contains("animation hero chakuti", h.events);
		Assert.Contains("sound played snd_land", h.events);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Floor_scrolls_and_coins_come_and_are_collected()
	{
		Host h = start("runner");
		h.run(480);
		// 480 frames are 8 s, so the expected offset is -0.2 per second times 8.
		Assert.Equal(-0.2f * 8, Host.find("floor").GetComponent<MeshRenderer>().material.mainTextureOffset.x, 2);
		Assert.InRange(count(h, "created coin(Clone)"), 26, 28);
		Assert.True(count(h, "sound played snd_coin") > 0);
		// Each collected coin plays the sound once, is destroyed once and leaves one particle
		// object, so the three counts match.
		Assert.Equal(count(h, "sound played snd_coin"), count(h, "destroyed coin(Clone)"));
		Assert.Equal(count(h, "sound played snd_coin"), count(h, "created coin_partic(Clone)"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Bomb_and_toge_knock_the_hero_back()
	{
		Host h = start("runner");
		dsm_hero hero = get<dsm_hero>("hero");
		// The first hit sets sct to 1000 with the damage animation; the next one, up to 400 frames
		// later, sets 1100.
		Assert.True(until(h, () => hero.chr.sct != 0, 300));
		Assert.Equal(1000, hero.chr.sct);
		Assert.Equal("damage", hero.chr.anim[0].state);
		float x = hero.transform.position.x;
		h.run(30);
		// Over 30 frames the knockback carries the hero 1 unit toward -x.
		Assert.Equal(x - 1, hero.transform.position.x, 1);
		// sct must fall back to 0 first, so the next change can be seen as a new hit.
		Assert.True(until(h, () => hero.chr.sct == 0, 40));
		Assert.True(until(h, () => hero.chr.sct != 0, 400));
		Assert.Equal(1100, hero.chr.sct);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Mouse_looks_lever_moves_with_the_view_and_shots_stop_on_the_wall()
	{
		Host h = start("pi_test");
		Transform hero = Host.find("hero").transform, view = Host.find("view").transform;
		// 30 frames of mouse movement 300 in x turn the view to a yaw of 90, where the aim point
		// sits at x 9.5.
		h.run(30, null, new Vector3(300, 0, 0));
		Assert.Equal(90, view.eulerAngles.y, 0);
		Assert.Equal(9.5f, Host.find("aim").transform.position.x, 1);
		// With the view at 90 the up arrow moves the hero 2 units along +x and none along z.
		h.run(30, KeyCode.UpArrow);
		Assert.Equal(2, hero.position.x, 1);
		Assert.Equal(0, hero.position.z, 2);
		h.run(30, null, new Vector3(0, 0, 0));
		h.run(20, KeyCode.Z);
		h.run(60);
		int shots = count(h, "created pi_bullet(Clone)");
		Assert.InRange(shots, 3, 5);
		// Every shot reached the wall ahead (layer 10) well before its 2 s and left a wall effect.
		Assert.Equal(shots, count(h, "created eff_wall(Clone)"));
		Assert.Empty(Engine.live().Where(g => g.name == "pi_bullet(Clone)"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Shots_fly_slow_expire_leave_the_screen_stop_on_walls_and_hit()
	{
		Host h = start("shared");
		ud_bullet shot = get<ud_bullet>("shot");
		// After 60 frames shot has slowed to 4, shot_out has left the screen and shot_wall was
		// destroyed on a wall.
		h.run(60);
		Assert.Equal(4, shot.chr.spd, 1);
		Assert.Null(Host.find("shot_out"));
		Assert.Null(Host.find("shot_wall"));
		Assert.Contains("destroyed shot_wall", h.events);
		// 120 more frames end shot by its lifetime; four hits made four effects, four sounds and
		// one item, leaving itemcnt at 3.
		h.run(120);
		Assert.Null(Host.find("shot"));
		Assert.Equal(4, count(h, "created hit(Clone)"));
		Assert.Equal(4, count(h, "sound played snd_hit"));
		Assert.Equal(1, count(h, "created item(Clone)"));
		Assert.Equal(3, get<ud_god>("god").itemcnt);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void A_character_falls_and_lands_under_gravity()
	{
		Host h = start("shared");
		ud_chara c = get<ud_chara>("hero");
		h.run(5);
		Assert.True(c.aerial > 0);
		Assert.True(c.transform.position.y < 0);
		// aerial below 0 means it stands again, with gravity back at 0 and resting at (-5, -2.5).
		h.run(55);
		Assert.True(c.aerial < 0);
		Assert.Equal(0, c.grav_now);
		Assert.Equal(-2.5f, c.transform.position.y, 2);
		Assert.Equal(-5, c.transform.position.x, 1);
		Assert.Empty(Engine.errors);
		// With every hero it found gone (null, as a destroyed one compares), a searching character goes on.
		c.searchhero = true;
		c.heroes = new GameObject[1];
		// grd must grow over the next two frames as proof that the character still updates.
		float grd = c.grd;
		h.run(2);
		Assert.True(c.grd > grd);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Z_fades_the_logo_and_loads_scene_1()
	{
		Host h = start("logo");
		Assert.Equal(0, Host.scenes["logo"].index);
		// 30 frames first pass the time in which Z is ignored.
		h.run(30);
		h.run(1, KeyCode.Z);
		Assert.Equal("fade", get<Animator>("logo").state);
		// After 32 frames the fade has led to the scene with index 1, and the logo scene is
		// unloaded.
		h.run(32);
		Assert.Contains(Host.scenes.First(s => s.Value.index == 1).Key, Engine.scenes());
		Assert.DoesNotContain("logo", Engine.scenes());
	}

	[Fact]
	public void Blink_and_tint_effects_billboards_and_uv_scroll()
	{
		Host h = start("shared");
		Renderer blink = Host.find("jo_test").transform.Find("nakami").GetComponent<Renderer>();
		bool hidden = false, tinted = false;
		// Blink and tint only need to be seen once each across the 60 frames, so both flags are
		// or-ed frame by frame.
		for (int i = 0; i < 60; i++)
		{
			h.run(1);
			hidden |= !blink.enabled;
			tinted |= blink.material.GetColor("_Tenmetsu").r > 0;
		}
		Assert.True(hidden && tinted);
		h.run(60);
		Assert.True(blink.enabled);
		Assert.Equal(new Color(0, 0, 0, 0), blink.material.GetColor("_Tenmetsu"));

		float tilt = Host.find("effect").transform.eulerAngles.z;
		// DeltaAngle maps the angle into -180..180, so a tilt of 350 counts as 10.
		Assert.InRange(Mathf.Abs(Mathf.DeltaAngle(0, tilt)), 1, 45);
		Assert.Equal(Quaternion.identity.eulerAngles, Host.find("effect_kotei").transform.eulerAngles);
		float step = Host.find("billboard_step").transform.eulerAngles.z;
		// billboard_step keeps its angle in steps of 15 and at most one step from the free tilt of
		// effect.
		Assert.Equal(0, Mathf.Round(step) % 15);
		Assert.InRange(Mathf.Abs(Mathf.DeltaAngle(tilt, step)), 0, 15);
		Transform face = Host.find("billboard").transform;
		Assert.True(Vector3.Angle(face.forward, Camera.main.transform.position - face.position) < 1);
		// 120 frames are 2 s, so 0.5 per second gives an offset of 1.
		Assert.Equal(0.5f * 2, Host.find("floor").GetComponent<MeshRenderer>().material.mainTextureOffset.x, 2);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void K_captures_the_screen_to_png()
	{
		Host h = start("shared");
		h.run(1, KeyCode.K);
		h.run(2);
		Assert.Single(h.events.Where(e => e.StartsWith("png encoded 1280x720, ")));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Jo_test_shows_the_angle_to_the_origin()
	{
		Host h = start("shared");
		jo_test t = get<jo_test>("jo_test");
		foreach (int frames in new[] { 1, 240 })
		{
			h.run(frames);
			Vector3 p = t.transform.position;
			// Atan2(-y, -x) is the direction from the object to the origin; adding 360 and taking
			// % 360 maps it into 0..360, so -90 becomes 270.
			Assert.Equal((Mathf.Atan2(-p.y, -p.x) * Mathf.Rad2Deg + 360) % 360, t.sa, 2);
		}
		// 180 to 270 means the origin lies toward -x and -y, so the object ends right of and above
		// it.
		Assert.InRange(t.sa, 180, 270);
	}

	// Rules

	[Fact]
	public void Hits_and_guards_of_any_bullet_share_the_every_fourth_item_count()
	{
		Host h = start("shared");
		ud_god god = get<ud_god>("god");
		ud_bullet last = get<ud_bullet>("burst3");
		// Within 200 frames the scene's hits bring itemcnt to 0 without creating an item.
		Assert.True(until(h, () => god.itemcnt == 0, 200));
		Assert.Equal(0, count(h, "created item(Clone)"));
		// The fourth counts by a guard of another bullet.
		last.eff_guard_item = last.tochu_blast_obj;
		last.snd_guard = "snd_hit";
		// This guard is the fourth count: it creates the guard item, here the blast object, and
		// sets itemcnt back to 3.
		last.guardeff();
		Assert.Equal(3, god.itemcnt);
		Assert.Contains("created blast(Clone)", h.events);
	}

	[Fact]
	public void Immortal_shots_pass_through_walls()
	{
		Host h = start("shared");
		get<ud_bullet>("shot_wall").immortal = true;
		h.run(60);
		// Host.find would give null for a destroyed shot, so this also proves shot_wall survived.
		Assert.True(Host.find("shot_wall").transform.position.x > -3);
	}

	[Fact]
	public void Runner_hero_jumps_only_from_the_ground()
	{
		Host h = start("runner");
		h.run(2);
		h.run(1, KeyCode.Z);
		h.run(10);
		// This second Z comes while the hero is still in the air and must start no jump.
		h.run(1, KeyCode.Z);
		h.run(10);
		Assert.Equal(1, count(h, "animation hero jump"));
		Assert.Equal(1, count(h, "sound played snd_jump"));
	}

	[Fact]
	public void Logo_ignores_z_in_its_first_fifth_second_and_fades_by_itself_at_4_s()
	{
		Host h = start("logo");
		h.run(1, KeyCode.Z);
		// Z on the first frame is ignored; 239 frames stay short of 4 s, and 2 more start the fade
		// by itself.
		h.run(238);
		Assert.Equal("", get<Animator>("logo").state);
		h.run(2);
		Assert.Equal("fade", get<Animator>("logo").state);
	}

	[Fact]
	public void Pi_pitch_stays_between_45_up_and_50_down()
	{
		Host h = start("pi_test");
		Transform view = Host.find("view").transform;
		h.run(30, null, new Vector3(0, -1000, 0));
		Assert.Equal(50, view.localEulerAngles.x, 1);
		h.run(30, null, new Vector3(0, 2000, 0));
		// 315 is 45 degrees up, written as 360 - 45; the downward limit is 50.
		Assert.Equal(315, view.localEulerAngles.x, 1);
	}
}
