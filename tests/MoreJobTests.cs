/*
 * End-to-end tests that drive the running game through Game.Start and scripted input strings such
 * as "tap", "drag", "swipe" and "wait", then check screen text, the log and saved files.
 * MoreJobTests covers the tester level flow, season bundle info, account restore, the native
 * banner, purchases, the prize wheel, reminders, the countdown label, converted menu texts and the
 * three profile copies. More holds the shared helpers, which both test classes import statically.
 * Every test calls Game.Start first, either on a new data folder or on one returned by an earlier
 * start.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using Assets.SimpleAndroidNotifications;
using Linker;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static More;

/// <summary>
/// Tests in the same xUnit collection never run in parallel, which matters because ServerDown
/// changes a process-wide environment variable.
/// </summary>
[Collection("server")]
public class MoreJobTests
{
    [Fact]
    public void TesterDrawsTheServerCrosswordAndItsWordsPlay()
    {
        Game.Start();
        Tester(1);
        // Tester(1) plays level 1 through the tester design, and the test treats the level
        // manager's GameObject becoming active as the sign that the level was built.
        Game.WaitFor(() => Link.LevelMg.gameObject.activeSelf);
        // کتاب, تاب and باک have 10 letters; two cells are shared where they cross.
        Assert.Equal(8, Regex.Matches(Game.Screen(), @"Tile\(Clone\)").Count);
        // Each drag lists the letters in the order they are touched, and the waits give the game
        // time before the first drag and after the last one.
        var log = Game.Log("wait 1", "drag ت ا ب", "drag ک ا ت ب", "wait 1");
        Assert.Contains("Word found: تاب", log);
        Assert.Contains("Extra word: کاتب", log);
        // Only تاب is a grid word among the two drags, so exactly three tiles show as filled; the
        // extra word fills none.
        Assert.Equal(3, Regex.Matches(Game.Screen(), " filled").Count);
    }

    [Fact]
    public void BundleInfoComesFromTheHeldLevel()
    {
        Game.Start();
        var season = new CrossySeasonsClass { SeasonName = "plus_season2" };
        // Before any level is loaded, BundleInfo returns null and logs an error naming the season;
        // Game.Capture returns what was logged while the action ran.
        Assert.Contains("ERROR: Bundle info not found for plus_season2", Game.Capture(() => Assert.Null(season.BundleInfo())));
        Tester(1);
        Game.WaitFor(() => Link.LevelMg.gameObject.activeSelf);
        var seasons = Link.CrossyHandler.CrossyInfo.GameInfoModel.Seasons;
        // Once the tester level has loaded, the seasons from the server's game info resolve their
        // bundle info: the first to the default bundle and the second to a specific hash.
        Assert.Equal("DefaultBundle", seasons[0].BundleInfo().BundleName);
        Assert.Equal("5f2c81d0a9e44b7c", seasons[1].BundleInfo().Hash);
    }

    [Fact]
    public void RestoreWithoutEmailLoadsAndSavesTheDevicesAccount()
    {
        // With deviceId "device-2" the test expects the multiple-account login menu; the returned
        // data folder lets it restart later on the same saved state.
        var data = Game.Start(deviceId: "device-2");
        Game.WaitFor(Shown<MultipleAccountLoginMenu>);
        Game.Play("wait 1", "tap LoginWithoutEmailBtn", "wait 1");
        Assert.Equal("1200", Game.Text("TopCoinsCount"));
        Assert.False(Shown<MultipleAccountLoginMenu>() || Shown<EnteranceAccountCheckMenu>());
        // Restarting on the same data folder and reading the logged profile shows that the
        // restored account was saved, not just displayed.
        Assert.Contains("Profile: season 0 level 2 coin 1200", Game.Capture(() => Game.Start(data)));
    }

    [Fact]
    public void NativeBannerOpensReportsItsClickAndClosesOnBack()
    {
        Game.Start();
        var ad = Game.Find<NativeBannerHandler>("NativeBanner").Ad;
        // Assert.Same requires the ad's own texture objects on the images, not equal copies.
        Assert.Same(ad.getIcon(), Game.Find<RawImage>("BannerIcon").texture);
        Game.Play("tap BannerBtn", "wait 1");
        Assert.Same(ad.getLandscapeBannerImage(), Game.Find<RawImage>("BannerImage").texture);
        Assert.Equal(new Vector3(250.5f, 295, 0), Game.Find("BannerCloseBtn").transform.localPosition);
        // The expected title is the ad title after the same Arabic shaping that the label
        // receives.
        Assert.Equal(ArabicSupport.ArabicFixer.Fix(ad.getTitle()), Game.Text("BannerTitle"));
        // Tapping the banner image reports a click for zone main-menu-banner with the ad id, and
        // back then closes the banner and logs that same id.
        Assert.Contains("[ads] click reported: zone main-menu-banner, ad " + ad.adId, Game.Log("tap BannerImage"));
        Assert.Contains("Native banner closed: " + ad.adId, Game.Log("back", "wait 1"));
        Assert.False(Shown<BannerMenu>());
    }

    [Fact]
    public void UnpaidPurchaseAddsNoCoins()
    {
        Game.Start();
        // This test leaves Billing.StoreBilling.AnswerPaid unset, so the store answers unpaid. The
        // dialog shows the failure message, the coin count stays 0 and no offer click is reported.
        var log = Game.Log("tap ShopBtn", "wait 1", "tap BuyBtn0", "wait 1");
        Assert.Contains("[billing] purchase coin_pack_0: unpaid", log);
        Assert.Equal("خرید انجام نشد.".faConvert(), Game.Text("DialogMessage"));
        Assert.Equal("0", Game.Text("TopCoinsCount"));
        Assert.DoesNotContain("shop:off:click", log);
    }

    [Fact]
    public void HardSwipeSpinsTheWheelAndPaysTheSectorItStopsOn()
    {
        // The sector is drawn at random: fresh starts spin until the last one, read from 0 to the first angle, has come.
        for (int spin = 0, sector = -1; sector != 7 && spin < 60; spin++)
        {
            Game.Start();
            var log = Game.Log("tap WheelBtn", "swipe WheelDisc 600", "wait 5");
            // The log pattern takes a single digit, and the asserts below index sectors 0 to 7.
            sector = int.Parse(Regex.Match(log, @"Wheel stopped on sector (\d)").Groups[1].Value);
            var wheel = Game.Find<WheelRotateManager>("PrizeWheel");
            // _sectorsAngles holds ascending boundary angles. For sector 2 the wheel's z angle
            // must lie between a[2] and a[3], and for sector 7 between 0 and a[0].
            var a = wheel._sectorsAngles;
            // MasureSystem's tick reads sector i from a[i] to a[i + 1] and the last from 0 to a[0].
            Assert.InRange(wheel.wheel.eulerAngles.z, sector < 7 ? a[sector] : 0, sector < 7 ? a[sector + 1] : a[0]);
            // Each start shows 0 coins, so after one spin TopCoinsCount must equal exactly the
            // prize of the sector the wheel stopped on.
            Assert.Equal(wheel.Prizes[sector].ToString(), Game.Text("TopCoinsCount"));
        }
    }

    [Fact]
    public void StartReplacesEarlierRemindersWithThree()
    {
        // An old reminder is queued before the start, so the assert shows that start clears the
        // static list instead of appending to it.
        NotificationManager.Scheduled.Add(new ScheduledNotification { Title = "old" });
        Game.Start();
        Assert.Equal(new[] { 3d, 7d, 30d }, NotificationManager.Scheduled.Select(x => x.Delay.TotalDays));
    }

    [Fact]
    public void CountdownLabelCountsDownThenFinishes()
    {
        Game.Start();
        int finished = 0;
        // The first tick takes one off: 90062 shows 90061, a day, an hour, a minute and a second.
        NewTimer(out var label).StartTimer(90062, () => finished++);
        // The label reads days:hours:minutes:seconds, with days unpadded and the other parts in
        // two digits.
        Assert.Equal("1:01:01:01", label.text);
        Game.Play("wait 1");
        Assert.Equal("1:01:01:00", label.text);
        // Raising FrameTime to 1 lets the 90061-second wait run in far fewer steps. The finally
        // block restores 1/30 even if the wait throws, so later tests run at the usual frame time.
        EngineHost.FrameTime = 1;
        try
        {
            Game.Play("wait 90061");
        }
        finally
        {
            EngineHost.FrameTime = 1f / 30f;
        }
        Assert.Equal("0:00:00:00", label.text);
        // finished must be exactly 1, so the callback fires once at zero and not again on later
        // frames.
        Assert.Equal(1, finished);
    }

    [Fact]
    public void MenusAndOffersSetTheirTextsConverted()
    {
        Game.Start();
        // The menu is shown first so that Menu<CampaignMenu>.Instance exists. UserId is set before
        // Init because sharing needs a registered profile.
        PopUpDialogBoxMenu<CampaignMenu>.InitAndShowMenu(null, null, true);
        GameManager.Profile.NewOnline.UserId = "u-1";
        // Init turns '>' into a line break before converting, as the expected CampaignMessage
        // shows, and the score 120 appears in the shared text.
        Menu<CampaignMenu>.Instance.Init("مسابقه", "خط یک>خط دو", 30, 120);
        Assert.Equal("مسابقه".faConvert(), Game.Text("CampaignTitle"));
        Assert.Equal("خط یک\nخط دو".faConvert(), Game.Text("CampaignMessage"));
        Assert.Contains("امتیازم 120", Game.Log("tap ShareScoreBtn"));

        // The cast shows that the MessageMenu instance is an ImageMessageMenu. Its message text is
        // expected raw, without faConvert.
        MenuManager.Instance.CreateInstance<MessageMenu>();
        ((ImageMessageMenu)Menu<MessageMenu>.Instance).Show("عنوان", "پیام", new Sprite("Gift"));
        Assert.Equal("پیام", Game.Text("ImageMessageText"));
        Assert.Equal("Gift", Game.Find<Image>("ImageMessagePicture").sprite.name);
        Game.Play("wait 1", "tap ImageMessageOkBtn", "wait 1");
        Assert.False(Shown<MessageMenu>());

        // The offer is built by hand with its labels and formats. Prepare fills {0} in each format
        // and converts the result, so "500" becomes the converted "500 سکه".
        var offer = new GameObject("Offer").AddComponent<OfferMenu>();
        offer.CoinCountLabel = offer.gameObject.AddComponent<Text>();
        offer.PriceLabel = new GameObject("Price").AddComponent<Text>();
        offer.CoinLabelText = "{0} سکه";
        offer.PriceLabelText = "{0} تومان";
        offer.Prepare("500", "9000");
        Assert.Equal("500 سکه".faConvert(), offer.CoinCountLabel.text);
        Assert.Equal("9000 تومان".faConvert(), offer.PriceLabel.text);
    }

    [Fact]
    public void SelfTestWritesThreeCopiesAndLoadsTheLastReadable()
    {
        var data = Game.Start();
        // A start writes three profile copies, and they begin byte-identical.
        var first = File.ReadAllBytes(EnProfile(data, 1));
        Assert.All(new[] { 2, 3 }, i => Assert.Equal(first, File.ReadAllBytes(EnProfile(data, i))));
        // Copy 3 is written with version 5 and then copy 2 with version 7. The next start keeps 7
        // and writes it back to all three copies.
        Write(EnProfile(data, 3), new TestController.TestSerializeClass { Version = 5 });
        Write(EnProfile(data, 2), new TestController.TestSerializeClass { Version = 7 });
        Game.Start(data);
        Assert.All(new[] { 1, 2, 3 }, i => Assert.Equal(7, Version(EnProfile(data, i))));
    }
}

public static class More
{
    public static void Tester(int level)
    {
        // The level number is typed into LevelNumberInput as text, and Design1Btn is chosen before
        // TesterPlayBtn starts the level.
        Game.Play("tap PlusBtn", "wait 3", "type LevelNumberInput " + level, "tap Design1Btn", "tap TesterPlayBtn");
    }

    /// <summary>
    /// Runs the action with the game pointed at a port where no server answers.
    /// </summary>
    public static void ServerDown(System.Action action)
    {
        // The previous value, which may be null, is put back in finally so later tests reach the
        // server again even if the action throws.
        var url = System.Environment.GetEnvironmentVariable("GAME_SERVER_URL");
        try
        {
            System.Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://localhost:1");
            action();
        }
        finally
        {
            System.Environment.SetEnvironmentVariable("GAME_SERVER_URL", url);
        }
    }

    /// <summary>
    /// A menu counts as shown only when its singleton instance exists and its GameObject is active
    /// in the hierarchy, so an inactive parent also hides it.
    /// </summary>
    public static bool Shown<T>() where T : Menu<T> => Menu<T>.Instance != null && Menu<T>.Instance.gameObject.activeInHierarchy;

    /// <summary>
    /// Builds a bare countdown: one GameObject carries the Text, the TimerHandler and the
    /// TimerLabelHandler that writes to that Text. The label is returned through out so tests can
    /// read the shown time.
    /// </summary>
    public static TimerHandler NewTimer(out Text label)
    {
        var go = new GameObject("Countdown");
        label = go.AddComponent<Text>();
        var timer = go.AddComponent<TimerHandler>();
        timer.BaseHandler = go.AddComponent<TimerLabelHandler>();
        timer.BaseHandler.Label = label;
        return timer;
    }

    /// <summary>
    /// Copies are numbered 1 to 3 here; for example, copy 2 gives EnProfile2.dat inside the data
    /// folder.
    /// </summary>
    public static string EnProfile(string data, int copy) => Path.Combine(data, "EnProfile" + copy + ".dat");

    /// <summary>
    /// Any serializable object can be written, so a test can plant either a valid
    /// TestSerializeClass or a foreign type in a profile copy.
    /// </summary>
    public static void Write(string path, object value)
    {
        using (var file = File.Create(path))
            new BinaryFormatter().Serialize(file, value);
    }

    public static int Version(string path)
    {
        // A copy holding any other type makes the cast throw InvalidCastException.
        using (var file = File.OpenRead(path))
            return ((TestController.TestSerializeClass)new BinaryFormatter().Deserialize(file)).Version;
    }
}
