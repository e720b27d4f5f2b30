using UnityEngine;

public class TractorSpot : Magnet
{
	[SerializeField] private TouchInputParser OwnerTouchParser;

	protected override void OnEnable()
	{
		DepthSorting.OnAttachPost += OnConnectedTool;
		DepthSorting.OnDetachPost += OnDisconnectedTool;
				
		base.OnEnable();
	}

	protected override void OnDisable()
	{
		DepthSorting.OnAttachPost -= OnConnectedTool;
		DepthSorting.OnDetachPost -= OnDisconnectedTool;
				
		base.OnDisable();
	}

	/// <summary>
	/// The first matching keyword wins, so a name containing both "Harvester" and "Sower" is
	/// handled as a harvester. A tool with no keyword only gets the held state and the effects.
	/// </summary>
	private void OnConnectedTool(ComponentContainer thing)
	{
		//change behaviour based on attached tool - a LOT cleaner to do it this way than if/elseif statement in Basket_Sower
		string thingID = thing.name.Replace("Tractor", string.Empty);
        if (thingID.Contains("Harvester"))
        {
            //hand over control of what to do when we touch the harvester
            CropCollector crop = thing.GetComponentInChildren<CropCollector>();
            // Hold and move go to the same handler, so dragging keeps the tool working. A forced
            // release is handled like a normal release.
            OwnerTouchParser.OnHold += crop.OnHold;
            OwnerTouchParser.OnMove += crop.OnHold;
            OwnerTouchParser.OnRelease += crop.OnRelease;
            OwnerTouchParser.OnForceRelease += crop.OnRelease;
        }
        else if (thingID.Contains("Sower"))
        {
            //hand over control of what to do when we touch the sower
            Item sower = thing as Item;
            // A "Sower" or "Plow" tool must be an Item. Otherwise the cast yields null and the
            // access throws.
            OwnerTouchParser.OnHold += sower.SpawnerComponent.OnTouching;
            OwnerTouchParser.OnMove += sower.SpawnerComponent.OnTouching;
            OwnerTouchParser.OnRelease += sower.SpawnerComponent.OnRelease;
            OwnerTouchParser.OnForceRelease += sower.SpawnerComponent.OnRelease;
        }
        else if (thingID.Contains("Plow"))
        {
            //hand over control of what to do when we touch the plow
            MassTapper plow = (thing as Item).DiggerComponent;
            OwnerTouchParser.OnHold += plow.OnHold;
            OwnerTouchParser.OnMove += plow.OnHold;
            OwnerTouchParser.OnRelease += plow.OnRelease;
            OwnerTouchParser.OnForceRelease += plow.OnRelease;
        }

        (thing as Item).Attachable.Magnimate(ItemAnimator.StateEnum.Held);

        //Don't play animation on initialization
        if (Time.timeSinceLevelLoad > 1f)
        {
        	// Skipped during the first second after level load. The z offset of -2 puts the puff
        	// in front of the tool.
        	Instantiate(ResourcePackageField.Instance.Pfx_RustyPoof, new Vector3(thing.transform.position.x, thing.transform.position.y, thing.transform.position.z - 2), Quaternion.identity);
        	AudioManager.Play(AudioParams.Create(ResourcePackageField.Instance.Sfx_AttachTractor, null, 1f, true, false, 0f, 1f, default(Vector2), 60f, 3f, 0f, 0f, 113f, string.Empty, string.Empty, AudioParams.AudioImportance.None), false);
        }
	}

    private void OnDisconnectedTool(ComponentContainer thing)
    {
    	//change behaviour based on attached tool - a LOT cleaner to do it this way than if/elseif statement in Basket_Sower
        string thingID = thing.name.Replace("Tractor", string.Empty);
        // This must use the same name test and handler set as OnConnectedTool. Otherwise handlers
        // stay subscribed after detach.
        if (thingID.Contains("Harvester"))
        {
            //hand over control of what to do when we touch the harvester
            CropCollector crop = thing.GetComponentInChildren<CropCollector>();
            OwnerTouchParser.OnHold -= crop.OnHold;
            OwnerTouchParser.OnMove -= crop.OnHold;
            OwnerTouchParser.OnRelease -= crop.OnRelease;
            OwnerTouchParser.OnForceRelease -= crop.OnRelease;
        }
        else if (thingID.Contains("Sower"))
        {
            //hand over control of what to do when we touch the sower
            Item sower = thing as Item;
            OwnerTouchParser.OnHold -= sower.SpawnerComponent.OnTouching;
            OwnerTouchParser.OnMove -= sower.SpawnerComponent.OnTouching;
            OwnerTouchParser.OnRelease -= sower.SpawnerComponent.OnRelease;
            OwnerTouchParser.OnForceRelease -= sower.SpawnerComponent.OnRelease;
        }
        else if (thingID.Contains("Plow"))
        {
            //hand over control of what to do when we touch the plow
            MassTapper plow = (thing as Item).DiggerComponent;
            OwnerTouchParser.OnHold -= plow.OnHold;
            OwnerTouchParser.OnMove -= plow.OnHold;
            OwnerTouchParser.OnRelease -= plow.OnRelease;
            OwnerTouchParser.OnForceRelease -= plow.OnRelease;
        }
    }
    
    
}
