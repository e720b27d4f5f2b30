using UnityEngine;

/// <summary>
/// The shop's back button: steps back to the previous view.
/// </summary>
public class BackButtonListener : MonoBehaviour, ITelvelixButtonListener
{
	private void Start()
	{
		GetComponent<TelvelixButton>().AddListener(this);
	}

	public void ButtonTapped(TelvelixButton button)
	{
		GetComponentInParent<ShopManager>().StepBack();
	}
}
