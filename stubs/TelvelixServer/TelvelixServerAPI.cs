// Stand-in for the game's server and its client behind TelvelixServerAPI: a sync is answered
// in a later frame from the JSON file that TELVELIX_SERVER_DATA names (else the shipped
// TelvelixServer/server.json beside the assemblies): "online" false makes the sync fail, and
// "apps" lists the standalone apps on the device and their state. Written for this project.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;

public enum LocalStandaloneAppStateEnum { Installed, NeedUpdate }

public class LocalStandaloneAppState
{
	public string ProductId { get; set; }
	public LocalStandaloneAppStateEnum State { get; set; }
}

public class TelvelixServerAPI
{
	List<LocalStandaloneAppState> appStates = new List<LocalStandaloneAppState>();

	static string DataPath => Environment.GetEnvironmentVariable("TELVELIX_SERVER_DATA") ?? Path.Combine(AppContext.BaseDirectory, "TelvelixServer", "server.json");

	/// <summary>The answer comes in a later frame, as from the network.</summary>
	public void TrySyncProducts(Action<bool> callback)
	{
		new GameObject("Server request").AddComponent<Reply>().answer = () =>
		{
			var data = JObject.Parse(File.ReadAllText(DataPath));
			bool online = (bool)data["online"];
			if (online) appStates = data["apps"].ToObject<List<LocalStandaloneAppState>>();
			callback(online);
		};
	}

	public List<LocalStandaloneAppState> GetLocalStandaloneAppStates() => new List<LocalStandaloneAppState>(appStates);

	class Reply : MonoBehaviour
	{
		internal Action answer;

		void Update()
		{
			Destroy(gameObject);
			answer();
		}
	}
}
