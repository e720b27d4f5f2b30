/*
 * Exercises the playset's item props: the dispenser that hands out acorns into its slot and its
 * last-item slot, the trash bin and its flying copies, gifts that unwrap into items, and prefab
 * references resolved by GUID. The constructor gives every test a fresh save folder, an empty
 * AudioManager.Playing list and a playset scene already run for 20 frames. The tests then drag or
 * tap objects through EngineHost and check parents, positions, particles and the clips played.
 */
using System;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class ItemTests : SceneTest
	{
		public ItemTests()
		{
			UseSaveFolder("item-save");
			AudioManager.Playing.Clear();
			Scenes.Build("playset");
			EngineHost.RunFrames(20);
		}

		static GameObject Find(string name) => EngineHost.Find(name);
		static void Drag(string name, float x, float y) => EngineHost.Drag(Find(name), new Vector2(x, y));
		static Dispenser Dispenser => Find("Dispenser").GetComponent<Dispenser>();
		/// <summary>
		/// Reads the dispenser's private NumberOfDispenseObjects field by reflection, because the
		/// tests need the count it has left.
		/// </summary>
		static int Count => (int)typeof(Dispenser).GetField("NumberOfDispenseObjects", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Dispenser);
		static Transform Slot => Find("Slot").transform;
		static bool Played(string clip) => AudioManager.Playing.Any(p => p.Clip.name == clip);

		[Fact]
		public void DispenserHandsOutItsItemsOneByOneOnFirstTouch()
		{
			var first = Slot.GetChild(0).GetComponent<Item>();
			Assert.Equal(TappableObject.StateEnum.On, first.Tappable.State); // flipped from Off
			Assert.Null(first.GetComponentInChildren<ParticleSystem>()); // the first fill is silent
			Assert.Equal(2, Count);

			// Letting the acorn go at (2, -3) drops it to the floor height of -4, and the next
			// acorn fills the slot with a particle and the pop clip.
			Drag("Slot/Acorn(Clone)", 2, -3);
			Assert.Equal(-4, first.transform.position.y, 3);
			var second = Slot.GetChild(0);
			Assert.True(second.GetComponentInChildren<ParticleSystem>().isPlaying);
			Assert.True(Played("pop"));

			// The third and last acorn goes to LastSlot instead of Slot and the lid is removed, so
			// after this drag the count is 0.
			Drag("Slot/Acorn(Clone)", 3, -3);
			Assert.Equal(0, Count);
			Assert.Equal(1, Find("LastSlot").transform.childCount);
			Assert.Null(Find("Lid"));
			Drag("LastSlot/Acorn(Clone)", 4, -3);
			Assert.Equal(0, Slot.childCount + Find("LastSlot").transform.childCount);
		}

		[Fact]
		public void AContainerLandingInTheAutoAreaIsFilledThenTheDispenserCoolsDown()
		{
			var bowlInside = Find("BowlInside").GetComponent<Container>();
			bowlInside.MaxContent = 1; // holds the spoon: full
			// With the bowl full, landing in the auto area at x 6.5 dispenses nothing, and the
			// slot keeps its one acorn.
			Drag("Bowl", 6.5f, -2);
			Assert.Equal(1, Slot.childCount);
			bowlInside.MaxContent = 0;
			Drag("Bowl", 6.4f, -2);
			Assert.Equal(2, bowlInside.GetContent().Count);
			Assert.Equal(1, Slot.childCount); // its first touch dispensed the next
			// A landing right after the last fill adds nothing; only after 30 more frames of
			// cooldown does the next landing bring the bowl to 3.
			Drag("Bowl", 6.5f, -2);
			Assert.Equal(2, bowlInside.GetContent().Count);
			EngineHost.RunFrames(30);
			Drag("Bowl", 6.4f, -2);
			Assert.Equal(3, bowlInside.GetContent().Count);
		}

		[Fact]
		public void DispenseRemotelyDropsAnItemAndRestockGivesOneBack()
		{
			Dispenser.DispenseRemotely(new Vector2(1, 0));
			var dropped = Find("Floor").transform.GetChild(Find("Floor").transform.childCount - 1).GetComponent<Item>();
			// The dropped item keeps the given x and lands at the floor height of -4.
			Assert.Equal((1f, -4f), (dropped.transform.position.x, dropped.transform.position.y));
			Assert.Equal(1, Count);
			Drag("Slot/Acorn(Clone)", 2, -3); // the last goes to the last-item slot
			Assert.Equal(0, Count);
			Dispenser.DispenseRemotely(new Vector2(1, 0));
			Assert.Equal(0, Count);

			Drag("LastSlot/Acorn(Clone)", -2, -3);
			// The drag above empties LastSlot first; the restocked item then ends up there, which
			// gives LastSlot one child again.
			Dispenser.Restock(dropped);
			Assert.Equal(0, Count); // given back, and out again at once
			Assert.Equal(1, Find("LastSlot").transform.childCount);
		}

		[Fact]
		public void DispenserCountAndSpawnedItemsAreSavedAndCreditedBackOnLoad()
		{
			Drag("Slot/Acorn(Clone)", 2, -3);
			Assert.Equal(1, Count);
			// The active-state dictionary records the dragged acorn under floor, and this is the
			// entry the reload later counts back.
			Assert.Contains("floor", PlaysetScene.CacheScene.GetOrPopulateActiveStateDict().DebugPrint().Split('\n').Select(l => l.Split(": ").Last()));
			EngineHost.Quit();

			Scenes.Build("playset");
			EngineHost.RunFrames(1);
			Assert.Equal(2, Count); // 1 saved, 2 spawned items credited back, 1 dispensed at start
			Assert.Equal(1, Slot.childCount);
		}

		[Fact]
		public void ABinEatsWhatIsLetGoOverItWithAFlyingCopy()
		{
			var trash = Find("Trash").GetComponent<Trash>();
			Item eaten = null;
			int eats = 0;
			trash.OnEat += () => eats++;
			trash.OnEatItem += item => eaten = item;
			var disc = Find("Disc A").GetComponent<Item>();
			Drag("Disc A", -8, -3.2f);
			Assert.Same(disc, eaten);
			Assert.Equal(1, eats);
			// A destroyed Unity object compares equal to null, so this shows that the disc itself
			// was destroyed once it was eaten.
			Assert.True(disc == null);
			Assert.True(trash.TouchParser.TouchBusy);
			Assert.True(Played("trash"));
			var copy = Find("tempcopy").transform;
			Assert.Equal(trash.transform, copy.parent);
			// The flying copy keeps the bin's touch parser busy until it has arrived and been
			// removed, 8 frames later here, after which the Squish trigger is set.
			EngineHost.RunFrames(8);
			Assert.Null(Find("tempcopy"));
			Assert.False(trash.TouchParser.TouchBusy);
			Assert.Equal("Squish", trash.OptionalAnimation.lastTrigger);

			// With StandardTrash off, the bin plays the clip added to CustomAudioClips.
			trash.StandardTrash = false;
			trash.CustomAudioClips.Add(new AudioClip { name = "crunch" });
			Drag("Disc B", -8, -3.2f);
			Assert.True(Played("crunch"));
		}

		[Fact]
		public void TrashHitsSortHighestFirstOrLowestGoingUp()
		{
			var hits = new[] { 1f, 3f, 2f }.Select(y => new HitTrashSurface { Point = new Vector2(0, y) }).ToList();
			hits.Sort();
			Assert.Equal(new[] { 3f, 2f, 1f }, hits.Select(h => h.Point.y));
			// A hit going up at y 1 still sorts ahead of the highest hit, at y 3.
			Assert.True(new HitTrashSurface { Point = new Vector2(0, 1), GoingUp = true }.CompareTo(hits[0]) < 0);
		}

		[Fact]
		public void CopiesFlyInThenCallBackAndBezierGivesPointsAndLength()
		{
			bool called = false, arcCalled = false;
			TemporaryFlyingObject.CubicCopyToTrash(Find("Disc A").transform, Find("Trash").transform, 0.2f, () => called = true);
			TemporaryFlyingObject.ArcCopyToTrash(Find("Disc B").transform, Find("Trash").transform, 0.2f, 2f, () => arcCalled = true);
			// Both copies take 0.2 s. At 1/30 s a frame, the step the washing-machine test also
			// works with, they have not arrived after 3 frames but have arrived after 7.
			EngineHost.RunFrames(3);
			Assert.False(called || arcCalled);
			EngineHost.RunFrames(4);
			Assert.True(called && arcCalled);
			Assert.Null(Find("tempcopy"));

			Vector3 s = new Vector3(0, 0, 0), c = new Vector3(2, 2, 0), e = new Vector3(4, 0, 0);
			// Quadratic Bezier at t = 0.5: 0.25·s + 0.5·c + 0.25·e = (0 + 1 + 1, 0 + 1 + 0) = (2,
			// 1).
			Assert.Equal(new Vector3(2, 1, 0), TemporaryFlyingObject.BezierPos(s, c, e, 0.5f));
			Assert.Equal(1f, TemporaryFlyingObject.BezierSingle(0, 2, 0, 0.5f));
			float exact = TemporaryFlyingObject.BezierLength(s, c, e);
			// The estimate with 50 segments lies just below the exact length, within 0.01 of it.
			Assert.InRange(TemporaryFlyingObject.ApproxBezierLength(s, c, e, 50), exact - 0.01f, exact);
			Assert.Equal(0f, TemporaryFlyingObject.ApproxBezierLength(s, c, e, 0));
		}

		[Fact]
		public void TappingAGiftUnwrapsItsItemUnderItAndMayDropTrash()
		{
			// A fixed seed makes the wrapping-paper draw repeat from run to run; the check below
			// still allows either outcome.
			UnityEngine.Random.InitState(1);
			int before = WrappingTrashCounter.SpawnedCount;
			var gift = Find("Gift");
			EngineHost.Tap(gift);
			var book = Find("Book").transform;
			Assert.Equal("Floor", book.parent.name);
			Assert.Equal(-4, book.position.y, 3);
			Assert.Equal(10, book.eulerAngles.z, 2);
			Assert.True(book.GetComponentInChildren<ParticleSystem>().isPlaying);
			Assert.True(Played("poof"));
			EngineHost.RunFrames(1);
			Assert.True(gift == null);
			bool spawned = Find("WrappingPaper(Clone)") != null;
			Assert.Equal(before + (spawned ? 1 : 0), WrappingTrashCounter.SpawnedCount);

			// SpawnedCount is static and shared between tests, so these checks set it directly and
			// then put back the value read at the start.
			WrappingTrashCounter.SpawnedCount = 5;
			Assert.False(WrappingTrashCounter.IsSpawnAllowed());
			var kid = new GameObject("Kid").AddComponent<Character>();
			Assert.False(WrappingTrashCounter.IsSpawnAllowed(kid));
			WrappingTrashCounter.SpawnedCount = 0;
			kid.IsOnSideWalk = true;
			// Twenty tries stand in for the random draw: a character on the sidewalk is never
			// allowed to spawn paper, even at a count of 0.
			Assert.DoesNotContain(true, Enumerable.Range(0, 20).Select(_ => WrappingTrashCounter.IsSpawnAllowed(kid)));
			WrappingTrashCounter.SpawnedCount = before;
		}

		[Fact]
		public void AGiftInAWrappingSpotDoesNotUnwrap()
		{
			var spot = new GameObject("Wrapping table").AddComponent<WrappingSpot>();
			// Parenting the gift under a WrappingSpot is what keeps the tap from unwrapping it.
			Find("Gift").transform.SetParent(spot.transform);
			EngineHost.Tap(Find("Gift"));
			EngineHost.RunFrames(2);
			Assert.NotNull(Find("Gift"));
			Assert.False(Find("Gift").transform.GetChild(0).gameObject.activeSelf);
		}

		[Fact]
		public void PrefabReferencesLoadByGuidAndUnknownOnesLogAndGiveNull()
		{
			var reference = new TelvelixPrefabReference { TelvelixPrefabGUID = "5f2c0d3e9a8b4c1d8e7f6a5b4c3d2e1f" };
			Assert.Equal("Prefabs/Acorn", reference.GetPath());
			Assert.Equal("Acorn", reference.GetPrefab().name);
			Assert.Same(reference.GetPrefab(), reference.GetPrefab());

			var unknown = new TelvelixPrefabReference { TelvelixPrefabGUID = "0000" };
			Assert.Null(unknown.GetPrefab());
			Assert.Contains("prefab reference 0000 could not be found", Log);
			Assert.Null(new TelvelixPrefabReference().GetPrefab());
		}
	}
}
