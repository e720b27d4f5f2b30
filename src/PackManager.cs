using System.Collections.Generic;
using Telvelix;
using UnityEngine;

/// <summary>
/// Every pack of the shop. A pack is unlocked when IAP has its product unlocked.
/// </summary>
public class PackManager : ScriptableObject
{
	[SerializeField] Pack[] packs;

	public List<Pack> GetPacks()
	{
		return new List<Pack>(packs);
	}

	public List<Pack> GetPacksOfType(Pack.PackTypeEnum type)
	{
		return GetPacks().FindAll(pack => pack.PackType == type);
	}

	public Pack GetPackForProductID(string productID)
	{
		return GetPacks().Find(pack => pack.ProductID == productID);
	}

	public bool IsPackUnlocked(string productID)
	{
		return IAP.GetUnlockedProducts().Contains(productID);
	}

	public List<Pack> GetUnlockedPacks()
	{
		return GetPacks().FindAll(pack => IsPackUnlocked(pack.ProductID));
	}

	public bool PackContainsPurchasedSubPack(Pack pack)
	{
		return pack.SubPacks.Exists(subPack => IsPackUnlocked(subPack.ProductID));
	}
}
