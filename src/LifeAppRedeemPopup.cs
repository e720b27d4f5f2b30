using UnityEngine;

/// <summary>
/// Offers to redeem a standalone app that is on the device for its pack.
/// </summary>
public class LifeAppRedeemPopup : MonoBehaviour
{
	public void ShowAndBeginRedeemForProductID(string productID)
	{
		gameObject.SetActive(true);
		GetComponent<TelvelixTextView>().text = productID;
	}
}
