/*
 * Each test rebuilds the playset scene with an empty audio log, in a constructor xUnit runs once
 * per test. It then advances whole frames through EngineHost and checks trigger heights, the
 * curtain's set and cloth after taps and drags, and the walker's hop height, tilts, arrival point
 * and walking clip.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class CurtainWalkingTests : SceneTest
	{
		public CurtainWalkingTests()
		{
			// Cleared first so that Played sees only clips started in this test.
			AudioManager.Playing.Clear();
			Scenes.Build("playset");
		}

		static GameObject Find(string name) => EngineHost.Find(name);
		static float Y(string trigger) => Find(trigger).transform.localPosition.y;
		static TheatricCurtain Curtain => Find("Curtain").GetComponent<TheatricCurtain>();
		static void Tap(string name) => EngineHost.Tap(Find(name));
		/// <summary>
		/// The drag keeps the object's current world x and moves it to world height y.
		/// </summary>
		static void Drag(string name, float y) => EngineHost.Drag(Find(name), new Vector2(Find(name).transform.position.x, y));
		static bool Played(string clip) => AudioManager.Playing.Any(p => p.Clip.name == clip);
		/// <summary>
		/// Maps the z angle from [0, 360) to a signed tilt, so 355 becomes -5 and 5 stays 5.
		/// </summary>
		static float Tilt(Transform t) => t.localEulerAngles.z > 180 ? t.localEulerAngles.z - 360 : t.localEulerAngles.z;

		[Fact]
		public void APulledTriggerChangesTheSetAndTheOthersRetract()
		{
			EngineHost.RunFrames(40);
			// Both values are rounded to three decimals before they are compared.
			Assert.Equal(5.8f, Y("ForestTrigger"), 3);
			Tap("ForestTrigger"); // hangs pulled: untouchable
			Assert.False(Played("pull"));

			Tap("CastleTrigger");
			Assert.True(Played("pull"));
			EngineHost.RunFrames(40);
			Assert.True(Curtain.Cloth.activeSelf); // closed while the set changes
			// Tuples compare with exact equality, so the triggers must land exactly on 6.87 and
			// 5.8, the retracted and pulled heights.
			Assert.Equal((6.87f, 5.8f), (Y("ForestTrigger"), Y("CastleTrigger")));
			EngineHost.RunFrames(30);
			Assert.Equal((1, false, true), (Curtain.CurStageSet, Curtain.Cloth.activeSelf, Curtain.AllSets[1].Backdrop.activeSelf));
			Assert.False(Curtain.AllSets[0].Backdrop.activeSelf);

			Drag("SeaTrigger", 5.85f); // let go near the bottom
			EngineHost.RunFrames(80);
			Assert.Equal((2, 6.87f, 5.8f), (Curtain.CurStageSet, Y("CastleTrigger"), Y("SeaTrigger")));
		}

		[Fact]
		public void ATriggerLetGoHighOrWhileAnotherPullsOrTheCurtainIsBusyRetracts()
		{
			EngineHost.RunFrames(40);
			Drag("SeaTrigger", 6.2f);
			Assert.True(Y("SeaTrigger") < 6.4f);
			EngineHost.RunFrames(40);
			Assert.Equal((0, 6.87f), (Curtain.CurStageSet, Y("SeaTrigger")));

			Tap("CastleTrigger");
			Drag("SeaTrigger", 5.85f); // while the castle's pulls
			EngineHost.RunFrames(20);
			Assert.True(Curtain.TouchInternalBusy);
			Tap("SeaTrigger");
			EngineHost.RunFrames(60);
			Assert.Equal((1, 6.87f, 5.8f), (Curtain.CurStageSet, Y("SeaTrigger"), Y("CastleTrigger")));
		}

		[Fact]
		public void TheWalkerHopsWithAlternatingTiltsAndStandsUprightOnArrival()
		{
			var walker = Find("Walker").transform;
			// top starts below any reachable height, and left and right start at 0, so each must
			// pass 1 degree of tilt on its own side.
			float top = -10, left = 0, right = 0;
			for (int i = 0; i < 30; i++)
			{
				EngineHost.RunFrames(1);
				top = System.Math.Max(top, walker.localPosition.y);
				left = System.Math.Min(left, Tilt(walker));
				right = System.Math.Max(right, Tilt(walker));
			}
			Assert.True(top > -3.3f && left < -1 && right > 1, $"{top} {left} {right}");
			Assert.True(Played("walk-slow"));
			EngineHost.RunFrames(30);
			Assert.Equal((3f, -3.5f), (walker.localPosition.x, walker.localPosition.y));
			Assert.Equal(0, Tilt(walker), 2);
			Assert.False(Played("walk-slow"));
		}

		[Fact]
		public void TheSwimTiltStaysWithinTheMultiplier()
		{
			var walker = Find("Walker");
			walker.GetComponent<Character>().Walking.IsStartScreenSwimming = true;
			float min = 0, max = 0;
			for (int i = 0; i < 200; i++)
			{
				EngineHost.RunFrames(1);
				min = System.Math.Min(min, Tilt(walker.transform));
				max = System.Math.Max(max, Tilt(walker.transform));
			}
			// Over 200 frames the tilt must pass 4.9 degrees each way but never exceed 5 plus a
			// thousandth.
			Assert.True(min >= -5.001f && min < -4.9f && max <= 5.001f && max > 4.9f, $"{min} {max}");
		}
	}
}
