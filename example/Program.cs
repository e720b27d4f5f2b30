/*
 * Builds the scene named by the single argument, then reads commands from standard input, echoing
 * each after "> " and skipping blank and # lines. A wrong argument count prints usage and exits
 * with 2. A command that throws ArgumentException has its message printed and reading goes on. End
 * of input and quit both call EngineHost.Quit and return 0.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// dotnet run --project example -- SCENE, then commands on standard input, one a line:
	/// frames N · tap NAME · drag NAME X Y · click LABEL · key escape · show [NAME] · quit
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length != 1)
			{
				Console.Error.WriteLine("usage: example SCENE   (scenes: iap, platform, playset, shop)");
				return 2;
			}
			Scenes.Build(args[0]);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				Console.WriteLine("> " + line);
				// Splitting into at most two parts keeps spaces in the rest, so "tap Disc A" looks
				// up the object named Disc A.
				string[] words = line.Split(' ', 2);
				string rest = words.Length > 1 ? words[1] : null;
				try
				{
					if (!Run(words[0], rest)) return 0;
				}
				catch (ArgumentException e)
				{
					Console.WriteLine(e.Message);
				}
			}
			EngineHost.Quit();
			return 0;
		}

		/// <summary>Runs one command; false when the application quits.</summary>
		static bool Run(string command, string rest)
		{
			switch (command)
			{
				case "frames":
					EngineHost.RunFrames(int.Parse(rest, CultureInfo.InvariantCulture));
					break;
				case "click":
					if (!EngineHost.Click(rest)) Console.WriteLine("no button " + rest);
					break;
				case "tap":
					EngineHost.Tap(Find(rest));
					break;
				case "drag":
					string[] drag = rest.Split(' ');
					// The last two words are the target and the words before them are the name:
					// "drag Disc A 3 -1" drags Disc A to (3, -1).
					var target = new Vector2(float.Parse(drag[drag.Length - 2], CultureInfo.InvariantCulture), float.Parse(drag[drag.Length - 1], CultureInfo.InvariantCulture));
					EngineHost.Drag(Find(string.Join(" ", drag, 0, drag.Length - 2)), target);
					break;
				case "key":
					if (rest == "escape") EngineHost.PressKey(KeyCode.Escape);
					break;
				case "show":
					Console.Write(EngineHost.DescribeScene(rest));
					break;
				case "quit":
					EngineHost.Quit();
					return false;
				default:
					Console.WriteLine("unknown command " + command);
					break;
			}
			return true;
		}

		static GameObject Find(string name)
		{
			var found = EngineHost.Find(name);
			if (found == null) throw new ArgumentException("no active object " + name);
			return found;
		}
	}
}
