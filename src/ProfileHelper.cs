/// <summary>
/// Stores parts of the game profile on their own, beside the whole profile file.
/// </summary>
public static class ProfileHelper
{
    public static void SaveSeasonLog()
    {
        new SerializableListClass<SeasonLogClass>("SeasonLog", GameManager.Profile.Game.SeasonLog);
    }

    public static void SaveFoundGlobalExtraWordId()
    {
        new SerializableListClass<int>("FoundGlobalExtraWordId", GameManager.Profile.Game.FoundGlobalExtraWordId);
    }

    public static void SaveFoundExtraWordCount()
    {
        StorageManager.Encode("FoundExtraWordCount", GameManager.Profile.Game.FoundExtraWordCount.ToString());
    }

    public static void SaveExtraWordLevel()
    {
        StorageManager.Encode("ExtraWordLevel", GameManager.Profile.Game.ExtraWordLevel.ToString());
    }
}
