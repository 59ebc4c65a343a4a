using System;
using UnityEngine;

/// <summary>
/// The wallet and the store: coin changes go to the profile and the coin panels, purchases to the billing service.
/// </summary>
public static class SoomlaAccess
{
    /// <summary>
    /// set replaces the balance with amount, otherwise amount is added (a negative amount spends).
    /// </summary>
    public static void SetCoin(int amount, bool set, bool showPanel, bool save)
    {
        var wallet = GameManager.Profile.Wallet;
        int added = set ? amount - wallet.Coin : amount;
        wallet.Coin = set ? amount : wallet.Coin + amount;

        if (showPanel)
        {
            foreach (var panel in UnityEngine.Object.FindObjectsOfType<CoinsIngamePanel>(true))
                panel.OnCoinValueChange(added, wallet.Coin);
        }
        if (save)
            GameManager.SaveUserProfile();
    }

    public static string GetUserInfo()
    {
        var profile = GameManager.Profile;
        if (profile == null)
            return "Device: " + SystemInfo.deviceUniqueIdentifier;
        return string.Format("UserId: {0} | Coin: {1} | Device: {2}", profile.NewOnline.UserId, profile.Wallet.Coin, SystemInfo.deviceUniqueIdentifier);
    }

    public static void BuyItem(string sku, Action<bool> callback)
    {
        Billing.StoreBilling.Purchase(sku, paid =>
        {
            Debug.Log("Purchase " + sku + (paid ? ": paid" : ": not paid"));
            callback(paid);
        });
    }
}
