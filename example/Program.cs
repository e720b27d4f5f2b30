using System;
using System.Globalization;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// dotnet run --project example -- SCENE, then commands on standard input, one a line:
	/// frames N · click LABEL · show [NAME] · quit
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length != 1)
			{
				Console.Error.WriteLine("usage: example SCENE   (scenes: iap, platform)");
				return 2;
			}
			Scenes.Build(args[0]);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				Console.WriteLine("> " + line);
				string[] words = line.Split(' ', 2);
				string rest = words.Length > 1 ? words[1] : null;
				switch (words[0])
				{
					case "frames":
						EngineHost.RunFrames(int.Parse(rest, CultureInfo.InvariantCulture));
						break;
					case "click":
						if (!EngineHost.Click(rest)) Console.WriteLine("no button " + rest);
						break;
					case "show":
						Console.Write(EngineHost.DescribeScene(rest));
						break;
					case "quit":
						EngineHost.Quit();
						return 0;
					default:
						Console.WriteLine("unknown command " + words[0]);
						break;
				}
			}
			EngineHost.Quit();
			return 0;
		}
	}
}
