/*
 * Shows a localized string, looked up by key, in its text view.
 */
using Telvelix;
using UnityEngine;

public class ShopRedeemMessage : MonoBehaviour
{
    [SerializeField] private TelvelixTextView redeemText;

    public void ShowMessage(string key)
    {
        redeemText.text = Locale.GetLocalizedString(key, "Shop redeem message");
    }
}
