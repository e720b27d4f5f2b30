using System;
using System.Reflection;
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
				case "platform":
					BuildPlatform();
					break;
				case "playset":
					Playset.Build();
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

		/// <summary>Two objects with DisableBasedOnPlatform, its field set to Android on one and iOS on the other.</summary>
		static void BuildPlatform()
		{
			foreach (var platform in new[] { "Android", "iOS" })
			{
				var go = new GameObject(platform + " only");
				go.SetActive(false);
				var component = go.AddComponent<DisableBasedOnPlatform>();
				var field = typeof(DisableBasedOnPlatform).GetField("keepEnabledOn", BindingFlags.Instance | BindingFlags.NonPublic);
				field.SetValue(component, Enum.Parse(field.FieldType, platform));
				go.SetActive(true);
			}
		}
	}
}
