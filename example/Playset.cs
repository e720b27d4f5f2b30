/*
 * Builds the playset scene in code: a camera, a Playset root carrying the touch, update, scene and
 * resource components, and a Floor root whose saved surface parents every prop. Build keeps all
 * three roots inactive while each BuildX method adds and wires components. It then turns them on
 * together, and only after that sends the walker off. The helpers give props their common parts: a
 * child a little in front of its parent, a SaveState with a scene ID beside the saved component, a
 * touch collider with its parser, and private fields filled by reflection.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Video;

namespace Example
{
	/// <summary>
	/// The playset scene: a TV with two discs, a dishwasher with things inside, a washing machine
	/// with contents, a dispenser of acorns, a trash bin, a wrapped gift, a tractor with its
	/// tools, an ultrasound machine with its chair and three characters, a curtain with three
	/// stage sets and their triggers, and a character that walks in, on a floor. Each
	/// saved thing has a SaveState named by its scene ID.
	/// </summary>
	public static class Playset
	{
		public static void Build()
		{
			// Inactive roots keep Unity's Awake and OnEnable from running on components added
			// below until their fields are set. Every prop built later is parented under Floor, so
			// it waits too.
			var roots = new[] { new GameObject("Main Camera"), new GameObject("Playset"), new GameObject("Floor") };
			foreach (var root in roots) root.SetActive(false);
			var camera = roots[0].AddComponent<Camera>();
			camera.transform.localPosition = new Vector3(0, 0, -10);
			roots[1].AddComponent<TouchParserManager>();
			roots[1].AddComponent<BehaviourUpdater>();
			roots[1].AddComponent<PlaysetScene>();
			var resources = roots[1].AddComponent<ResourcePackageGeneral>();
			resources.Sfx_Trash = Clip("trash");
			resources.Sfx_Poof = Clip("poof");
			resources.Pfx_Confetti = EngineHost.MakePrefab(new GameObject("Confetti"));
			resources.Pfx_Confetti.AddComponent<ParticleSystem>().playOnAwake = false;
			var field = roots[1].AddComponent<ResourcePackageField>();
			field.Sfx_AttachTractor = Clip("attach-tractor");
			field.Pfx_RustyPoof = EngineHost.MakePrefab(new GameObject("RustyPoof"));
			field.Pfx_RustyPoof.AddComponent<ParticleSystem>();
			var floor = Saved<WorldSurface>(roots[2], "floor");
			Area(floor.gameObject, 10, -4.5f, 60, 1);
			BuildCurtain(floor.transform);
			var walker = BuildWalker(floor.transform, resources);

			BuildTv(floor.transform);
			BuildDishwasher(floor.transform);
			BuildWashingMachine(floor.transform);
			BuildDispenser(floor.transform);
			BuildTrash(floor.transform);
			BuildGift(floor.transform);
			BuildTractor(floor.transform);
			BuildUltrasound(floor.transform);

			foreach (var root in roots) root.SetActive(true);
			// Called only once the roots are active; the walker goes from its start at (-6, -3.5)
			// to (3, -3.5), nine units at the same height.
			walker.WalkTo(new Vector2(3, -3.5f));
		}

		/// <summary>
		/// Puts the new object at (x, y) in parent space, dropping its world position, and 0.01
		/// nearer the camera at z -10 than its parent. Nesting adds up, so the spoon, five levels
		/// under the floor, sits 0.05 in front of it.
		/// </summary>
		static GameObject Child(string name, Transform parent, float x, float y)
		{
			var go = new GameObject(name);
			go.transform.SetParent(parent, false);
			go.transform.localPosition = new Vector3(x, y, -0.01f);
			return go;
		}

		/// <summary>
		/// Adds the SaveState first and sets its scene ID, then adds T on the same object and
		/// returns it; Person later fetches that SaveState back with GetComponent.
		/// </summary>
		static T Saved<T>(GameObject go, string sceneID) where T : ComponentContainer
		{
			go.AddComponent<SaveState>().IDComponent.SceneID = sceneID;
			return go.AddComponent<T>();
		}

		static CollisionArea Area(GameObject go, float x, float y, float width, float height)
		{
			var area = go.AddComponent<CollisionArea>();
			area.Offset = new Vector2(x, y);
			area.Size = new Vector2(width, height);
			return area;
		}

		/// <summary>
		/// Adds the collider before the parser, so the parser goes onto an object that already has
		/// its collider; returns the parser.
		/// </summary>
		static TouchInputParser Touchable(GameObject go, float width, float height)
		{
			go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
			return go.AddComponent<TouchInputParser>();
		}

		/// <summary>
		/// A null parent makes a root object at the world origin and ignores x and y; the acorn,
		/// wrapping paper and seed are built this way as prefab templates. Every thing gets a
		/// renderer, a 0.5 by 0.5 touch collider and a saved Item.
		/// </summary>
		static Item Thing(string name, string sceneID, Transform parent, float x, float y)
		{
			var go = parent == null ? new GameObject(name) : Child(name, parent, x, y);
			go.AddComponent<Renderer>();
			Touchable(go, 0.5f, 0.5f);
			return Saved<Item>(go, sceneID);
		}

		/// <summary>
		/// The clip has a name but no sound data.
		/// </summary>
		static AudioClip Clip(string name)
		{
			return new AudioClip { name = name };
		}

		static void BuildTv(Transform floor)
		{
			var tv = Child("TV", floor, -5, 0);
			tv.AddComponent<Renderer>();
			var spot = Saved<DiscSpot>(tv, "tv");
			spot.TappableObject = new TappableObject();
			spot.DiscArea = Area(tv, 0, 0, 2, 1.5f);
			spot.EjectSpot = Child("EjectSpot", tv.transform, 1.5f, -0.5f).transform;
			var screen = Child("Screen", tv.transform, 0, 0.2f);
			screen.AddComponent<VideoPlayer>();
			spot.Screen = screen.AddComponent<TvAnimation>();
			var light = Child("ScreenLight", screen.transform, 0, 0);
			light.AddComponent<Renderer>().enabled = false;
			spot.Screen.LightComponent = light.AddComponent<LightSource>();
			var powerButton = Touchable(Child("PowerButton", tv.transform, 0.8f, -0.9f), 0.3f, 0.3f);
			// extraTouchParser is a private instance field of DiscSpot, so it is set by
			// reflection; if no field has that name, GetField returns null and SetValue throws,
			// stopping the build.
			typeof(DiscSpot).GetField("extraTouchParser", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(spot, powerButton);

			Thing("Disc A", "disc-a", floor, -2, 0.25f).Attachable.VideoFileName = "TvAnimations/cartoon/cartoon.mp4";
			Thing("Disc B", "disc-b", floor, -1, 0.25f).Attachable.VideoFileName = "TvAnimations/animals/animals.mp4";
		}

		static void BuildDishwasher(Transform floor)
		{
			var go = Child("Dishwasher", floor, 0, 2.44f);
			go.AddComponent<Renderer>();
			Touchable(go, 2, 2);
			var dishwasher = Saved<DishWasher>(go, "dishwasher");
			dishwasher.Tappable = new TappableObject();
			dishwasher.CloseTime = 0.5f;
			dishwasher.ShimmerSound = new PlayRandomClip { Clips = new[] { Clip("shimmer") } };
			var shimmer = EngineHost.MakePrefab(new GameObject("Shimmer"));
			dishwasher.ItemShimmerParticles = shimmer.AddComponent<ParticleSystem>();

			var rack = Child("Rack", go.transform, 0, 0);
			dishwasher.Contents = Saved<WorldSurface>(rack, "rack");
			Area(rack, 0, 0, 2, 1);
			Thing("Plate", "plate", rack.transform, -0.6f, 0);
			var bowl = Thing("Bowl", "bowl", rack.transform, 0.6f, 0);
			var inside = Child("BowlInside", bowl.transform, 0, 0);
			// The bowl's inside is a saved Container on a child, added to the bowl's MyContainers;
			// the spoon goes in it, so dishwasher, rack, bowl and spoon nest four deep.
			var bowlInside = Saved<Container>(inside, "bowl-inside");
			Area(inside, 0, 0, 0.4f, 0.2f);
			bowl.MyContainers.Add(bowlInside);
			Thing("Spoon", "spoon", inside.transform, 0.3f, 0);
		}

		static void BuildWashingMachine(Transform floor)
		{
			// The root holds the touch collider and the WashingMachine but no renderer; the
			// visible body is a separate child, given as ShakeTransform.
			var go = Child("WashingMachine", floor, 5, 0);
			Touchable(go, 2, 2);
			var machine = Saved<WashingMachine>(go, "washing-machine");
			machine.Tappable = new TappableObject();
			machine.closeOffset = -0.5f;
			machine.closeTime = 0.5f;
			machine.closeScale = 0.5f;
			var body = Child("Body", go.transform, 0, 0);
			body.AddComponent<Renderer>();
			machine.ShakeTransform = body.transform;
			var drum = Child("Drum", go.transform, 0, 0.2f);
			machine.Contents = Saved<Container>(drum, "drum");
			Area(drum, 0, 0, 1.2f, 1);
			Thing("Sock", "sock", drum.transform, 0.4f, 0);
		}

		/// <summary>A curtain before three stage sets, each with a trigger hanging above it; the forest is on.</summary>
		static void BuildCurtain(Transform floor)
		{
			var go = Child("Curtain", floor, 0, 0);
			var curtain = go.AddComponent<TheatricCurtain>();
			curtain.Cloth = Child("Cloth", go.transform, 0, 0);
			curtain.Cloth.AddComponent<Renderer>();
			curtain.Cloth.SetActive(false);
			string[] names = { "Forest", "Castle", "Sea" };
			curtain.AllSets = new TheatricCurtain.StageSet[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				var backdrop = Child(names[i], go.transform, 0, 0);
				backdrop.AddComponent<Renderer>();
				backdrop.SetActive(i == 0);
				// Triggers hang side by side at x -1, 0 and 1 for i 0, 1 and 2, all at height 6.87
				// above the sets.
				var triggerGo = Child(names[i] + "Trigger", go.transform, i - 1, 6.87f);
				triggerGo.AddComponent<Renderer>();
				Touchable(triggerGo, 0.4f, 0.4f);
				var trigger = triggerGo.AddComponent<TheatricCurtainTrigger>();
				// Both fields are private, so SetField writes them; Drag and OnTapSound are used
				// as the new component comes, without being assigned here.
				SetField(trigger, "ConnectedCurtain", curtain);
				SetField(trigger, "PullTriggerThreshold", 0.3f);
				trigger.Drag.MinY = 1.07f;
				trigger.OnTapSound.Clips = new[] { Clip("pull") };
				curtain.AllSets[i] = new TheatricCurtain.StageSet { Trigger = trigger, Backdrop = backdrop };
			}
		}

		/// <summary>A character that walks in once the scene runs.</summary>
		static Character BuildWalker(Transform floor, ResourcePackageGeneral resources)
		{
			resources.Sfx_CharacterWalkFast = Clip("walk-fast");
			resources.Sfx_CharacterWalkSlow = Clip("walk-slow");
			var go = Child("Walker", floor, -6, -3.5f);
			go.AddComponent<Renderer>();
			go.AddComponent<PlaysetObject>().FloatRotationMultiplier = 5;
			return go.AddComponent<Character>();
		}
	
		/// <summary>
		/// Looks up a private instance field on the target's runtime type. A public field, an
		/// unknown name or a private field declared on a base class gives null from GetField, and
		/// SetValue then throws.
		/// </summary>
		static void SetField(object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		static void BuildDispenser(Transform floor)
		{
			var acorn = Thing("Acorn", "acorn", null, 0, 0);
			acorn.Tappable.Enabled = true;
			EngineHost.AddPrefabAsset("Prefabs/Acorn", acorn.gameObject);
			var poof = EngineHost.MakePrefab(new GameObject("DispensePoof"));
			poof.AddComponent<ParticleSystem>();
			poof.AddComponent<ComponentContainer>();

			var go = Child("Dispenser", floor, 8, -2);
			var slot = Child("Slot", go.transform, 0, 0.5f);
			slot.AddComponent<WorldSurface>();
			var lastSlot = Child("LastSlot", go.transform, 0, -0.5f);
			lastSlot.AddComponent<WorldSurface>();
			var lid = Child("Lid", go.transform, 0, 0.8f);
			lid.AddComponent<Renderer>();
			var dispenser = Saved<Dispenser>(go, "dispenser");
			dispenser.DispensePrefabReferences = new[] { new TelvelixPrefabReference { TelvelixPrefabGUID = "5f2c0d3e9a8b4c1d8e7f6a5b4c3d2e1f" } };
			// Dispenser's private settings go through SetField: a count of three, the regular and
			// last-item slots, the lid for HideThisOnLastItem and the poof prefab.
			SetField(dispenser, "NumberOfDispenseObjects", 3);
			SetField(dispenser, "DispenseTransform", slot.transform);
			SetField(dispenser, "LastItemDispenseTransform", lastSlot.transform);
			SetField(dispenser, "HideThisOnLastItem", lid);
			SetField(dispenser, "DispenseParticles", poof);
			dispenser.OnDispenseSound = new PlayRandomClip { Clips = new[] { Clip("pop") } };
			dispenser.AutoDispenseArea = Area(Child("AutoArea", go.transform, -1.5f, 0), 0, 0, 1, 1);
		}

		static void BuildTrash(Transform floor)
		{
			var go = Child("Trash", floor, -8, -3.5f);
			var touch = Touchable(go, 1, 1);
			var trash = go.AddComponent<Trash>();
			trash.TouchParser = touch;
			// Surface wraps the same 1 by 1 BoxCollider2D that Touchable added, so touches and the
			// surface share one collider; the trash has no SaveState.
			trash.Surface = new SurfaceCollider { Collider = go.GetComponent<BoxCollider2D>() };
			trash.OptionalAnimation = go.AddComponent<Animator>();
		}

		static void BuildGift(Transform floor)
		{
			// The paper is a root-level template with TrashCounter on, made a prefab; the gift's
			// Wrapping later keeps this same object as its TrashObject.
			var paper = Thing("WrappingPaper", "wrapping-paper", null, 0, 0);
			paper.TrashCounter.Enabled = true;
			EngineHost.MakePrefab(paper.gameObject);

			var gift = Thing("Gift", "gift", floor, 2, -3.75f);
			gift.Wrapping.Enabled = true;
			gift.Wrapping.TrashObject = paper.gameObject;
			var book = Thing("Book", "book", gift.transform, 0, 0);
			book.gameObject.AddComponent<PlaysetObject>().SurfaceRotation = 10;
			book.gameObject.SetActive(false);
			gift.Wrapping.ContainedItem = book.gameObject;
		}

		/// <summary>
		/// Each tool is a saved item on the floor at height -3.75, with its name lower-cased as ID
		/// (TractorHarvester is saved as tractorharvester), plus an ItemAnimator and a
		/// MeshAnimator.
		/// </summary>
		static Item Tool(string name, Transform floor, float x)
		{
			var tool = Thing(name, name.ToLowerInvariant(), floor, x, -3.75f);
			tool.gameObject.AddComponent<ItemAnimator>();
			tool.gameObject.AddComponent<SagoEngine.MeshAnimator>();
			return tool;
		}

		static void BuildTractor(Transform floor)
		{
			var tractor = Thing("Tractor", "tractor", floor, 14, -3.5f);
			// The spot sits 1.2 left of the tractor with a 1 by 1 area, and its private
			// OwnerTouchParser is the tractor's own parser that Thing added.
			var spot = Child("TractorSpot", tractor.transform, -1.2f, 0);
			Area(spot, 0, 0, 1, 1);
			SetField(Saved<TractorSpot>(spot, "tractor-spot"), "OwnerTouchParser", tractor.GetComponent<TouchInputParser>());

			// Tools stand 0.8 apart at x 15.5, 16.3 and 17.1, right of the tractor at 14.
			var harvester = Tool("TractorHarvester", floor, 15.5f);
			var hopper = Child("Hopper", harvester.transform, 0, 0.3f);
			var collector = Child("Collector", harvester.transform, -0.5f, 0).AddComponent<CropCollector>();
			collector.Storage = Saved<Container>(hopper, "hopper");
			Tool("TractorSower", floor, 16.3f).SpawnerComponent.Prefab = EngineHost.MakePrefab(Thing("Seed", "seed", null, 0, 0).gameObject);
			Tool("TractorPlow", floor, 17.1f);
		}

		/// <summary>
		/// Builds a saved character at height -3.75 whose ID is its lower-cased name (Mom gives
		/// mom), with a saved outfit spot mom-outfit on a child. The SaveState fetched to set the
		/// side-walk category is the one Saved added, the only one on this object.
		/// </summary>
		static Character Person(string name, Transform floor, float x, SaveState.SideWalkCategoryEnum category)
		{
			var go = Child(name, floor, x, -3.75f);
			go.AddComponent<Renderer>();
			Touchable(go, 0.5f, 0.5f);
			go.AddComponent<PlaysetObject>();
			var character = Saved<Character>(go, name.ToLowerInvariant());
			go.GetComponent<SaveState>().SideWalkCategory = category;
			Saved<ClothingSpot>(Child("Outfit", go.transform, 0, 0), name.ToLowerInvariant() + "-outfit");
			return character;
		}

		static void BuildUltrasound(Transform floor)
		{
			var machine = Child("UltraSound", floor, 24, -3);
			var monitor = Child("Monitor", machine.transform, 0, 1).AddComponent<SagoEngine.MeshAnimator>();
			// The chair is a child of the floor, not of the machine, and is tied to the machine
			// only through the private ConnectedChair field.
			var chair = Child("Chair", floor, 25.5f, -3.5f);
			Area(chair, 0, 0, 1, 1);
			var ultrasound = Saved<UltraSoundMachine>(machine, "ultrasound");
			SetField(ultrasound, "ConnectedChair", Saved<WorldSurface>(chair, "chair"));
			SetField(ultrasound, "Animator", monitor);

			var mom = Person("Mom", floor, 19, SaveState.SideWalkCategoryEnum.Grownups);
			Thing("Maternity dress", "maternity-dress", mom.MyClothingSpot.transform, 0.3f, 0).ClothingComponent.ClothesTag = Clothing.ClothesTagEnum.Pregnant;
			Person("Baby", floor, 20, SaveState.SideWalkCategoryEnum.Babies);
			Person("Dad", floor, 21, SaveState.SideWalkCategoryEnum.Grownups);
		}
	}
}
