using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The scene's start: loads the profile and the game data, then shows the main menu.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static Profile Profile;
    public static GameInfoDatabase GameInfoDb;
    public static SeasonDatabase SelectedSeasonDb;
    public static int SelectedLevelId;

    [HideInInspector]
    public bool ProfileDataLoaded;

    private bool StartRequestsChecked;

    /// <summary>
    /// True once the last level of the last season is done: the profile's level is then past that season's count.
    /// </summary>
    public bool AllLevelsFinished
    {
        get
        {
            return Profile.Game.SeasonId == GameInfoDb.Seasons.Count - 1 &&
                   Profile.Game.LevelId >= GameInfoDb.Seasons[Profile.Game.SeasonId].LevelCount;
        }
    }

    private void Start()
    {
        OldProfileHelper.ProfilePath = Application.persistentDataPath + OldProfileHelper.UserFileName;
        if (!OldProfileHelper.LoadProfile())
            Profile = new Profile();
        ProfileDataLoaded = true;
        SaveUserProfile();
        Debug.Log(string.Format("Profile: season {0} level {1} coin {2}", Profile.Game.SeasonId, Profile.Game.LevelId, Profile.Wallet.Coin));

        GameInfoDb = Resources.Load<GameInfoDatabase>("GameInfoDatabase");

        TestController.LoadTest();
        TestController.Save();

        SoundManager.Manager.PlaySound(SoundEnum.MainMusic, false);
        SimpleMenu<MainMenu>.Show();
    }

    public static void SaveUserProfile()
    {
        using (var stream = File.Create(OldProfileHelper.ProfilePath))
            new BinaryFormatter().Serialize(stream, Profile);

        var json = JsonConvert.SerializeObject(Profile);
        PlayerPrefs.SetString(OldProfileHelper.ProfilePrefKey, Convert.ToBase64String(Encoding.UTF8.GetBytes(json)));
    }

    public void LoadSeason(int id)
    {
        SelectedSeasonDb = Resources.Load<SeasonDatabase>("Seasons/Season" + id);

        var seasonLog = Profile.Game.SeasonLog.Find(x => x.SeasonId == id);
        if (seasonLog == null)
        {
            seasonLog = new SeasonLogClass { SeasonId = id };
            Profile.Game.SeasonLog.Add(seasonLog);
        }
        Profile.Game.CurSeasonLog = seasonLog;
    }

    /// <summary>
    /// The start-up request runs once a session: an unregistered profile looks for this device's backed-up accounts.
    /// </summary>
    public void CheckStartRequestsState()
    {
        if (StartRequestsChecked)
            return;
        StartRequestsChecked = true;

        if (!Profile.NewOnline.IsRegister)
            EnteranceAccountCheckMenu.CheckDeviceAccounts();
    }
}
