using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Trash : ComponentContainer
{
	public SurfaceCollider Surface;

	public delegate void OnEatDelegate ();
	public OnEatDelegate OnEat;

	public float MaxDropDistance = 0.25f;

	public delegate void OnEatItemDelegate (Item item);
	public OnEatItemDelegate OnEatItem; 

	public Animator OptionalAnimation;

	public TouchInputParser TouchParser;

	public bool StandardTrash = true;
    public List<AudioClip> CustomAudioClips = new List<AudioClip>();

    public float FlyTime = 0.25f;

	/// <summary>
	/// Holds every enabled bin. Entries are added and removed with enable and disable.
	/// </summary>
	public static List<Trash> AllTrashSpots = new List<Trash>();

	protected override void OnEnable()
	{
		base.OnEnable();

		AllTrashSpots.Add(this);
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		AllTrashSpots.Remove(this);	
	}

	protected override void Awake ()
	{
		Surface.Type = SurfaceCollider.SurfaceType.Trash;
		MyComponents.Add(Surface);

		base.Awake();
	}

	//where we play the gadgety effect with delay
	//crop item on the other hand, has an animation unique to this trash and may not even want to eat
	public void Ate (Item item, float delay)
	{
		if (TouchParser != null)
		{
			TouchParser.TouchBusy = true;
		}

		if (OnEat != null)
			OnEat();

		if (OnEatItem != null)
			OnEatItem(item);

		// Cancels a pending WaitForTheEnd from an earlier item. Touch then stays blocked until the
		// newest delay ends, and the squish plays once.
		StopAllCoroutines();
		StartCoroutine(WaitForTheEnd(delay));
        
        if (StandardTrash)
            AudioManager.Play(AudioParams.Create(ResourcePackageGeneral.Instance.Sfx_Trash, transform, 1f, true, false, 0.3f, 1f, default(Vector2), 60f, 3f, 0f, 0f, 113f, string.Empty, string.Empty, AudioParams.AudioImportance.None), false);
        else
            AudioManager.Play(AudioParams.Create(CustomAudioClips[Random.Range(0, CustomAudioClips.Count)], transform, 1f, true, false, 0.3f, 1f, default(Vector2), 60f, 3f, 0f, 0f, 113f, string.Empty, string.Empty, AudioParams.AudioImportance.None), false);
	}

	//it looks more natural if the thing hits first
	//use less then seconds because we only need a rough timing, but this is still so cool...
	private IEnumerator WaitForTheEnd(float delay)
	{
		yield return new WaitForSeconds(delay);

		if (TouchParser != null)
		{
			TouchParser.TouchBusy = false;
		}

		AteAnim();
	}

	//squish animation
	private void AteAnim()
	{
		// Bins without an animator skip the squish.
		if (OptionalAnimation == null)
		{
			return;
		}

		OptionalAnimation.SetTrigger("Squish");
		OptionalAnimation.SetFloat("Weight", 1f);
	}
}
