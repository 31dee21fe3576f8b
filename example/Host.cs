// The host's part: what the engine would do around the scripts. It registers each scene's builder,
// loads the first scene, feeds keys, runs frames and reports what a player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Host
{
	/// <summary>What a title screen would choose on ud_god; null leaves the scene's value.</summary>
	public int? jikitype, nannidotype, gametype, nowstage;
	public int seed;
	public string save;
	public bool trace;
	/// <summary>Turns on the shooter hero's debug and hidden keys (cat_hero.nowdebugging, a setting of the scene).</summary>
	public bool debug;
	/// <summary>The host that started the engine; builders read its options.</summary>
	public static Host current;
	public List<string> events = new List<string>();
	public Action<string> output = Console.WriteLine;

	static readonly Dictionary<string, Func<string>> shows = new Dictionary<string, Func<string>>();
	/// <summary>Adds what a scene shows a player to the status line while that scene is loaded.</summary>
	public static void show(string scene, Func<string> what) { shows[scene] = what; }
	public static readonly Dictionary<string, (int index, Action build)> scenes = new Dictionary<string, (int, Action)>();
	/// <summary>Adds a scene builder; build indexes follow the order of registration.</summary>
	public static void scene(string name, Action build) { scenes[name] = (scenes.Count, build); }
	static Host()
	{
		others.registerlogo();
		shooter.register();
		others.register();
	}

	/// <summary>Starts a fresh engine on the scene, with the options applied to ud_god.</summary>
	public void start(string name)
	{
		Engine.Reset();
		current = this;
		UnityEngine.Random.InitState(seed);
		if (save != null) Application.persistentDataPath = save;
		foreach (var s in scenes) Engine.RegisterScene(s.Key, s.Value.index, s.Value.build);
		Engine.trace = e => { events.Add(e); if (trace) output("  " + e); };
		Engine.LoadNow(name);
		ud_god god = GameObject.Find("god")?.GetComponent<ud_god>();
		if (god == null) return;
		if (jikitype.HasValue) god.jikitype = jikitype.Value;
		if (nannidotype.HasValue) god.nannidotype = nannidotype.Value;
		if (gametype.HasValue) god.gametype = gametype.Value;
		if (nowstage.HasValue) god.nowstage = nowstage.Value;
	}

	/// <summary>Runs frames with these keys held and the mouse at this point.</summary>
	public void run(int frames, IEnumerable<KeyCode> keys = null, Vector3? mouse = null)
	{
		var held = (keys ?? new KeyCode[0]).ToList();
		for (int i = 0; i < frames; i++)
		{
			Input.SetKeys(held, mouse ?? Input.mousePosition);
			int errs = Engine.errors.Count;
			Engine.Step();
			foreach (string e in Engine.errors.Skip(errs)) Console.Error.WriteLine("frame " + Engine.frame + ": " + e);
		}
	}
	public void run(int frames, params KeyCode[] keys) { run(frames, keys, null); }

	/// <summary>Runs a key script: one line per span, "frames [keys...] [mouse=x,y]", # for comments.</summary>
	public void script(IEnumerable<string> lines)
	{
		foreach (string raw in lines)
		{
			string line = raw.Split('#')[0].Trim();
			if (line == "") continue;
			string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			Vector3? mouse = null;
			var keys = new List<KeyCode>();
			foreach (string k in w.Skip(1))
			{
				if (k.StartsWith("mouse="))
				{
					float[] xy = k.Substring(6).Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
					mouse = new Vector3(xy[0], xy[1], 0);
				}
				else keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), k, true));
			}
			run(int.Parse(w[0]), keys, mouse);
			output(status());
		}
		output("active: " + string.Join(" ", Engine.live().Where(g => g.activeInHierarchy).Select(g => g.name)));
	}

	/// <summary>One line: frame, scenes, ud_god's run state, and the hero's position and state.</summary>
	public static string status()
	{
		string s = "frame " + Engine.frame + " scenes [" + string.Join(",", Engine.scenes()) + "]";
		ud_god god = GameObject.Find("god")?.GetComponent<ud_god>();
		if (god != null)
			s += " score " + god.now_score + " lives " + god.zanki + " stage " + god.nowstage + " power " + god.powerup_level + " credits " + god.nowcredit;
		GameObject hero = GameObject.Find("hero");
		if (hero != null)
			s += " hero " + f(hero.transform.position.x) + "," + f(hero.transform.position.y) + "," + f(hero.transform.position.z) + " state " + state(hero);
		foreach (string sc in Engine.scenes())
			if (shows.TryGetValue(sc, out var what)) s += " " + what();
		return s;
	}
	public static string f(float v) { return v.ToString("0.00", CultureInfo.InvariantCulture); }
	static object state(GameObject hero)
	{
		foreach (MonoBehaviour m in hero.GetComponents<MonoBehaviour>())
		{
			FieldInfo sct = m.GetType().GetField("sct");
			if (sct != null) return sct.GetValue(m);
			FieldInfo chr = m.GetType().GetField("chr");
			object c = chr?.GetValue(m);
			if (c != null && c.GetType().GetField("sct") != null) return c.GetType().GetField("sct").GetValue(c);
		}
		return "-";
	}

	/// <summary>The scene's object of that name (active or not), for builders and tests.</summary>
	public static GameObject find(string name) { return Engine.live().FirstOrDefault(g => g.name == name); }
}
