/*
 * Further end-to-end tests for rules behind the screens: wheel swipe speeds and weak swipes, input
 * checks, restoring an account by email after a bad address or a lost connection, timer restart,
 * stop and pause, the profile self-test, MultiKeyDictionary, tester season ids and errors, shop
 * billing, banner ad checks, campaign sharing, the tutorial hand, the shop pager and button
 * animations. The tests rely on More's Tester, ServerDown, Shown and NewTimer. They share the
 * "server" collection, so ServerDown's environment switch never overlaps with another test in that
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using DG.Tweening;
using Linker;
using UnityEngine;
using Xunit;
using static More;

[Collection("server")]
public class MoreRuleTests
{
    [Theory]
    [InlineData(100, 0, "VerySlow (1")]
    [InlineData(300, 0, "Slow (2")]
    [InlineData(600, 0, "Medium (3")]
    [InlineData(600, -300, "High (4")]
    [InlineData(600, -600, "Ultra (5")]
    public void WheelSpinsByTheSwipesSpeedClass(int dx, int dy, string spin)
    {
        Game.Start();
        // A longer or steeper swipe gives a faster class. 600 across gives Medium with 3 turns,
        // and adding dy -600 gives Ultra with 5.
        Assert.Contains("Wheel spin " + spin + " turns)", Game.Log("tap WheelBtn", $"swipe WheelDisc {dx} {dy}"));
    }

    [Fact]
    public void WeakSwipePaysNothingAndFreesTheWheelAfterAFraction()
    {
        Game.Start();
        // The 20-unit swipe is too weak to spin, and the wheel stays blocked for a moment after
        // it, so the 600 swipe right after spins nothing and pays no coins. After the five-second
        // wait, the same swipe spins.
        var log = Game.Log("tap WheelBtn", "swipe WheelDisc 20", "swipe WheelDisc 600", "wait 5");
        Assert.DoesNotContain("Wheel spin", log);
        Assert.Equal(0, GameManager.Profile.Wallet.Coin);
        Assert.Contains("Wheel spin", Game.Log("swipe WheelDisc 600"));
    }

    [Fact]
    public void InputChecksAsTheirCommentsSay()
    {
        // IsText is false for all digits or an empty string. CheckNumInput accepts an 11-character
        // string even when it is letters and refuses a 10-character number.
        Assert.True(InputMenu.IsText("12a"));
        Assert.False(InputMenu.IsText("123"));
        Assert.False(InputMenu.IsText(""));
        Assert.False(InputMenu.IsEmail("sara"));
        Assert.True(InputMenu.IsEmail("sara@example.com"));
        Assert.True(InputMenu.CheckNumInput("09121234567"));
        Assert.True(InputMenu.CheckNumInput("abcdefghijk"));
        Assert.False(InputMenu.CheckNumInput("0912123456"));
    }

    [Fact]
    public void RestoreByEmailRefusesABadAddressThenLoadsThatAccount()
    {
        var data = Game.Start(deviceId: "device-2");
        Game.WaitFor(Shown<MultipleAccountLoginMenu>);
        // The bad address brings the error dialog first. After it is dismissed, the corrected
        // address loads the account with 750 coins, and the restart shows that this account was
        // saved.
        Game.Play("wait 1", "tap LoginByEmailBtn", "wait 1", "type InputValue sara", "tap InputOkBtn", "wait 1");
        Assert.Equal("ایمیل وارد شده درست نیست.".faConvert(), Game.Text("DialogMessage"));
        Game.Play("tap DialogOkBtn", "wait 1", "type InputValue sara@example.com", "tap InputOkBtn");
        Game.WaitFor(() => GameManager.Profile.Wallet.Coin == 750);
        Assert.Contains("Profile: season 1 level 1 coin 750", Game.Capture(() => Game.Start(data)));
    }

    [Fact]
    public void RestoreByEmailRetriesTheSameAddressAfterALostConnection()
    {
        Game.Start(deviceId: "device-2");
        Game.WaitFor(Shown<MultipleAccountLoginMenu>);
        Game.Play("wait 1", "tap LoginByEmailBtn", "wait 1", "type InputValue sara@example.com");
        // OK is tapped while the server is unreachable, so the request fails into a dialog. Once
        // the address is restored, the dialog's OK retries with the same typed address and
        // succeeds without any logged error.
        ServerDown(() =>
        {
            Game.Play("tap InputOkBtn");
            Game.WaitFor(Shown<DialogBoxMenu>);
        });
        var log = Game.Capture(() =>
        {
            Game.Play("wait 1", "tap DialogOkBtn");
            Game.WaitFor(() => GameManager.Profile.Wallet.Coin == 750);
        });
        Assert.DoesNotContain("ERROR", log);
        // After the retry the main menu must be the top menu, with no login menu left above it.
        Assert.True(MenuManager.Instance.IsTopMenu(Menu<MainMenu>.Instance));
    }

    [Fact]
    public void TimerFinishesOnceWhenRestartedAndNotAtAllWhenStopped()
    {
        Game.Start();
        int restarted = 0, stopped = 0;
        var timer = NewTimer(out _);
        timer.StartTimer(3, () => restarted++);
        Game.Play("wait 1");
        // Restarting one second in begins the 3-second count again: nothing has fired two seconds
        // later, and it has fired once three seconds after that. The second timer is stopped
        // before any time passes and never fires.
        timer.StartTimer(3, () => restarted++);
        var other = NewTimer(out _);
        other.StartTimer(2, () => stopped++);
        other.StopTimer();
        Game.Play("wait 2");
        Assert.Equal(0, restarted);
        Game.Play("wait 3");
        Assert.Equal(1, restarted);
        Assert.Equal(0, stopped);
    }

    [Fact]
    public void TimerTakesPausedTimeOff()
    {
        Game.Start();
        int finished = 0;
        NewTimer(out _).StartTimer(3, () => finished++);
        // The 1.1 real seconds spent paused count toward the timer, so a 3-second timer finishes
        // within 2.5 more seconds of play.
        EngineHost.Pause(true);
        Thread.Sleep(1100);
        EngineHost.Pause(false);
        Game.Play("wait 2.5");
        Assert.Equal(1, finished);
    }

    [Fact]
    public void SelfTestRefusesAForeignTypeAndKeepsTheEarlierProfile()
    {
        var data = Game.Start();
        // Copy 3 holds version 9 and copy 2 a List<int>. The start logs the unexpected type and
        // writes version 9 to all three copies.
        Write(EnProfile(data, 3), new TestController.TestSerializeClass { Version = 9 });
        Write(EnProfile(data, 2), new List<int> { 1 });
        Assert.Contains("Unexpected type in profile", Game.Capture(() => Game.Start(data)));
        Assert.All(new[] { 1, 2, 3 }, i => Assert.Equal(9, Version(EnProfile(data, i))));
    }

    [Fact]
    public void MultiKeyDictionaryIndexerAddsButContainsKeyNeverDoes()
    {
        var dict = new MultiKeyDictionary<string, int, string>();
        Assert.False(dict.ContainsKey("a", 1));
        Assert.Empty(dict);
        // The indexer creates a missing inner dictionary on read, while ContainsKey only looks.
        // After reading "a" and "b", the outer count is 2 even though "b" holds nothing.
        dict["a"][1] = "x";
        Assert.True(dict.ContainsKey("a", 1));
        Assert.False(dict.ContainsKey("a", 2));
        Assert.Empty(dict["b"]);
        Assert.Equal(2, dict.Count);
    }

    [Fact]
    public void TesterSumsLevelsPerSeasonForTheSeasonIds()
    {
        Game.Start();
        // For typed level 4 the test expects level id 3, season id 1 and chest id 0.
        Tester(4);
        Game.WaitFor(() => Link.LevelMg.gameObject.activeSelf);
        var crossy = GameManager.Profile.Crossy;
        Assert.Equal((3, 1, 0), (crossy.CurLevelId.GetValue(), crossy.CurSeasonId.GetValue(), crossy.CurSeasonChestId.GetValue()));
    }

    [Fact]
    public void TesterShowsTheErrorWhenTheServerIsDownAndRetriesOnOk()
    {
        Game.Start();
        // Inside ServerDown the first failure shows a dialog, and OK retries and fails again.
        // After the address is restored, OK on the second dialog retries once more and the level
        // loads.
        ServerDown(() =>
        {
            Tester(1);
            Game.WaitFor(Shown<DialogBoxMenu>);
            Game.Play("wait 1", "tap DialogOkBtn", "wait 1");
            Game.WaitFor(Shown<DialogBoxMenu>);
        });
        Assert.Equal("متاسفانه خطایی رخ داده است.".faConvert(), Game.Text("DialogMessage"));
        Game.Play("wait 1", "tap DialogOkBtn");
        Game.WaitFor(() => Link.LevelMg.gameObject.activeSelf);
    }

    [Fact]
    public void TesterReportsALevelWithoutDesignAsUnavailable()
    {
        Game.Start();
        Tester(9);
        Game.WaitFor(Shown<DialogBoxMenu>);
        // The unavailable text uses '>' line breaks, so it is converted with FaConvertWithLine. No
        // current level is set and the level screen stays inactive.
        Assert.Equal("این بخش بازی به دلیل تغییرات،>موقتا در دسترس نیست.لطفا>دقایقی دیگر مجددا تلاش کنید.".FaConvertWithLine(), Game.Text("DialogMessage"));
        Assert.Null(GameManager.Profile.Crossy.CurLevelId);
        Assert.False(Link.LevelMg.gameObject.activeSelf);
    }

    [Fact]
    public void ShopAddsCoinsOnlyWhenPaidAndReportsOnlyTheOfferClick()
    {
        Game.Start();
        // With AnswerPaid set, BuyBtn1 adds 300 coins and reports no offer click. BuyBtn2 logs
        // shop:off:click with its version and item id and adds 1000 more.
        Billing.StoreBilling.AnswerPaid = true;
        var log = Game.Log("tap ShopBtn", "wait 1", "tap BuyBtn1");
        Assert.Equal(300, GameManager.Profile.Wallet.Coin);
        Assert.DoesNotContain("shop:off:click", log);
        Assert.Contains("shop:off:click:v1.0:item_2", Game.Log("tap BuyBtn2"));
        Assert.Equal(1300, GameManager.Profile.Wallet.Coin);
    }

    [Fact]
    public void BannerAdWithoutIconOrImagesIsDropped()
    {
        Game.Start();
        // CheckAd is called on the prefab itself, not on a shown menu, and each refused ad logs
        // its own entry carrying the ad id.
        var menu = MenuManager.Instance.GetPrefab<BannerMenu>();
        var icon = new Texture2D(1, 1);
        var log = Game.Capture(() =>
        {
            Assert.False(menu.CheckAd(new TapsellPlusSDK.TapsellPlusNativeBannerAd("a1", null, icon, null, "", "", "")));
            Assert.False(menu.CheckAd(new TapsellPlusSDK.TapsellPlusNativeBannerAd("a2", icon, null, null, "", "", "")));
        });
        Assert.Contains("tapsell:nativeBanner:noIcon:id_a1", log);
        Assert.Contains("tapsell:nativeBanner:noBanner:id_a2", log);
    }

    [Fact]
    public void CampaignShareNeedsARegisteredProfileAndAScore()
    {
        Game.Start();
        PopUpDialogBoxMenu<CampaignMenu>.InitAndShowMenu(null, null, true);
        Menu<CampaignMenu>.Instance.Init("", "", 30, 120);
        // Without a UserId the button stays hidden even with a score of 120. With a UserId it
        // stays hidden when the score is 0.
        Assert.False(Menu<CampaignMenu>.Instance.ShareScoreBtn.activeSelf);
        GameManager.Profile.NewOnline.UserId = "u-1";
        Menu<CampaignMenu>.Instance.Init("", "", 30, 0);
        Assert.False(Menu<CampaignMenu>.Instance.ShareScoreBtn.activeSelf);
    }

    [Fact]
    public void LearnHandLoopsOverTwoOrThreeLetters()
    {
        Game.Start();
        // The letters for کتاب are created without starting a level, so the hand can be pointed at
        // letter objects by index.
        Link.LevelMg.ShowScreen();
        Link.LevelMg.CreateLetters("کتاب");
        var hand = UnityEngine.Object.FindObjectOfType<LearnHand>(true);
        // At passes when the hand is within 0.01 world units of the given letter.
        void At(int letter) => Assert.True(Vector3.Distance(Link.LevelMg.AllMainCharsObj[letter].transform.position, hand.transform.position) < 0.01f);
        // With two letters the hand reaches letter 1 after about 2 seconds and is back on letter 0
        // one second later; the extra 0.05 s allows for frame steps.
        hand.Show(0, 1);
        Game.Play("wait 2.05");
        At(1);
        Game.Play("wait 1");
        At(0);
        var other = Game.Find("PlayBtn").transform;
        // A tween on an unrelated object starts just before Close, and PlayBtn still reaching x 1
        // shows that Close ends only the hand's own motion.
        other.DOMove(new Vector3(1, 0), 1);
        hand.Close();
        Game.Play("wait 1.05");
        Assert.Equal(1, other.position.x, 3);
        // With three letters the hand reaches the last one after about 3 seconds and returns to
        // the first one second later.
        hand.Show(0, 1, 2);
        Game.Play("wait 3.05");
        At(2);
        Game.Play("wait 1");
        At(0);
    }

    [Fact]
    public void ShopPagerMovesOnePageAndAShortSwipeStays()
    {
        Game.Start();
        // A 50-unit swipe leaves the pages at 0, while a 300-unit swipe moves them one page, 800
        // units, to the left.
        Game.Play("tap ShopBtn", "wait 1", "swipe ShopPager -50", "wait 1");
        Assert.Equal(0, Game.Find("ShopPages").transform.localPosition.x, 1);
        Game.Play("swipe ShopPager -300", "wait 1");
        Assert.Equal(-800, Game.Find("ShopPages").transform.localPosition.x, 1);
    }

    [Fact]
    public void PlayButtonPulsesCharacterCloudLocksBackAndPlusCharacterAnimates()
    {
        Game.Start();
        // Another looping TweenerBtn is active while the play button is sampled every 0.05 s for
        // two seconds, and the button's largest x scale must pass 1.25.
        var other = new GameObject("OtherBtn");
        other.SetActive(false);
        other.AddComponent<TweenerBtn>().Loop = true;
        other.SetActive(true);
        var play = Game.Find("PlayBtn").transform;
        float largest = 0;
        for (int i = 0; i < 40; i++)
        {
            Game.Play("wait 0.05");
            largest = Math.Max(largest, play.localScale.x);
        }
        Assert.True(largest > 1.25f);

        int called = 0;
        // While the cloud animation runs, back is locked and does not quit. The callback runs once
        // after about a second, and a later back press does quit.
        UnityEngine.Object.FindObjectOfType<CloudCharacterChange>(true).StartCloud(() => called++);
        Assert.Equal("CloudChangeCharacter", Game.Find<Animation>("CloudCharacter").CurrentClip);
        Assert.DoesNotContain("quit", Game.Log("back", "wait 1.05"));
        Assert.Equal(1, called);
        Assert.Contains("[application] quit", Game.Log("wait 1", "back"));

        // The Plus character plays its intro state when the Plus menu opens and returns to idle on
        // back.
        Game.Play("tap PlusBtn", "wait 3");
        Assert.Equal("Intro_Anim", Game.Find<Animator>("PlusCharacter").CurrentState);
        Game.Play("back");
        Assert.Equal("Idle_Anim", Game.Find<Animator>("PlusCharacter").CurrentState);
    }
}
