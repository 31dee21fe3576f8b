// The example: dotnet run --project example -- SCENE KEYS [options]. See README.md.
using System;
using System.IO;
using System.Linq;

public static class Program
{
	public static int Main(string[] args)
	{
		// At least SCENE and KEYS must be given; a usage error returns exit code 2, as an unknown
		// option or an unknown scene does.
		if (args.Length < 2)
		{
			Console.Error.WriteLine("usage: SCENE KEYS [--craft N] [--difficulty N] [--gametype N] [--stage N] [--seed N] [--save DIR] [--trace] [--debug]");
			Console.Error.WriteLine("scenes: " + string.Join(" ", Host.scenes.Keys));
			return 2;
		}
		var host = new Host();
		// Options start after the two positional arguments. --trace and --debug stand alone, and
		// every other option takes the following argument as its value by advancing i.
		for (int i = 2; i < args.Length; i++)
		{
			string a = args[i];
			if (a == "--trace") { host.trace = true; continue; }
			if (a == "--debug") { host.debug = true; continue; }
			string v = args[++i];
			switch (a)
			{
				case "--craft": host.jikitype = int.Parse(v); break;
				case "--difficulty": host.nannidotype = int.Parse(v); break;
				case "--gametype": host.gametype = int.Parse(v); break;
				case "--stage": host.nowstage = int.Parse(v); break;
				case "--seed": host.seed = int.Parse(v); break;
				case "--save": host.save = v; break;
				default: Console.Error.WriteLine("unknown option " + a); return 2;
			}
		}
		// The scene name is checked only after every option has been parsed, so a bad option is
		// reported before a bad scene.
		if (!Host.scenes.ContainsKey(args[0])) { Console.Error.WriteLine("unknown scene " + args[0] + "; scenes: " + string.Join(" ", Host.scenes.Keys)); return 2; }
		// A KEYS of "-" reads the whole script from standard input, split on '\n'; any other value
		// names a file read line by line.
		string[] lines = args[1] == "-" ? Console.In.ReadToEnd().Split('\n') : File.ReadAllLines(args[1]);
		host.start(args[0]);
		host.script(lines);
		return 0;
	}
}
