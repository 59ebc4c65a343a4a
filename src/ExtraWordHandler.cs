/*
 * Decides whether the selected level allows extra words, matches the level manager's current word
 * against the season and global extra-word lists, and records new finds in the profile. Start
 * subscribes OnExWordFoundIns to OnExWordFound. CheckExtraWord raises that event, and the handler
 * stores only words not seen before. OnClaim later trades the counted finds for coins and advances
 * the extra-word level.
 */
using UnityEngine;

public class ExtraWordHandler : MonoBehaviour
{
    public delegate void OnExWordFoundDelegate(bool isDuplicate);
    public OnExWordFoundDelegate OnExWordFound;

    void Start()
    {
        // This must run before CheckExtraWord, which invokes OnExWordFound directly.
        OnExWordFound += OnExWordFoundIns;

        Linker.Link.Learn.CheckExWordTut();
    }

    public bool IsExtraWordActive
    {
        get
        {
            // Extra words are on for any later season, or for the same season from the start level
            // onward. For example, with season 2 and start level 5, season 2 level 5 is active,
            // season 2 level 4 is not, and season 3 is active at any level.
            return (GameManager.GameInfoDb.ExtraWordSeasonId < GameManager.SelectedSeasonDb.SeasonId ||
                    (GameManager.GameInfoDb.ExtraWordSeasonId == GameManager.SelectedSeasonDb.SeasonId &&
                     !(GameManager.GameInfoDb.ExtraWordStartLevelId > GameManager.SelectedLevelId)));
        }
    }

    public bool LevelFinished
    {
        get
        {
            // This stays true past the threshold, because only OnClaim lowers the count.
            return GameManager.Profile.Game.FoundExtraWordCount >=
                   GameManager.GameInfoDb.ExtraWordLevels[GameManager.Profile.Game.ExtraWordLevel].WordCount;
        }
    }

    public void CheckExtraWord()
    {
        if (IsExtraWordActive)
        {
            //check is extraword
            if (GameManager.SelectedSeasonDb.ExtraWords.Contains(Linker.Link.LevelMg.Word) ||
                GameManager.GameInfoDb.GlobalExtraWord.Contains(Linker.Link.LevelMg.Word))
            {
                // The event fires for repeated words too, and each listener uses the flag to
                // decide what to do.
                OnExWordFound(IsDuplicate(Linker.Link.LevelMg.Word));
            }
        }
    }

    void OnExWordFoundIns(bool isDuplicate)
    {
        if (!isDuplicate)
        {
            ExtraWordAdd(Linker.Link.LevelMg.Word);
        }
    }

    public bool IsDuplicate(string word)
    {
        int extraIndex = GameManager.SelectedSeasonDb.ExtraWords.IndexOf(word);
        int globalExtraIndex = GameManager.GameInfoDb.GlobalExtraWord.IndexOf(word);

        // The global record is consulted only when the season record has no match.
        if (GameManager.Profile.Game.CurSeasonLog.FoundSeasonExtraWordId.Contains(extraIndex))
        {
            return true;
        }

        else
        {
            if (globalExtraIndex != -1)
            {
                if (GameManager.Profile.Game.FoundGlobalExtraWordId.Contains(globalExtraIndex))
                {
                    return true;
                }
            }
        }

        return false;
    }

    public void ExtraWordAdd(string word)
    {
        int index;

        // A word in both lists is recorded in both, but the count below rises only once.
        if (GameManager.SelectedSeasonDb.ExtraWords.Contains(word))
        {
            index = GameManager.SelectedSeasonDb.ExtraWords.IndexOf(word);
            GameManager.Profile.Game.CurSeasonLog.FoundSeasonExtraWordId.Add(index);
            ProfileHelper.SaveSeasonLog();
        }

        if (GameManager.GameInfoDb.GlobalExtraWord.Contains(word))
        {
            index = GameManager.GameInfoDb.GlobalExtraWord.IndexOf(word);
            GameManager.Profile.Game.FoundGlobalExtraWordId.Add(index);
            ProfileHelper.SaveFoundGlobalExtraWordId();
        }

        GameManager.Profile.Game.FoundExtraWordCount++;

        ProfileHelper.SaveFoundExtraWordCount();

        GameManager.SaveUserProfile();
    }

    public void OnClaim()
    {
        // Subtracting the threshold, rather than resetting, keeps any surplus. With 12 found and a
        // WordCount of 10, the count becomes 2.
        GameManager.Profile.Game.FoundExtraWordCount -=
            GameManager.GameInfoDb.ExtraWordLevels[GameManager.Profile.Game.ExtraWordLevel].WordCount;
        ProfileHelper.SaveFoundExtraWordCount();

        // The coin reward is read before the level advances, so it belongs to the level just
        // completed.
        int claimCoin = GameManager.GameInfoDb.ExtraWordLevels[GameManager.Profile.Game.ExtraWordLevel].Coin;
        SoomlaAccess.SetCoin(claimCoin, false, true, true);

        // The level stops at the last index, so later claims reuse that level's threshold and
        // coin.
        if (GameManager.Profile.Game.ExtraWordLevel < GameManager.GameInfoDb.ExtraWordLevels.Count - 1)
        {
            GameManager.Profile.Game.ExtraWordLevel++;

            ProfileHelper.SaveExtraWordLevel();
        }

        GameManager.SaveUserProfile();
        // The event reports the level after any increment.
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("extraWord:level_" + GameManager.Profile.Game.ExtraWordLevel);
    }
}
