/*
 * Tracks shop navigation. The current view's data is held apart from a stack of earlier entries,
 * and Push moves the current entry onto that stack. Each data class reports its view type and
 * holds a scroll position, which the shop saves when leaving a view and restores when returning to
 * it.
 */
using System.Collections.Generic;
using UnityEngine;

public class CategoryViewStackData : IViewStackData
{
	public Vector2 scrollPosition;
	public ShopCategory shopCategory;

	public ViewType GetViewType()
	{
		return ViewType.Category;
	}
}

public class DetailsViewStackData : IViewStackData
{
	public Vector2 scrollPosition;
	public string productID;

	public ViewType GetViewType()
	{
		return ViewType.Details;
	}
}

public class LandingPageViewStackData : IViewStackData
{
	public Vector2 scrollPosition;

	public ViewType GetViewType()
	{
		return ViewType.LandingPage;
	}
}

public class ViewStack
{
	private IViewStackData currentViewStackData;
	private Stack<IViewStackData> previousViewStackData = new Stack<IViewStackData>();

	/// <summary>
	/// Empty means there is no current view; history can only be non-empty while a current view
	/// exists.
	/// </summary>
	public bool IsEmpty() { return currentViewStackData == null; }

	public void Clear() 
	{ 
		currentViewStackData = null;
		previousViewStackData.Clear();
	}

	public void Push(IViewStackData newViewStackData)
	{
		if (currentViewStackData != null)
		{
			previousViewStackData.Push(currentViewStackData);
		}

		currentViewStackData = newViewStackData;
	}

	public void Pop()
	{
		// Stack.Pop throws when the history is empty.
		currentViewStackData = previousViewStackData.Pop();
	}

	/// <summary>
	/// Requires a current view; on an empty stack this dereferences null.
	/// </summary>
	public ViewType GetCurrentViewType()
	{
		return currentViewStackData.GetViewType();
	}

	/// <summary>
	/// Returns null when the current entry is of a different type.
	/// </summary>
	public T GetCurrentViewStackData<T>() where T : class, IViewStackData
	{
		return (currentViewStackData as T);
	}

	public Vector2 GetCurrentScrollPosition()
	{
		switch(currentViewStackData.GetViewType())
		{
			case ViewType.LandingPage:
				return (currentViewStackData as LandingPageViewStackData).scrollPosition;
			case ViewType.Category:
				return (currentViewStackData as CategoryViewStackData).scrollPosition;
			case ViewType.Details:
				return (currentViewStackData as DetailsViewStackData).scrollPosition;
			default:
				Debug.LogError("Trying to access scroll position, but scroll data is not available");
				return Vector2.zero;
		}
	}

    /// <summary>
    /// Counts only earlier views, so the root view gives zero.
    /// </summary>
    public int GetStackCount()
    {
        return previousViewStackData.Count;
    }
}
