using UnityEngine;

/// <summary>
/// Hands out the game's data managers, loaded from Resources.
/// </summary>
public static class GameManager
{
	public static PackManager GetPackManager()
	{
		return Resources.Load<PackManager>("Data/Shop/packs");
	}

	public static ShopCategoryManager GetShopCategoryManager()
	{
		return Resources.Load<ShopCategoryManager>("Data/Shop/categories");
	}
}
