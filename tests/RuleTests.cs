/*
 * Tests of specific rules: where a profile is loaded from, how many tile columns a word count
 * gets, tiles shared by crossing words, repeated layouts, the line colour for each word check,
 * extra-word tiers, line smoothing, map swipes and the end of all levels. They use the Go helpers
 * to set progress, open levels and read the saved profile. Several tests build level data or
 * patterns by hand through Link instead of playing up to them.
 */
using System.IO;
using System.Linq;
using Linker;
using UnityEngine;
using Xunit;

public class RuleTests
{
    // The file and the prefs copy hold 77 and 5 coins; the state says what is left of them at the next start.
    [Theory]
    [InlineData("file", 77, false)]
    [InlineData("old", 77, false)]
    [InlineData("prefs", 5, true)]
    [InlineData("bad", 5, true)]
    [InlineData("badNoPrefs", 0, true)]
    public void LoadProfileReadsTheFileTheOldFileOrThePrefsCopy(string state, int coin, bool reported)
    {
        var path = Game.Start();
        var key = OldProfileHelper.ProfilePrefKey;
        // The prefs copy is taken at 5 coins, and the file is then saved at 77 with the older
        // prefs string put back, so the next start shows which source it read.
        SoomlaAccess.SetCoin(5, true, false, true);
        var prefs = PlayerPrefs.GetString(key);
        SoomlaAccess.SetCoin(77, true, false, true);
        PlayerPrefs.SetString(key, prefs);
        var old = path + "UserProfile.up";
        // "old" renames the file to UserProfile.up beside the data path, and "prefs" deletes it.
        // The "bad" cases overwrite it with text that cannot be read as a profile, and
        // "badNoPrefs" also removes the prefs copy, leaving a new profile with 0 coins.
        if (state == "old")
            File.Move(OldProfileHelper.ProfilePath, old);
        if (state == "prefs")
            File.Delete(OldProfileHelper.ProfilePath);
        if (state.StartsWith("bad"))
            File.WriteAllText(OldProfileHelper.ProfilePath, "not a profile");
        if (state == "badNoPrefs")
            PlayerPrefs.DeleteKey(key);
        try
        {
            var log = Game.Capture(() => Game.Start(path));
            Assert.Contains("coin " + coin, log);
            // Only the cases without a readable file report an analytics error. The saved version
            // is 1.0 when an earlier profile was recovered and 1.8 for the new one.
            Assert.Equal(reported, log.Contains("[analytics] error"));
            Assert.Equal(state == "badNoPrefs" ? "1.8" : "1.0", Go.Saved().ProfileVersion);
        }
        finally
        {
            // This runs even when an assert fails, and deleting the absent file in the non-"old"
            // cases does nothing.
            File.Delete(old);
        }
    }

    [Theory]
    [InlineData(7, 1)]
    [InlineData(8, 2)]
    [InlineData(20, 2)]
    [InlineData(21, 3)]
    public void ColumnCountFollowsTheWordCount(int words, int columns)
    {
        Game.Start();
        // At the tested bounds, 7 words take one column, 8 and 20 take two, and 21 takes three.
        Assert.Equal(columns, Link.LevelMg.Pattern.GetColCount(words));
    }

    [Fact]
    public void CrossingWordsShareOneTile()
    {
        Game.Start();
        // W builds one word with its direction and start cell. Here مار runs one way from (0,0)
        // and رام the other way from (0,2), so they meet on ر.
        CrossyWordModel W(string w, int dir, int x, int y) =>
            new CrossyWordModel { word = w, Pattern = new CrossyWordPatternModel { Direction = dir, Position = new Vector2(x, y) } };
        Link.CrossyHandler.CrossyInfo = new CrossyResponseClass
        {
            DesignModel = new CrossyLevelDataModel
            {
                word = "مار",
                Options = new CrossyOptionModel { Pattern = new CrossyPatternModel { TableSize = new Vector2(3, 3) } },
                Words = { W("مار", 0, 0, 0), W("رام", 1, 0, 2) }
            }
        };
        Link.CrossyLevelHandler.StartLevel();

        // Tile 2 of the first word is the same object as tile 0 of the second, so 3 + 3 letters
        // give 5 tiles.
        Assert.Same(Link.LevelMg.Tiles[0][2], Link.LevelMg.Tiles[1][0]);
        Assert.Equal(5, Go.Tiles().Length);
    }

    [Fact]
    public void ALayoutAgainGivesEachKeptWordItsOwnGridAndTileIndex()
    {
        Game.Start();
        Link.LevelMg.ShowScreen();
        var pattern = Link.LevelMg.Pattern;
        // Draw checks that each word's TilesId equals its list index and, with one column, that
        // its tiles sit under its own Grid. Laying out one, two and then one column again shows
        // that a new layout takes nothing from the previous one.
        void Draw(int columns, params string[] words)
        {
            pattern.CreatePattern(columns, words.ToList());
            for (int i = 0; i < words.Length; i++)
            {
                var word = pattern.ActiveWords.Find(x => x.Word == words[i]);
                Assert.Equal(i, word.TilesId);
                if (columns == 1)
                    Assert.Same(word.Grid.transform, word.Tiles[0].transform.parent);
            }
        }
        Draw(1, "abc", "abcd");
        Draw(2, "ab", "abc");
        Draw(1, "abc", "abcd");
    }

