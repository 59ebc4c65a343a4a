/*
 * Declares the serializable records that make up a player profile, with Profile as the root
 * holding one instance of each section. Where a class has a constructor, it creates the nested
 * objects up front, so a freshly built Profile has its sections non-null apart from members left
 * unset, such as GameProfileClass.CurSeasonLog. Lists are initialised inline, so a new record
 * starts with empty collections rather than null ones.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Season and level pair inherited by the hint and main-word logs, so each of those logs carries
/// the season and level it belongs to.
/// </summary>
[System.Serializable]
public class BaseLogClass
{
	public int SeasonId;
	public int LevelId;
}
[System.Serializable]
public class HintLogClass : BaseLogClass
{
	public List<HintLogStruct> Log = new List<HintLogStruct>();
}

[System.Serializable]
public class MainWordLogClass : BaseLogClass
{
	public List<int> Log = new List<int>();
}

[System.Serializable]
public class MessageLogClass
{
	public List<int> SeenMessageIds = new List<int>();
}

[System.Serializable]
public class IntervalVideoAdsLogClass
{
	public int WatchLevelVideoCount;
	public double LastSeenLevelAdsTimestamp, UnlockLevelAdsTimestamp;
}
[Serializable]
public class OnlineProfileClass
{
	public string UserId, InvitionCode;
	public bool Invited;
	/// <summary>
	/// Computed on each read rather than stored: true only when UserId is neither null nor empty.
	/// </summary>
	public bool IsRegister {get{ return !string.IsNullOrEmpty(UserId);}}
}

[Serializable]
public class TokenClass
{
	public string PT, Sku;
	public int PurchaseType;
	public bool IsCheck;
	public string Ver;

    public bool Offer;

    /// <summary>
    /// Sets only the four given fields; IsCheck and Offer keep their default value of false.
    /// </summary>
    public TokenClass(string pT, string sku, int purchaseType, string ver)
	{
		PT = pT;
		Sku = sku;
		PurchaseType = purchaseType;
		Ver = ver;
	}
}

[System.Serializable]
public class GameProfileClass
{
	public int SeasonId;
	public int LevelId;

	public int LastSeenSeasonId;
	public MainWordLogClass MainWordLog;
	public SeasonLogClass CurSeasonLog;
	public HintLogClass HintLog;
	public List<SeasonLogClass> SeasonLog = new List<SeasonLogClass>();
	public List<int> LearnedId = new List<int>();
	public int ExtraWordLevel;
	public int FoundExtraWordCount;
	public List<int> FoundGlobalExtraWordId = new List<int>();
	public bool ExtraWordLearned;
	public int Point, Level;

	/// <summary>
	/// Creates the main-word and hint logs; CurSeasonLog is not created here and stays null on a
	/// new instance.
	/// </summary>
	public GameProfileClass()
	{
		MainWordLog = new MainWordLogClass();
		HintLog = new HintLogClass();
	}
}
[System.Serializable]
public class RateLogClass
{
	public bool Rated;
	public List<LevelAddressClass> RateShowPromtLog = new List<LevelAddressClass>();

}

[System.Serializable]
public class DCLogClass
{
	public DCCurDayLogClass CurDay;

	/// <summary>
	/// A new log always has CurDay already set.
	/// </summary>
	public DCLogClass()
	{

		CurDay = new DCCurDayLogClass();
	}
}

[System.Serializable]
public class DCHintWordLogClass
{
	public int WordId, Depth;
}



[System.Serializable]
public class DCHintLogClass
{
	public List<DCHintWordLogClass> Log = new List<DCHintWordLogClass>();
}
[System.Serializable]
public class DCCurDayLogClass
{
	public int Id = -1, CurStepId;
	public List<int> Log = new List<int>();
	public DCHintLogClass HintLog;
	/// <summary>
	/// Id starts at -1 through both the field initializer and this constructor, and HintLog is
	/// created so it is non-null on a new instance.
	/// </summary>
	public DCCurDayLogClass()
	{
		Id = -1;
		HintLog = new DCHintLogClass();

    }
}

[System.Serializable]
public class DCLogMonthModel
{
	public int StarCount;
	public List<DCLogMonthAchiveModel> AchivementsLog = new List<DCLogMonthAchiveModel>();
	public List<DCDayLogModel> Days = new List<DCDayLogModel>();

}

[System.Serializable]
public class DCDayLogModel
{
	public int StarCount;
	public string Date;
	public int Id;
}

[System.Serializable]
public class DCLogMonthAchiveModel
{
	public int StarGoal;
	public bool Ui;

	/// <summary>
	/// Sets the star goal; Ui stays false.
	/// </summary>
	public DCLogMonthAchiveModel(int starGoal)
	{
		StarGoal = starGoal;
	}
}

[System.Serializable]
public class CampaignProfileClass
{
	public string UserId, ContactInfo;

	/// <summary>
	/// Same rule as OnlineProfileClass.IsRegister: true only when UserId is non-empty.
	/// </summary>
	public bool IsRegister
	{
		get
		{
			return !string.IsNullOrEmpty(UserId);
		}
	}
}


[System.Serializable]
public class CrossyProfileClass
{
	/// <summary>
	/// Starts at -1 instead of the int default of 0.
	/// </summary>
	public int CurDesignId = -1;

	public List<string> DownloadedBundleName = new List<string>();
	public List<int> InLevelPromtLog = new List<int>();
	public SafeInt CurLevelId;
    public SafeInt CurSeasonId;

    public SafeInt CurWordChestId;
    public SafeInt CurSeasonChestId;

    public SafeInt FoundWordCount;
    public CrossyGameLogClass Game;
	public SafeInt WordChestCountLog;
	/// <summary>
	/// Only Game is created here; the SafeInt fields are left at their default.
	/// </summary>
	public CrossyProfileClass()
	{
		Game = new CrossyGameLogClass();

	}
}



[System.Serializable]
public class CrossySeasonLogClass
{
	public List<string> FoundSeasonExtraWord = new List<string>();
}



[System.Serializable]
public class CrossyGameLogClass
{
	public SafeInt FoundWordCount;
	public SafeInt FoundExWordCount;

	public DCHintLogClass HintLog;

    public CrossySeasonLogClass CurSeasonLog;
    public List<int> Log = new List<int>();
    public List<string> ExWordLog = new List<string>();
    public List<int> FoundGlobalExtraWordId = new List<int>();

    public SafeInt HintCountLog;
    public bool ExtraWordPriderelPlusLearn;
	/// <summary>
	/// Creates HintLog and CurSeasonLog so both are non-null on a new game log.
	/// </summary>
	public CrossyGameLogClass()
	{
		HintLog = new DCHintLogClass();
		CurSeasonLog = new CrossySeasonLogClass();
	}
}


[Serializable]
public class Profile
{
	public OnlineProfileClass Online;
	public UserInfoResponseModel NewOnline;
	public GameProfileClass Game;
	public MessageLogClass Message;
	public GiftLogClass Gift;
	public RateLogClass RateLog;
	public WalletClass Wallet;
	public string ProfileVersion;
	public DCLogClass DailyChallangeLog;
	public CampaignProfileClass Campaign;

	public CrossyProfileClass Crossy;
	/// <summary>
	/// Builds every section eagerly; ProfileVersion takes the running build's Application.version
	/// at the moment the object is constructed.
	/// </summary>
	public Profile()
	{
		Online = new OnlineProfileClass();
		Game = new GameProfileClass();
		Message = new MessageLogClass();
		Gift = new GiftLogClass();
		RateLog = new RateLogClass();
		Wallet = new WalletClass();
		ProfileVersion = Application.version; 
		DailyChallangeLog = new DCLogClass();
		Campaign = new CampaignProfileClass();
		Crossy = new CrossyProfileClass();
		NewOnline = new UserInfoResponseModel();
	}
}
