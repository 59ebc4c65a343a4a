// The host's part of the scene: builds in code the objects the game's scene and prefabs would hold,
// with the fields and button wiring an inspector would set, then wakes them.
using System;
using System.Collections.Generic;
using Assets.SimpleAndroidNotifications;
using Linker;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// Builds in code the UI tree the game runs on: a "Scene" root with the managers, sound and a 1080
/// by 1920 canvas of screens, and a separate "Prefabs" root holding templates and menu originals
/// that the game's components copy or open. Build creates Scene inactive, sets every component
/// field and button listener, and activates it only at the end, so components wake with their
/// references already filled. The helpers Obj, Img, Label, Btn and Particles make each object with
/// a RectTransform, size and local position, and each Build method uses them for one screen or
/// menu. The Prefabs root is never activated, which is also why Player leaves it out of the visible
/// tree.
/// </summary>
public static class SceneBuilder
{
    /// <summary>
    /// Set at the start of Build; BuildGameScreen, BuildTile, BuildLevelMenu and NewMenu parent
    /// their templates to it, so it must be set before any of them runs.
    /// </summary>
    static Transform Prefabs;

    public static GameObject Build()
    {
        var scene = new GameObject("Scene");
        // Kept inactive while being filled, so components added below are not woken before the
        // lines after each AddComponent set their fields.
        scene.SetActive(false);
        var prefabRoot = new GameObject("Prefabs");
        // Never activated here: everything under it stays dormant and serves only as originals.
        prefabRoot.SetActive(false);
        Prefabs = prefabRoot.transform;

        var managers = Obj("Managers", scene.transform);
        managers.AddComponent<Link>();
        managers.AddComponent<GameManager>();
        managers.AddComponent<MenuCloser>();
        managers.AddComponent<Server>();
        managers.AddComponent<DialogBox>();
        // The managers share one object; InviteByStepHandler is the only one given a field here, a
        // texture loaded from Resources.
        managers.AddComponent<InviteByStepHandler>().SharePic = Resources.Load<Texture2D>("SharePic");
        managers.AddComponent<CrossyHandler>();
        managers.AddComponent<InGameAnimCtrl>();
        // Kept because the top bar's buttons below are wired to its click methods and it receives
        // the setting panel.
        var uiButton = managers.AddComponent<UiButton>();
        BuildNotifications(managers);
        var sound = BuildSound(scene.transform);

        // Positions and sizes of everything below are in the canvas's own units; the 0.01 local
        // scale shrinks the whole tree in world space.
        var canvas = Obj("Canvas", scene.transform, 0, 0, 1080, 1920).transform;
        canvas.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        var menuManager = Obj("MenuManager", canvas).AddComponent<MenuManager>();
        // Sibling order follows build order, and later UI siblings draw over earlier ones, so the
        // top bar, wheel, banner and cloud built next all cover the game screen.
        BuildGameScreen(canvas);

        var topBar = Obj("TopBar", canvas, 0, 880).AddComponent<TopBarHandler>();
        topBar.SettingBtn = Btn("SettingBtn", topBar.transform, uiButton.OnSettingClick, -450, 0);
        topBar.ShopBtn = Btn("ShopBtn", topBar.transform, uiButton.OnShopClick, 450, 0);
        CoinPanel("TopCoins", topBar.transform, 0, 0);
        // The setting panel is a child of the top bar and starts hidden.
        uiButton.SettingPanel = Obj("SettingPanel", topBar.transform, -300, -200, 400, 300, false);
        sound.SoundBtnMenu = Btn("SoundBtn", uiButton.SettingPanel.transform, uiButton.OnSoundClick, -80, 0).GetComponent<Image>();
        sound.MusicBtnMenu = Btn("MusicBtn", uiButton.SettingPanel.transform, uiButton.OnMusicClick, 80, 0).GetComponent<Image>();
        // Both buttons start with the "on" sprites; the mute sprites are stored on the
        // SoundManager.
        sound.SoundBtnMenu.sprite = sound.SoundSprite;
        sound.MusicBtnMenu.sprite = sound.MusicSprite;

        // The panel is kept so the main menu's WheelBtn can show it.
        var wheelPanel = BuildWheel(canvas);
        var banner = Obj("NativeBanner", canvas, 400, 600).AddComponent<NativeBannerHandler>();
        banner.ZoneId = "main-menu-banner";
        banner.BannerBtn = Obj("BannerBtn", banner.transform, 0, 0, 150, 150).AddComponent<BannerBtnAnimation>();
        banner.BannerBtn.BaseImage = Sprite("BannerBtn");
        banner.BannerBtn.Stage = banner.BannerBtn.gameObject.AddComponent<Image>();
        // The banner button first shows its BaseImage through Stage; IconStageBg and IconStage are
        // children drawn on top of it.
        banner.BannerBtn.Stage.sprite = banner.BannerBtn.BaseImage;
        banner.BannerBtn.gameObject.AddComponent<Button>().onClick.AddListener(banner.OnBannerBtnClick);
        banner.BannerBtn.IconStageBg = Img("BannerIconBg", banner.BannerBtn.transform, "BannerIconBg").gameObject;
        banner.BannerBtn.IconStage = Obj("BannerIcon", banner.BannerBtn.transform).AddComponent<RawImage>();

        var cloud = Obj("Cloud", canvas, 0, 0, 1080, 1920).AddComponent<CloudHandler>();
        cloud.cloudAnim = cloud.gameObject.AddComponent<Animator>();
        // Two callbacks on the cloud for the Open clip, differing only in the boolean argument and
        // in the cloud method they name.
        cloud.cloudAnim.AddEvent("Open", false, 1f, cloud, "ExitSetThroughAnimation");
        cloud.cloudAnim.AddEvent("Open", true, 1f, cloud, "OnCloudOpenBackHandle");
        var cloudCharacter = Obj("CloudCharacter", canvas, 0, 0, 1080, 1920, false).AddComponent<CloudCharacterChange>();
        cloudCharacter.CloudAnim = cloudCharacter.gameObject.AddComponent<Animation>();
        cloudCharacter.CloudAnim.ClipLength = 2;

        menuManager.Cloud = cloud;
        menuManager.TopBar = topBar;
        // The menus are built under Prefabs, not the canvas, and MenuManager reaches them only
        // through this array; the main menu receives the wheel panel it opens.
        menuManager.MenuPrefabs = new Menu[]
        {
            BuildMainMenu(wheelPanel), BuildMap(), BuildLevelMenu(), BuildPlusMenu(), BuildDialogBox(), BuildInputMenu(),
            BuildImageMessageMenu(), BuildCampaignMenu(), BuildBannerMenu(), BuildMultipleAccountMenu(), BuildAccountCheckMenu(), BuildShop()
        };

        // Activating the root last wakes the managers, sound and canvas together with all
        // references in place; children created inactive, such as the game screen, wheel and
        // setting panel, stay hidden.
        scene.SetActive(true);
        return scene;
    }

