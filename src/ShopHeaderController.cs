using UnityEngine;

/// <summary>
/// The header above the shop's scroll view.
/// </summary>
public class ShopHeaderController : MonoBehaviour
{
}
