/*
 * SetupFor stores the pack and names the object after its product ID. Start registers with the
 * TelvelixButton, and a tap asks the nearest ShopManager above for that pack's details view.
 */
using UnityEngine;

/// <summary>
/// A pack's thumbnail: a tap opens the pack's details view.
/// </summary>
public class PackThumbnailListener : MonoBehaviour, ITelvelixButtonListener
{
	public GameObject overlayMesh;

	private Pack pack;
	private SvgReference svg;

	public TelvelixView View
	{
		get { return GetComponent<TelvelixView>(); }
	}

	public void SetupFor(Pack pack, SvgReference svg)
	{
		this.pack = pack;
		this.svg = svg;
		gameObject.name = pack.ProductID;
	}

	private void Start()
	{
		GetComponent<TelvelixButton>().AddListener(this);
	}

	public void ButtonTapped(TelvelixButton button)
	{
		GetComponentInParent<ShopManager>().EnterDetailsView(pack.ProductID);
	}
}
