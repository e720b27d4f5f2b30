/*
 * Instantiates a new row under the parent every six packs and a thumbnail per pack under the
 * current row.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays packs out as thumbnails in rows under a parent view.
/// </summary>
public class PackLayoutManager : MonoBehaviour
{
	private const int PacksPerRow = 6;

	[SerializeField]
	TelvelixView rowPrefab;

	[SerializeField]
	PackThumbnailListener thumbnailPrefab;

	public void Layout(List<Pack> packs, TelvelixView parent, bool isCategoryView)
	{
		TelvelixView row = null;
		for (var i = 0; i < packs.Count; i++)
		{
			// Packs 0 to 5 fill the first row and pack 6 opens a second; an empty list makes no
			// row.
			if (i % PacksPerRow == 0)
			{
				row = Instantiate(rowPrefab);
				row.SetParentView(parent);
			}
			var thumbnail = Instantiate(thumbnailPrefab);
			thumbnail.View.SetParentView(row);
			thumbnail.SetupFor(packs[i], packs[i].DetailsSvgReference);
		}
	}
}
