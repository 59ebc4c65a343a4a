/*
 * Play-through tests of the main flows: saved progress, the dialog pop-up, cloud transitions
 * between menus, the season map, the level menu, dragging words, tile layout, season completion,
 * extra words and their tutorial, hints, coin panels and sound settings. Go gathers the helpers.
 * It sets progress directly on the profile, opens the map or a level through scripted taps, reads
 * the saved profile file, and parses Game.Screen, a text dump with one line per object. Tests call
 * Go.Progress before opening the map so that the map and level menus reflect the progress.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using Linker;
using UnityEngine;
using Xunit;

public static class Go
{
    public static void Progress(int season, int level)
    {
        // Writes progress straight into the in-memory profile, giving SeasonId and
        // LastSeenSeasonId the same value.
        var g = GameManager.Profile.Game;
        g.SeasonId = g.LastSeenSeasonId = season;
        g.LevelId = level;
    }

    /// <summary>
    /// The two-second wait covers the cloud transition to the map in these tests.
    /// </summary>
    public static void Map() => Game.Play("tap PlayBtn", "wait 2");

    public static void Level(int season, int level)
    {
        Map();
        // Level buttons count from 1 while level ids count from 0, so Level(0, 1) starts level id
        // 0. The 1.5-second wait lets the level menu open first.
        Game.Play("tap Season" + season + "Btn", "wait 1.5", "tap Level" + level);
    }

    public static Profile Saved()
    {
        // Tests check what was written to the profile file, not the profile in memory.
        using (var s = File.OpenRead(OldProfileHelper.ProfilePath))
            return (Profile)new BinaryFormatter().Deserialize(s);
    }

    public static string Seen(string name) =>
        Game.Screen().Split('\n').FirstOrDefault(l => l.TrimStart().StartsWith(name + " ("));

    /// <summary>
    /// The screen x of an object through the main camera tells which season or button sits centred.
    /// </summary>
    public static float X(string name) => Camera.main.WorldToScreenPoint(Game.Find(name).transform.position).x;

    /// <summary>
    /// Groups 1 and 2 are a tile's two grid coordinates, which may be negative, and group 3 is the
    /// rest of the line, holding flags such as "filled".
    /// </summary>
    public static Match[] Tiles() => Regex.Matches(Game.Screen(), @"Tile\(Clone\) \((-?\d+),(-?\d+)\)(.*)").ToArray();

    /// <summary>
    /// Counts grid letters drawn from the Letters/ images, that is, the letters revealed so far.
    /// </summary>
    public static int Letters() => Regex.Matches(Game.Screen(), @"TileLetter \(.*img=Letters/").Count;
}

public class PlayTests
{
    [Fact]
    public void ProgressComesBackOnTheNextRun()
    {
        var path = Game.Start();
        Go.Level(0, 1);
        // Solving both words of the first level moves the profile to level 1, and the restart must
        // load it from disk.
        Game.Play("drag م ا ر", "drag ر ا م", "wait 2");

        Assert.Contains("Profile: season 0 level 1", Game.Capture(() => Game.Start(path)));
    }

    [Fact]
    public void PopUpGrowsInBackCancelsAfterTheTweenAndIsLockedDuringClouds()
    {
        Game.Start();
        bool? answer = null;
        // The dialog opens at zero scale and grows. A back press during the grow is ignored,
        // leaving answer null.
        Link.DialogBox.Show("?", DialogBoxTypeEnum.Error, ok => answer = ok);
        var root = Game.Find("DialogBoxRoot").transform;
        Assert.Equal(0, root.localScale.x);
        Game.Play("back", "wait 0.6");
        Assert.Null(answer);
        Assert.Equal(1, root.localScale.x, 3);

        // Back on the grown dialog answers false only after the close tween: the dialog still
        // exists at 0.2 s and is gone by 0.5 s.
        Game.Play("back", "wait 0.2");
        Assert.Null(answer);
        Assert.NotNull(Game.Find("DialogBox(Clone)"));
        Game.Play("wait 0.3");
        Assert.False(answer);
        Assert.Null(Game.Find("DialogBox(Clone)"));

        // A back press during the clouds started by PlayBtn must not quit.
        Assert.DoesNotContain("quit", Game.Log("tap PlayBtn", "back"));
    }

    [Fact]
    public void CloudsCloseSetTheNextMenuOpenAndUnlockBack()
    {
        // the start-up account check runs once the clouds open on the main menu
        Assert.Contains("order=checkDevice", Game.Capture(() => Game.Start()));
        // The main menu is still present at 0.9 s and gone by 1.1 s with the map in its place;
        // back and PlusBtn follow the same 1.1-second transition.
        Game.Play("tap PlayBtn", "wait 0.9");
        Assert.NotNull(Game.Find("MainMenu(Clone)"));
        Game.Play("wait 0.2");
        Assert.Null(Game.Find("MainMenu(Clone)"));
        Assert.NotNull(Game.Find("MapHandler(Clone)"));

        Game.Play("wait 1", "back", "wait 1.1");
        Assert.NotNull(Game.Find("MainMenu(Clone)"));
        Game.Play("wait 1", "tap PlusBtn", "wait 1.1");
        Assert.NotNull(Game.Find("PlusMenu(Clone)"));
    }

    [Fact]
    public void MapMarksTheCurrentSeasonSwipesOneSeasonAndOpensTheTappedOne()
    {
        Game.Start();
        Go.Map();
        Assert.Contains("img=SeasonOpen", Go.Seen("Season0Btn"));
        Assert.Contains("particles", Go.Seen("Season0CurrentParticle"));
        Assert.Contains("img=SeasonLocked", Go.Seen("Season1Btn"));

        // Map0Middle is offset by 100 before a 150-unit swipe to the left, after which season 1 is
        // expected at screen x 640.
        Game.Find("Map0Middle").transform.localPosition = new Vector3(100, 0);
        Game.Play("swipe Map0Swap -150", "wait 1");
        Assert.Equal(640, Go.X("Season1Btn"), 0);

        // While season 1 is locked, the next-map button stays locked and tapping it creates no
        // Map1.
        Game.Play("tap Map0NextBtn", "wait 1");
        Assert.Contains("img=NextMapLocked", Go.Seen("Map0NextBtn"));
        Assert.Null(Game.Find("Map1"));

        Game.Play("tap Season0Btn", "wait 1.5");
        Assert.Equal(0, GameManager.SelectedSeasonDb.SeasonId);
        Assert.NotNull(Game.Find("LevelMenu(Clone)"));
    }

    [Fact]
    public void LevelMenuLocksLevelsPastProgressPlaysAndBackBringsTheMapBack()
    {
        Game.Start();
        Go.Map();
        Game.Play("tap Season0Btn", "wait 1.5");
        // Levels past the progress are locked. Level3 is drawn disabled, Level4 does not exist in
        // this season, and the tap on Level2 is logged as not reacting.
        Assert.DoesNotContain("disabled", Go.Seen("Level1"));
        Assert.Contains("img=LevelLocked disabled", Go.Seen("Level3"));
        Assert.Null(Game.Find("Level4"));
        Assert.Contains("does not react", Game.Log("tap Level2"));

        Assert.Contains("Level started: season 0 level 0", Game.Log("tap Level1"));
        // The first back leaves the level; the second returns to the map with Map0 at screen y
        // 960.
        Game.Play("back");
        Assert.Null(Game.Find("GameScreen"));
        Game.Play("back", "wait 1.5");
        Assert.Null(Game.Find("LevelMenu(Clone)"));
        Assert.Equal(960, Camera.main.WorldToScreenPoint(Game.Find("Map0").transform.position).y, 0);
    }

    [Fact]
    public void DraggingOverLettersDrawsASmoothedLineAndTheFoundWordFillsItsTiles()
    {
        Game.Start();
        Go.Level(0, 1);
        Assert.Contains("Word found: مار", Game.Log("drag م ا ر"));

        // The line takes the found-word colour and has more points than the three letters because
        // it is smoothed, and it still passes through every letter's position.
        var line = Link.LevelMg.Line.LineManager;
        Assert.Equal(Link.InGameAnimCtrl.WordFoundColorLabel, line.color);
        Assert.True(line.Points.Count > 4);
        foreach (var letter in Link.LevelMg.AllMainCharsObj)
            Assert.Contains(line.Points, p => Vector3.Distance(p, letter.transform.localPosition) < 0.01f);
        Assert.Equal(3, Go.Tiles().Count(t => t.Groups[3].Value.Contains("filled")));
        Assert.Equal(3, Go.Letters());
    }

    [Fact]
    public void TilesGoOnePerLetterInColumnsByWordCountAndSolvedWordsKeepThem()
    {
        Game.Start();
        Go.Progress(1, 1);
        Go.Level(1, 1);
        // Season 1 level 1 has 6 tiles with two distinct second coordinates, and level 2 has 30
        // over five. The three tiles of ترس stay filled after the level is left and opened again.
        Assert.Equal(6, Go.Tiles().Length);
        Assert.Equal(2, Go.Tiles().Select(t => t.Groups[2].Value).Distinct().Count());

        Game.Play("back", "tap Level2");
        Assert.Equal(30, Go.Tiles().Length);
        Assert.Equal(5, Go.Tiles().Select(t => t.Groups[2].Value).Distinct().Count());

        Game.Play("drag ت ر س", "back", "tap Level2");
        Assert.Equal(3, Go.Tiles().Count(t => t.Groups[3].Value.Contains("filled")));
    }

    [Fact]
    public void TheLastLevelOfASeasonPaysItsCoinsAndUnlocksTheNextSeasonOnTheMap()
    {
        Game.Start();
        Go.Progress(0, 2);
        Go.Level(0, 3);
        // Solving every word of season 0 level 3 pays 50 coins and saves season 1 level 0. The
        // season 1 button opens at zero scale, reaches full size within 3.5 s with its unlock
        // particles, and sits at x 540.
        Game.Play("drag ک ت ا ب", "drag ت ا ب", "drag ت ا ک", "drag ب ا ک", "wait 2");

        Assert.Equal("50", Game.Text("TopCoinsCount"));
        Assert.Equal((1, 0), (Go.Saved().Game.SeasonId, Go.Saved().Game.LevelId));
        Assert.Contains("img=SeasonOpen", Go.Seen("Season1Btn"));
        Assert.Equal(0, Game.Find("Season1Btn").transform.localScale.x);
        Game.Play("wait 3.5");
        Assert.Equal(1, Game.Find("Season1Btn").transform.localScale.x, 3);
        Assert.Contains("particles", Go.Seen("Season1UnlockParticle"));
        Assert.Equal(540, Go.X("Season1Btn"), 0);
    }

    [Fact]
    public void AnExtraWordCountsOnceAndTheClaimPaysTheTier()
    {
        Game.Start();
        Go.Progress(0, 1);
        Go.Level(0, 2);
        // The second drag of the same extra word is logged as repeated and does not count. The
        // claim button appears only after a second distinct extra word, and claiming shows 25
        // coins and saves tier 1 with a count of 0.
        Assert.Contains("Extra word: در", Game.Log("drag د ر"));
        Assert.Contains("Extra word repeated: در", Game.Log("drag د ر"));
        Assert.Null(Game.Find("ClaimBtn"));

        Game.Play("drag س ر", "tap ClaimBtn");
        Assert.Equal("25", Game.Text("GameCoinsCount"));
        Assert.Null(Game.Find("ClaimBtn"));
        Assert.Equal((1, 0), (Go.Saved().Game.ExtraWordLevel, Go.Saved().Game.FoundExtraWordCount));
    }

    [Fact]
    public void ExtraWordTutorialPagesPointAtTheButtonAndShowOnce()
    {
        Game.Start();
        Go.Level(0, 1);
        // Level 1 shows no tutorial.
        Assert.Null(Game.Find("LearnMessage"));

        // Progress is raised before going back so that Level2 is unlocked when the level menu
        // opens again.
        Go.Progress(0, 1);
        Game.Play("back", "back", "wait 1.5", "tap Season0Btn", "wait 1.5", "tap Level2");
        // Each page is shown converted, with the pointer hand at the extra-word button's x. After
        // both pages the tutorial is gone, and the saved ExtraWordLearned flag keeps it from
        // showing again.
        var pages = Game.Find<Learn>("GameScreen").ExtraWordMessages;
        Assert.Equal(pages[0].faConvert(), Game.Text("LearnText"));
        Assert.Equal(Go.X("ExtraWordBtn"), Go.X("PointerHand"), 0);
        Game.Play("tap LearnContinueBtn");
        Assert.Equal(pages[1].faConvert(), Game.Text("LearnText"));
        Game.Play("tap LearnContinueBtn");
        Assert.Null(Game.Find("LearnMessage"));
        Assert.Null(Game.Find("LearnPointerHand"));

        Game.Play("back", "tap Level2");
        Assert.Null(Game.Find("LearnMessage"));
        Assert.True(Go.Saved().Game.ExtraWordLearned);
    }

    [Fact]
    public void HintShowsALetterForCoinsAndIsRefusedWithoutThem()
    {
        Game.Start();
        // With 60 coins a hint reveals one letter and leaves 10. The next hint is refused with a
        // message dialog, and neither the letters nor the saved coins change.
        SoomlaAccess.SetCoin(60, true, true, true);
        Go.Level(0, 1);
        Game.Play("tap HintBtn");
        Assert.Equal(1, Go.Letters());
        Assert.Equal("10", Game.Text("GameCoinsCount"));

        Assert.Contains("Dialog (Message)", Game.Log("tap HintBtn"));
        Assert.Equal("سکه کافی ندارید.".faConvert(), Game.Text("DialogMessage"));
        Assert.Equal(1, Go.Letters());
        Assert.Equal(10, Go.Saved().Wallet.Coin);
    }

    [Fact]
    public void CoinPanelsShowTheWalletAndFollowItsChanges()
    {
        var path = Game.Start();
        // 70 coins survive a restart. The second call, with other flags, raises the shown total to
        // 100 with particles, and the in-game panel shows the same total.
        SoomlaAccess.SetCoin(70, true, false, true);
        Game.Start(path);
        Assert.Equal("70", Game.Text("TopCoinsCount"));

        SoomlaAccess.SetCoin(30, false, true, true);
        Assert.Equal("100", Game.Text("TopCoinsCount"));
        Assert.Contains("particles", Go.Seen("TopCoinsParticle"));
        Go.Level(0, 1);
        Assert.Equal("100", Game.Text("GameCoinsCount"));
    }

    [Fact]
    public void SettingsMuteSoundAndMusicAndTheNextStartKeepsIt()
    {
        var path = Game.Start();
        // Music starts at a volume between 0.6 and 0.71. After Sound and Music are turned off and
        // the game restarts, both sources are muted and both buttons show their off images.
        Assert.InRange(Game.Find<AudioSource>("BackSound").volume, 0.6f, 0.71f);
        Game.Play("tap SettingBtn");
        Assert.Contains("plays=Sounds/Click", Go.Seen("EnvSound"));
        Game.Play("tap SoundBtn", "tap MusicBtn");
        Assert.Contains("img=SoundOff", Go.Seen("SoundBtn"));

        Game.Start(path);
        Game.Play("tap SettingBtn");
        Assert.Contains("muted", Go.Seen("EnvSound"));
        Assert.Contains("muted", Go.Seen("BackSound"));
        Assert.Contains("img=SoundOff", Go.Seen("SoundBtn"));
        Assert.Contains("img=MusicOff", Go.Seen("MusicBtn"));
    }
}
