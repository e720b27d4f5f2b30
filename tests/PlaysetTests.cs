/*
 * Plays through the playset scene's machines: a TV that plays the video of a disc let go on it, a
 * dishwasher and a washing machine run by taps, and the save made on quit and loaded on the next
 * start. Start builds the scene and runs 20 frames, and the Tap and Drag helpers add two frames
 * each. The checks look at parents, positions, the VideoPlayer's url and state, and whether
 * renderers are shown.
 */
using System;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.Video;
using Xunit;

namespace Tests
{
	public class PlaysetTests : SceneTest
	{
		public PlaysetTests() => UseSaveFolder("playset-save");

		static void Start()
		{
			Scenes.Build("playset");
			EngineHost.RunFrames(20); // past the first half second, when a disc let go does not switch the player on
		}

		/// <summary>
		/// FindObjectsOfType is given true, so the fallback finds inactive objects too.
		/// </summary>
		static GameObject Find(string name) => EngineHost.Find(name) ?? UnityEngine.Object.FindObjectsOfType<Transform>(true).First(t => t.name == name).gameObject;
		static T Get<T>(string name) => Find(name).GetComponent<T>();
		// Each runs two frames more, for a video asked to play to prepare and start.
		static void Tap(string name) { EngineHost.Tap(Find(name)); EngineHost.RunFrames(2); }
		static void Drag(string name, float x, float y) { EngineHost.Drag(Find(name), new Vector2(x, y)); EngineHost.RunFrames(2); }
		static VideoPlayer Screen => Get<VideoPlayer>("Screen");
		static bool Shows(string name) => Find(name).GetComponent<Renderer>().enabled;

		[Fact]
		public void DiscLetGoOnThePlayerPlaysAndTheButtonSwitchesIt()
		{
			Start();
			// x -5 lies over the TV's disc spot.
			Drag("Disc A", -5, 0);
			Assert.Equal("TV", Find("Disc A").transform.parent.name);
			Assert.Equal(("TvAnimations/cartoon/cartoon.mp4", true), (Screen.url, Screen.isPlaying));
			Assert.True(Shows("ScreenLight"));
			Assert.False(Shows("Disc A"));
			Drag("Disc A", 2, 0); // hidden, so the touch can't take it
			Assert.Equal("TV", Find("Disc A").transform.parent.name);

			// The power button stops the video and shows the disc again, and the next tap plays
			// the same url.
			Tap("PowerButton");
			Assert.False(Screen.isPlaying);
			Assert.True(Shows("Disc A"));
			Tap("PowerButton");
			Assert.Equal(("TvAnimations/cartoon/cartoon.mp4", true), (Screen.url, Screen.isPlaying));

			Tap("PowerButton");
			Drag("Disc A", 2, 0);
			Assert.Equal("Floor", Find("Disc A").transform.parent.name);
			Assert.True(Shows("Disc A"));
			// Taking the disc out clears the url, and switching on with no disc plays the static
			// clip without looping.
			Assert.Null(Screen.url);
			Tap("PowerButton");
			Assert.Equal(("TvAnimations/static/static.mp4", false), (Screen.url, Screen.isLooping));
		}

		[Fact]
		public void ASecondDiscEjectsTheFirst()
		{
			Start();
			Drag("Disc A", -5, 0);
			Drag("Disc B", -5, 0);
			Assert.Equal("TvAnimations/animals/animals.mp4", Screen.url);
			// The first disc is moved to the EjectSpot's x, shown and made touchable again while
			// the second disc plays.
			Assert.Equal(Find("EjectSpot").transform.position.x, Find("Disc A").transform.position.x);
			Assert.True(Shows("Disc A"));
			Assert.True(Get<TouchInputParser>("Disc A").enabled);
			Assert.False(Shows("Disc B"));
		}

		[Fact]
		public void DishwasherClosesAndShakesThenSparklesAndOpens()
		{
			Start();
			var dishwasher = Find("Dishwasher").transform;
			Tap("Dishwasher");
			Assert.True(Get<TouchInputParser>("Dishwasher").TouchBusy);
			EngineHost.RunFrames(18);
			// 18 frames after the tap the door is closed near y 0.18 and the touch parser is free;
			// within the next 3 frames the body has turned.
			Assert.Equal(0.18f, dishwasher.localPosition.y, 1);
			Assert.False(Get<TouchInputParser>("Dishwasher").TouchBusy);
			Assert.Contains(Enumerable.Range(0, 3), _ => { EngineHost.RunFrames(1); return dishwasher.localEulerAngles.z % 360 > 0.01f; });

			Tap("Dishwasher");
			EngineHost.RunFrames(20);
			Assert.Equal(2.44f, dishwasher.localPosition.y, 2);
			foreach (var thing in new[] { "Plate", "Bowl", "Spoon" })
				Assert.True(Find(thing).transform.GetChild(Find(thing).transform.childCount - 1).GetComponent<ParticleSystem>().isPlaying, thing);
			Assert.Contains(AudioManager.Playing, p => p.Clip.name == "shimmer" && p.FollowTransform == dishwasher);
		}

