using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shop's categories, in the order their buttons show.
/// </summary>
public class ShopCategoryManager : ScriptableObject
{
	[SerializeField] ShopCategory[] categories;

	public List<ShopCategory> GetAllCategories()
	{
		return new List<ShopCategory>(categories);
	}
}
