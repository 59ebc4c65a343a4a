/*
 * Pop-up offering two ways to restore an account: email login, or restoring from the response
 * cached by EnteranceAccountCheckMenu. Each choice logs a GameAnalytics design event.
 */
using GameAnalyticsSDK;

public class MultipleAccountLoginMenu : PopUpDialogBoxMenu<MultipleAccountLoginMenu>
{
    public void OnLoginByEmailClick()
    {
        Menu<EnteranceAccountCheckMenu>.Instance.StartEmailLoginProcess(null);
        GameAnalytics.NewDesignEvent("Profile:Restore:StartMenu:Multiple:EmailClick");
    }

    public void OnLoginWidoutEmailClick()
    {
        BackupHandler.RestoreAccount(Menu<EnteranceAccountCheckMenu>.Instance.CacheResponse);
        GameAnalytics.NewDesignEvent("Profile:Restore:StartMenu:Multiple:NoEmailClick");
    }
}