    static void BuildNotifications(GameObject managers)
    {
        var helper = managers.AddComponent<NotificationHelper>();
        // Each of the three fields gets a one-entry array holding a single title and message pair.
        helper.ThreeDays = new[] { new MessageStruct { Title = "دلت برای کلمه ها تنگ نشده؟", Message = "سه روز است که بازی نکرده ای!" } };
        helper.OneWeek = new[] { new MessageStruct { Title = "مرحله های تازه منتظرند", Message = "یک هفته گذشت، برگرد و ادامه بده." } };
        helper.OneMonth = new[] { new MessageStruct { Title = "هنوز یادت هست؟", Message = "یک ماه است که سری به ما نزده ای." } };
    }

    static SoundManager BuildSound(Transform parent)
    {
        var sound = Obj("SoundManager", parent).AddComponent<SoundManager>();
        sound.EnvSound = Obj("EnvSound", sound.transform).AddComponent<AudioSource>();
        sound.BackSound = Obj("BackSound", sound.transform).AddComponent<AudioSource>();
        sound.BackSound.loop = true;
        sound.MusicVolume = 0.6f;
        sound.SoundSprite = Sprite("SoundOn");
        sound.MuteSoundSprite = Sprite("SoundOff");
        sound.MusicSprite = Sprite("MusicOn");
        sound.MuteMusicSprite = Sprite("MusicOff");
        // One entry per SoundEnum value, with its clip loaded from Resources at "Sounds/" plus the
        // value's name; MainMusic and GameMusic go to the background list and every other value to
        // the environment list.
        foreach (SoundEnum name in Enum.GetValues(typeof(SoundEnum)))
        {
            var entry = new SoundClass { Name = name, Sound = Resources.Load<AudioClip>("Sounds/" + name) };
            if (name == SoundEnum.MainMusic || name == SoundEnum.GameMusic)
                sound.BackgroundSounds.Add(entry);
            else
            {
                entry.Sound.length = 1;
                sound.EnvironmentSounds.Add(entry);
            }
        }
        return sound;
    }

