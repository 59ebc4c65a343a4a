/*
 * Loads one crossy level from the server for testing. The UI handlers set a design list number and
 * a level number and refresh the labels. OnPlayBtnClick sends both numbers through GetCrossyLevel.
 * On success the response goes to the crossy handler, the profile gets the level and its season,
 * and play starts; on failure a dialog offers a retry.
 */
using System.Collections.Generic;
using Linker;
using UnityEngine;
using UnityEngine.UI;

public class CrossyTester : MonoBehaviour
{
	public InputField			LevelNumberInput;
	public Text					LevelLabel;
	public Text					DesignLabel;
	public Text					PlayBtnLabel;

	private int					DesignListNumber;
	private int					LevelNumber;
	
	private void OnEnable()
	{
		// On first enable both fields are 0, so the increment gives level 1 and design defaults to
		// 1.
		if (LevelNumber <= 0)
			OnSetLevelNumberClick();

		if (DesignListNumber == 0)
			OnSetDesignNumberClick(1);
	}

	public void OnSetDesignNumberClick(int value)
	{
		DesignListNumber = value;
		DesignLabel.text = "Design Number: " + DesignListNumber;
	}

	public void OnSetLevelNumberClick()
	{
		LevelNumber++;
		LevelNumberInput.text = LevelNumber.ToString();
		LevelLabel.text = "Level Number: " + LevelNumber;
		PlayBtnLabel.text = string.Format("مرحله {0}".faConvert(), LevelNumber);
	}

	public void OnSetLevelNumberEnd(InputField value)
	{
		int parsedLevel;
		// Text that is not a number, or is zero or less, is ignored and the previous level stays.
		if(!int.TryParse(value.text, out parsedLevel) || parsedLevel <= 0)
			return;

		LevelNumber = parsedLevel;
		LevelLabel.text = "Level Number: " + LevelNumber;
		PlayBtnLabel.text = string.Format("مرحله {0}".faConvert(), LevelNumber);
	}

	public void OnPlayBtnClick()
	{
		GetCrossyLevel(DesignListNumber, LevelNumber);
	}

	private void GetCrossyLevel(int designListNum, int levelNm)
	{
		Debug.Log(string.Format("<color=red>Get crossy level {0} | DesignListNum: {1}</color>", levelNm, designListNum));
		// Keys and values are matched by index, so both lists must keep the same order.
		List<string> keys = new List<string>() { "order", "designListNum",		"lvlNm"};
		List<string> values = new List<string>() { "getCustom1", designListNum.ToString(), levelNm.ToString()};
		Link.Server.PhpRequest<CrossyResponseClass>(NetworkConfig.CrossyUrl, 15, OnCrossyLevelRecive, true, keys.ToArray(), values.ToArray(), true);
	}
	
	private void OnCrossyLevelRecive(CrossyResponseClass result, bool status, bool httpError)
	{
		if (status)
		{
			// If either part is empty, a message is shown and nothing in the profile changes.
			if (string.IsNullOrEmpty (result.GameInfo) || string.IsNullOrEmpty (result.Design))
			{
				Link.DialogBox.Show("این بخش بازی به دلیل تغییرات،>موقتا در دسترس نیست.لطفا>دقایقی دیگر مجددا تلاش کنید.".FaConvertWithLine(),  DialogBoxTypeEnum.Message);
				return;
			}

			Link.CrossyHandler.OnCrossyLevelRecive(result, status, httpError);
			
			// The stored level id is zero-based, so level 1 is saved as 0.
			GameManager.Profile.Crossy.CurLevelId = new SafeInt(LevelNumber - 1);
			
			int levelCount = 0;
			// With seasons of 10 and 20 levels, level 15 fails 15<=10, then passes 15<=30, giving
			// season 1 and chest 0; past the total, no season is set.
			for (int i = 0; i < result.GameInfoModel.Seasons.Length; i++)
			{
				if (LevelNumber <= result.GameInfoModel.Seasons[i].LevelCount + levelCount)
				{
					GameManager.Profile.Crossy.CurSeasonId = new SafeInt(i);
					GameManager.Profile.Crossy.CurSeasonChestId = new SafeInt(Mathf.Clamp(i - 1, 0, 500000));
					Debug.Log("Season id is " + GameManager.Profile.Crossy.CurSeasonId.GetValue());
					break;
				}
				levelCount += result.GameInfoModel.Seasons[i].LevelCount;
			}
			
			Menu<AmirzaPlusMainMenu>.Instance.PlayBtn();
		}
		else
		{
			// The retry repeats the request with the current numbers only when the dialog reports
			// true.
			Link.DialogBox.Show("متاسفانه خطایی رخ داده است.".faConvert(), (httpError) ? DialogBoxTypeEnum.Connection : DialogBoxTypeEnum.Error, (stat) => 
			{
				if(stat)
					GetCrossyLevel(DesignListNumber, LevelNumber);
			});
		}
    }

	private void FillHint()
	{
		// Sets coins, requests 100 hints, then sets coins again with the second flag false.
		SoomlaAccess.SetCoin (4500, true, true, true);
		
		for (int i = 0; i < 100; i++)
			Link.LevelMg.Hint ();
		
		SoomlaAccess.SetCoin (4500, true, false, true);
	}
}
