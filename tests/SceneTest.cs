using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>A fresh start for each test: empty scene, own PlayerPrefs file, en-US, and the log caught.</summary>
	public abstract class SceneTest : IDisposable
	{
		protected readonly List<string> Log = new List<string>();

		protected SceneTest()
		{
			Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(AppContext.BaseDirectory, "test-playerprefs.json"));
			PlayerPrefs.DeleteAll();
			Telvelix.IAP.SetService(null);
			SetCulture("en-US");
			EngineHost.Reset();
			Application.logMessageReceived += Caught;
		}

		/// <summary>The playset saves into a folder of this test's, emptied first.</summary>
		protected static void UseSaveFolder(string name)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, name);
			Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
			File.Delete(Path.Combine(Directory.CreateDirectory(folder).FullName, "playset.sav"));
		}

		void Caught(string condition, string stackTrace, LogType type) => Log.Add(condition);

		protected static void SetCulture(string name)
		{
			CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = new CultureInfo(name);
		}

		public void Dispose() => Application.logMessageReceived -= Caught;
	}
}
