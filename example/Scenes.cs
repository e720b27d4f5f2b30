using System;
using UnityEngine;

namespace Example
{
	/// <summary>Builds each scene in code, as the Unity scene would hold it.</summary>
	public static class Scenes
	{
		public static void Build(string scene)
		{
			EngineHost.Reset();
			switch (scene)
			{
				case "iap":
					BuildIap();
					break;
				case "shop":
					ShopScene.BuildShop();
					break;
				default:
					throw new ArgumentException("unknown scene " + scene);
			}
		}

		static void BuildIap()
		{
			var go = new GameObject("IAP Test");
			go.SetActive(false);
			go.AddComponent<Telvelix.TelvelixIAPTestBehaviour>();
			go.SetActive(true);
		}
	}
}
