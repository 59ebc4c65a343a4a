/// <summary>
/// Enums shared by sounds, player settings, dialogs and notifications.
/// </summary>
public enum PrefsEnum { Sound, Music }

/// <summary>
/// Each value names one clip for SoundManager.PlaySound, as UiButton does with Click.
/// </summary>
public enum SoundEnum
{
    Click, CorrectWord, WrongWord, DuplicateWord, ExtraWord, CoinGet, Hint, LevelComplete, SeasonUnlock, LetterSelect,
    TileFill, PopUp, CloudOpen, CloudClose, WheelSpin, WheelPrize, WheelTick, AmirzaPlusIntro, AmirzaPlusChestOpen,
    MainMusic, GameMusic
}

/// <summary>
/// Message gives a dialog without Cancel; Error and Connection show Cancel and a different confirm
/// label (see DialogBoxMenu.Prepare).
/// </summary>
public enum DialogBoxTypeEnum { Message, Error, Connection }

public enum SocialNetworkType { None }

public enum VASproviderNameEnum { None }

/// <summary>
/// The value is the delay in seconds.
/// </summary>
public enum NotificationType { ThreeDays = 259200, OneWeek = 604800, OneMonth = 2592000 }
