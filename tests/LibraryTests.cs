/*
 * Checks the shared helper code on its own: easing curves against a table of expected values, the
 * Bezier and curve-duration helpers, MD5 hashing, build timing reports, the serializable
 * dictionary, resource loading of scriptable objects, platform-based disabling, and the MelreDor
 * settings, URLs and JSON naming. Most tests call the helpers directly. Only the platform test
 * builds a scene, and the timing test hooks Application.logMessageReceived to see stack traces.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Example;
using MelreDor;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class LibraryTests : SceneTest
	{
		/// <summary>Each curve at t = 1 and t = 3 of d = 4, from b = 1 by c = 2.</summary>
		static readonly (Func<double, double, double, double, double> ease, double quarter, double threeQuarters)[] Curves =
		{
			(Back.EaseIn, 0.8717, 1.3652), (Back.EaseOut, 2.6348, 3.1283), (Back.EaseInOut, 0.8006, 3.1994),
			((t, b, c, d) => Back.EaseIn(t, b, c, d, 0), 1.0313, 1.8438), ((t, b, c, d) => Back.EaseOut(t, b, c, d, 0), 2.1563, 2.9688),
			((t, b, c, d) => Back.EaseInOut(t, b, c, d, 0), 1.125, 2.875),
			(Bounce.EaseIn, 1.0547, 2.0547), (Bounce.EaseOut, 1.9453, 2.9453), (Bounce.EaseInOut, 1.2344, 2.7656),
			(Circ.EaseIn, 1.0635, 1.6771), (Circ.EaseOut, 2.3229, 2.9365), (Circ.EaseInOut, 1.134, 2.866),
			(Cubic.EaseIn, 1.0313, 1.8438), (Cubic.EaseOut, 2.1563, 2.9688), (Cubic.EaseInOut, 1.125, 2.875),
			(Elastic.EaseIn, 0.989, 1.1768), (Elastic.EaseOut, 2.8232, 3.011), (Elastic.EaseInOut, 1.0239, 2.9761),
			((t, b, c, d) => Elastic.EaseIn(t, b, c, d, 0, 0), 0.989, 1.1768), ((t, b, c, d) => Elastic.EaseOut(t, b, c, d, 4, 2), 3.3536, 3.011),
			((t, b, c, d) => Elastic.EaseInOut(t, b, c, d, 4, 0), 1.0587, 3.0109),
			(Expo.EaseIn, 1.009, 1.3516), (Expo.EaseOut, 2.6464, 2.989), (Expo.EaseInOut, 1.0313, 2.9688),
			(Linear.EaseNone, 1.5, 2.5), (Linear.EaseIn, 1.5, 2.5), (Linear.EaseOut, 1.5, 2.5), (Linear.EaseInOut, 1.5, 2.5),
			(Quad.EaseIn, 1.125, 2.125), (Quad.EaseOut, 1.875, 2.875), (Quad.EaseInOut, 1.25, 2.75),
			(Quart.EaseIn, 1.0078, 1.6328), (Quart.EaseOut, 2.3672, 2.9922), (Quart.EaseInOut, 1.0625, 2.9375),
			(Quint.EaseIn, 1.002, 1.4746), (Quint.EaseOut, 2.5254, 2.998), (Quint.EaseInOut, 1.0313, 2.9688),
			(Sine.EaseIn, 1.1522, 2.2346), (Sine.EaseOut, 1.7654, 2.8478), (Sine.EaseInOut, 1.2929, 2.7071),
			(Strong.EaseIn, 1.002, 1.4746), (Strong.EaseOut, 2.5254, 2.998), (Strong.EaseInOut, 1.0313, 2.9688),
		};

		[Fact]
		public void EasingCurvesRunFromBToBPlusCThroughTheirShape()
		{
			// For example, Quad.EaseIn at t = 1 gives c·(t/d)² + b = 2·0.0625 + 1 = 1.125. Back
			// with an overshoot of 0 reduces to the cubic, so its rows match Cubic's.
			foreach (var (ease, quarter, threeQuarters) in Curves)
			{
				Assert.Equal(1, ease(0, 1, 2, 4), 1e-9);
				Assert.Equal(3, ease(4, 1, 2, 4), 0.005); // Expo.EaseIn ends at b + 0.999c
				Assert.Equal(quarter, ease(1, 1, 2, 4), 1e-4);
				Assert.Equal(threeQuarters, ease(3, 1, 2, 4), 1e-4);
			}
			// With no change, elastic curves stay at b, an amplitude of 0 taking its default.
			foreach (var ease in new Func<double, double, double, double, double>[] { Elastic.EaseIn, Elastic.EaseOut, Elastic.EaseInOut,
				(t, b, c, d) => Elastic.EaseIn(t, b, c, d, 0, 0), (t, b, c, d) => Elastic.EaseOut(t, b, c, d, 0, 0), (t, b, c, d) => Elastic.EaseInOut(t, b, c, d, 0, 0) })
				Assert.Equal(1, ease(1, 1, 0, 4));
		}

		[Fact]
		public void BezierRunsThroughItsEndsAndCurveDurationIsItsLastKeyTime()
		{
			Vector3 s = new Vector3(0, 0, 0), st = new Vector3(0, 1, 0), et = new Vector3(1, 1, 0), e = new Vector3(1, 0, 0);
			Assert.Equal(s, Bezier.Bezier3D(s, st, et, e, 0));
			// A cubic Bezier at t = 0.5 weighs the points 1/8, 3/8, 3/8 and 1/8: x = 3/8 + 1/8 =
			// 0.5 and y = 3/8 + 3/8 = 0.75.
			Assert.Equal(new Vector3(0.5f, 0.75f, 0), Bezier.Bezier3D(s, st, et, e, 0.5f));
			Assert.Equal(e, Bezier.Bezier3D(s, st, et, e, 1));
			// Duration is the time of the latest key, 3, even though the keys are not given in
			// time order; a curve with no keys gives 0.
			Assert.Equal(3f, new AnimationCurve(new Keyframe(0, 0), new Keyframe(3, 1), new Keyframe(1.5f, 2)).Duration());
			Assert.Equal(0f, new AnimationCurve().Duration());
		}

		[Fact]
		public void Md5HashIsLowerHexAndVerifyIgnoresCase()
		{
			Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5Utils.GetMd5Hash("abc"));
			// Verification compares against the computed hash without regard to case.
			Assert.True(MD5Utils.VerifyMd5Hash("abc", "900150983CD24FB0D6963F7D28E17F72"));
			Assert.False(MD5Utils.VerifyMd5Hash("abd", "900150983cd24fb0d6963f7d28e17f72"));
		}

		[Fact]
		public void BuildTimeReportsToolsAndScenesWithoutAStackTrace()
		{
			var traces = new List<string>();
			Application.LogCallback trace = (condition, stackTrace, type) => traces.Add(stackTrace);
			Application.logMessageReceived += trace;
			try
			{
				var timing = new BuildTime("ci");
				timing.Start();
				timing.StartTool("lightmap");
				// Starting lightmap twice logs a warning, and stopping never, which was not
				// started, logs another.
				timing.StartTool("lightmap");
				timing.StopTool("lightmap");
				// Timing the bake step of scene Main also lists bake under Tools in the report.
				timing.StartScene("Main", "bake");
				timing.StopScene("Main", "bake");
				timing.StopTool("never");
				timing.Stop();
				Debug.Log("after");

				Assert.Equal("running lightmap more than once", Log[1]);
				Assert.Equal("trying to stop never that has not been started", Log[2]);
				Assert.StartsWith("[ci] Timing finished at: ", Log[3]);
				// Durations are printed with two decimals and a trailing s.
				Assert.Matches(@"Tools:\n\t-lightmap: \d\.\d\ds\n\t-bake: \d\.\d\ds\nScenes:\n\t-Main: Total: \d\.\d\ds\n\t\t- bake: \d\.\d\ds\n", Log[3]);
				// The report at Log[3] is logged with no stack trace, while the later ordinary
				// Debug.Log has one, and the stack-trace setting is ScriptOnly afterwards.
				Assert.Equal("", traces[3]);
				Assert.NotEqual("", traces[4]);
				Assert.Equal(StackTraceLogType.ScriptOnly, Application.stackTraceLogType);
			}
			finally
			{
				Application.logMessageReceived -= trace;
			}
		}

		[Fact]
		public void SerializableDictionarySurvivesARoundTripAndRefusesUnequalLists()
		{
			var dictionary = new SerializableDictionary<string, int> { ["a"] = 1, ["b"] = 2 };
			// OnBeforeSerialize copies the entries into the private lists and OnAfterDeserialize
			// rebuilds from those lists, so c, added in between, is lost.
			dictionary.OnBeforeSerialize();
			dictionary["c"] = 3;
			dictionary.OnAfterDeserialize();
			Assert.Equal(new Dictionary<string, int> { ["a"] = 1, ["b"] = 2 }, dictionary);

			dictionary.OnBeforeSerialize();
			var keys = (List<string>)dictionary.GetType().GetField("keys", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dictionary);
			// One extra key leaves 3 keys against 2 values, and rebuilding then throws.
			keys.Add("x");
			Assert.Contains("3 keys and 2 values", Assert.Throws<Exception>(dictionary.OnAfterDeserialize).Message);
		}

		[Fact]
		public void ScriptableObjectsLoadFromResourcesOrThrow()
		{
			const string path = "Data/TelvelixIAP/productcatalog";
			var catalog = ScriptableObjectUtils.GetScriptableObjectFromResourcePath<Telvelix.IAPProductCatalog>(path);
			Assert.Equal("productcatalog", catalog.name);
			// Both loaders return the same loaded asset, and both throw a plain Exception for a
			// missing path.
			Assert.Same(catalog, Telvelix.Utils.GetScriptableObjectFromResourcePath<Telvelix.IAPProductCatalog>(path));
			Assert.Throws<Exception>(() => ScriptableObjectUtils.GetScriptableObjectFromResourcePath<Telvelix.IAPProductCatalog>("Data/none"));
			Assert.Throws<Exception>(() => Telvelix.Utils.GetScriptableObjectFromResourcePath<Telvelix.IAPProductCatalog>("Data/none"));
		}

		[Fact]
		public void DisableBasedOnPlatformKeepsOnlyTheRunningPlatformsObject()
		{
			Scenes.Build("platform");
			EngineHost.RunFrames(1);
			var screen = EngineHost.DescribeScene();
			// With RUNTIME_PLATFORM unset, neither platform matches, so both platform-only objects
			// end up inactive.
			Assert.Contains("Android only (inactive) pos", screen);
			Assert.Contains("iOS only (inactive) pos", screen);

			// Setting RUNTIME_PLATFORM to IPhonePlayer keeps the iOS-only object active; the
			// variable is cleared in finally so that later scene builds see the default again.
			Environment.SetEnvironmentVariable("RUNTIME_PLATFORM", "IPhonePlayer");
			try
			{
				Scenes.Build("platform");
				EngineHost.RunFrames(1);
				screen = EngineHost.DescribeScene();
			}
			finally { Environment.SetEnvironmentVariable("RUNTIME_PLATFORM", null); }
			Assert.Contains("Android only (inactive) pos", screen);
			Assert.Contains("iOS only pos", screen);
		}

		[Fact]
		public void MelreDorSettingsOptionsUrlsVersionAndJsonNames()
		{
			var go = new GameObject("MelreDor");
			Assert.Equal(ServiceMode.Local, go.AddComponent<ServiceOptions>().Mode);
			var settings = go.AddComponent<Settings>();
			// The argument picks the animated form, which shows in the log line; either way the
			// native settings tile follows the call.
			settings.TurnContentOn(true);
			Assert.True(Controller.Instance.Native.SettingsTileShown);
			settings.TurnContentOff(false);
			Assert.False(Controller.Instance.Native.SettingsTileShown);
			Assert.Equal(new[] { "[MelreDor] Settings -> Turn Content on animated", "Native: settings tile shown", "[MelreDor] Parents -> Turn Content off ", "Native: settings tile hidden" }, Log);

			Assert.Equal(ServiceDebug.BaseUrlDefault + "/api/appList", ServiceDebug.ConfigUrl);
			// Setting BaseUrl changes the URLs built from it, such as PromoUrl.
			ServiceDebug.BaseUrl = "http://localhost:8080";
			Assert.Equal("http://localhost:8080/api/titleTile", ServiceDebug.PromoUrl);
			Assert.Equal("2.2.1", MelreDor.Version.Current);

			var settingsJson = new JsonSerializerSettings { ContractResolver = new UnderscoreLowerCasePropertyNameContractResolver() };
			// The resolver splits PascalCase names into lower-case words joined by underscores and
			// keeps URL as one word, so AppStoreURL becomes app_store_url.
			Assert.Equal("{\"app_store_url\":\"u\",\"title_tile_id\":3}", JsonConvert.SerializeObject(new { AppStoreURL = "u", TitleTileId = 3 }, settingsJson));
		}
	}
}