    static void BuildGameScreen(Transform canvas)
    {
        // The game screen starts hidden, and LevelManager, ExtraWordHandler, CrossyLevelHandler
        // and Learn all sit on this one object.
        var screen = Obj("GameScreen", canvas, 0, 0, 1080, 1920, false);
        var level = screen.AddComponent<LevelManager>();
        var extra = screen.AddComponent<ExtraWordHandler>();
        screen.AddComponent<CrossyLevelHandler>().TileSprite = Sprite("CrossyTile");
        var learn = screen.AddComponent<Learn>();
        level.Pattern = screen.AddComponent<PatternDrawer>();
        level.AnswerSection = Obj("AnswerSection", screen.transform, 0, 350, 900, 700).GetComponent<RectTransform>();
        level.CharsHolder = Obj("CharsHolder", screen.transform, 0, -450, 600, 600).transform;

        // The line object has the same position and size as CharsHolder, so the line is drawn in
        // the same frame as the letters it joins.
        var line = Obj("Line", screen.transform, 0, -450, 600, 600);
        level.Line = line.AddComponent<LineDrawer>();
        level.Line.LineManager = line.GetComponent<UILineRenderer>();
        level.Line.LineSegmentSize = 20;
        var lineAnim = line.AddComponent<Animation>();
        lineAnim.DefaultClip = "LineFade";
        lineAnim.ClipLength = 0.5f;
        level.Line.PointerHelper = Obj("PointerHelper", line.transform, 0, 0, 10, 10).transform;
        level.Line.PointerHelper.gameObject.AddComponent<PointerHelper>();

        // The letter, tile, grid and cell templates go under Prefabs as originals; the letter's
        // own Image is also stored as its WordSprite.
        level.MainCharPrefab = Img("MainChar", Prefabs, "LetterBack").gameObject.AddComponent<MainChar>();
        level.MainCharPrefab.WordSprite = level.MainCharPrefab.GetComponent<Image>();
        level.Pattern.TilePrefab = BuildTile();
        level.Pattern.EmptyGrid = Obj("TileGrid", Prefabs).AddComponent<GridLayoutGroup>();
        level.Pattern.EmptyPrefab = Obj("CrossyCells", Prefabs).GetComponent<RectTransform>();

        // The extra-word button is a plain image with no Button component; Learn receives its
        // transform below.
        var extraBtn = Img("ExtraWordBtn", screen.transform, "ExtraWordBtn", -450, -850);
        level.ClaimButton = Btn("ClaimBtn", screen.transform, extra.OnClaim, -450, -700).gameObject;
        // ClaimBtn holds two listeners, ExtraWordHandler.OnClaim added by Btn and then
        // LevelManager.UpdateClaimButton, and the UnityEvent calls them in that order.
        level.ClaimButton.GetComponent<Button>().onClick.AddListener(level.UpdateClaimButton);
        Btn("HintBtn", screen.transform, level.Hint, 450, -850);
        CoinPanel("GameCoins", screen.transform, 0, 800);

        learn.ExtraWordButton = extraBtn.transform;
        // The learn message and the pointer hand start hidden, and the message's continue button
        // calls OnContinueClick on the message.
        learn.Message = Obj("LearnMessage", screen.transform, 0, 0, 800, 400, false).AddComponent<LearnMessage>();
        learn.Message.Message = Label("LearnText", learn.Message.transform, "");
        Btn("LearnContinueBtn", learn.Message.transform, learn.Message.OnContinueClick, 0, -150);
        learn.PointerHand = Obj("LearnPointerHand", screen.transform, 0, 0, 1080, 1920, false).AddComponent<LearnPointerHand>();
        learn.PointerHand.Hand = Img("PointerHand", learn.PointerHand.transform, "Hand").transform;
        var hand = Img("LearnHand", screen.transform, "Hand");
        // Img has no active flag, so the hand is hidden right after creation; its LearnHand
        // component gets the transform and image of that same object.
        hand.gameObject.SetActive(false);
        var learnHand = hand.gameObject.AddComponent<LearnHand>();
        learnHand.Trans = hand.transform;
        learnHand.Img = hand;
    }

