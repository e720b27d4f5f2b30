using UnityEngine;

/// <summary>
/// Tells that a standalone app must be updated before it can be redeemed.
/// </summary>
public class LifeAppUpdateNeededPopup : MonoBehaviour
{
}
