/*
 * Restores GameManager.Profile from the first source that works: a binary-serialized file at
 * ProfilePath or the older UserProfile.up file, then a Base64 JSON copy in PlayerPrefs, then a
 * fresh Profile. LoadProfile drives this chain and sets the shared ProfileDataLoaded flag, so
 * ProfilePath must be assigned before it is called. Fallbacks and failures go out as a debug
 * analytics event.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public class OldProfileHelper: MonoBehaviour
{
    public static readonly string UserFileName = "/UserProfile.dat";
    public static readonly string ProfilePrefKey = "profile";
    public static string ProfilePath;
    /// <summary>
    /// Returns true when a file or the pref key existed, even if a fresh profile was created.
    /// Returns false only when neither exists, and then leaves Profile untouched. Example: a
    /// corrupt file and no pref key give an error, a new profile, a report and true.
    /// </summary>
    public static bool LoadProfile()
	{
		var done = false;
		var errors = string.Empty;
		var profileFileExist = File.Exists(ProfilePath);
        var oldProfilePath = Application.persistentDataPath + "UserProfile.up";
        var oldProfileFileExist = File.Exists(oldProfilePath);

        if (profileFileExist || oldProfileFileExist)
		{
			done = true;

            try
            {
                // When both files exist, ProfilePath wins; the old file is read only when
                // ProfilePath is missing.
                DeserializeProfileClass(profileFileExist ? ProfilePath : oldProfilePath);
                Linker.Link.GameMg.ProfileDataLoaded = true;
            }
            catch (Exception e)
            {
                errors = "Deserialize:" + e.Message;
            }
        }

        // Also runs when no file existed and the flag is still false, so a profile kept only in
        // prefs still loads.
        if (!string.IsNullOrEmpty(errors) || !Linker.Link.GameMg.ProfileDataLoaded)
        {
            var pref = Linker.Link.GameMg.ProfileDataLoaded.ToString() + " | Pref: ";
            var prefExist = PlayerPrefs.HasKey(ProfilePrefKey);
            if (prefExist)
            {
                done = true;
                try
                {
                    LoadPrefProfile();
                    Linker.Link.GameMg.ProfileDataLoaded = true;
                }
                catch (Exception e)
                {
                    pref += "CATCH NEW profile: " + e.Message;
                    // A pref that exists but fails to decode is replaced by an empty profile
                    // instead of rethrowing.
                    GameManager.Profile = new Profile
                    {
                        ProfileVersion = "1.8"
                    };
                    Linker.Link.GameMg.ProfileDataLoaded = true;
                }
            }
            else if (!string.IsNullOrEmpty(errors))
            {
                GameManager.Profile = new Profile
                {
                    ProfileVersion = "1.8"
                };
                Linker.Link.GameMg.ProfileDataLoaded = true;
                pref += "NEW profile";
            }

            // A clean file load sends no report.
            if (!string.IsNullOrEmpty(errors) || prefExist)
            {
                ReportProfileStat($"LoadUserProfile(Deserialize) | PrefExist: {prefExist} | Errors: {pref}" +
                                  $" - {errors} | Path: {(profileFileExist ? ProfilePath : oldProfilePath)}");
            }
        }

		return done;
	}

	public static void DeserializeProfileClass(string profilePath)
    {
		using (var stream = File.Open(profilePath, FileMode.Open))
        {
            var binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			GameManager.Profile = (Profile)binaryFormatter.Deserialize(stream);
        }
    }

    private static void LoadPrefProfile()
    {
        // The pref holds Base64 text wrapping UTF-8 JSON; bad input throws, and LoadProfile
        // catches it.
        var data = Convert.FromBase64String(PlayerPrefs.GetString(ProfilePrefKey));
        var json = System.Text.Encoding.UTF8.GetString(data);
        GameManager.Profile = JsonConvert.DeserializeObject<Profile>(json);
    }

	/// <summary>
	/// Adds coin, season and level only when those profile parts are non-null.
	/// </summary>
	private static void ReportProfileStat(string from)
	{
		var wallet = string.Empty;
		if (GameManager.Profile != null)
		{
			if (GameManager.Profile.Wallet != null)
				wallet = $"{wallet}Coin: {GameManager.Profile.Wallet.Coin} | ";
			if (GameManager.Profile.Game != null)
				wallet = $"{wallet}SeasonId: {GameManager.Profile.Game.SeasonId} | LevelId: {GameManager.Profile.Game.LevelId} | ";
		}

		GameAnalyticsSDK.GameAnalytics.NewErrorEvent(GameAnalyticsSDK.GAErrorSeverity.Debug, $"{Application.version} | DEV_REP {from} | {wallet}{SoomlaAccess.GetUserInfo()}");
	}
}
