/*
 * Unwraps a wrapped item. UnWrap activates each contained object, drops it to the wrapping's
 * bottom edge with a sound and particles, may spawn trash, and marks the wrapping for destruction,
 * which Update carries out on a later frame. Awake stores the owning Item only when Enabled.
 * UnWrap returns false when the wrapping is disabled or sits under a WrappingSpot, and
 * WrappingTrashCounter decides whether trash may spawn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Wrapping : TelvelixComponent
{
    public bool Enabled = false;
    public GameObject TrashObject;

    [SerializeField]
    private ParticleSystem UnwrapParticles;

    [NonSerialized]
    public List<GameObject> ContainedItems = new List<GameObject>();

    private Item owner;

    private bool spawnAllowed;

    /// <summary>
    /// Treats the first list entry as the single item: the getter returns null on an empty list,
    /// and the setter adds to an empty list or replaces entry 0, leaving later entries alone.
    /// </summary>
    public GameObject ContainedItem
    {
        get
        {
            if (ContainedItems.Count == 0)
            {
                return null;
            }
            return ContainedItems[0];
        }
        set
        {
            if (ContainedItems.Count == 0)
            {
                ContainedItems.Add(value);
            }
            else
            {
                ContainedItems[0] = value;
            }
        }
    }

    /// <summary>
    /// int.MaxValue means no destruction is pending; UnWrap stores the current frame in it.
    /// </summary>
    private int markDestroyFrame = int.MaxValue;

    public override void Awake(ComponentContainer owner)
    {
        if (!Enabled)
        {
            return;
        }

        this.owner = owner as Item;
        base.Awake(owner);
    }

    public bool UnWrap()
    {
        if (!Enabled)
        {
            return false;
        }

        if (MyTransform.parent != null && MyTransform.parent.GetComponent<WrappingSpot>() != null)
        {
            return false;
        }

        // && binds tighter than ||, so a free wrapping uses the global check and a held one checks
        // the holder's Character; both include a random coin flip.
        if (owner.HeldBy == null && !WrappingTrashCounter.IsSpawnAllowed() || owner.HeldBy != null && !WrappingTrashCounter.IsSpawnAllowed(owner.HeldBy.Owner as Character))
        {
            spawnAllowed = false;
        }
        else
        {
            spawnAllowed = true;
        }

        foreach (GameObject item in ContainedItems)
        {
            if (item != null)
            {
                item.SetActive(true);
                // Need to rotate the book by the amount it was rotated when wrapped before it actually spawns into the world
                item.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, item.GetComponent<PlaysetObject>().SurfaceRotation));
                AudioManager.Play(AudioParams.Create(ResourcePackageGeneral.Instance.Sfx_Poof, item.transform));

                Item contained = item.GetComponent<Item>();

                contained.PublicStart();
                contained.transform.localPosition = Vector3.zero;
                contained.DepthSorting.DetachFromParentDepthSorter();
                contained.DepthSorting.CalculateBaseThickness();
                // Aligns the two bottoms: with the wrapping's bottom at y 1.0 and the item's at
                // 1.4, drop.y is −0.4 and the item moves down.
                Vector2 bottomDrop = owner.DepthSorting.SortArea.GetBottomWorldPoint();
                Vector2 itemsDropOffset = contained.DepthSorting.SortArea.GetBottomWorldPoint();

                // Get offset between the two then apply it to the new item
                Vector3 drop = Vector3.zero;
                drop.y = bottomDrop.y - itemsDropOffset.y;
                contained.transform.position += drop;
                owner.DepthSorting.DetachFromParentDepthSorter();

                contained.BoxCastDown();

                // Unwrap particles
                ParticleSystem particles;
                if (UnwrapParticles != null)
                {
                    particles = UnityEngine.Object.Instantiate(UnwrapParticles.gameObject, contained.transform.position, Quaternion.identity).GetComponent<ParticleSystem>();
                }
                else
                {
                    particles = UnityEngine.Object.Instantiate(ResourcePackageGeneral.Instance.Pfx_Confetti, contained.transform.position, Quaternion.identity).GetComponent<ParticleSystem>();
                }

                particles.transform.parent = contained.transform;
                CSTransform.SetLocalZ(particles.transform, -1);

                particles.Play();
            }
        }

        // Set even when no item was activated, so the wrapping is destroyed whether or not trash
        // spawns.
        markDestroyFrame = Time.frameCount;

        if (!spawnAllowed)
        {
            return true;
        }

        if (TrashObject != null)
        {
            // Trash spawns only from a prefab whose Item has an enabled TrashCounter; otherwise
            // the unwrap still counts as a success.
            if (!TrashObject.GetComponent<Item>() || !TrashObject.GetComponent<Item>().TrashCounter.Enabled)
            {
                return true;
            }

            Vector3 trashPosition = MyTransform.position;
            trashPosition.y = MyTransform.position.y - 0.5f;
            Item trashComponent = GameObject.Instantiate(TrashObject, trashPosition, Quaternion.identity)
                                                 .GetComponent<Item>();
            trashComponent.DepthSorting.OverrideAddToBaseDepthHandlers();
            trashComponent.DepthSorting.CalculateBaseThickness();
        }

        return true;
    }

    public void Update()
    {
        // The comparison is strict, so destruction happens on the frame after UnWrap at the
        // earliest, and only if Update is called.
        if (markDestroyFrame < Time.frameCount)
        {
            GameObject.Destroy(owner.gameObject);
            markDestroyFrame = Int32.MaxValue;
        }
    }
}
