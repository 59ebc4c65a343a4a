/*
 * Turns a server restore reply into the live profile. The backed-up JSON is deserialized, given
 * the reply's user id and email, saved and pushed to the coin wallet, and then whichever account
 * menus are open are closed.
 */
using Newtonsoft.Json;
using UnityEngine;

public static class BackupHandler
{
    /// <summary>
    /// The backed-up profile becomes the game's profile and is saved; the restore menus close.
    /// </summary>
    public static void RestoreAccount(RestoreResponseModel response)
    {
        var profile = JsonConvert.DeserializeObject<Profile>(response.Profile);
        // The id and email come from the reply, not from the stored JSON, so they overwrite
        // whatever the backup carried.
        profile.NewOnline.UserId = response.UserId;
        profile.NewOnline.Email = response.Email;

        GameManager.Profile = profile;
        GameManager.SaveUserProfile();
        SoomlaAccess.SetCoin(profile.Wallet.Coin, true, true, false);
        Debug.Log(string.Format("Account restored: {0} | season {1} level {2} coin {3}", response.UserId, profile.Game.SeasonId, profile.Game.LevelId, profile.Wallet.Coin));

        if (Menu<MultipleAccountLoginMenu>.Instance != null && Menu<MultipleAccountLoginMenu>.Instance.gameObject.activeSelf)
            Menu<MultipleAccountLoginMenu>.Instance.CloseMenu(null, true);
        if (Menu<EnteranceAccountCheckMenu>.Instance != null && Menu<EnteranceAccountCheckMenu>.Instance.gameObject.activeSelf)
            Menu<EnteranceAccountCheckMenu>.Instance.CloseMenu(null, true);
    }
}