    static Tile BuildTile()
    {
        var tile = Img("Tile", Prefabs, "TileBack").gameObject.AddComponent<Tile>();
        // The tile's own image, made with the TileBack sprite, is its TileImg, and FillSprite is
        // stored alongside for the filled look.
        tile.TileImg = tile.GetComponent<Image>();
        tile.FillSprite = Sprite("TileFill");
        tile.AnimationController = tile.gameObject.AddComponent<Animation>();
        tile.AnimationController.ClipLength = 0.5f;
        tile.FoundParticle = Particles("TileParticle", tile.transform);
        // The letter image gets an empty sprite name, so Sprite returns null without a Resources
        // lookup, and it starts disabled.
        tile.WordImg = Img("TileLetter", tile.transform, "");
        tile.WordImg.enabled = false;
        return tile;
    }

    static void CoinPanel(string name, Transform parent, float x, float y)
    {
        // Called for both TopCoins and GameCoins; each child name carries the panel's name as
        // prefix, so Find can tell the two panels' children apart.
        var panel = Obj(name, parent, x, y, 300, 100).AddComponent<CoinsIngamePanel>();
        panel.coinCount = Label(name + "Count", panel.transform, "0");
        panel.CoinParticle = Particles(name + "Particle", panel.transform);
        panel.SparkParticlle = Particles(name + "Spark", panel.transform);
        panel.CoinImg = Img(name + "Img", panel.transform, "Coin0");
        // The three flip sprites are Coin0 to Coin2, and the coin image starts on Coin0.
        panel.CoinFlipSprie = new[] { Sprite("Coin0"), Sprite("Coin1"), Sprite("Coin2") };
    }

    static GameObject BuildWheel(Transform canvas)
    {
        var panel = Obj("PrizeWheel", canvas, 0, 0, 1080, 1920, false);
        var rotate = panel.AddComponent<WheelRotateManager>();
        // Both arrays have eight entries: the angles run in 45-degree steps up to 360, and the
        // prizes are listed in the same order.
        rotate._sectorsAngles = new float[] { 45, 90, 135, 180, 225, 270, 315, 360 };
        rotate.Prizes = new[] { 10, 20, 50, 100, 10, 20, 30, 200 };
        var disc = Img("WheelDisc", panel.transform, "Wheel", 0, 0, 600, 600);
        rotate.wheel = disc.transform;
        // MasureSystem sits on the disc, refers back to the rotate manager, and takes an empty
        // DesireRotation object as its other reference.
        var measure = disc.gameObject.AddComponent<MasureSystem>();
        measure.RotateWheel = rotate;
        measure.DesireRoation = Obj("DesireRotation", panel.transform).transform;
        // The close button hides the panel directly; the main menu's WheelBtn shows it again.
        Btn("WheelCloseBtn", panel.transform, () => panel.SetActive(false), 400, 700);
        return panel;
    }

