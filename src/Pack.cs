using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pack the shop sells under its IAP product ID. A district pack groups sub-packs, named by
/// their product IDs.
/// </summary>
[System.Serializable]
public class Pack
{
	public enum PackTypeEnum
	{
		Playset,
		District,
	}

	[SerializeField] string productID;
	[SerializeField] string productName;
	[SerializeField] PackTypeEnum packType;
	[SerializeField] bool isActive;
	[SerializeField] string videoURL;
	[SerializeField] string[] subPackIDs;
	[SerializeField] SvgReference detailsSvgReference;

	public string ProductID { get { return productID; } }
	public string ProductName { get { return productName; } }
	public PackTypeEnum PackType { get { return packType; } }
	public bool IsActive { get { return isActive; } }
	public string VideoURL { get { return videoURL; } }
	public SvgReference DetailsSvgReference { get { return detailsSvgReference; } }

	public List<Pack> SubPacks
	{
		get
		{
			var subPacks = new List<Pack>();
			foreach (var id in subPackIDs)
			{
				subPacks.Add(GameManager.GetPackManager().GetPackForProductID(id));
			}
			return subPacks;
		}
	}
}