    [Theory]
    [InlineData(1, "drag م ا ر ا", "Wrong word: ما", "NotFound")]
    [InlineData(1, "drag م ا ر|drag م ا ر", "Word repeated: مار", "Duplicated")]
    [InlineData(2, "drag س ر د ر", "Extra word: سر", "Extra")]
    public void WordCheckColoursTheLine(int level, string lines, string logged, string colour)
    {
        Game.Start();
        // Progress level - 1 unlocks exactly the level under test. The colour field is found by
        // name, so "NotFound" reads WordNotFoundColorLabel.
        Go.Progress(0, level - 1);
        Go.Level(0, level);
        Assert.Contains(logged, Game.Log(lines.Split('|')));
        var expected = typeof(InGameAnimCtrl).GetField("Word" + colour + "ColorLabel").GetValue(Link.InGameAnimCtrl);
        Assert.Equal(expected, Link.LevelMg.Line.LineManager.color);
    }

    [Fact]
    public void ExtraWordsCountOnceClaimsCarryTheRestAndTheTopTierRepeats()
    {
        Game.Start();
        Go.Progress(0, 2);
        Go.Level(0, 2);
        // Two extra words in level 2, each dragged twice, then one in level 3 and a claim leave a
        // saved tier of 1 with one word carried over.
        Game.Play("drag د ر", "drag د ر", "drag س ر", "drag س ر", "back", "tap Level3", "drag ک ت", "tap ClaimBtn");
        Assert.Equal((1, 1), (Go.Saved().Game.ExtraWordLevel, Go.Saved().Game.FoundExtraWordCount));
        Assert.Null(Game.Find("ClaimBtn"));

        // With the count forced to 5, one more extra word allows two claims in a row. The top tier
        // stays 1 with a count of 0, and the coins show 105.
        GameManager.Profile.Game.FoundExtraWordCount = 5;
        Game.Play("drag ب ت", "tap ClaimBtn");
        Assert.NotNull(Game.Find("ClaimBtn"));
        Game.Play("tap ClaimBtn");
        Assert.Null(Game.Find("ClaimBtn"));
        Assert.Equal("105", Game.Text("GameCoinsCount"));
        Assert.Equal((1, 0), (Go.Saved().Game.ExtraWordLevel, Go.Saved().Game.FoundExtraWordCount));
    }

    [Fact]
    public void SmoothLineInsertsPointsOnEachSegmentByItsLength()
    {
        // Each segment is about 111.8 long with step 20 and gets 5 equal parts, so 4 inserted
        // points each plus the three originals make 11. A segment 19 long, shorter than the step,
        // gets no inserted point.
        var p = new[] { new Vector3(0, 0), new Vector3(100, 50), new Vector3(200, 100) };
        var s = LineSmoother.SmoothLine(p, 20);
        Assert.Equal(11, s.Length);
        Assert.Equal(p, new[] { s[0], s[5], s[10] });
        for (int j = 0; j < 2; j++)
            for (int i = 1; i < 5; i++)
                Assert.True(Vector3.Distance(p[j] + (p[j + 1] - p[j]) * (i / 5f), s[5 * j + i]) < 0.01f);
        Assert.Equal(2, LineSmoother.SmoothLine(new[] { Vector3.zero, new Vector3(19, 0) }, 20).Length);
    }

    [Fact]
    public void SwipesMoveOneSeasonFromOneUnitAndStopAtTheEndsOfTheMap()
    {
        Game.Start();
        Go.Progress(2, 0);
        Go.Map();
        // At season 2 a 150 swipe and then a 50 swipe back leave season 2 at x 540, so the short
        // swipe moves nothing. Two 150 swipes the other way stop on season 3.
        Game.Play("swipe Map1Swap 150", "wait 1", "swipe Map1Swap -50", "wait 1");
        Assert.Equal(540, Go.X("Season2Btn"), 0);
        Game.Play("swipe Map1Swap -150", "wait 1", "swipe Map1Swap -150", "wait 1");
        Assert.Equal(540, Go.X("Season3Btn"), 0);

        // With progress in season 2, Map0's next button shows open and tapping it creates Map1.
        Game.Play("tap Map1PrevBtn", "wait 0.5");
        Assert.Contains("img=NextMapOpen", Go.Seen("Map0NextBtn"));
        Game.Play("tap Map0NextBtn", "wait 0.5");
        Assert.NotNull(Game.Find("Map1"));
    }

    [Fact]
    public void AfterAllLevelsTheCurrentSeasonShowsTheFinishMessageAndEarlierOnesOpen()
    {
        Game.Start();
        // Season 3 level 3 is past all levels. Tapping the current season shows a message instead
        // of the level menu, while an earlier season still opens its levels.
        Go.Progress(3, 3);
        Go.Map();
        Assert.Contains("Dialog (Message)", Game.Log("tap Season3Btn"));
        Assert.Null(Game.Find("LevelMenu(Clone)"));
        Game.Play("wait 0.6", "tap DialogOkBtn", "wait 0.5", "tap Season2Btn", "wait 1.5");
        Assert.Equal(2, GameManager.SelectedSeasonDb.SeasonId);
        Assert.NotNull(Game.Find("LevelMenu(Clone)"));
    }
}
