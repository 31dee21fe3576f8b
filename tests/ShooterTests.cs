// The shooter's play through the example's 01_play_all and stage scenes,
// then the rules they rest on. Each test starts a fresh engine with its own save folder.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShooterTests
{
	const KeyCode Z = KeyCode.Z, X = KeyCode.X, C = KeyCode.C, Up = KeyCode.UpArrow, Down = KeyCode.DownArrow, Left = KeyCode.LeftArrow, Right = KeyCode.RightArrow;
	Host h;
	/// <summary>
	/// Both look the object up on every read, so they follow whatever hero and god the current
	/// engine has after a reload or a new play.
	/// </summary>
	cat_hero hero { get { return GameObject.Find("hero").GetComponent<cat_hero>(); } }
	ud_god god { get { return GameObject.Find("god").GetComponent<ud_god>(); } }

	Host play(int craft = 0, int difficulty = 0, int stage = 0, bool debug = false)
	{
		// Craft, difficulty and stage go to the Host before the scene starts, each play gets a new
		// save folder, and output is discarded; one frame runs before returning.
		h = new Host { jikitype = craft, nannidotype = difficulty, nowstage = stage, save = fresh.save(), debug = debug, output = s => { } };
		h.start("01_play_all");
		h.run(1);
		return h;
	}
	bool saw(string e) { return h.events.Contains(e); }
	/// <summary>Steers the hero with the arrows onto the named object until it is gone.</summary>
	void chase(string name, int frames = 400)
	{
		for (int i = 0; i < frames && GameObject.Find(name) != null; i++)
		{
			// The direction is recomputed every frame; within 0.1 on an axis no key is held for
			// it, so the hero does not keep stepping past the target.
			Vector3 d = GameObject.Find(name).transform.position - hero.transform.position;
			var keys = new System.Collections.Generic.List<KeyCode>();
			if (Math.Abs(d.x) > 0.1f) keys.Add(d.x > 0 ? Right : Left);
			if (Math.Abs(d.y) > 0.1f) keys.Add(d.y > 0 ? Up : Down);
			h.run(1, keys);
		}
	}
	/// <summary>Runs frames with the keys until the condition holds (or the frames run out).</summary>
	void until(Func<bool> done, int frames, params KeyCode[] keys)
	{
		for (int i = 0; i < frames && !done(); i++) h.run(1, keys);
	}

	[Fact]
	public void Lever_moves_the_hero_inside_the_screen()
	{
		play();
		h.run(6, Right);
		// The hero starts at x -1.5 and moves 7 per second: 6 frames of 1/60 s put it at -1.5 +
		// 0.7 = -0.8.
		Assert.Equal(-1.5f + 7 * 6 / 60f, hero.transform.position.x, 2);
		// 45 frames would carry it 5.25 units each way, past the edges, so it must stop exactly at
		// x -4.5 and y -3.4.
		h.run(45, Left, Down);
		Assert.Equal(new Vector3(-4.5f, -3.4f, 0), hero.transform.position);
		play();
		// A new play resets the hero; right and up stop it at the other corner.
		h.run(80, Right, Up);
		Assert.Equal(new Vector3(4.5f, 3.4f, 0), hero.transform.position);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Z_fires_the_crafts_shot_by_level_from_its_sockets_and_the_shots_fly()
	{
		play(craft: 2);
		// Set before Z, so craft 2 fires its level 3 shot.
		god.powerup_level = 3;
		bool atsocket = false;
		for (int i = 0; i < 20; i++)
		{
			h.run(1, Z);
			// A shot counts as fired from the socket when, in its first frame, its position equals
			// pos_tr[20].
			atsocket |= UnityEngine.Object.FindObjectsOfType<cat_bullet>().Any(b => b.name == "bulletC_3(Clone)" && b.transform.position == hero.pos_tr[20].position);
		}
		Assert.True(atsocket);
		Assert.True(saw("created bulletC_3(Clone)") && saw("created bulletC_j_2(Clone)"));
		Assert.DoesNotContain(h.events, e => e.StartsWith("created bulletA") || e.StartsWith("created bulletC_2"));
		cat_bullet shot = UnityEngine.Object.FindObjectsOfType<cat_bullet>().First(b => b.name == "bulletC_3(Clone)");
		float x = shot.transform.position.x;
		h.run(1);
		// The shot moves 14 per second, so one frame adds 14/60 to x.
		Assert.Equal(x + 14 / 60f, shot.transform.position.x, 3);
		// Craft 2's sub shot is the eu kind: up steers it upward.
		h.run(3, Z, Up);
		// Last picks the newest eu shot, fired while up is held.
		cat_bullet eu = UnityEngine.Object.FindObjectsOfType<cat_bullet>().Last(b => b.bullettype == "eu");
		float y = eu.transform.position.y;
		h.run(5, Up);
		Assert.True(eu.transform.position.y > y + 0.05f);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Enemy_guns_aim_turn_fan_and_scale_with_difficulty()
	{
		play(difficulty: 2);
		h.run(170);
		// FirstOrDefault gives null for a gun not in the scene, which the Null checks below rely
		// on.
		cat_emitbullet gun(string n) { return UnityEngine.Object.FindObjectsOfType<cat_emitbullet>().FirstOrDefault(g => g.name == n); }
		// Difficulty 2 gives the fan 8 ways and a gun_death; difficulty 1 gives 3 ways and neither
		// gun_ring nor gun_death.
		Assert.Equal(8, gun("gun_fan").ways);
		Assert.NotNull(gun("gun_death"));
		float turn = gun("gun_rotating").transform.rotation.eulerAngles.z;
		h.run(10);
		Assert.NotEqual(turn, gun("gun_rotating").transform.rotation.eulerAngles.z);
		Assert.Contains("created bullet_enemy(Clone)", h.events);
		play(difficulty: 1);
		h.run(170);
		Assert.Equal(3, gun("gun_fan").ways);
		Assert.Null(gun("gun_ring"));
		Assert.Null(gun("gun_death"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Spawners_release_enemies_as_the_stage_moves()
	{
		play();
		h.run(20);
		Assert.DoesNotContain("created musi(Clone)", h.events);
		h.run(20);
		Assert.Contains("created musi(Clone)", h.events);
		Assert.Contains("created kurage(Clone)", h.events);
		float z = GameObject.Find("stage_scroll").transform.position.z;
		// The terrain moves in x at a third of the scroll's depth, opposite in sign: a z of 3
		// gives an x of -1.
		Assert.Equal(-z / 3, GameObject.Find("terrain").transform.position.x, 2);
		Assert.NotNull(GameObject.Find("bg_a"));
		// 300 frames later bg_a is gone, bg_b shows and BG_camera is past x 10.
		h.run(300);
		Assert.Null(GameObject.Find("bg_a"));
		Assert.NotNull(GameObject.Find("bg_b"));
		Assert.True(GameObject.Find("BG_camera").transform.position.x > 10);
		Assert.Empty(Engine.errors);

		// A depth spawner already past z 0 when it starts is removed without spawning.
		cat_spawner late = new GameObject("late").AddComponent<cat_spawner>();
		late.transform.position = new Vector3(0, 0, 1);
		late.emitprefabs = new GameObject("probe");
		h.run(1);
		// Unity's overloaded == makes a destroyed component equal null.
		Assert.True(late == null);
		Assert.Null(GameObject.Find("probe(Clone)"));
	}

	[Fact]
	public void Enemies_move_take_shots_and_die_with_explosion_debris_score_and_items()
	{
		play();
		h.run(40);
		GameObject musi = GameObject.Find("musi(Clone)");
		float x = musi.transform.position.x;
		h.run(5);
		Assert.True(musi.transform.position.x < x);
		// Z is held until plane_aim dies; its death must create explosion, debris and item drop
		// and give at least 200 points.
		until(() => saw("destroyed plane_aim(Clone)"), 120, Z);
		Assert.True(saw("created explosion(Clone)") && saw("created hahen(Clone)") && saw("created itemdrop(Clone)"));
		Assert.True(god.now_score >= 200);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Items_are_drawn_to_the_hero_and_add_cats_and_score()
	{
		play();
		until(() => saw("destroyed plane_aim(Clone)"), 120, Z);
		long score = god.now_score;
		// Z keeps firing while the dropped items come in; a cat must be counted and the score must
		// rise.
		until(() => hero.num_neko.allnum > 0, 300, Z);
		Assert.True(hero.num_neko.allnum > 0);
		Assert.True(god.now_score > score);
		Assert.Empty(Engine.errors);

		// The spinning loose cat homes straight in; a dropped item the hero never nears leaves past x 4.7.
		play();
		GameObject cat = GameObject.Find("cat_item");
		// The hero is put 0.9 above the loose cat; 10 frames must be enough for it to come in.
		hero.transform.position = cat.transform.position + new Vector3(0, 0.9f, 0);
		h.run(10);
		Assert.True(cat == null);
		Assert.Equal(1, hero.num_neko.allnum);
		// The snapshot lets the new item_neko be found as the one not there before emititem.
		var items = Engine.live().ToList();
		GameObject.Find("itemmanager").GetComponent<cat_itemmanager>().emititem(new Vector3(-4, -3, 0));
		GameObject item = Engine.live().Single(g => g.name == "item_neko(Clone)" && !items.Contains(g));
		// Parked at the top-right corner, the hero never nears the item, which must leave without
		// adding a cat.
		hero.transform.position = new Vector3(4.5f, 3.4f, 0);
		h.run(300);
		Assert.True(item == null);
		Assert.Equal(1, hero.num_neko.allnum);
	}

	[Fact]
	public void Power_up_raises_the_level_or_scores_at_the_cap_and_1up_adds_a_life()
	{
		play();
		// From level 4 the first power-up raises it to 5; the copy then touched at 5 gives score
		// instead of a level.
		god.powerup_level = 4;
		GameObject second = UnityEngine.Object.Instantiate(GameObject.Find("powerup"), new Vector3(3, 2, 0), Quaternion.identity);
		chase("powerup");
		Assert.Equal(5, god.powerup_level);
		second.transform.position = hero.transform.position;
		h.run(2);
		Assert.Equal(5, god.powerup_level);
		Assert.True(god.now_score >= 5000000);
		chase("oneup");
		// Play starts with 2 lives (one hit leaves 1 below), so oneup makes 3.
		Assert.Equal(3, god.zanki);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void X_misfires_until_the_gauge_is_full_then_fires_the_crafts_bomb()
	{
		play();
		h.run(10);
		// The gauge starts empty, so X only misfires; a power-up fills it and plays snd_charge.
		h.run(1, X);
		Assert.Contains("sound played snd_bombkasu", h.events);
		chase("powerup");
		Assert.Contains("sound played snd_charge", h.events);
		// One empty frame lets X count as a new press; the misfire sound must stay at one.
		h.run(1);
		h.run(1, X);
		Assert.Equal(20, hero.sct);
		Assert.Contains("created bomber_B(Clone)", h.events);
		Assert.Contains("sound played snd_bomber", h.events);
		Assert.Equal(1, h.events.Count(e => e == "sound played snd_bombkasu"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void A_hit_costs_a_life_then_the_hero_respawns_blinking()
	{
		play();
		// With no input the hero is hit within 600 frames; sct 5000 is the dead state, with lives
		// at 1 and the hero parked at x -5000.
		until(() => hero.sct == 5000, 600);
		Assert.Equal(1, god.zanki);
		Assert.Equal(-5000, hero.transform.position.x);
		until(() => hero.sct == 10, 70);
		// At sct 10 one more frame puts it back at (-1.5, 0) with its collider off.
		h.run(1);
		Assert.Equal(new Vector3(-1.5f, 0, 0), hero.transform.position);
		Assert.False(hero.GetComponent<Collider2D>().enabled);
		bool shown = false, hidden = false;
		// In 10 frames graph must be both shown and hidden at least once, that is, blinking.
		for (int i = 0; i < 10; i++) { h.run(1); shown |= hero.graph.activeSelf; hidden |= !hero.graph.activeSelf; }
		Assert.True(shown && hidden);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void A_kill_past_the_threshold_extends()
	{
		play();
		// 50 points short of the threshold, the next kill passes it: one life, a threshold of
		// twice nextextend_first and snd_extend.
		god.now_score = god.extendmade - 50;
		until(() => god.zanki == 3, 120, Z);
		Assert.Equal(3, god.zanki);
		Assert.Equal(2 * god.nextextend_first, god.extendmade);
		Assert.Contains("sound played snd_extend", h.events);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void The_trial_gives_no_credits_so_the_last_life_ends_in_game_over_then_ranking()
	{
		play();
		Assert.Equal(0, god.nowcredit);
		god.zanki = 0;
		bool countdown = false;
		// Without credits, the death at zanki 0 goes to sct 9000 without passing the 8001 to 8009
		// countdown.
		for (int i = 0; i < 700 && hero.sct != 9000; i++) { h.run(1); countdown |= hero.sct >= 8001 && hero.sct <= 8009; }
		Assert.False(countdown);
		Assert.Equal(9000, hero.sct);
		h.run(2);
		Assert.True(hero.gam_tr[7].activeSelf);
		Assert.Contains("sound played bgm_gameover", h.events);
		// 03_ranking must load within 900 frames of the game-over screen.
		until(() => saw("scene loaded 03_ranking"), 900);
		Assert.Contains("scene loaded 03_ranking", h.events);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Boss_intro_music_phases_and_defeat_clear_the_stage()
	{
		play();
		until(() => GameObject.Find("boss") != null, 500, Z);
		// When the boss appears the stage music is already below full volume.
		Assert.True(GameObject.Find("bgm_stage").GetComponent<AudioSource>().volume < 1);
		h.run(10, Z);
		// 10 frames later time runs at a tenth of normal speed.
		Assert.Equal(0.1f, Time.timeScale);
		cat_enemy boss = GameObject.Find("boss").GetComponent<cat_enemy>();
		until(() => boss.gam_tr[1].activeSelf, 300, Z);
		// Once gam_tr[1] shows, pos_tr[0] and pos_tr[1] are destroyed, which Unity's == reports as
		// null.
		Assert.True(boss.pos_tr[0] == null && boss.pos_tr[1] == null);
		until(() => hero.sct == 1000, 400, Z);
		// The clear sets the hero to sct 1000 and the boss to 4000, puts time back to 1 and leaves
		// only the boss music playing.
		Assert.Equal(1000, hero.sct);
		Assert.Equal(4000, boss.sct);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(GameObject.Find("bgm_stage").GetComponent<AudioSource>().isPlaying);
		Assert.True(GameObject.Find("bgm_boss").GetComponent<AudioSource>().isPlaying);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Clear_tallies_wipes_and_goes_on_to_the_next_stage_or_the_ending()
	{
		play();
		until(() => hero.sct == 1001, 1200, Z);
		// sct 1001 shows the result panel; the tally up to 1003 adds to the score before wipeout
		// shows.
		Assert.True(hero.resulter.activeSelf);
		long score = god.now_score;
		until(() => hero.sct == 1003, 600);
		Assert.True(god.now_score > score);
		h.run(2);
		Assert.True(hero.wipeout.activeSelf);
		until(() => god.nowstage == 1, 120);
		h.run(2);
		// Two frames after nowstage turns 1, stage1 is loaded beside 01_play_all, stageavailable
		// is 1 and the save file exists.
		Assert.Equal(new[] { "01_play_all", "stage1" }, Engine.scenes());
		Assert.Equal(1, god.myData._iUser.stageavailable);
		Assert.True(File.Exists(Path.Combine(h.save, "savedata.xml")));
		// Clearing stage 6 makes nowstage 7, which loads 02_ending and records clearflag 2828 and
		// record_stage 7.
		play(stage: 6);
		until(() => god.nowstage == 7, 2000, Z);
		h.run(1);
		Assert.Contains("02_ending", Engine.scenes());
		Assert.Equal(2828, god.myData._iUser.clearflag);
		Assert.Equal(7, god.record_stage);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Pause_menu_resumes_restarts_goes_to_title_or_resets()
	{
		play();
		ud_pausemenu pm = GameObject.Find("pausemenu").GetComponent<ud_pausemenu>();
		h.run(40);
		// C pauses, stopping time and showing the panel; after an empty frame C again closes it.
		h.run(1, C);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(pm.panel.activeSelf);
		h.run(1);
		h.run(1, C);
		Assert.Equal(0, pm.settingnowstate);
		Assert.Equal(1f, Time.timeScale);
		h.run(40);
		god.now_score = 500;
		// An empty frame after each key lets the next press count; Down three times reaches row 3,
		// which zeroes the score and reloads 01_play_all.
		h.run(1, C); h.run(1); h.run(1, Down); h.run(1); h.run(1, Down); h.run(1); h.run(1, Down); h.run(1); h.run(1, Z);
		h.run(1);
		Assert.Equal(0, god.now_score);
		Assert.Equal(2, h.events.Count(e => e == "scene loaded 01_play_all"));
		h.run(40);
		// Down once reaches row 1, which reloads 01_play_all again.
		h.run(1, C); h.run(1); h.run(1, Down); h.run(1); h.run(1, Z);
		h.run(1);
		Assert.Equal(3, h.events.Count(e => e == "scene loaded 01_play_all"));
		h.run(40);
		// Up twice from row 0 wraps to row 2, which loads 00_title.
		h.run(1, C); h.run(1); h.run(1, Up); h.run(1); h.run(1, Up); h.run(1); h.run(1, Z);
		h.run(1);
		Assert.Contains("scene loaded 00_title", h.events);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void HUD_shows_score_cats_credits_lives_and_gauge()
	{
		play();
		god.now_score = 90210;
		h.run(2);
		// suujis holds digits from the lowest: 90210 shows as 0, 1, 2, 0, 9, and the sixth place,
		// a leading zero, is hidden.
		Assert.Equal(new[] { "number_0000", "number_0001", "number_0002", "number_0000", "number_0009" }, hero.num_score.suujis.Take(5).Select(s => s.sprite.name));
		Assert.False(hero.num_score.suujis[5].enabled);
		Assert.Equal(0, hero.num_credit.allnum);
		Assert.True(hero.zanki_icon[1].activeSelf);
		Assert.False(hero.zanki_icon[2].activeSelf);
		// All gauge sprites start off; one power-up turns each on in red.
		Assert.Equal(0, hero.gaugespr.Count(g => g.enabled));
		chase("powerup");
		h.run(1);
		Assert.All(hero.gaugespr, g => Assert.True(g.enabled && g.color == Color.red));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Endless_group_pays_a_time_bonus_once_its_enemies_are_gone()
	{
		play();
		// Holding Z clears the endless group; the bonus sound, its removal and a score over 100000
		// must follow.
		until(() => saw("sound played snd_bonus"), 400, Z);
		Assert.Contains("destroyed endless", h.events);
		Assert.True(god.now_score > 100000);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Sprite_effects_flip_shade_swap_and_pick()
	{
		play();
		SpriteRenderer torch = GameObject.Find("torch").GetComponent<SpriteRenderer>();
		var seen = new System.Collections.Generic.List<string>();
		// Only changes of sprite are recorded, null first, so the cycle must read torch1, torch2,
		// torch3 and again.
		for (int i = 0; i < 60; i++) { h.run(1); if (seen.Count == 0 || seen.Last() != torch.sprite?.name) seen.Add(torch.sprite?.name); }
		Assert.Equal(new[] { null, "torch1", "torch2", "torch3", "torch1", "torch2" }, seen.Take(6));
		Assert.StartsWith("flag", GameObject.Find("flag").GetComponent<SpriteRenderer>().sprite.name);
		// tree is shaded to 0.75 on each colour channel.
		Assert.Equal(new Color(0.75f, 0.75f, 0.75f, 1), GameObject.Find("tree").GetComponent<SpriteRenderer>().color);
		Assert.StartsWith("rubble", GameObject.Find("rubble").GetComponent<SpriteRenderer>().sprite.name);
		cat_changesprite sign = GameObject.Find("sign").GetComponent<cat_changesprite>();
		// sign shows sprren_hide at first; 5 frames later it shows sign2 and hides sprren_hide.
		Assert.True(sign.sprren_hide.enabled);
		h.run(5);
		Assert.Equal("sign2", sign.modesprren.sprite.name);
		Assert.False(sign.sprren_hide.enabled);
		Assert.Empty(Engine.errors);
	}

	/// <summary>
	/// One empty frame after the press, so the next tap counts as new.
	/// </summary>
	void tap(KeyCode k) { h.run(1, k); h.run(1); }

	[Fact]
	public void Debug_keys_and_zoom()
	{
		play(debug: true);
		// Alpha2 picks craft 1, Alpha0 difficulty 2, and B gives a score of 100000000 and 3 lives.
		tap(KeyCode.Alpha2);
		Assert.Equal(1, god.jikitype);
		tap(KeyCode.Alpha0);
		Assert.Equal(2, god.nannidotype);
		tap(KeyCode.B);
		Assert.Equal(100000000, god.now_score);
		Assert.Equal(3, god.zanki);
		tap(KeyCode.P);
		Assert.Contains("created powerup(Clone)", h.events);
		tap(KeyCode.F12);
		Assert.True(File.Exists(Path.Combine(h.save, "savedata.xml")));
		// LeftControl with ] held 30 frames scales pos_tr[8] to 1.5; LeftShift with ] puts it back
		// to 1 at once.
		h.run(30, KeyCode.LeftControl, KeyCode.RightBracket);
		Assert.Equal(1.5f, hero.pos_tr[8].localScale.x, 1);
		h.run(1, KeyCode.LeftShift, KeyCode.RightBracket);
		Assert.Equal(1f, hero.pos_tr[8].localScale.x);
		// V loads the next stage, B then gives a fourth life, and R restarts stage1 with craft 0.
		tap(KeyCode.V);
		h.run(2);
		Assert.Equal(1, god.nowstage);
		Assert.Contains("stage1", Engine.scenes());
		tap(KeyCode.B);
		Assert.Equal(4, god.zanki);
		tap(KeyCode.R);
		h.run(2);
		Assert.Equal(0, god.jikitype);
		Assert.Equal(1, god.nowstage);
		Assert.Equal(2, h.events.Count(e => e == "scene loaded stage1"));
		Assert.Empty(Engine.errors);
	}

	// ---- rules the play rests on
	[Fact]
	public void Rule_extend_threshold_and_score_multipliers()
	{
		play();
		// The first threshold is 100000000: 99999999 stays below and returns false; one more point
		// reaches it, adds a life and moves it to 200000000.
		Assert.False(god.getscore(99999999));
		Assert.True(god.getscore(1));
		Assert.Equal(3, god.zanki);
		Assert.Equal(200000000, god.extendmade);
		god.now_score = 0;
		// With the flag, 100 points count 1000 times: 100000.
		hero.addscore(100, true);
		Assert.Equal(100000, god.now_score);
		// With 12 cats 100 points count twice, adding 200.
		for (int i = 0; i < 12; i++) hero.addneko();
		hero.addscore(100);
		Assert.Equal(100200, god.now_score);
	}

	[Fact]
	public void Rule_key_counters()
	{
		play();
		// keyz and keyup count frames held: 3 after 3 frames.
		h.run(3, Z, Up);
		Assert.Equal(3, god.keyz);
		Assert.Equal(3, god.keyup);
		// Releasing Z resets keyz; down gives keyup -1, one signed counter for both directions.
		h.run(1, Down);
		Assert.Equal(0, god.keyz);
		Assert.Equal(-1, god.keyup);
		// Down and up together cancel to 0; left gives keyright -1 and leverdir (-1, 0, 0).
		h.run(1, Down, Up, Left);
		Assert.Equal(0, god.keyup);
		Assert.Equal(-1, god.keyright);
		Assert.Equal(new Vector3(-1, 0, 0), god.leverdir);
	}

	[Fact]
	public void Rule_pause_menu_rows_wrap_and_C_closes()
	{
		play();
		ud_pausemenu pm = GameObject.Find("pausemenu").GetComponent<ud_pausemenu>();
		// openmenu(1) opens the panel directly; after an empty frame C closes it, setting
		// settingnowstate to 0.
		pm.openmenu(1);
		h.run(1);
		h.run(1, C);
		Assert.Equal(0, pm.settingnowstate);
		pm.openmenu(1);
		h.run(1, Up);
		// Up from row 0 wraps to row 3; rows are 0.5 apart from 0.75, so the cursor sits at 0.75 -
		// 1.5 = -0.75.
		Assert.Equal(0.75f - 3 * 0.5f, pm.cursor.transform.localPosition.y);
		h.run(1);
		h.run(1, Z);
		// Z on row 3 sets settingnowstate to 114514 and hides the panel.
		Assert.Equal(114514, pm.settingnowstate);
		Assert.False(pm.panel.activeSelf);
	}

	[Fact]
	public void Rule_digit_sprites()
	{
		play();
		numberss n = hero.num_score;
		god.now_score = 1234567890;
		h.run(1);
		// suuji holds digits from the lowest: 1234567890 gives 0, 9, 8, ..., 1, and the tenth
		// place shows number_0001.
		Assert.Equal(new[] { 0, 9, 8, 7, 6, 5, 4, 3, 2, 1 }, n.suuji.Take(10));
		Assert.Equal("number_0001", n.suujis[9].sprite.name);
		// The tenth digit is red and the fifth orange; the eleventh place has no digit and is
		// hidden.
		Assert.Equal(new Color(1, 0, 0), n.suujis[9].color);
		Assert.Equal(new Color(1, 0.6f, 0), n.suujis[4].color);
		Assert.True(n.suujis[9].enabled);
		Assert.False(n.suujis[10].enabled);
		god.now_score = 0;
		h.run(1);
		// A score of 0 still shows its first digit and hides the rest.
		Assert.True(n.suujis[0].enabled);
		Assert.False(n.suujis[1].enabled);
	}
}
