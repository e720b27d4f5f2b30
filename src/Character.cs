using UnityEngine;

/// <summary>
/// A character of the playset: it wears what is on its clothing spot and walks where it is
/// sent. IsOnSideWalk tells that it stands on the sidewalk.
/// </summary>
public class Character : Item
{
	public bool IsOnSideWalk;

	public ClothingSpot MyClothingSpot
	{
		get { return GetComponentInChildren<ClothingSpot>(); }
	}

	// Walking: the character starts it with its PlaysetObject and updates it each frame.
	public Walking Walking = new Walking();

	protected override void Awake()
	{
		MyComponents.Add(Walking);
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();
		Walking.Start(GetComponent<PlaysetObject>());
	}

	public override void ManagedUpdate()
	{
		base.ManagedUpdate();
		Walking.Update(Time.deltaTime);
	}

	/// <summary>
	/// Walks to the destination on x, its walk sound (the fast one when sped up) looping until it
	/// arrives.
	/// </summary>
	public void WalkTo(Vector2 destination)
	{
		Walking.SetDestination(destination);
		Walking.Activated = true;
		Walking.IsWalking = true;
		var resources = ResourcePackageGeneral.Instance;
		var clip = Walking.WalkSpeedModifier > 1 ? resources.Sfx_CharacterWalkFast : resources.Sfx_CharacterWalkSlow;
		AudioManager.Play(AudioParams.Create(clip, transform, 1, true, true), true);
	}
}