    static T NewMenu<T>(string name, bool disableUnderneath, bool popUp) where T : Menu
    {
        // Every menu is a full-canvas object under Prefabs, and DisableMenusUnderneath comes from
        // the argument.
        var menu = Obj(name, Prefabs, 0, 0, 1080, 1920).AddComponent<T>();
        menu.DisableMenusUnderneath = disableUnderneath;
        // A pop-up gets an 800 by 900 background image named after the menu plus "Root", with the
        // sprite named after the menu plus "Back", and its widgets are built under it; a
        // full-screen menu gets null.
        var root = popUp ? Img(name + "Root", menu.transform, name + "Back", 0, 0, 800, 900).transform : null;
        // RootObject is looked up by reflection so this works for any Menu subclass; a type
        // without a public field of that name is left untouched.
        var field = typeof(T).GetField("RootObject");
        if (field != null)
            field.SetValue(menu, root);
        return menu;
    }

    static Menu BuildMainMenu(GameObject wheelPanel)
    {
        var menu = NewMenu<MainMenu>("MainMenu", true, false);
        var play = Btn("PlayBtn", menu.transform, menu.OnPlayClick, 0, 0);
        play.gameObject.AddComponent<TweenerBtn>().Loop = true;
        Btn("PlusBtn", menu.transform, menu.OnPlusClick, 0, -250);
        Btn("WheelBtn", menu.transform, () => wheelPanel.SetActive(true), -400, -600);
        return menu;
    }

    static Menu BuildMap()
    {
        var menu = NewMenu<MapHandler>("MapHandler", true, false);
        var info = Resources.Load<GameInfoDatabase>("GameInfoDatabase");
        var maps = new List<MapData>();
        // Map ids are tried from 0 upward, and the loop stops at the first id no season uses:
        // seasons on maps 0, 1 and 3 give only maps 0 and 1.
        for (int m = 0; info.Seasons.Exists(x => x.MapId == m); m++)
        {
            var map = Obj("Map" + m, menu.transform).AddComponent<MapData>();
            map.MapHandel = menu;
            map.contentPanel = Obj("Map" + m + "Content", map.transform).transform;
            map.MiddlePos = Obj("Map" + m + "Middle", map.transform).transform;
            map.UnLockNextMapSprite = Sprite("NextMapOpen");
            map.LockNextMapSprite = Sprite("NextMapLocked");
            map.NextMapButton = Btn("Map" + m + "NextBtn", map.transform, map.NextMapBtn, 450, -800).gameObject;
            map.PreviousMapButton = Btn("Map" + m + "PrevBtn", map.transform, map.PreviousMapBtn, -450, -800).gameObject;
            map.PartilceUnlockNextMap = Particles("Map" + m + "NextUnlockParticle", map.NextMapButton.transform);
            map.ParticleGlowNextMap = Particles("Map" + m + "NextGlowParticle", map.NextMapButton.transform);
            map.SwapMechanic = Obj("Map" + m + "Swap", map.transform, 0, 0, 1080, 1400).AddComponent<SwapSystem>();
            map.SwapMechanic.Scroll = map.contentPanel;

            var buttons = new List<SeasonButton>();
            // Seasons of this map, in database order, get buttons 400 units apart along x;
            // seasonId keeps the index in the whole Seasons list, so with MapIds 0, 0, 1, 1 map 1
            // gets Season2Btn at x 0 and Season3Btn at x 400.
            for (int id = 0; id < info.Seasons.Count; id++)
            {
                if (info.Seasons[id].MapId != m)
                    continue;
                var btn = Img("Season" + id + "Btn", map.contentPanel, "SeasonLocked", 400 * buttons.Count, 0, 250, 250).gameObject.AddComponent<SeasonButton>();
                btn.seasonId = id;
                btn.currentMapSeason = map;
                btn.buttonImg = btn.GetComponent<Image>();
                btn.UnlockImg = Sprite("SeasonOpen");
                btn.LockImg = Sprite("SeasonLocked");
                btn.CurrentParticleSeason = Particles("Season" + id + "CurrentParticle", btn.transform);
                btn.UnlockParticle = Particles("Season" + id + "UnlockParticle", btn.transform);
                btn.mirza = Img("Season" + id + "Character", btn.transform, "Character" + id).gameObject;
                btn.gameObject.AddComponent<Button>().onClick.AddListener(btn.SeasonClickBtn);
                buttons.Add(btn);
            }
            map.seasonbuttonList = buttons.ToArray();
            maps.Add(map);
        }
        menu.Maps = maps.ToArray();
        return menu;
    }

