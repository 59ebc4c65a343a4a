/*
 * Maps PrefsEnum members to PlayerPrefs keys and forwards get, set and has calls to PlayerPrefs.
 */
using UnityEngine;

public class PlayerPrefsEnum
{
    /// <summary>
    /// Indexed by the enum's integer value, so the order must match PrefsEnum; a value outside 0 to
    /// 1 throws IndexOutOfRangeException.
    /// </summary>
    private static string[] PrefsNames = { 
        PrefsEnum.Sound.ToString(),  
        PrefsEnum.Music.ToString(),
    };

    public static void SetString(PrefsEnum prefName, string value)
    {
        PlayerPrefs.SetString(PrefsNames[(int)prefName], value);
    }

    public static void SetInt(PrefsEnum prefName, int value)
    {
        PlayerPrefs.SetInt(PrefsNames[(int)prefName], value);
    }

    public static int GetInt(PrefsEnum prefName)
    {
        return PlayerPrefs.GetInt(PrefsNames[(int)prefName]);
    }

    public static string GetString(PrefsEnum prefName)
    {
        return PlayerPrefs.GetString(PrefsNames[(int)prefName]);
    }

    public static bool HasKey(PrefsEnum prefName)
    {
        return PlayerPrefs.HasKey(PrefsNames[(int)prefName]);
    }
}
