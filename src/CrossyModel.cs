using UnityEngine;
using System;
using System.Collections.Generic;

#region Levels Data

[Serializable]
public class CrossyPatternModel
{
    public Vector2 TableSize;
}

[Serializable]
public class CrossyWordPatternModel
{
    public Int32 Direction;
    public Vector2 Position;
}

[Serializable]
public class CrossyOptionModel
{
    public Boolean PlayVoice;
    public String FirstShuffle;
    public CrossyPatternModel Pattern;
}

[Serializable]
public class CrossyWordModel
{
    public String word;
    public CrossyWordPatternModel Pattern;
}

[Serializable]
public class CrossyLevelDataModel
{
    public Int32 Id;
    public String word;
    public CrossyOptionModel Options;

    /// <summary>
    /// Placed words; GetWords returns their strings in this same order.
    /// </summary>
    public List<CrossyWordModel> Words = new List<CrossyWordModel>();
    public List<String> ExWords = new List<string>();

    /// <summary>
    /// The level's main word is the serialized lowercase word field.
    /// </summary>
    public String MainWord { get { return word; } }

    public List<String> GetWords()
    {
        var w = new List<String>();
        foreach (var swd in Words)
        {
            w.Add(swd.word);
        }
        return w;
    }
}
#endregion

#region Server Models

[Serializable]
public class CrossySeasonsClass
{
    public Int32 SeasonId;
    public Int32 LevelCount;
    public Int32 SeasonCoin;
    public String SeasonName;
    public String LevelBack;
    public Int32 WordChestCoin;
    public Int32 WordChestCount;

    /// <summary>
    /// Resolves this season's bundle details; returns null and logs an error when no bundle info
    /// has been received yet.
    /// </summary>
    public SeasonBundleInfoPlatformModel BundleInfo()
    {
        if (Linker.Link.CrossyHandler.CrossyInfo != null && Linker.Link.CrossyHandler.CrossyInfo.BundleInfo != null)
        {
            // The default bundle has no server entry, so a name-only record is built for it with
            // empty hash and CRC.
            if (SeasonName == AmirzaPlusMainMenu.DefBundleName)
                return new SeasonBundleInfoPlatformModel(SeasonName);
            // The running platform's list is searched; a name with no match yields null from Find.
#if UNITY_IOS
            return Linker.Link.CrossyHandler.CrossyInfo.BundleInfo.Ios.Find(x => x.BundleName == SeasonName);
#else
            return Linker.Link.CrossyHandler.CrossyInfo.BundleInfo.Android.Find(x => x.BundleName == SeasonName);
#endif
        }
        Debug.LogError("Bundle info not found for " + SeasonName);
        return null;
    }
}

[Serializable]
public class SeasonBundleInfoModel
{
    public List<SeasonBundleInfoPlatformModel> Android = new List<SeasonBundleInfoPlatformModel>();
    public List<SeasonBundleInfoPlatformModel> Ios = new List<SeasonBundleInfoPlatformModel>();
}

[Serializable]
public class SeasonBundleInfoPlatformModel
{
    public String BundleName;
    public String Hash;
    public String Crc;

    public SeasonBundleInfoPlatformModel()
    {
    }

    /// <summary>
    /// Used for the default bundle, which needs only a name.
    /// </summary>
    public SeasonBundleInfoPlatformModel(string bundleName)
    {
        BundleName = bundleName;
    }
}

[Serializable]
public class CrossyGameInfoClass
{
    public CrossySeasonsClass[] Seasons;
}

[Serializable]
public class CrossyResponseClass
{
    /// <summary>
    /// Raw response strings, kept beside the parsed GameInfoModel and DesignModel fields.
    /// </summary>
    public String GameInfo;
    public String Design;
    public CrossyGameInfoClass GameInfoModel;
    public CrossyLevelDataModel DesignModel;
    public SeasonBundleInfoModel BundleInfo;
}
#endregion