    static Menu BuildLevelMenu()
    {
        var menu = NewMenu<LevelMenu>("LevelMenu", false, false);
        menu.CharacterHolder = Obj("LevelCharacter", menu.transform, 0, 450).transform;
        menu.LevelButtonsHolder = Obj("LevelButtons", menu.transform, 0, -100, 900, 900).transform;
        menu.LockSprite = Sprite("LevelLocked");
        menu.UnlockSprite = Sprite("LevelOpen");
        // The level button template sits under Prefabs with an empty label child.
        var levelBtn = Img("LevelBtn", Prefabs, "LevelOpen").gameObject.AddComponent<Button>();
        Label("LevelBtnLabel", levelBtn.transform, "");
        menu.LevelButtonPrefab = levelBtn;
        return menu;
    }

    static Menu BuildPlusMenu()
    {
        var menu = NewMenu<AmirzaPlusMainMenu>("PlusMenu", true, false);
        menu.Character = Obj("PlusCharacter", menu.transform, 0, 500).AddComponent<PlusCharacter>();
        menu.Character.CharacterAnimator = menu.Character.gameObject.AddComponent<Animator>();
        menu.Character.BackGround = Sprite("PlusBack");
        menu.Character.IntroMusic = Resources.Load<AudioClip>("Sounds/PlusIntro");
        menu.Character.ChestOpen = Resources.Load<AudioClip>("Sounds/ChestOpen");
        menu.Character.IntroMusicStar = Resources.Load<AudioClip>("Sounds/PlusIntroStar");

        var tester = Obj("CrossyTester", menu.transform, 0, -300, 900, 800).AddComponent<CrossyTester>();
        tester.LevelLabel = Label("LevelLabel", tester.transform, "", 0, 300);
        tester.DesignLabel = Label("DesignLabel", tester.transform, "", 0, 200);
        var input = Obj("LevelNumberInput", tester.transform, 0, 80, 400, 100).AddComponent<InputField>();
        input.placeholder = Label("LevelNumberPlaceholder", input.transform, "");
        // The end-edit listener ignores the string it receives and passes the InputField itself to
        // the tester.
        input.onEndEdit.AddListener(text => tester.OnSetLevelNumberEnd(input));
        tester.LevelNumberInput = input;
        Btn("NextLevelBtn", tester.transform, tester.OnSetLevelNumberClick, 300, 80);
        // Both design buttons call the same handler, with 1 and 2.
        Btn("Design1Btn", tester.transform, () => tester.OnSetDesignNumberClick(1), -200, -80);
        Btn("Design2Btn", tester.transform, () => tester.OnSetDesignNumberClick(2), 200, -80);
        // PlayBtnLabel is the label inside TesterPlayBtn, so the tester holds the button's
        // caption.
        tester.PlayBtnLabel = Label("TesterPlayLabel", Btn("TesterPlayBtn", tester.transform, tester.OnPlayBtnClick, 0, -250).transform, "");
        return menu;
    }

    static Menu BuildDialogBox()
    {
        var menu = NewMenu<DialogBoxMenu>("DialogBox", false, true);
        // From here on, pop-up menus place their widgets under RootObject, which NewMenu filled
        // because popUp is true.
        menu.MessageLabel = Label("DialogMessage", menu.RootObject, "", 0, 150);
        // The OK button's label is kept, while the cancel button is kept as a whole object.
        menu.OkLabel = Label("DialogOkLabel", Btn("DialogOkBtn", menu.RootObject, menu.OnOkClick, -150, -300).transform, "");
        menu.CancelBtn = Btn("DialogCancelBtn", menu.RootObject, menu.OnCancelClick, 150, -300).gameObject;
        return menu;
    }

