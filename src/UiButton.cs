/*
 * Shared button handlers: each plays the click sound and then toggles or closes the settings
 * panel, opens the shop, or flips sound or music mute.
 */
using UnityEngine;

/// <summary>
/// Button sounds and the settings panel with its sound and music switches.
/// </summary>
public class UiButton : MonoBehaviour
{
    public GameObject SettingPanel;

    public void ClickSound()
    {
        SoundManager.Manager.PlaySound(SoundEnum.Click, true);
    }

    public void OnSettingClick()
    {
        ClickSound();
        SettingPanel.SetActive(!SettingPanel.activeSelf);
    }

    public void OnShopClick()
    {
        ClickSound();
        PopUpDialogBoxMenu<ShopMenu>.InitAndShowMenu(null, null, true);
    }

    public void OffSetting()
    {
        SettingPanel.SetActive(false);
    }

    public void OnSoundClick()
    {
        // Here the click follows the mute change, while OnMusicClick plays it before the change.
        SoundManager.Manager.SetMute(PrefsEnum.Sound, !SoundManager.Manager.SoundCurrentMuteState);
        ClickSound();
    }

    public void OnMusicClick()
    {
        ClickSound();
        SoundManager.Manager.SetMute(PrefsEnum.Music, !SoundManager.Manager.MusicCurrentMuteState);
    }
}
