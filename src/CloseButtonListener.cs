using UnityEngine;

/// <summary>
/// The shop's close button: closes the shop.
/// </summary>
public class CloseButtonListener : MonoBehaviour, ITelvelixButtonListener
{
	private void Start()
	{
		GetComponent<TelvelixButton>().AddListener(this);
	}

	public void ButtonTapped(TelvelixButton button)
	{
		Destroy(GetComponentInParent<ShopManager>().gameObject);
	}
}
