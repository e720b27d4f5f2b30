using UnityEngine;

/// <summary>
/// A pack's details: its name and its video.
/// </summary>
public class DetailsView : MonoBehaviour
{
	[SerializeField]
	TelvelixTextView title;

	[SerializeField]
	ShopVideoPlayerListener video;

	public void SetupFor(Pack pack)
	{
		title.text = pack.ProductName;
		// A video player that disabled itself (see ShopVideoPlayerListener.Awake) gets no URL.
		if (video.isActiveAndEnabled)
		{
			video.SetURL(pack.VideoURL);
		}
	}
}
