/*
 * Runs a classic level: builds the letter wheel and the tile pattern from the selected season's
 * level, replays found words and hints from the profile, and checks each word the player drags.
 * Selection events arrive through the OnCreatingWord actions; OnWordFinish matches the word
 * against the answers, then against extra words through ExtraWordHandler, and raises OnWordFound
 * or OnWordNotFound. Found words and hints are logged in the profile per season and level so a
 * restarted level shows them again, and the last answer calls FinishLevel, which moves progress on
 * and hands back to LevelMenu after a delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Linker;

public class LevelManager : MonoBehaviour
{
	public Action<Transform> OnCreatingWordStart;
	public Action OnCreatingWordFinish;
	public Action<Vector2> OnCreatingWord;
	public Action<MainChar> OnExitChar;
	public Action<int, List<Tile>, bool> OnWordFound;
	public Action OnWordNotFound;

	/// <summary>
	/// One tile list per answer word, indexed by the same id as LabelAnswerWords; this class only
	/// reads and clears it.
	/// </summary>
	public List<List<Tile>> Tiles = new List<List<Tile>>();
	public RectTransform AnswerSection;
	/// <summary>
	/// Answers sorted by length; a word's index here is its id in Tiles and in the profile logs.
	/// </summary>
	public List<string> LabelAnswerWords = new List<string>();
	public List<GameObject> AllMainCharsObj = new List<GameObject>();

	[HideInInspector]
	public string Word = "";

	public MainChar MainCharPrefab;
	public Transform CharsHolder;
	public float CharsRadius = 200;
	public PatternDrawer Pattern;
	public LineDrawer Line;
	public GameObject ClaimButton;
	public int HintCost = 50;
	public float FinishDelay = 1.5f;

	/// <summary>
	/// StartLevel clears it; while true, OnWordFinish forwards words to CrossyLevelHandler, hints
	/// read Profile.Crossy and are not logged, and the claim button stays hidden.
	/// </summary>
	[HideInInspector]
	public bool CrossyMode;

	private List<MainChar> SelectedChars = new List<MainChar>();
	private bool LevelDone;
	/// <summary>
	/// Set by OnExtraWordFound during CheckExtraWord, so OnWordFinish can tell whether the word
	/// counted as extra.
	/// </summary>
	private bool ExWordRaised;

	private void Awake()
	{
		OnCreatingWordStart += OnWordStart;
		OnCreatingWordFinish += OnWordFinish;
		Link.ExtraWordMg.OnExWordFound += OnExtraWordFound;
	}

	public void StartLevel()
	{
		CrossyMode = false;
		ShowScreen();

		int seasonId = GameManager.SelectedSeasonDb.SeasonId;
		int levelId = GameManager.SelectedLevelId;
		SeasonLevelClass level = GameManager.SelectedSeasonDb.Levels[levelId];
		CreateLetters(level.Letters);

		// OrderBy is stable, so a word keeps the same id every time the level is drawn.
		LabelAnswerWords = level.Words.OrderBy(x => x.Length).ToList();
		Pattern.CreatePattern(Pattern.GetColCount(LabelAnswerWords.Count), LabelAnswerWords);

		GameProfileClass game = GameManager.Profile.Game;
		// A log from another level is replaced, so resuming the same level keeps its found words
		// and hints while any other level starts empty.
		if (game.MainWordLog.SeasonId != seasonId || game.MainWordLog.LevelId != levelId)
			game.MainWordLog = new MainWordLogClass { SeasonId = seasonId, LevelId = levelId };
		if (game.HintLog.SeasonId != seasonId || game.HintLog.LevelId != levelId)
			game.HintLog = new HintLogClass { SeasonId = seasonId, LevelId = levelId };

		foreach (int id in game.MainWordLog.Log)
			FillWord(id, "CompletePopUp");
		foreach (HintLogStruct hint in game.HintLog.Log)
			ShowLetter(hint.WordId, hint.CharId);

		UpdateClaimButton();
		Debug.Log("Level started: season " + seasonId + " level " + levelId);
		Link.Learn.CheckExWordTut();
	}

	/// <summary>
	/// Shows the game screen emptied of the previous level's line, letters and tiles.
	/// </summary>
	public void ShowScreen()
	{
		gameObject.SetActive(true);
		LevelDone = false;
		Line.ClearLine();

		HashSet<GameObject> old = new HashSet<GameObject>();
		foreach (DCsolvedTileClass solved in Pattern.ActiveWords)
		{
			// Crossword tiles may already be gone with their holder when the screen was hidden.
			foreach (Tile tile in solved.Tiles)
				if (tile != null)
					old.Add(tile.gameObject);
			if (solved.Grid != null)
				old.Add(solved.Grid.gameObject);
		}
		foreach (GameObject obj in old)
			Destroy(obj);
		Pattern.ActiveWords.Clear();
		// Emptied along with the pattern; StartLevel relies on CreatePattern refilling it before
		// the logs are replayed into it.
		Tiles.Clear();
	}

	public void CreateLetters(string letters)
	{
		foreach (GameObject obj in AllMainCharsObj)
			Destroy(obj);
		AllMainCharsObj.Clear();

		for (int i = 0; i < letters.Length; i++)
		{
			string letter = letters[i].ToString();
			MainChar mainChar = Instantiate(MainCharPrefab, CharsHolder);
			mainChar.Value = letter;
			mainChar.WordSprite.sprite = Resources.Load<Sprite>("Letters/" + letter);
			// First letter at the top, the rest around the circle.
			float angle = (90 + i * 360f / letters.Length) * Mathf.Deg2Rad;
			mainChar.transform.localPosition = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle)) * CharsRadius;
			AllMainCharsObj.Add(mainChar.gameObject);
		}
	}

	public void ExitLevel()
	{
		Line.ClearLine();
		gameObject.SetActive(false);
	}

	public void UpdateClaimButton()
	{
		ClaimButton.SetActive(!CrossyMode && GameManager.SelectedSeasonDb != null &&
							  Link.ExtraWordMg.IsExtraWordActive && Link.ExtraWordMg.LevelFinished);
	}

	#region Selection
	private void OnWordStart(Transform origin)
	{
		SelectedChars.Clear();
		Word = "";
		MainChar mainChar = origin.GetComponent<MainChar>();
		if (mainChar != null)
			AddChar(mainChar);
	}

	public void OnSelectChar(MainChar mainChar)
	{
		Line.OnEnterMainChar(mainChar);
		if (!CharExistBefore(mainChar))
			AddChar(mainChar);
	}

	public bool CharExistBefore(MainChar mainChar)
	{
		return SelectedChars.Contains(mainChar);
	}

	/// <summary>
	/// True when mainChar is the second-to-last letter, which is how stepping back is recognised:
	/// with A, B, C selected, returning to B gives true.
	/// </summary>
	public bool UnSelectChar(MainChar mainChar)
	{
		return SelectedChars.Count > 1 && SelectedChars[SelectedChars.Count - 2] == mainChar;
	}

	public void OnUnselectChar(MainChar mainChar)
	{
		if (SelectedChars.Count == 0)
			return;
		SelectedChars.RemoveAt(SelectedChars.Count - 1);
		Word = string.Concat(SelectedChars.Select(x => x.Value));
	}

	private void AddChar(MainChar mainChar)
	{
		SelectedChars.Add(mainChar);
		Word += mainChar.Value;
	}
	#endregion

	#region Check
	private void OnWordFinish()
	{
		// A tap selects one letter and is not a word.
		if (LevelDone || SelectedChars.Count < 2)
			return;

		if (CrossyMode)
		{
			Link.CrossyLevelHandler.CheckWord(Word);
			return;
		}

		List<int> foundLog = GameManager.Profile.Game.MainWordLog.Log;
		// IndexOf finds the first equal answer, so a word listed twice always maps to the lower
		// id.
		int id = LabelAnswerWords.IndexOf(Word);
		if (id != -1)
		{
			// A repeat still raises OnWordFound with true as the last argument, and leaves the log
			// and the profile untouched.
			if (foundLog.Contains(id))
			{
				Debug.Log("Word repeated: " + Word);
				OnWordFound?.Invoke(id, Tiles[id], true);
				return;
			}
			FillWord(id, "Complete");
			foundLog.Add(id);
			GameManager.SaveUserProfile();
			Debug.Log("Word found: " + Word);
			OnWordFound?.Invoke(id, Tiles[id], false);

			if (foundLog.Count == LabelAnswerWords.Count)
				FinishLevel();
			return;
		}

		// Cleared before the check: CheckExtraWord reports a hit only through OnExWordFound, which
		// must run during that call for the flag to be seen here.
		ExWordRaised = false;
		Link.ExtraWordMg.CheckExtraWord();
		if (ExWordRaised)
		{
			// Refreshed here, after every listener has counted the word.
			UpdateClaimButton();
			return;
		}
		Debug.Log("Wrong word: " + Word);
		OnWordNotFound?.Invoke();
	}

	/// <summary>
	/// Duplicates set the flag too, so a repeated extra word is never reported as a wrong word.
	/// </summary>
	private void OnExtraWordFound(bool isDuplicate)
	{
		ExWordRaised = true;
		Debug.Log((isDuplicate ? "Extra word repeated: " : "Extra word: ") + Word);
	}

	/// <summary>
	/// Shows every letter of the word on its tiles.
	/// </summary>
	public void FillWord(int wordId, string animation)
	{
		for (int i = 0; i < Tiles[wordId].Count; i++)
		{
			ShowLetter(wordId, i);
			Tiles[wordId][i].Fill = true;
			Tiles[wordId][i].AnimationHandler(animation);
		}
	}

	private void ShowLetter(int wordId, int charId)
	{
		// Ids past the current tiles are ignored, so a saved hint that does not fit this pattern
		// is skipped instead of throwing.
		if (wordId >= Tiles.Count || charId >= Tiles[wordId].Count)
			return;
		Tile tile = Tiles[wordId][charId];
		tile.WordImg.enabled = true;
		tile.WordImg.sprite = Resources.Load<Sprite>("Letters/" + LabelAnswerWords[wordId][charId]);
	}

	private bool IsWordFound(int wordId)
	{
		return CrossyMode ? GameManager.Profile.Crossy.Game.Log.Contains(wordId)
						  : GameManager.Profile.Game.MainWordLog.Log.Contains(wordId);
	}

	/// <summary>
	/// Reveals the first hidden letter of the first word not found yet.
	/// </summary>
	public void Hint()
	{
		if (LevelDone)
			return;

		// Words are tried in id order, so shorter answers get hints first; a word with no hintable
		// tile is passed over without charge.
		for (int i = 0; i < Tiles.Count; i++)
		{
			if (IsWordFound(i))
				continue;
			int charId = Tiles[i].FindIndex(x => x.IsHintable);
			if (charId == -1)
				continue;

			// Coins are checked only once a hintable letter is found, so a board with nothing left
			// to hint shows no message and costs nothing.
			if (GameManager.Profile.Wallet.Coin < HintCost)
			{
				Link.DialogBox.Show("سکه کافی ندارید.".faConvert(), DialogBoxTypeEnum.Message);
				return;
			}
			SoomlaAccess.SetCoin(-HintCost, false, true, true);
			ShowLetter(i, charId);
			Tiles[i][charId].AnimationHandler("Hint");
			// Only classic hints are logged for replay; a crossword hint is paid for but not
			// recorded here.
			if (!CrossyMode)
			{
				GameManager.Profile.Game.HintLog.Log.Add(new HintLogStruct { WordId = i, CharId = charId });
				GameManager.SaveUserProfile();
			}
			Debug.Log("Hint: word " + i + " letter " + charId);
			return;
		}
	}

	/// <summary>
	/// Example: a 10-level season with the profile on level 9: finishing it makes LevelId 10, so
	/// the season is done; if a later season exists, progress moves to its level 0, otherwise
	/// LevelId stays at 10. Either way the selected season's coin reward is paid.
	/// </summary>
	private void FinishLevel()
	{
		LevelDone = true;
		bool seasonFinished = false;
		GameProfileClass game = GameManager.Profile.Game;

		// Only the profile's current level moves progress; replaying an earlier one does not.
		if (GameManager.SelectedSeasonDb.SeasonId == game.SeasonId && GameManager.SelectedLevelId == game.LevelId)
		{
			game.LevelId++;
			int levelCount = GameManager.GameInfoDb.Seasons[game.SeasonId].LevelCount;
			if (game.LevelId >= levelCount)
			{
				seasonFinished = true;
				if (game.SeasonId < GameManager.GameInfoDb.Seasons.Count - 1)
				{
					game.SeasonId++;
					game.LevelId = 0;
				}
				else
				{
					game.LevelId = levelCount;
				}
				SoomlaAccess.SetCoin(GameManager.SelectedSeasonDb.Coin, false, true, true);
			}
		}

		game.MainWordLog = new MainWordLogClass();
		game.HintLog = new HintLogClass();
		GameManager.SaveUserProfile();
		Debug.Log("Level finished");
		StartCoroutine(ExitAfterFinish(seasonFinished));
	}

	private IEnumerator ExitAfterFinish(bool seasonFinished)
	{
		// Lets the last word's animation play before leaving.
		yield return new WaitForSeconds(FinishDelay);
		ExitLevel();
		Menu<LevelMenu>.Instance.OnLevelFinished(seasonFinished);
	}
	#endregion
}
