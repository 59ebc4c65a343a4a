/*
 * Offers to restore accounts tied to this device or to an email. CheckDeviceAccounts asks the
 * server by device id; a reply with accounts opens this menu and caches the reply, which is
 * restored when the menu reports true. StartEmailLoginProcess collects an address through
 * InputMenu when none is given, checks its form, then asks the server by email and restores the
 * matching account, offering the request again when it fails.
 */
using Linker;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// At the entrance, offers the accounts backed up from this device; several accounts open
/// MultipleAccountLoginMenu on top of it.
/// </summary>
public class EnteranceAccountCheckMenu : PopUpDialogBoxMenu<EnteranceAccountCheckMenu>
{
    public Text MessageLabel;

    /// <summary>
    /// Holds the latest device reply; the accept callback reads it when the menu answers, not when
    /// the callback was registered.
    /// </summary>
    [HideInInspector]
    public RestoreResponseModel CacheResponse;

    public static void CheckDeviceAccounts()
    {
        // The order field picks the server action: checkDevice here, emailLogin on the email path,
        // both sent to the same account URL.
        Link.Server.PhpRequest<RestoreResponseModel>(NetworkConfig.AccountUrl, 15, OnDeviceAccounts, true,
            new[] { "order", "deviceId" }, new[] { "checkDevice", SystemInfo.deviceUniqueIdentifier }, true);
    }

    private static void OnDeviceAccounts(RestoreResponseModel result, bool status, bool httpError)
    {
        // No reply or no backup: the game goes on with the fresh profile.
        if (!status || result == null || result.AccountCount == 0)
            return;

        // Instance is used right after this call, which relies on the show call having created it;
        // CacheResponse is set afterwards and read only when the player answers.
        InitAndShowMenu(restore =>
        {
            if (restore)
                BackupHandler.RestoreAccount(Instance.CacheResponse);
        }, null, false);
        Instance.CacheResponse = result;

        // With more than one account the account list menu opens over this one; RestoreAccount
        // closes whichever of the two is still active.
        if (result.AccountCount > 1)
        {
            Instance.MessageLabel.text = "چند حساب از این دستگاه پیدا شد.".faConvert();
            PopUpDialogBoxMenu<MultipleAccountLoginMenu>.InitAndShowMenu(null, null, false);
        }
        else
        {
            Instance.MessageLabel.text = "حساب قبلی شما پیدا شد. بازیابی شود؟".faConvert();
        }
    }

    /// <summary>
    /// Without an address it asks for one first; a valid address is looked up on the server and its account restored.
    /// </summary>
    public void StartEmailLoginProcess(string email)
    {
        if (string.IsNullOrEmpty(email))
        {
            PopUpDialogBoxMenu<InputMenu>.InitAndShowMenu(null, null, false);
            Menu<InputMenu>.Instance.Prepare("ایمیل حساب خود را وارد کنید".faConvert(), "email@example.com", OnEmailEntered, InputField.ContentType.EmailAddress);
            return;
        }

        // The email is captured in the lambda, so a retry after a failure resends the same
        // address.
        Link.Server.PhpRequest<RestoreResponseModel>(NetworkConfig.AccountUrl, 15, (result, status, httpError) => OnEmailLogin(result, status, httpError, email), true,
            new[] { "order", "email" }, new[] { "emailLogin", email }, true);
    }

    private void OnEmailEntered(bool ok)
    {
        if (!ok)
            return;

        var email = Menu<InputMenu>.Instance.Value.text;
        // A malformed address returns before CloseMenu, so the input menu stays open to be
        // corrected.
        if (!InputMenu.IsEmail(email))
        {
            Link.DialogBox.Show("ایمیل وارد شده درست نیست.".faConvert(), DialogBoxTypeEnum.Message);
            return;
        }

        Menu<InputMenu>.Instance.CloseMenu(null, true);
        StartEmailLoginProcess(email);
    }

    private void OnEmailLogin(RestoreResponseModel result, bool status, bool httpError, string email)
    {
        if (!status)
        {
            // httpError picks Connection over Error; both show a cancel button, and accepting
            // starts the same email request again.
            Link.DialogBox.Show("متاسفانه خطایی رخ داده است.".faConvert(), httpError ? DialogBoxTypeEnum.Connection : DialogBoxTypeEnum.Error, retry =>
            {
                if (retry)
                    StartEmailLoginProcess(email);
            });
            return;
        }

        if (result.AccountCount == 0)
        {
            Link.DialogBox.Show("حسابی با این ایمیل پیدا نشد.".faConvert(), DialogBoxTypeEnum.Message);
            return;
        }

        BackupHandler.RestoreAccount(result);
    }
}
