// The shooter's menus (ending, name entry, ranking, save) through the example's scenes, then the
// ranking and save rules of ud_god.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShooterMenuTests
{
	/// <summary>
	/// The save folder is passed in, so a second start on the same folder reads what the first one
	/// saved.
	/// </summary>
	static Host start(string scene, string dir)
	{
		var h = new Host { save = dir };
		h.start(scene);
		return h;
	}
	static ud_god god() { return GameObject.Find("god").GetComponent<ud_god>(); }
	static T find<T>(string name) { return Host.find(name).GetComponent<T>(); }
	/// <summary>One frame with the keys held, then ten with none, so the next press counts as new.</summary>
	static void tap(Host h, params KeyCode[] keys) { h.run(1, keys); h.run(10); }

	[Fact]
	public void Ending_bobs_rolls_fast_forwards_and_goes_to_ranking()
	{
		Host h = start("02_ending", fresh.save());
		cat_ending e = find<cat_ending>("ending");
		h.run(30);
		// Sampled after 30 frames; 30 frames later hum must have moved and the roll gone 0.6 to
		// 0.9 toward -x.
		float y = e.hum.position.y, x = e.staffroll.localPosition.x;
		h.run(30);
		Assert.NotEqual(y, e.hum.position.y);
		Assert.InRange(x - e.staffroll.localPosition.x, 0.6f, 0.9f);
		x = e.staffroll.localPosition.x;
		// Holding Z fast-forwards: the same 60 frames move the roll 25 to 35 units.
		h.run(60, KeyCode.Z);
		Assert.InRange(x - e.staffroll.localPosition.x, 25f, 35f);
		h.run(400, KeyCode.Z);
		// The roll stops exactly at shuuten with finale shown; later a Z moves sct to 10 and then
		// to 03_ranking alone.
		Assert.Equal(9, e.sct);
		Assert.Equal(e.shuuten, e.staffroll.localPosition.x);
		Assert.True(Host.find("finale").activeSelf);
		h.run(60);
		Assert.False(find<AudioSource>("bgm_ending").isPlaying);
		h.run(1, KeyCode.Z);
		Assert.Equal(10, e.sct);
		h.run(70);
		Assert.Equal(new[] { "03_ranking" }, Engine.scenes());
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Three_letters_then_end_store_the_name_in_the_row_pushranking_gave_and_save_it()
	{
		string dir = fresh.save();
		Host h = start("03_ranking", dir);
		ud_god g = god();
		// nannidotype 1 makes the entry use the easy table; with 9000 on top, 5000 lands in row 1.
		g.nannidotype = 1;
		g.myData._iUser.rankscore_easy[0] = 9000;
		g.myData._iUser.rankname_easy[0] = "TOP";
		g.record_score = 5000;
		cat_nameentry n = find<cat_nameentry>("nameentry");
		h.run(10);
		Assert.True(Host.find("entrypanel").activeSelf);
		tap(h, KeyCode.Z);
		Assert.Equal("A", n.nameentry_mojis[0]);
		// Back (row 2, column 10) from the second letter starts again.
		tap(h, KeyCode.UpArrow); tap(h, KeyCode.UpArrow); tap(h, KeyCode.LeftArrow);
		tap(h, KeyCode.Z);
		Assert.Equal(0, n.sct);
		// From back, one step right and three Z presses enter the letter under the cursor three
		// times.
		tap(h, KeyCode.RightArrow);
		tap(h, KeyCode.Z); tap(h, KeyCode.Z); tap(h, KeyCode.Z);
		Assert.Equal(3, n.sct);
		// The fourth Z is the end key; 30 frames let the name show and be saved.
		tap(h, KeyCode.Z);
		h.run(30);
		Assert.Equal("OOO", find<TextMesh>("entry0").text + find<TextMesh>("entry1").text + find<TextMesh>("entry2").text);
		Assert.Equal(new[] { "TOP", "OOO" }, g.myData._iUser.rankname_easy.Take(2));
		Assert.Equal(5000, g.myData._iUser.rankscore_easy[1]);
		// The normal table's row 1 stays empty, so only the easy table took the entry.
		Assert.Equal("", g.myData._iUser.rankname[1]);
		Assert.Contains("<string>OOO</string>", File.ReadAllText(Path.Combine(dir, "savedata.xml")));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Rows_fill_from_the_saved_tables_one_by_one_scroll_and_left_right_do_not_switch()
	{
		string dir = fresh.save();
		start("03_ranking", dir);
		// The first start only fills the normal table and saves it.
		for (int i = 0; i < 10; i++)
		{
			god().myData._iUser.rankscore[i] = (10 - i) * 1000;
			god().myData._iUser.rankname[i] = "P" + i;
		}
		god().lets_data_save();
		// The second start on the same folder loads it; a record score of 0 means no entry, so the
		// ranking shows instead of the panel.
		Host h = start("03_ranking", dir);
		god().record_score = 0;
		h.run(40);
		Assert.False(Host.find("entrypanel").activeSelf);
		Assert.True(Host.find("ranking").activeSelf);
		h.run(32);
		Assert.Equal("P0", find<cat_rank_koumoku>("rankrow0").namae.text);
		// Rows appear one by one: row 3 is still hidden here, and 330 more frames bring row 9 with
		// the lowest score, 1000.
		Assert.False(Host.find("rankrow3").activeSelf);
		h.run(330);
		Assert.True(Host.find("rankrow9").activeSelf);
		cat_rank_koumoku last = find<cat_rank_koumoku>("rankrow9");
		Assert.Equal("P9", last.namae.text);
		Assert.Equal(1000, last.scorenum.allnum);
		Transform rows = Host.find("rankrows").transform;
		h.run(120, KeyCode.DownArrow);
		// Holding down scrolls the rows to a limit of 20.1; up brings them back toward 18.
		Assert.Equal(20.1f, rows.localPosition.y, 3);
		h.run(30, KeyCode.UpArrow);
		Assert.InRange(rows.localPosition.y, 18f, 19f);
		h.run(40, KeyCode.RightArrow);
		h.run(40, KeyCode.LeftArrow);
		// Right and left must leave sct at 11 and nannidotype at 0.
		Assert.Equal(11, find<cat_nameentry>("nameentry").sct);
		Assert.Equal(0, god().nannidotype);
		tap(h, KeyCode.Z);
		h.run(40);
		Assert.Equal(new[] { "00_title" }, Engine.scenes());
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void Save_data_is_loaded_at_the_next_start()
	{
		string dir = fresh.save();
		Host h = start("03_ranking", dir);
		Assert.Equal(3, god().myData._iUser.creditnum);
		Assert.Equal(0, god().myData._iUser.rankscore[0]);
		god().record_score = 777;
		h.run(10);
		// Up then left reaches end with no letter entered, so the stored name is "___".
		tap(h, KeyCode.UpArrow); tap(h, KeyCode.LeftArrow);
		tap(h, KeyCode.Z);
		h.run(10);
		h = start("03_ranking", dir);
		Assert.Equal(777, god().myData._iUser.rankscore[0]);
		Assert.Equal("___", god().myData._iUser.rankname[0]);
	}

	[Fact]
	public void pushranking_inserts_into_the_difficultys_table_or_returns_20()
	{
		start("03_ranking", fresh.save());
		ud_god g = god();
		ud_god.userdata u = g.myData._iUser;
		// The easy table gets 1000, 990, ..., 810 with names N0 to N19.
		for (int i = 0; i < 20; i++) { u.rankscore_easy[i] = 1000 - i * 10; u.rankname_easy[i] = "N" + i; }
		g.nannidotype = 1;
		g.jikitype = 2;
		g.record_stage = 4;
		g.record_score = 975;
		// 975 is below 980 in row 2 and above 970, so it takes row 3; rows below move down one,
		// 810 drops off and row 19 holds 820.
		Assert.Equal(3, g.pushranking());
		Assert.Equal(new long[] { 980, 975, 970 }, u.rankscore_easy.Skip(2).Take(3));
		// The new row 3 keeps the name already there ("N3"): pushranking writes score, craft,
		// stage and date but not the name.
		Assert.Equal(new[] { "N2", "N3", "N3", "N4" }, u.rankname_easy.Skip(2).Take(4));
		Assert.Equal(2, u.ranktype_easy[3]);
		Assert.Equal("4", u.rankstage_easy[3]);
		Assert.Equal(DateTime.Now.ToString("yyyy/MM/dd"), u.ranknichiji_easy[3]);
		Assert.Equal(820, u.rankscore_easy[19]);
		// The normal table is untouched while nannidotype is 1.
		Assert.Equal(0, u.rankscore[0]);
		// An equal score goes below; none below the last row places.
		g.record_score = 820;
		Assert.Equal(20, g.pushranking());
		g.record_score = 0;
		g.nannidotype = 2;
		Assert.Equal(20, g.pushranking());
	}

	[Fact]
	public void save_then_load_keeps_every_kind_of_field()
	{
		string dir = fresh.save();
		start("03_ranking", dir);
		// A fresh folder has no save file until lets_data_save writes one.
		Assert.False(File.Exists(Path.Combine(dir, "savedata.xml")));
		ud_god.userdata u = god().myData._iUser;
		u.clearflag = 2828; u.credit_increase_time = 1.5f; u.no_continue_enabled = true; u.kunshou_death = 8;
		// 12345678901 is beyond the int range, so rankscore_death must keep 64-bit values; the
		// fields cover int, float, bool, long and strings.
		u.rankscore_death[5] = 12345678901; u.ranktype_easy[1] = 4; u.rankname[19] = "XYZ"; u.ranknichiji_easy[0] = "2026/12/14";
		god().lets_data_save(false);
		start("03_ranking", dir);
		u = god().myData._iUser;
		Assert.Equal((2828, 1.5f, true, 8), (u.clearflag, u.credit_increase_time, u.no_continue_enabled, u.kunshou_death));
		Assert.Equal((12345678901, 4, "XYZ", "2026/12/14"), (u.rankscore_death[5], u.ranktype_easy[1], u.rankname[19], u.ranknichiji_easy[0]));
		Assert.Equal(20, u.rankname_death.Length);
	}
}