    static Menu BuildInputMenu()
    {
        var menu = NewMenu<InputMenu>("InputMenu", false, true);
        menu.Title = Label("InputTitle", menu.RootObject, "", 0, 300);
        menu.Value = Obj("InputValue", menu.RootObject, 0, 50, 600, 100).AddComponent<InputField>();
        menu.Value.placeholder = Label("InputPlaceholder", menu.Value.transform, "");
        Btn("InputOkBtn", menu.RootObject, menu.OnOkClick, -150, -300);
        Btn("InputCancelBtn", menu.RootObject, menu.OnCancelClick, 150, -300);
        return menu;
    }

    static Menu BuildImageMessageMenu()
    {
        var menu = NewMenu<ImageMessageMenu>("ImageMessageMenu", false, true);
        menu.Title = Label("ImageMessageTitle", menu.RootObject, "", 0, 350);
        menu.Message = Label("ImageMessageText", menu.RootObject, "", 0, -200);
        menu.Picture = Img("ImageMessagePicture", menu.RootObject, "", 0, 100, 500, 300);
        // The image message's only button calls OnCancelClick.
        Btn("ImageMessageOkBtn", menu.RootObject, menu.OnCancelClick, 0, -350);
        return menu;
    }

    static Menu BuildCampaignMenu()
    {
        var menu = NewMenu<CampaignMenu>("CampaignMenu", false, true);
        menu.TitleLabel = Label("CampaignTitle", menu.RootObject, "", 0, 350);
        menu.MsgLabel = Label("CampaignMessage", menu.RootObject, "", 0, 100);
        var scoreRow = Obj("CampaignScoreRow", menu.RootObject, 0, -150, 600, 100);
        // The layout group arranges the score label and share button side by side in this row.
        scoreRow.AddComponent<HorizontalLayoutGroup>();
        menu.ScoreLabel = Label("CampaignScore", scoreRow.transform, "");
        menu.ShareScoreBtn = Btn("ShareScoreBtn", scoreRow.transform, menu.OnShareScoreClick, 200, 0).gameObject;
        // The close button calls ForceClose, unlike the other pop-ups' cancel handlers.
        Btn("CampaignCloseBtn", menu.RootObject, menu.ForceClose, 0, -350);
        return menu;
    }

    static Menu BuildBannerMenu()
    {
        var menu = NewMenu<BannerMenu>("BannerMenu", false, true);
        menu.Title = Label("BannerTitle", menu.RootObject, "", 0, 380);
        menu.Icon = Obj("BannerMenuIcon", menu.RootObject, -300, 380).AddComponent<RawImage>();
        menu.Banner = Obj("BannerImage", menu.RootObject, 0, 100, 516, 291).AddComponent<RawImage>();
        // The banner image and the action button both call OnBannerClick; the close button calls
        // OnBackPressed.
        menu.Banner.gameObject.AddComponent<Button>().onClick.AddListener(menu.OnBannerClick);
        menu.Description = Label("BannerDescription", menu.RootObject, "", 0, -150);
        menu.BtnLabel = Label("BannerActionLabel", Btn("BannerActionBtn", menu.RootObject, menu.OnBannerClick, 0, -300).transform, "");
        menu.CloseBtn = Btn("BannerCloseBtn", menu.RootObject, menu.OnBackPressed, 250, 250).transform;
        return menu;
    }

    static Menu BuildMultipleAccountMenu()
    {
        var menu = NewMenu<MultipleAccountLoginMenu>("MultipleAccountMenu", false, true);
        // The fixed question text goes through faConvert before it is shown; the buttons below
        // call the menu's two login handlers and its cancel handler.
        Label("MultipleAccountText", menu.RootObject, "با کدام روش حساب خود را بازیابی می کنید؟".faConvert(), 0, 250);
        Btn("LoginByEmailBtn", menu.RootObject, menu.OnLoginByEmailClick, 0, 0);
        Btn("LoginWithoutEmailBtn", menu.RootObject, menu.OnLoginWidoutEmailClick, 0, -150);
        Btn("MultipleCancelBtn", menu.RootObject, menu.OnCancelClick, 0, -330);
        return menu;
    }