		[Fact]
		public void WashingMachineTakesInItsContentsOnTheCubicEaseAndGivesThemBack()
		{
			Start();
			var drum = Find("Drum").transform;
			var rest = Find("Body").transform.localPosition;
			EngineHost.Tap(Find("WashingMachine"));
			EngineHost.RunFrames(6); // 7 frames of 0.5 s into the move
			// At 1/30 s a frame, 7/30 s of a 0.5 s move gives (0.4667)³ ≈ 0.1016, so the drum's
			// scale is 1 − 0.5·0.1016 ≈ 0.949 and its y is 0.2 − 0.7·0.1016 ≈ 0.129.
			double t = Cubic.EaseIn(7 / 30.0, 0, 1, 0.5);
			Assert.Equal(1 - 0.5 * t, drum.localScale.x, 3);
			Assert.Equal(0.2 + (-0.5 - 0.2) * t, drum.localPosition.y, 3);
			Tap("WashingMachine"); // ignored while it moves
			EngineHost.RunFrames(10);
			Assert.False(drum.gameObject.activeSelf);
			Assert.Equal(0.5f, drum.localScale.x, 3);
			// Once the drum is inside, the body shakes and moves off its rest position within 3
			// frames.
			Assert.Contains(Enumerable.Range(0, 3), _ => { EngineHost.RunFrames(1); return Find("Body").transform.localPosition != rest; });

			// The next tap stops the shake: the drum shows and the body is set back at once, and
			// then the drum eases back out over 20 frames.
			Tap("WashingMachine");
			Assert.True(drum.gameObject.activeSelf);
			Assert.Equal(rest, Find("Body").transform.localPosition);
			EngineHost.RunFrames(20);
			Assert.Equal(0.2f, drum.localPosition.y, 3);
			Assert.Equal(1f, drum.localScale.x, 3);
		}

		[Fact]
		public void QuittingSavesAMachineAtRestAndTheNextStartLoadsIt()
		{
			Start();
			Drag("Disc A", -5, 0);
			Tap("WashingMachine");
			Tap("Dishwasher");
			Tap("Gift");
			EngineHost.RunFrames(30);
			// GoingToSaveWorld is raised while Quit runs.
			bool goingToSave = false;
			Action raised = () => goingToSave = true;
			LifeSerialization.GoingToSaveWorld += raised;
			EngineHost.Quit();
			LifeSerialization.GoingToSaveWorld -= raised;
			Assert.True(goingToSave);
			// Quit leaves the washing machine at rest, with its drum shown at y 0.2.
			Assert.True(Find("Drum").activeSelf);
			Assert.Equal(0.2f, Find("Drum").transform.localPosition.y, 3);
			// The shaking dishwasher is saved open, as its state says.
			Assert.Equal((2.44f, TappableObject.StateEnum.Off), (Find("Dishwasher").transform.localPosition.y, Get<DishWasher>("Dishwasher").Tappable.State));

			Start();
			// The next start puts the saved disc back in the TV, hidden and playing, with the disc
			// spot On.
			Assert.Equal("TV", Find("Disc A").transform.parent.name);
			Assert.False(Shows("Disc A"));
			Assert.Equal(("TvAnimations/cartoon/cartoon.mp4", true), (Screen.url, Screen.isPlaying));
			Assert.True(Shows("ScreenLight"));
			Assert.Equal(TappableObject.StateEnum.On, Get<DiscSpot>("TV").TappableObject.State);
			// The Book, asleep inside the gift when the scene starts, is loaded onto the floor; the gift, gone at the save, stays gone.
			Assert.Contains(Log, l => l.StartsWith("Loaded "));
			Assert.Equal(("Floor", new Vector3(2, -4, -0.01f)), (Find("Book").transform.parent.name, Find("Book").transform.position));
			Assert.True(Find("Book").activeInHierarchy);
			Assert.Null(EngineHost.Find("Gift"));
		}
	}
}
