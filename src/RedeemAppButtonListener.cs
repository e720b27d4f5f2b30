using UnityEngine;

/// <summary>
/// The icon of a standalone app on the device: a tap opens its redeem popup, or the update-needed
/// popup when the app needs an update first.
/// </summary>
public class RedeemAppButtonListener : MonoBehaviour, ITelvelixButtonListener
{
	private string productID;
	private bool needsUpdate;

	public void Init(string productID, bool needsUpdate)
	{
		this.productID = productID;
		this.needsUpdate = needsUpdate;
		gameObject.name = "App " + productID;
	}

	private void Start()
	{
		GetComponent<TelvelixButton>().AddListener(this);
	}

	public void ButtonTapped(TelvelixButton button)
	{
		var shopManager = GetComponentInParent<ShopManager>();
		if (needsUpdate)
		{
			shopManager.ShowRedeemableAppNeedsUpdatePopup(productID);
		}
		else
		{
			shopManager.ShowRedeemPopup(productID);
		}
	}
}
