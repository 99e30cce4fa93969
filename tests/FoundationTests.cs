/*
 * Checks the game's foundation layer through the Scene base class helpers. Make builds a component
 * and runs a setup lambda on it, Frames advances time, Logged captures log output and Json builds
 * hashtables from single-quoted JSON. Each test drives one area through its public members and
 * compares the results with expected values: audio, saved settings, room and gambler parsing,
 * poker combinations, unit display data, gold formatting, achievements, localization, loading
 * screens, a Facebook request action, WebSocket close frames and small view components. Several
 * steps read shared singletons and PlayerPrefs, so a value set earlier, such as the locale, is
 * read back later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using WebSocketSharp;
using Xunit;

public class FoundationTests : Scene
{
    /// <summary>
    /// Clips are looked up by name in these tests, so a clip with only its name set is enough.
    /// </summary>
    static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    /// <summary>
    /// The music AudioSource is the one added to the manager's own object, and the two extra
    /// sources receive one-shot sound effects.
    /// </summary>
    [Fact]
    public void AudioKeepsVolumesPlaysRoundRobinAndFadesMusic()
    {
        // Music volume is stored before the manager exists, and the assertion below expects the
        // manager to apply it to the music source at start-up.
        PlayerPrefs.SetFloat("_musicVolume", 0.5f);
        var sources = new[] { new GameObject().AddComponent<AudioSource>(), new GameObject().AddComponent<AudioSource>() };
        var go = new GameObject("Audio");
        // The object stays inactive while bgm, sound lists and sources are assigned, so they are
        // in place when it wakes on SetActive(true).
        go.SetActive(false);
        AudioSource music = go.AddComponent<AudioSource>();
        AudioManager audio = go.AddComponent<AudioManager>();
        audio.bgm = new[] { Clip("lobby"), Clip("battle") };
        audio.sound = new[] { Clip("click") };
        // click appears in both lists and roar only in unitSound, so a lookup by name has to reach
        // unit sounds too.
        audio.unitSound = new[] { Clip("click"), Clip("roar") };
        audio.soundSource = sources;
        go.SetActive(true);

        Assert.Same(audio, MonoSingleton<AudioManager>.instance);
        Assert.Equal(0.5f, music.volume);
        audio.SoundsVolume = 0.8f;
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("_soundsVolume"));
        // Three plays alternate sources: click goes to source 0, roar to source 1, and click back
        // to source 0.
        audio.PlaySound("click");
        audio.PlaySound("roar");
        audio.PlaySound("click");
        Assert.Equal(new[] { "click", "click" }, sources[0].oneShots.ConvertAll(c => c.name));
        Assert.Equal("roar", sources[1].oneShots[0].name);

        audio.PlayBGM("lobby");
        Assert.Equal("lobby", music.clip.name);
        Assert.True(music.isPlaying && music.loop);
        // SemiFade trace: from 0.5, after 0.5 s the volume is 0.5 - 0.0875 = 0.4125, and after 1 s
        // it is 0.325, a fall of 0.175 per second over this span.
        audio.SemiFade();
        Frames(2, 0.25f);
        Assert.Equal(0.5f - 0.175f * 0.5f, music.volume, 3);
        Frames(2, 0.25f);
        Assert.Equal(0.325f, music.volume, 3);

        // Switching tracks during a fade keeps the old clip for at least 0.75 s. By 2.25 s the new
        // clip plays at the full stored volume of 0.5.
        audio.PlayBGM("battle");
        Frames(3, 0.25f);
        Assert.Equal("lobby", music.clip.name);
        Frames(6, 0.25f);
        Assert.Equal("battle", music.clip.name);
        Assert.Equal(0.5f, music.volume, 3);
    }

    /// <summary>
    /// Volume 0 and unknown names must not reach the source, and null entries in the clip arrays
    /// have to be passed over without failing.
    /// </summary>
    [Fact]
    public void AudioPlaysNothingAtZeroVolumeOrForAnUnknownSound()
    {
        var source = new GameObject().AddComponent<AudioSource>();
        AudioManager audio = Make<AudioManager>(a =>
        {
            a.gameObject.AddComponent<AudioSource>();
            a.bgm = new AudioClip[0];
            a.sound = new[] { Clip("click"), null };
            a.unitSound = new[] { null, Clip("roar") };
            a.soundSource = new[] { source };
        });
        audio.PlaySound("click", 0f);
        Assert.Contains("(missing) sound file is null", Logged(() => audio.PlaySound("missing")));
        Assert.Empty(source.oneShots);
        // roar exists only in unitSound, whose first entry is null, so this single one-shot shows
        // the lookup gets past the null.
        audio.PlaySound("roar");
        Assert.Single(source.oneShots);
        audio.MusicVolume = 0.25f;
        Assert.Equal(0.25f, audio.audio.volume);
    }

    [Fact]
    public void PersistenceKeepsSettingsAcrossAReloadAndResetsTheDailyAdCounter()
    {
        PersistenceManager settings = AutoSingleton<PersistenceManager>.Instance;
        // The default UI size sits at the slider midpoint 0.5, and slider 1 maps to a UI size of
        // 1.2, as read back after the reload.
        Assert.Equal(0.5f, GameUtil.GetUISizeSliderValue(settings.UISize), 3);
        settings.UISize = GameUtil.GetUISizeFromSliderValue(1f);
        settings.GuestID = "guest-7";
        settings.Locale = (int)LocaleType.ko;
        settings.Reviewed = true;
        settings.ComebackLobby = 2;
        settings.Save();

        // Engine.Reset drops the singletons and PlayerPrefs is pointed at its own path again, so
        // the values asserted below must come back from what Save wrote.
        Engine.Reset();
        PlayerPrefs.path = PlayerPrefs.path;
        settings = AutoSingleton<PersistenceManager>.Instance;
        Assert.Equal(1.2f, settings.UISize, 3);
        Assert.Equal("guest-7", settings.GuestID);
        Assert.Equal(LocaleType.ko, (LocaleType)settings.Locale);
        Assert.True(settings.Reviewed);
        // The guest nickname flag was never set and keeps its default false.
        Assert.False(settings.IsGuestEditNickname);
        Assert.Equal(2, settings.ComebackLobby);

        // The video ad counter is per day. A stored date of yesterday makes the getter return 0
        // and stamp today's date in yyyy-MM-dd form.
        settings.ChartBoostVideoAds = 3;
        Assert.Equal(3, settings.ChartBoostVideoAds);
        PlayerPrefs.SetString("_last_chart_boost_video_ads", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"));
        Assert.Equal(0, settings.ChartBoostVideoAds);
        Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), PlayerPrefs.GetString("_last_chart_boost_video_ads"));
    }

    [Fact]
    public void RoomAndGamblersComeFromServerDataAndPartialUpdates()
    {
        // Gambler a is nested under its own info key while b is flat, and both shapes must parse.
        // The trailing _end_ in seqs is dropped from the list.
        var room = new GameRoomInfo(Json("{'pot':500,'state':'request_bet','round':2,'pos':[1,2],'seqs':['a','b','_end_']," +
            "'info':{'a':{'info':{'social_id':'a','state':'raise','gold':900,'sat':true}},'b':{'social_id':'b','hidethumb':0,'cards':[{'damage':3}]}}}"));
        Assert.Equal(GameRoomInfo.GameState.RequestBet, room.state);
        Assert.Equal(new List<string> { "a", "b" }, room.seqs);
        Gambler a = room.info["a"];
        Assert.Equal(Gambler.GamblerState.raise, a.state);
        Assert.Equal(900, a.gold);
        // a gives no hidethumb and reads as true, while b's 0 reads as false.
        Assert.True(a.sat && a.hidethumb);
        Assert.False(room.info["b"].hidethumb);
        Assert.Single(room.info["b"].cards);
        // Starting positions are taken from pos [1,2] here, and the later partial update with pos
        // [3] must leave them at two.
        room.SetStartingPos();

        // With true as the second argument the update merges. The same Gambler object is kept and
        // only its gold changes, pot takes 700, state stays RequestBet because it is absent, and
        // round falls to 0. infoArray holds only the one gambler sent, while info still holds
        // both.
        room.SetGameRoomInfo(Json("{'pot':700,'pos':[3],'info':{'a':{'info':{'gold':800}}}}"), true);
        Assert.Same(a, room.info["a"]);
        Assert.Equal(800, a.gold);
        Assert.Equal(Gambler.GamblerState.raise, a.state);
        Assert.Equal(700, room.pot);
        Assert.Equal(GameRoomInfo.GameState.RequestBet, room.state);
        Assert.Equal(0, room.round);
        Assert.Equal(2, room.startingPos.Count);
        Assert.Single(room.infoArray);
        Assert.Equal(2, room.info.Count);
    }

    [Fact]
    public void RoomAndGamblerDefaultsAndUnknownValues()
    {
        // An empty table yields state Begin and id "0.0", and the server state areyouready maps to
        // Wait.
        var room = new GameRoomInfo(new Hashtable());
        Assert.Equal(GameRoomInfo.GameState.Begin, room.state);
        Assert.Equal("0.0", room.id);
        room.SetGameRoomInfo(Json("{'state':'areyouready'}"), true);
        Assert.Equal(GameRoomInfo.GameState.Wait, room.state);

        // An unknown state falls back to ready and a non-numeric gold falls back to 0.
        var gambler = new Gambler(Json("{'state':'dancing','gold':'lots'}"));
        Assert.Equal(Gambler.GamblerState.ready, gambler.state);
        Assert.Equal(0, gambler.gold);
        gambler.SetVault(Json("{'vault0':[{'id':'v1','damage':4,'attribute':'Rage'}]}"));
        Assert.Equal(UNIT_TYPE.RAGE, gambler.Vault0[0].attribute);
        // An empty vault table clears Vault0 rather than keeping the earlier entry.
        gambler.SetVault(new Hashtable());
        Assert.Empty(gambler.Vault0);

        // Lowercase human yields NONE, while the capitalised Rage and Demon used elsewhere map to
        // their types.
        Assert.Equal(UNIT_TYPE.NONE, JsonData.DATA.GetUnitTypeFromString("human"));
        Assert.Equal(9, new Weapon("axe", Json("{'damage':9}")).damage);
        // A missing min_damage reads as 0.
        var unitBase = new UnitBase("imp", Json("{'attribute':'Demon','max_damage':6}"));
        Assert.Equal(UNIT_TYPE.DEMON, unitBase.attribute);
        Assert.Equal(0, unitBase.minDamage);
        Assert.Equal(6, unitBase.maxDamage);
    }

    /// <summary>
    /// Alternates Human and Demon attributes by index, so no hand can be a flush and only the
    /// damage values decide the result.
    /// </summary>
    static string Combo(params int[] damages)
    {
        var units = new List<Unit>();
        foreach (int d in damages) units.Add(MakeUnit(d, units.Count % 2 == 0 ? "Human" : "Demon"));
        return GameUtil.CalculateCombination(units);
    }

    [Fact]
    public void CombinationsRanksAndUnitOrder()
    {
        Assert.Equal("ONEPAIR", Combo(7, 7, 2));
        Assert.Equal("TWOPAIR", Combo(7, 7, 9, 9));
        Assert.Equal("TRIPLE", Combo(7, 7, 7));
        Assert.Equal("FULLHOUSE", Combo(2, 2, 2, 5, 5));
        Assert.Equal("FOURCARD", Combo(3, 3, 3, 3, 9));
        // A straight is found regardless of order: 7,3,5,4,6 covers 3 to 7. Two units without a
        // pair give an empty string.
        Assert.Equal("STRAIGHT", Combo(7, 3, 5, 4, 6));
        Assert.Equal(string.Empty, Combo(2, 3));
        // All five share MakeUnit's default attribute, so 2,9,4,11,13 is a flush. Replacing three
        // values makes 2,3,4,5,6 consecutive and turns it into a straight flush.
        var flush = new List<Unit> { MakeUnit(2), MakeUnit(9), MakeUnit(4), MakeUnit(11), MakeUnit(13) };
        Assert.Equal("FLUSH", GameUtil.CalculateCombination(flush));
        flush[1] = MakeUnit(3);
        flush[3] = MakeUnit(5);
        flush[4] = MakeUnit(6);
        Assert.Equal("STRAIGHTFLUSH", GameUtil.CalculateCombination(flush));

        // Both 1 and 14 print as A, and 0 prints nothing.
        Assert.Equal("A", Unit.GetUnitDamageForPoker(1));
        Assert.Equal("A", Unit.GetUnitDamageForPoker(14));
        Assert.Equal("J", Unit.GetUnitDamageForPoker(11));
        Assert.Equal(string.Empty, Unit.GetUnitDamageForPoker(0));
        Assert.Equal("7", MakeUnit(7).unitDamageForPoker);

        // An ace given as 1 outranks 13. Between aces, 14 Human ranks below 1 Rage, so the
        // attribute decides there. Equal units are not greater.
        Assert.True(MakeUnit(1) > MakeUnit(13));
        Assert.True(MakeUnit(13) < MakeUnit(1));
        Assert.True(MakeUnit(14, "Human") < MakeUnit(1, "Rage"));
        Assert.False(MakeUnit(5) > MakeUnit(5));

        // Sorting with Unit.sc orders by damage, highest first. Of the two 9s, the
        // default-attribute unit stays ahead of the Demon one, and the combo and debuff extras do
        // not move their units.
        var vault = new List<Unit> { MakeUnit(9), MakeUnit(5, "Rage", ",'combo':5"), MakeUnit(9, "Demon"), MakeUnit(12, "Human", ",'debuff':4") };
        vault.Sort(Unit.sc);
        Assert.Equal(new[] { 12, 9, 9, 5 }, vault.ConvertAll(u => u.damage));
        Assert.Equal(UNIT_TYPE.DEMON, vault[2].attribute);
    }

    [Fact]
    public void CombinationEdgeCases()
    {
        Assert.Equal("ONEPAIR", Combo(2, 2, 4, 4, 6, 6));
        Assert.Equal(string.Empty, Combo(8, 8, 8, 8, 8));
        Assert.Equal("TRIPLE", Combo(2, 2, 2, 5));
        var mixed = new List<Unit> { MakeUnit(2), MakeUnit(9), MakeUnit(4), MakeUnit(11), MakeUnit(13), MakeUnit(6, "Rage") };
        Assert.Equal(string.Empty, GameUtil.CalculateCombination(mixed));
    }

    [Fact]
    public void UnitDerivedNamesAndColors()
    {
        Unit unit = MakeUnit(12, "Nature", ",'combo':3,'_protected':true,'name':'Wild Boar'");
        Assert.Equal("nature_wildboar", unit.GetUnitIconFromUnitName());
        Assert.Equal("nature_card", unit.attributeCard);
        Assert.Equal("icon_nature", unit.attributeIcon);
        Assert.Equal("N", unit.unitTypeThumb);
        Assert.Equal(1f, unit.damageRate, 3);
        Assert.True(unit.is_shield);
        Assert.Equal("wildboar", unit.name);
        Assert.Equal(string.Empty, unit.ability);
        Assert.Equal(17f / 255f, unit.unitTypeThumbColor.r, 3);
        Assert.Equal("[11760C]x[-]", Unit.GetNGUIColorString(UNIT_TYPE.NATURE, "x"));
        Assert.Equal(string.Empty, Unit.GetNGUIColorString(UNIT_TYPE.NONE, "x"));
    }

    /// <summary>
    /// Values below 1000 keep the empty coloured suffix, and 0 has no markup. Below 10 of a unit
    /// one decimal is kept and cut rather than rounded, so 1290 gives 1.2K and 9990 gives 9.9K.
    /// From 10 up no decimal shows, so 12345 gives 12K.
    /// </summary>
    [Fact]
    public void GoldIsShownInKmbtAndKmbTestShowsItsInput()
    {
        Assert.Equal("0", GameUtil.GetValueKMBStyle(0));
        Assert.Equal("999[FBBB0F][-]", GameUtil.GetValueKMBStyle(999));
        Assert.Equal("1.2[FBBB0F]K[-]", GameUtil.GetValueKMBStyle(1290));
        Assert.Equal("9.9[FBBB0F]K[-]", GameUtil.GetValueKMBStyle(9990));
        Assert.Equal("12[FBBB0F]K[-]", GameUtil.GetValueKMBStyle(12345));
        Assert.Equal("12[FBBB0F]M[-]", GameUtil.GetValueKMBStyle(12345678));
        Assert.Equal("45[FBBB0F]B[-]", GameUtil.GetValueKMBStyle(45000000000));
        double mantissa;
        string exponent;
        // The out overload also returns the uncut mantissa 5.678 and the suffix letter.
        Assert.Equal("5.6[FBBB0F]T[-]", GameUtil.GetValueKMBStyle(5678000000000, out mantissa, out exponent));
        Assert.Equal("T", exponent);
        Assert.Equal(5.678, mantissa, 6);

        KMBTest kmb = Make<KMBTest>(k => { k.input = Child(k.transform).AddComponent<UIInput>(); k.result = Child(k.transform).AddComponent<UILabel>(); });
        // A marker pref is set first because OnChangedValue is expected to clear PlayerPrefs as
        // well as format the input.
        PlayerPrefs.SetInt("kept", 1);
        kmb.input.value = "1290";
        kmb.OnChangedValue();
        Assert.Equal("1.2[FBBB0F]K[-]", kmb.result.text);
        Assert.False(PlayerPrefs.HasKey("kept"));
    }

    [Fact]
    public void AchievementCountsToItsGoalAndReportsProgress()
    {
        // Off Android the apple id is the one reported.
        var achievement = new UserAchievement(Json("{'id':4,'count_type':'win','goal':3,'type':'gold','value':100,'apple':'ach.win3','google':'g.win3'}"));
        Social.progress.Clear();
        // Counts below the goal of 3 report nothing. Setting 5 is clamped to 3 and reports 100
        // under ach.win3.
        achievement.count = 2;
        Assert.Empty(Social.progress);
        string log = Logged(() => achievement.count = 5);
        Assert.Equal(3, achievement.count);
        Assert.Equal(100, Social.progress["ach.win3"]);
        Assert.Contains("CallbackSendProgress ID : ach.win3 isUpdated : True", log);

        // The platform is read at construction, so switching back right away still leaves the
        // google id in place.
        Application.platform = RuntimePlatform.Android;
        var android = new UserAchievement(Json("{'id':2,'goal':1,'google':'g.first'}"));
        Application.platform = RuntimePlatform.LinuxPlayer;
        Assert.Equal("g.first", android.achievement_id);
        // A complete achievement sorts ahead of the one still counting.
        android.SetState(UserAchievement.State.complete);
        var list = new List<UserAchievement> { achievement, android };
        list.Sort(UserAchievement.sc);
        Assert.Same(android, list[0]);
    }

    [Fact]
    public void LabelsFollowTheLanguageAndLoadingShowsAdvice()
    {
        var fonts = new[] { new Font { name = "en" }, new Font { name = "ko" } };
        AutoSingleton<LocalizationManager>.Instance.fonts = fonts;
        UILabel label = null, plain = null;
        UILocalizationChanger changer = Make<UILocalizationChanger>(c =>
        {
            label = Child(c.transform).AddComponent<UILabel>();
            label.fontSize = 25;
            plain = Child(c.transform).AddComponent<UILabel>();
            c.uiLabels = new[] { label, plain };
            c.localeKeys = new[] { "tu.skipPopup" };
            c.uiLabelsForFontChange = new UILabel[0];
            c.exceptCommonEffect = new[] { plain };
        });
        // One frame lets the changer apply the key to the first label, along with the first font
        // and a Shadow of distance 1. The second label has no key, and because it is in
        // exceptCommonEffect it gets no effect.
        Frames(1);
        Assert.Equal("Skip the tutorial?", label.text);
        Assert.Same(fonts[0], label.trueTypeFont);
        Assert.Equal(UILabel.Effect.Shadow, label.effectStyle);
        Assert.Equal(1f, label.effectDistance.x, 3);
        Assert.Equal(UILabel.Effect.None, plain.effectStyle);

        // ChangeLanguage swaps the text and the font, and writes the locale into
        // PersistenceManager.
        LocalizationManager.Instance.ChangeLanguage(LocaleType.ko);
        Assert.Equal("튜토리얼을 건너뛸까요?", label.text);
        Assert.Same(fonts[1], label.trueTypeFont);
        Assert.Equal((int)LocaleType.ko, AutoSingleton<PersistenceManager>.Instance.Locale);
        bool? reported = null;
        // The handler is added after the ko switch, so only the fr call reports it. That call
        // reports false and leaves the Korean text in place.
        LocalizationManager.OnChangedLanguage += s => reported = s;
        LocalizationManager.Instance.ChangeLanguage(LocaleType.fr);
        Assert.False(reported);
        Assert.Equal("튜토리얼을 건너뛸까요?", label.text);
        // Unknown keys come back unchanged.
        Assert.Equal("no.such.key", LocalizationManager.Instance.Locale("no.such.key"));

        Loading loading = Make<Loading>(l => l.lbLoading = Child(l.transform).AddComponent<UILabel>());
        loading.ChangeAdvice();
        Assert.Contains(loading.lbLoading.text, LocalizationManager.Instance.adviceList);
    }

    [Fact]
    public void ServerLoadingSendsItsOwnEventsAndSwitchesTheInputBlock()
    {
        Collider block = new GameObject().AddComponent<Collider>();
        // The input block starts disabled. The three Show and Hide calls forward events of the
        // same names to the FSM in call order.
        ServerLoading loading = Make<ServerLoading>(s => { s.pmf = s.gameObject.AddComponent<PlayMakerFSM>(); s.inputBlock = block; });
        Assert.False(block.enabled);
        loading.ShowServerLoading();
        loading.ShowServerLoadingWithoutBlocker();
        loading.HideServerLoading();
        Assert.Equal(new[] { "ShowServerLoading", "ShowServerLoadingWithoutBlocker", "HideServerLoading" }, loading.pmf.sentEvents);
        loading.EnableInputBlock();
        Assert.True(block.enabled);
        // With no block set, DisableInputBlock logs instead of failing.
        loading.inputBlock = null;
        Assert.Contains("inputBlock is null.", Logged(loading.DisableInputBlock));
    }

    [Fact]
    public void AppRequestNeedsWritePermission()
    {
        var action = new AppRequest { title = "Join", message = "Play with me", onSuccess = new FsmEvent("ok"), onError = new FsmEvent("error") };
        FacebookAndroid.lastDialog = null;
        // Without the global hasWritePermissions flag the action sends onError, finishes and opens
        // no dialog. With the flag it sends onSuccess and opens the apprequests dialog carrying
        // the message.
        FsmVariables.GlobalVariables.GetFsmBool("hasWritePermissions").Value = false;
        action.OnEnter();
        Assert.Equal("error", action.Fsm.events[0].Name);
        Assert.True(action.Finished);
        Assert.Null(FacebookAndroid.lastDialog);

        action = new AppRequest { title = "Join", message = "Play with me", onSuccess = new FsmEvent("ok"), onError = new FsmEvent("error") };
        FsmVariables.GlobalVariables.GetFsmBool("hasWritePermissions").Value = true;
        action.OnEnter();
        Assert.Equal("ok", action.Fsm.events[0].Name);
        Assert.Equal("apprequests", FacebookAndroid.lastDialog);
        Assert.Equal("Play with me", FacebookAndroid.lastParameters["message"]);
    }

    [Fact]
    public void CloseEventArgsReadTheCloseFrame()
    {
        // The first two bytes are the big-endian status code, 0x03E8 = 1000, and the rest is the
        // reason text. A one-byte payload is too short for a code and gives 1005 with an empty
        // reason.
        var close = new CloseEventArgs(new PayloadData(new byte[] { 0x03, 0xE8, (byte)'b', (byte)'y', (byte)'e' }));
        Assert.Equal(1000, close.Code);
        Assert.Equal("bye", close.Reason);
        var bare = new CloseEventArgs(new PayloadData(new byte[] { 0x03 }));
        Assert.Equal(1005, bare.Code);
        Assert.Equal(string.Empty, bare.Reason);
        Assert.Equal("refused", new ErrorEventArgs("refused").Message);
    }

    [Fact]
    public void SmallViews()
    {
        // A UITexture target scrolls its uvRect position, while width and height stay at 2 and 3.
        UVScroller scroller = Make<UVScroller>(u => u.targetUITexture = u.gameObject.AddComponent<UITexture>());
        scroller.targetUITexture.uvRect = new Rect(0.5f, 0.5f, 2f, 3f);
        Frames(3, 0.25f);
        Assert.Equal(new[] { 0.375f, 0.375f, 2f, 3f }, new[] { scroller.targetUITexture.uvRect.x, scroller.targetUITexture.uvRect.y, scroller.targetUITexture.uvRect.width, scroller.targetUITexture.uvRect.height });
        Frames(5, 0.25f);
        Assert.Equal(0f, scroller.targetUITexture.uvRect.x);
        // A renderer target moves the _MainTex offset instead: speedY -0.5 over one 0.25 s frame
        // gives -0.125.
        UVScroller onRenderer = Make<UVScroller>(u => { u.targetRenderer = u.gameObject.AddComponent<Renderer>(); u.speedY = -0.5f; });
        Frames(1, 0.25f);
        Assert.Equal(-0.125f, onRenderer.targetRenderer.material.GetTextureOffset("_MainTex").y);

        UIWidget first = null, second = null;
        GamblerProfileGreyOut grey = Make<GamblerProfileGreyOut>(g =>
        {
            first = Child(g.transform).AddComponent<UISprite>();
            first.color = Color.red;
            second = Child(first.transform).AddComponent<UILabel>();
        });
        // Grey-out halves the nested label's white to a red of 0.5. MakeClear and ResetGame both
        // restore the colours held before: red on the sprite and white on the label.
        grey.MakeGreyOut();
        Assert.Equal(0.5f, second.color.r);
        grey.MakeClear();
        Assert.Equal(Color.red, first.color);
        Assert.Equal(Color.white, second.color);
        grey.MakeGreyOut();
        grey.ResetGame();
        Assert.Equal(Color.red, first.color);
        Assert.Equal(Color.white, second.color);

        var thumb = new Texture2D(2, 2) { name = "human_fireimp" };
        // Thumbs are found by texture name, and the null entry is passed over. An empty key and an
        // unmatched key each log, and the empty key returns null.
        UnitThumbLinker linker = Make<UnitThumbLinker>(l => l.unitThumbs = new[] { thumb, null });
        Frames(1);
        Assert.Same(thumb, AutoSingleton<UnitThumbLinker>.Instance.GetUnitThumbTexture("human_fireimp"));
        Assert.Contains("unitKey is null.", Logged(() => Assert.Null(linker.GetUnitThumbTexture(""))));
        Assert.Contains("unitThumb is not matching", Logged(() => linker.GetUnitThumbTexture("rage_none")));

        // The sleep timeout is reset first, so the NeverSleep seen after one frame comes from
        // ScreenOffBlock.
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
        Make<ScreenOffBlock>();
        Frames(1);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);

        // A zone at UTC-9:30 gives a half-hour offset to check in the logged string. The cache is
        // cleared both times so the following steps see the host zone again.
        Environment.SetEnvironmentVariable("TZ", "Pacific/Marquesas");
        TimeZoneInfo.ClearCachedData();
        string log = Logged(() => Assert.NotNull(AutoSingleton<TimeInfoUtil>.Instance));
        Environment.SetEnvironmentVariable("TZ", null);
        TimeZoneInfo.ClearCachedData();
        Assert.Contains("UTC offset string : -09:30", log);

        // The banner calls run with isMobilePlatform false and must simply return.
        AdMobManager ads = AutoSingleton<AdMobManager>.Instance;
        Frames(1);
        ads.ShowAdBanner();
        ads.HideAdBanner();
        Assert.False(Application.isMobilePlatform);
    }
}
