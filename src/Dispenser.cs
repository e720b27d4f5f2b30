/*
 * Spawns Item prefabs, chosen at random, into DispenseTransform while a stock counter stays above
 * zero; the final item can go to a separate LastItemDispenseTransform. Start fills an empty slot
 * silently. Dispense, DispenseAndRelease, DispenseRemotely and Restock create new items only
 * through GetNewDispensible, which lowers the stock and records the hash of each spawned item's
 * save ID. Restock gives one unit back and refills an empty slot. The nested serializable class
 * saves the stock and the hashes. On load it returns to stock every hash still found in the scene
 * cache's active state dictionary.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class Dispenser : ComponentContainer
{
	/// <summary>
	/// GetNewDispensible picks one of these uniformly at random, so the array must hold at least
	/// one entry.
	/// </summary>
	[SerializeField]
	public TelvelixPrefabReference[] DispensePrefabReferences;
	/// <summary>
	/// Remaining stock. It is lowered once per spawn and raised by Restock and during Load;
	/// CanDispense is true while it is above zero.
	/// </summary>
	[SerializeField]
	private int NumberOfDispenseObjects = 4;
	[SerializeField]
	private Transform DispenseTransform;
	/// <summary>
	/// Optional parent for the final item. While it holds a child, the next Dispense moves that
	/// child into DispenseTransform instead of spawning.
	/// </summary>
	[SerializeField]
	private Transform LastItemDispenseTransform;
	[SerializeField]
	private GameObject HideThisOnLastItem;
	[SerializeField]
	private GameObject DispenseParticles;
	private ComponentContainer spawnedParticlesCC;
	public bool dispenseObjectCustomFrame = false;
	public PlayRandomClip OnDispenseSound;
	public CollisionArea AutoDispenseArea;

	/// <summary>
	/// Hashes of the save IDs of spawned items. Load checks them against the scene cache to decide
	/// which items come back to stock.
	/// </summary>
	List<int> spawnedHashes = new List<int>();

	/// <summary>
	/// Set for coolDownTime seconds after a successful DispenseAndRelease, and blocks further calls
	/// during that time.
	/// </summary>
	bool coolingDown = false;
	const float coolDownTime = 1f;

	Item newDispensible;
	public bool CanDispense() { return NumberOfDispenseObjects > 0; }

	public static List<Dispenser> AllDispensers = new List<Dispenser>();

	protected override void OnEnable()
	{
		base.OnEnable();
		// Only dispensers that have an AutoDispenseArea are registered in AllDispensers.
		if (AutoDispenseArea != null)
		{
			AllDispensers.Add(this);
		}
	}
	
	protected override void Awake()
	{
		base.Awake();

		// DispenseTransform must be assigned and carry a ComponentContainer; otherwise an error is
		// logged.
		if (DispenseTransform.GetComponent<ComponentContainer>() == null)
			Debug.LogError(name + "'s dispenser transform has no component container!");
		
		MyComponents.Add(OnDispenseSound);
	}

	protected override void OnDisable()
	{
		OnDispenseSound.OnDisable();

		if (AutoDispenseArea != null)
		{
			AllDispensers.Remove(this);
		}

		base.OnDisable();
	}

	protected override void Start()
	{
		base.Start();

		#region Initial Population

		// If the last-item slot already holds an item, the marked object is hidden. Otherwise,
		// when both slots are empty, one item is spawned silently, with no particles or sound.
		if (LastItemDispenseTransform != null && LastItemDispenseTransform.childCount > 0)
		{
			if (HideThisOnLastItem != null)
			{
				HideThisOnLastItem.SetActive(false);
			}
		}
		else if (DispenseTransform.childCount < 1)
		{
			if (LastItemDispenseTransform == null || (LastItemDispenseTransform != null && LastItemDispenseTransform.childCount < 1))
			{
				Dispense(true);
			}
		}

		#endregion

		//if dispense object should start in custom frame (eg broken eggshell)
		if (dispenseObjectCustomFrame)
		{
			// The item already sitting in the slot (not only a new spawn) is jumped to frame 1.
			SagoEngine.MeshAnimator ani = DispenseTransform.GetComponentInChildren<SagoEngine.MeshAnimator>();
			if (ani != null)
			{
				ani.Jump(1);
			}
		}
	}

	public Item Dispense(bool silently = false)
	{
		// Returns null when the stock is zero or DispenseTransform has more than one child.
		if (NumberOfDispenseObjects == 0 || DispenseTransform.childCount > 1)
		{
			return null;
		}

		// This branch only moves the waiting final item and leaves the stock unchanged, because
		// the item was counted when it was spawned.
		if (LastItemDispenseTransform != null && LastItemDispenseTransform.childCount > 0)
		{
			Item lastDispensible = LastItemDispenseTransform.GetChild(0).GetComponent<Item>();
			lastDispensible.DepthSorting.AttachToParentDepthSorter(DispenseTransform);
			lastDispensible.transform.localPosition = Vector3.zero;
			if (HideThisOnLastItem != null)
			{
				HideThisOnLastItem.SetActive(true);
			}
			return lastDispensible;
		}
		else
		{
			var dispenseParent = DispenseTransform;
			// With a stock of 1, the new item is parented to LastItemDispenseTransform when one is
			// set, and the marked object is hidden. GetNewDispensible then brings the stock to 0.
			bool lastItem = NumberOfDispenseObjects == 1;
			if (lastItem)
			{
				if (LastItemDispenseTransform != null)
				{
					dispenseParent = LastItemDispenseTransform;
				}
				if (HideThisOnLastItem != null)
				{
					HideThisOnLastItem.SetActive(false);
				}
			}

			newDispensible = GetNewDispensible(dispenseParent.position);
			newDispensible.DepthSorting.AttachToParentDepthSorter(dispenseParent);

			// An enabled tappable is flipped without sound: Off becomes on and any other state
			// becomes off, both with the arguments (true, false).
			if (newDispensible.Tappable.Enabled)
			{
				if (newDispensible.Tappable.State == TappableObject.StateEnum.Off)
				{
					newDispensible.Tappable.TurnOn(true, false);
				}
				else
				{
					newDispensible.Tappable.TurnOff(true, false);
				}
			}
			if (newDispensible.LiquidHolder.Enabled)
			{
				newDispensible.LiquidHolder.Unfillable = true;
			}

			//dirty fix to prevent eggs ovewriting baskets without "first touch" (which sets tappable.myenabled back to true before first release)
			if (newDispensible.Tappable.Enabled) { newDispensible.Tappable.MyEnabled = false; }
			if (newDispensible.StatelessTappable.Enabled) { newDispensible.StatelessTappable.MyEnabled = false; }
			if (newDispensible.StepTappable.Enabled) { newDispensible.StepTappable.MyEnabled = false; }

			//if dispense object should start in custom frame (eg broken eggshell)
			SagoEngine.MeshAnimator ani = newDispensible.GetComponentInChildren<SagoEngine.MeshAnimator>();
			if (dispenseObjectCustomFrame && ani != null)
			{
				ani.Jump(1);
			}

			//So acorns etc... can be dragged off top of dispenser immediately
			for (int i = 0; i < newDispensible.MyContainers.Count; i++)
			{
				newDispensible.MyContainers[i].GetComponent<BoxCollider2D>().enabled = false;
			}

			if (!silently) // Play spawn effects.
			{
				if (DispenseParticles != null)
				{
					// The particles are spawned at the item and attached under its depth sorter,
					// and the item's base thickness is then recomputed with the new child
					// included.
					GameObject particlesObject = this.SpawnUnique(DispenseParticles, newDispensible.transform.position, Quaternion.identity, null) as GameObject;
					spawnedParticlesCC = particlesObject.GetComponent<ComponentContainer>();
					spawnedParticlesCC.DepthSorting.AttachToParentDepthSorter(newDispensible.transform);

					newDispensible.DepthSorting.CalculateBaseThickness();
				}
				OnDispenseSound.Play();
			}

			return newDispensible;
		}
	}

	public void DispenseAndRelease(Container target)
	{
		if (coolingDown) { return; }

		Item dispensed;
		// Uses the item in the main slot first, then the one in the last-item slot, and spawns a
		// new one with effects only when both are empty.
		if (DispenseTransform.childCount > 0)
		{
			dispensed = DispenseTransform.GetChild(0).GetComponent<Item>();
		}
		else if (LastItemDispenseTransform != null && LastItemDispenseTransform.childCount > 0)
		{
			dispensed = LastItemDispenseTransform.GetChild(0).GetComponent<Item>();
		}
		else
		{
			dispensed = Dispense();
		}
		if (target != null && dispensed != null)
		{
			// If the target fails the container test, the method returns without a cooldown and
			// the item stays where it is.
			if (dispensed.Attachable.FailedContainerTest(target)) { return; }

			dispensed.DepthSorting.AttachToParentDepthSorter(target.transform);
			StartCoroutine(CoolDown());
			dispensed.DispensedComponent.OnFirstTouch();
		}
	}

	IEnumerator CoolDown()
	{
		coolingDown = true;
		yield return new WaitForSeconds(coolDownTime);
		coolingDown = false;
	}

	/// <summary>
	/// Skips both slots and the last-item logic. The item appears at spawnPosition, is box-cast
	/// down or attached to the given container, and always plays its effects.
	/// </summary>
	public void DispenseRemotely(Vector2 spawnPosition, Container container = null) //mostly for spawning balls, assumes ball will go into container on firsttouch
	{
		if (NumberOfDispenseObjects == 0)
		{
			return;
		}

		newDispensible = GetNewDispensible(spawnPosition);
		newDispensible.DispensedComponent.DispenseNewOnFirstTouch = false;

		if (container == null)
		{
			newDispensible.BoxCastDown();
		}
		else
		{
			newDispensible.DepthSorting.AttachToParentDepthSorter(container.transform);
		}

		if (DispenseParticles != null)
		{
			GameObject particlesObject = this.SpawnUnique(DispenseParticles, newDispensible.transform.position, Quaternion.identity, null) as GameObject;
			spawnedParticlesCC = particlesObject.GetComponent<ComponentContainer>();
			spawnedParticlesCC.DepthSorting.AttachToParentDepthSorter(newDispensible.transform);

			newDispensible.DepthSorting.CalculateBaseThickness();
		}
		OnDispenseSound.Play();
	}

	Item GetNewDispensible(Vector2 spawnPosition)
	{
		// Random.Range with int arguments excludes the maximum, so with 3 references the index is
		// 0, 1 or 2.
		var reference = DispensePrefabReferences[Random.Range(0, DispensePrefabReferences.Length)];
		GameObject go = this.SpawnUnique(reference.GetPrefab(), spawnPosition, Quaternion.identity, reference.TelvelixPrefabGUID) as GameObject;
			
		newDispensible = go.GetComponent<Item>();
		newDispensible.DispensedComponent.DispensedFrom = this;

		spawnedHashes.Add(newDispensible.MySaveState.MyID.GetHashCode());

		NumberOfDispenseObjects--;

		return newDispensible;
	}

	/// <summary>
	/// Removes the item's hash from the cache's active dictionary, logging an error if it is
	/// missing, forgets the hash and raises the stock by one. For example, stock 0 with an empty
	/// slot becomes 1, and a new item is then dispensed with effects.
	/// </summary>
	public void Restock(Item item)
	{
		if (!PlaysetScene.CacheScene.RemoveFromActiveDict(item.MySaveState.MyID.GetHashCode()))
		{
			Debug.LogError("Failed to remove " + item.transform.name + " from cache dict!");
		}

		spawnedHashes.Remove(item.MySaveState.MyID.GetHashCode());

		NumberOfDispenseObjects++;

		if (NumberOfDispenseObjects == 1 && DispenseTransform.childCount < 1)
		{
			Dispense();
		}
	}

	
	public override SerializableInternalCC ConstructSerializableObject()
	{
		return new SerializableDispenser();
	}


	#region SerializedVersion

	public class SerializableDispenser : SerializableInternalCC
	{
		public int NumberOfDispenseObjects;
		public List<int> SpawnedHashes = new List<int>();

		public SerializableDispenser() {}

		public override SerializableInternalCC Clone(SerializableInternalCC clone = null)
		{
			SerializableDispenser cloneObj = GetObjAsType<SerializableDispenser>(clone);

			cloneObj.NumberOfDispenseObjects = NumberOfDispenseObjects;

			// The list is rebuilt element by element, so the clone does not share the source list.
			cloneObj.SpawnedHashes.Clear();
			for (int i = 0; i < SpawnedHashes.Count; i++)
			{
				cloneObj.SpawnedHashes.Add(SpawnedHashes[i]);
			}

			return base.Clone(cloneObj);
		}

		public static void Read(SerializableInternalCC obj, BinaryReader reader, PlaysetScene scene, bool originalState, int version)
		{
			SerializableDispenser sObj = GetObjAsType<SerializableDispenser>(obj);
			sObj.NumberOfDispenseObjects = reader.ReadInt32();
			// Layout is stock, hash count, the hashes, then base data, matching Write. A count of
			// zero leaves any existing list unchanged.
			int hashCount = reader.ReadInt32();
			if (hashCount > 0)
			{
				sObj.SpawnedHashes.Clear();
				for (int i = 0; i < hashCount; i++)
				{
					sObj.SpawnedHashes.Add(reader.ReadInt32());
				}
			}

			SerializableInternalCC.Read(sObj, reader, scene, originalState, version);
		}

		public override void Write()
		{
			TryWriteType<SerializableDispenser>();
				LifeSerialization.Instance.WriteInt(NumberOfDispenseObjects);
				LifeSerialization.Instance.WriteInt(SpawnedHashes.Count);
				for (int i = 0; i < SpawnedHashes.Count; i++)
				{
					LifeSerialization.Instance.WriteInt(SpawnedHashes[i]);
				}
			base.Write();
		}
		
		public override void Save()
		{
			Dispenser dispenser = MyCC as Dispenser;
			NumberOfDispenseObjects = dispenser.NumberOfDispenseObjects;

			SpawnedHashes.Clear();
			for (int i = 0; i < dispenser.spawnedHashes.Count; i++)
			{
				SpawnedHashes.Add(dispenser.spawnedHashes[i]);
			}
			base.Save();
		}

		public override void Load()
		{
			Dispenser dispenser = MyCC as Dispenser;
			// Example: a saved stock of 2 with hashes a and b. If a is found in the active
			// dictionary, the stock becomes 3 and a is removed from the dictionary. If b is not
			// found, it is kept in spawnedHashes.
			dispenser.NumberOfDispenseObjects = NumberOfDispenseObjects;
			dispenser.spawnedHashes.Clear();

			for (int i = 0; i < SpawnedHashes.Count; i++)
			{
				int hash = SpawnedHashes[i];
				SerializableInternalCC serializedComponent;
				if (PlaysetScene.CacheScene.GetOrPopulateActiveStateDict().TryGetValue(hash, out serializedComponent))
				{
					dispenser.NumberOfDispenseObjects++;
					
					if (!PlaysetScene.CacheScene.RemoveFromActiveDict(hash))
					{
						Debug.LogError("Failed to remove " + hash + " from cache dict!");
					}
				}
				else
				{
					dispenser.spawnedHashes.Add(hash);
				}
			}

			base.Load();
		}

		public override int GetUniqueID() { return 16; }
	}
	#endregion
}
