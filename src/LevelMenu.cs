/*
 * Builds the level buttons of the selected season and starts a level when one is pressed. Prepare
 * swaps in the season's character, rebuilds the buttons and enables them 1.2 seconds later; while
 * AnimateRun is set they start disabled and Back is ignored. OnLevelFinished rebuilds after each
 * level so newly unlocked buttons appear, and a season change sends the player back to the map.
 */
using System.Collections;
using System.Collections.Generic;
using Linker;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One button per level of the selected season; levels past the profile's progress stay locked.
/// </summary>
public class LevelMenu : SimpleMenu<LevelMenu>
{
    /// <summary>
    /// Only read in this class: it disables the buttons at creation and blocks Back, and
    /// MapHandler's Back checks it too.
    /// </summary>
    [HideInInspector]
    public bool AnimateRun;

    public Button LevelButtonPrefab;
    public Transform LevelButtonsHolder;
    public Transform CharacterHolder;
    public Sprite LockSprite, UnlockSprite;

    private readonly List<Button> LevelButtons = new List<Button>();
    private GameObject Character;
    private int UnlockedCount;

    public void Prepare(GameObject character)
    {
        if (Character != null)
            Destroy(Character);
        Character = Instantiate(character, CharacterHolder, false);

        CreateButtons();
        StartCoroutine(EnableButtonsAfterMapMove());
    }

    private void CreateButtons()
    {
        foreach (var btn in LevelButtons)
            Destroy(btn.gameObject);
        LevelButtons.Clear();

        var game = GameManager.Profile.Game;
        int levelCount = GameManager.SelectedSeasonDb.Levels.Count;
        // An earlier season unlocks all its levels, otherwise levels up to the profile's LevelId.
        // Example: LevelId 3 of 10 unlocks 4 buttons (ids 0 to 3); on a finished last season
        // LevelId equals the count and the clamp keeps all 10.
        UnlockedCount = GameManager.SelectedSeasonDb.SeasonId < game.SeasonId ? levelCount : Mathf.Clamp(game.LevelId + 1, 0, levelCount);

        for (int i = 0; i < levelCount; i++)
        {
            // Copied so each listener keeps its own id rather than sharing the loop variable.
            int levelId = i;
            var btn = Instantiate(LevelButtonPrefab, LevelButtonsHolder, false);
            btn.name = "Level" + (i + 1);
            btn.GetComponentInChildren<Text>(true).text = (i + 1).ToString();
            btn.GetComponent<Image>().sprite = i < UnlockedCount ? UnlockSprite : LockSprite;
            btn.onClick.AddListener(() => PlayLevel(levelId));
            LevelButtons.Add(btn);
        }
        DisableAndEnableButtonLevel(!AnimateRun);
    }

    private IEnumerator EnableButtonsAfterMapMove()
    {
        yield return new WaitForSeconds(1.2f);
        DisableAndEnableButtonLevel(true);
    }

    public void DisableAndEnableButtonLevel(bool enable)
    {
        for (int i = 0; i < LevelButtons.Count; i++)
            LevelButtons[i].enabled = enable && i < UnlockedCount;
    }

    public void PlayLevel(int levelId)
    {
        Link.UiButton.ClickSound();
        GameManager.SelectedLevelId = levelId;
        Link.LevelMg.StartLevel();
    }

    /// <summary>
    /// After a level the buttons follow the new progress; a finished season goes back to the map to show the next one.
    /// </summary>
    public void OnLevelFinished(bool seasonChanged)
    {
        CreateButtons();
        if (seasonChanged)
        {
            BackToMap();
            Link.MainMapHandel.MapInitialSatrt();
        }
    }

    public override void OnBackPressed()
    {
        if (Link.LevelMg.gameObject.activeSelf)
        {
            Link.LevelMg.ExitLevel();
            return;
        }
        if (AnimateRun)
            return;

        BackToMap();
    }

    private void BackToMap()
    {
        DisableAndEnableButtonLevel(false);
        Link.MainMapHandel.CurrentMap.MapComeNormalForScroll(Hide);
    }
}
