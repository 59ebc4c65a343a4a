using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the number masked in memory; GetValue unmasks it.
/// </summary>
[Serializable]
public class SafeInt
{
	public int Value;
	public int Mask;

	public SafeInt()
	{
	}

	public SafeInt(int amount)
	{
		Mask = UnityEngine.Random.Range(1, int.MaxValue);
		Value = amount ^ Mask;
	}

	public int GetValue()
	{
		return Value ^ Mask;
	}
}

[Serializable]
public class WalletClass
{
	public int Coin;
}

[Serializable]
public class GiftLogClass
{
}

[Serializable]
public class UserInfoResponseModel
{
	public string UserId, Email;
	public bool IsRegister { get { return !string.IsNullOrEmpty(UserId); } }
}

[Serializable]
public struct HintLogStruct
{
	public int WordId, CharId;
}

[Serializable]
public class DailyChallangeDataModel
{
}

[Serializable]
public class SeasonLogClass
{
	public int SeasonId;
	public List<int> FoundSeasonExtraWordId = new List<int>();
}

[Serializable]
public struct ExtraWordLevelStruct
{
	public int WordCount;
	public int Coin;
}

[Serializable]
public struct MessageStruct
{
	public string Title;
	public string Message;
}

/// <summary>
/// The server's reply to an account check or e-mail login; Profile is the backed-up profile as JSON.
/// </summary>
[Serializable]
public class RestoreResponseModel
{
	public int AccountCount;
	public string UserId, Email, Profile;
}
