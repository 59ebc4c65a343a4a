using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Linker;

public class CrossyLevelHandler : MonoBehaviour
{
	public ExtraWordHandler.OnExWordFoundDelegate OnExWordFound;

	public Sprite TileSprite;
	public float FinishDelay = 1.5f;

	private bool LevelDone;

	/// <summary>
	/// Plays the crossword level held by CrossyHandler on the game screen.
	/// </summary>
	public void StartLevel()
	{
		CrossyLevelDataModel design = Link.CrossyHandler.CrossyInfo.DesignModel;
		CrossyProfileClass crossy = GameManager.Profile.Crossy;

		Link.LevelMg.CrossyMode = true;
		Link.LevelMg.ShowScreen();
		LevelDone = false;
		// The game log has no level id, so a level always starts with a fresh one.
		crossy.Game = new CrossyGameLogClass();

		Link.LevelMg.CreateLetters(design.word);
		// Set before drawing: the pattern rewrites labels where crossing words disagree.
		Link.LevelMg.LabelAnswerWords = design.GetWords();
		Link.LevelMg.Pattern.DrawCrossyPattern(TileSprite);
		Link.LevelMg.UpdateClaimButton();

		Debug.Log("Crossy level " + GetValue(crossy.CurLevelId) + " season " + GetValue(crossy.CurSeasonId) +
				  " chest " + GetValue(crossy.CurSeasonChestId));
	}

	public void CheckWord(string word)
	{
		if (LevelDone)
			return;

		CrossyLevelDataModel design = Link.CrossyHandler.CrossyInfo.DesignModel;
		CrossyGameLogClass game = GameManager.Profile.Crossy.Game;

		int id = design.GetWords().IndexOf(word);
		if (id != -1)
		{
			List<Tile> tiles = Link.LevelMg.Tiles[id];
			if (game.Log.Contains(id))
			{
				Debug.Log("Word repeated: " + word);
				Link.LevelMg.OnWordFound?.Invoke(id, tiles, true);
				return;
			}
			Link.LevelMg.FillWord(id, "Complete");
			game.Log.Add(id);
			game.FoundWordCount = new SafeInt(GetValue(game.FoundWordCount) + 1);
			GameManager.SaveUserProfile();
			Debug.Log("Word found: " + word);
			Link.LevelMg.OnWordFound?.Invoke(id, tiles, false);

			if (game.Log.Count == design.Words.Count)
				FinishLevel();
			return;
		}

		if (design.ExWords.Contains(word))
		{
			bool isDuplicate = game.ExWordLog.Contains(word);
			if (!isDuplicate)
			{
				game.ExWordLog.Add(word);
				game.FoundExWordCount = new SafeInt(GetValue(game.FoundExWordCount) + 1);
				GameManager.SaveUserProfile();
			}
			Debug.Log((isDuplicate ? "Extra word repeated: " : "Extra word: ") + word);
			OnExWordFound?.Invoke(isDuplicate);
			return;
		}

		Debug.Log("Wrong word: " + word);
		Link.LevelMg.OnWordNotFound?.Invoke();
	}

	private void FinishLevel()
	{
		LevelDone = true;
		CrossyProfileClass crossy = GameManager.Profile.Crossy;
		crossy.CurLevelId = new SafeInt(GetValue(crossy.CurLevelId) + 1);
		crossy.Game = new CrossyGameLogClass();
		GameManager.SaveUserProfile();
		Debug.Log("Crossy level finished");
		// Run on the game screen, which stays active until it leaves.
		Link.LevelMg.StartCoroutine(ExitAfterFinish());
	}

	private IEnumerator ExitAfterFinish()
	{
		yield return new WaitForSeconds(FinishDelay);
		Link.LevelMg.ExitLevel();
	}

	/// <summary>
	/// A SafeInt never set counts as 0.
	/// </summary>
	private int GetValue(SafeInt value)
	{
		return value == null ? 0 : value.GetValue();
	}
}