    static Menu BuildAccountCheckMenu()
    {
        var menu = NewMenu<EnteranceAccountCheckMenu>("AccountCheckMenu", false, true);
        menu.MessageLabel = Label("AccountCheckMessage", menu.RootObject, "", 0, 200);
        Btn("RestoreOkBtn", menu.RootObject, menu.OnOkClick, -150, -300);
        Btn("RestoreCancelBtn", menu.RootObject, menu.OnCancelClick, 150, -300);
        return menu;
    }

    static Menu BuildShop()
    {
        var menu = NewMenu<ShopMenu>("ShopMenu", false, true);
        // ItemCoins sets the page count: one page per amount, placed 800 units apart along x
        // inside ShopPages, which serves as both Scroll and MoveObj of the pager.
        menu.ItemCoins = new[] { 100, 300, 1000 };
        var pager = Obj("ShopPager", menu.RootObject, 0, 0, 800, 700).AddComponent<Swap>();
        pager.Scroll = Obj("ShopPages", menu.RootObject).transform;
        pager.MoveObj = pager.Scroll;
        pager.MiddlePos = Obj("ShopMiddle", menu.RootObject).transform;
        var pages = new List<GameObject>();
        for (int i = 0; i < menu.ItemCoins.Length; i++)
        {
            var page = Obj("ShopPage" + i, pager.Scroll, 800 * i, 0, 800, 700);
            pages.Add(page);
            var item = page.AddComponent<ShopItem>();
            item.idItem = i;
            item.MainShop = menu;
            Label("ShopItemCoins" + i, page.transform, menu.ItemCoins[i].ToString(), 0, 200);
            // Only the page at index 2 has its offer panel active, showing 49000 and 30%; the
            // other pages keep an inactive panel with empty labels.
            item.OfferPanel = Obj("ShopOffer" + i, page.transform, 0, 0, 400, 150, i == 2);
            item.NewCostItem = Label("ShopOfferCost" + i, item.OfferPanel.transform, i == 2 ? "49000" : "");
            item.discontPercentItem = Label("ShopOfferPercent" + i, item.OfferPanel.transform, i == 2 ? "30%" : "");
            Btn("BuyBtn" + i, page.transform, item.PurchaseBtn, 0, -250);
        }
        pager.PageNavItems = pages.ToArray();
        Btn("ShopCloseBtn", menu.RootObject, menu.OnCancelClick, 350, 400);
        return menu;
    }

    static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float w = 100, float h = 100, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        var rect = go.GetComponent<RectTransform>();
        // Passing false makes the position and size set next local to the parent.
        rect.SetParent(parent, false);
        rect.localPosition = new Vector3(x, y, 0);
        rect.sizeDelta = new Vector2(w, h);
        // Objects start active unless asked otherwise, and anything later built under a hidden
        // object stays hidden with it.
        if (!active)
            go.SetActive(false);
        return go;
    }

    static Sprite Sprite(string name)
    {
        // An empty or null name gives null without a Resources lookup, and so does a name with no
        // matching sprite.
        return string.IsNullOrEmpty(name) ? null : Resources.Load<Sprite>(name);
    }

    static Text Label(string name, Transform parent, string text, float x = 0, float y = 0)
    {
        // Labels are 400 by 80.
        var label = Obj(name, parent, x, y, 400, 80).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Img(string name, Transform parent, string sprite, float x = 0, float y = 0, float w = 100, float h = 100)
    {
        var img = Obj(name, parent, x, y, w, h).AddComponent<Image>();
        img.sprite = Sprite(sprite);
        return img;
    }

    static Button Btn(string name, Transform parent, UnityAction onClick, float x, float y)
    {
        // The button's image uses a sprite with the button's own name, so Screen prints img=<name>
        // for it when that sprite exists; buttons are 200 by 100 and get exactly one listener
        // here.
        var btn = Img(name, parent, name, x, y, 200, 100).gameObject.AddComponent<Button>();
        btn.onClick.AddListener(onClick);
        return btn;
    }

    static ParticleSystem Particles(string name, Transform parent)
    {
        // A bare particle system with default settings on a 100 by 100 object at the parent's
        // origin.
        return Obj(name, parent).AddComponent<ParticleSystem>();
    }
}
