/*
 * Drives a playset scene through named drag gestures and frame stepping, then checks parenting,
 * spawned objects, recorded audio and monitor frames. Each test first calls Start, which resets
 * the save folder, clears the recorded audio, builds the scene and runs frames. The first test
 * checks that tools on the tractor spot act when the tractor moves. The second checks that a tool
 * attached within one frame makes no puff or sound. The third checks which monitor frame each
 * sitter gives.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class TractorUltrasoundTests : SceneTest
	{
		static GameObject Find(string name) => EngineHost.Find(name);
		static void Drag(string name, Vector2 to) => EngineHost.Drag(Find(name), to);
		static Vector2 Spot => Find("TractorSpot").transform.position;
		static Vector2 Tractor => Find("Tractor").transform.position;
		/// <summary>
		/// Moves the tractor along x only, relative to its current position, so repeated calls add
		/// up.
		/// </summary>
		static void DriveTractor(float dx) => Drag("Tractor", Tractor + new Vector2(dx, 0));

		/// <summary>
		/// The frame count decides whether attach effects fire: the test run with 40 frames expects
		/// a puff and sound, and the one run with 1 frame expects neither.
		/// </summary>
		static void Start(int frames)
		{
			UseSaveFolder("tractor-save");
			AudioManager.Playing.Clear();
			Scenes.Build("playset");
			EngineHost.RunFrames(frames);
		}

		[Fact]
		public void ToolsOnTheTractorSpotAreDrivenByTheTractor()
		{
			Start(40);
			Drag("TractorHarvester", Spot);
			Assert.Equal("TractorSpot", Find("TractorHarvester").transform.parent.name);
			Assert.Equal(ItemAnimator.StateEnum.Held, Find("TractorHarvester").GetComponent<ItemAnimator>().State);
			Assert.NotNull(Find("RustyPoof(Clone)"));
			Assert.Contains(AudioManager.Playing, p => p.Clip.name == "attach-tractor");

			Drag("Disc A", Spot + new Vector2(-2, 0));
			DriveTractor(-3);
			Assert.Equal("Hopper", Find("Disc A").transform.parent.name);
			Drag("TractorHarvester", new Vector2(0, -3.5f)); // off: it no longer collects
			Drag("Disc B", Spot + new Vector2(-2.5f, 0));
			DriveTractor(-2);
			Assert.Equal("Floor", Find("Disc B").transform.parent.name);

			Drag("TractorSower", Spot);
			DriveTractor(3);
			var seeds = Object.FindObjectsOfType<Item>().Where(i => i.name == "Seed(Clone)").ToList();
			// Driving 3 units with the sower attached is expected to drop three or four seeds.
			Assert.InRange(seeds.Count, 3, 4);
			Assert.All(seeds, seed => Assert.Equal("Floor", seed.transform.parent.name));
			Drag("TractorSower", new Vector2(0, -3.5f));

			Drag("Slot/Acorn(Clone)", Spot + new Vector2(-2, 0));
			// Takes the Floor's last child as the acorn, so this relies on the drop appending it
			// last.
			var acorn = Find("Floor").transform.GetChild(Find("Floor").transform.childCount - 1).GetComponent<Item>();
			var state = acorn.Tappable.State;
			Drag("TractorPlow", Spot);
			DriveTractor(-3);
			Assert.NotEqual(state, acorn.Tappable.State);
		}

		[Fact]
		public void ToolsAttachedInTheFirstSecondDoNotPuff()
		{
			Start(1);
			Drag("TractorPlow", Spot);
			Assert.Equal("TractorSpot", Find("TractorPlow").transform.parent.name);
			Assert.Null(Find("RustyPoof(Clone)"));
			Assert.DoesNotContain(AudioManager.Playing, p => p.Clip.name == "attach-tractor");
		}

		[Fact]
		public void UltrasoundShowsAFrameForWhoSitsInTheChair()
		{
			Start(1);
			var chair = (Vector2)Find("Chair").transform.position;
			var monitor = Find("Monitor").GetComponent<SagoEngine.MeshAnimator>();
			Drag("Mom", chair);
			Assert.InRange(monitor.CurrentFrame, 1, 5);
			Drag("Mom", chair + new Vector2(-4, 0));
			Assert.Equal(0, monitor.CurrentFrame);
			Drag("Dad", chair);
			Assert.Equal(9, monitor.CurrentFrame);
			Drag("Dad", chair + new Vector2(-4, 0));
			Drag("Disc A", chair);
			Assert.Equal(0, monitor.CurrentFrame);
			Drag("Disc A", chair + new Vector2(-4, 0));

			// Reseeding Random with seeds 0 to 59 before each sit makes the set of Baby frames
			// repeatable; only frames 8 and 9 may appear.
			var seen = Enumerable.Range(0, 60).Select(seed =>
			{
				Random.InitState(seed);
				Drag("Baby", chair);
				int frame = monitor.CurrentFrame;
				Drag("Baby", chair + new Vector2(-4, 0));
				return frame;
			}).Distinct().OrderBy(f => f);
			Assert.Equal(new[] { 8, 9 }, seen);
		}
	}
}
