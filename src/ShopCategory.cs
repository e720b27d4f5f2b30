using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A category of the shop: a normal one lists its packs, the purchased one what was bought.
/// </summary>
[System.Serializable]
public class ShopCategory
{
	public enum Type
	{
		Normal,
		Purchased,
	}

	[SerializeField] string name;
	[SerializeField] Type categoryType;
	[SerializeField] string[] packIDs;

	public SvgReference leftButtonSVGReference;
	public SvgReference centerButtonSVGReference;
	public SvgReference rightButtonSVGReference;
	public SvgReference leftHeaderSVGReference;
	public SvgReference rightHeaderSVGReference;

	public string Name { get { return name; } }
	public Type CategoryType { get { return categoryType; } }

	public List<Pack> Packs
	{
		get
		{
			var packs = new List<Pack>();
			foreach (var id in packIDs)
			{
				packs.Add(GameManager.GetPackManager().GetPackForProductID(id));
			}
			return packs;
		}
	}
}
