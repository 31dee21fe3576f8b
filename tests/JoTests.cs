using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class JoTests
{
	ITestOutputHelper o;
	public JoTests(ITestOutputHelper o) { this.o = o; }
	[Fact]
	public void Scratch()
	{
		var h = new Host { save = Path.Combine(Path.GetTempPath(), "jo-" + Guid.NewGuid().ToString("N")) };
		h.output = s => o.WriteLine(s);
		h.start("stage_0");
		var lines = File.ReadAllLines("/tmp/jo/keys.txt");
		GameObject m = null; float lasty = 0;
		foreach (string l in lines)
		{

			h.script(new[] { l });
			GameObject hero = GameObject.Find("hero");
			string s = "  life " + hero.GetComponent<jo_hero>().chr.life + " door " + Host.find("door").GetComponent<Animator>().GetBool("open") + " cam " + Camera.main.transform.position;
			foreach (jo_enemy e in UnityEngine.Object.FindObjectsOfType<jo_enemy>()) s += " | " + e.name + " " + e.chr.sct + " " + e.chr.life + " " + e.transform.position;
			o.WriteLine(s);
		}
		foreach (string e in Engine.errors.Take(10)) o.WriteLine(e);
	}
}
