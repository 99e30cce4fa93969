using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BattleTests : Scene
{
    /// <summary>
    /// Builds a UnitInfo whose widget fields each point at a fresh child, with uiParent set to the
    /// card's own GameObject; parent, when given, places the card under a profile.
    /// </summary>
    static UnitInfo MakeUnitInfo(Transform parent = null)
    {
        return Make<UnitInfo>(u =>
        {
            u.uiParent = u.gameObject;
            // Created but not assigned to a field: the card test finds it by this name under
            // uiParent and expects a unit from the vault to switch it on.
            Child(u.transform, "collectableUnitEffect");
            u.imgUnit = Child(u.transform).AddComponent<UITexture>();
            u.imgTribe = Child(u.transform).AddComponent<UISprite>();
            u.lbDamage = Child(u.transform).AddComponent<UILabel>();
            u.lbComboDamage = Child(u.transform).AddComponent<UILabel>();
            u.lbTotalDamage = Child(u.transform).AddComponent<UILabel>();
            u.effectCombo = Child(u.transform, "combo");
            u.effectTurn = Child(u.transform, "turn");
            // Starts hidden, so the tie test's check that it is active shows that
            // ShowWinnerTurnEffect turned it on.
            u.effectTurn.SetActive(false);
            u.imgVictoryMark = Child(u.transform).AddComponent<UISprite>();
            u.imgXMark = Child(u.transform).AddComponent<UISprite>();
            u.panel = u.gameObject.AddComponent<UIPanel>();
        }, parent);
    }

    /// <summary>
    /// Builds a profile for socialId with the given number of unit cards; the nickname "Nick " + id
    /// and thumb "face_" + id are the values the winner popup test reads back.
    /// </summary>
    static GamblerProfile Profile(string socialId, int units)
    {
        return Make<GamblerProfile>(p =>
        {
            p.gambler = new Gambler(Json("{'social_id':'" + socialId + "','nickname':'Nick " + socialId + "','thumb':'face_" + socialId + "'}"));
            p.unitInfos = new UnitInfo[units];
            for (int i = 0; i < units; i++)
            {
                p.unitInfos[i] = MakeUnitInfo(p.transform);
                // Cards are spaced 100 apart on x, so card i sits at i * 100; the tie test expects
                // the unit circle at 300, the position of card 3.
                p.unitInfos[i].transform.localPosition = new Vector3(i * 100, 0, 0);
            }
            p.effectUnitSelect = Child(p.transform, "select");
            p.effectUnitCircle = Child(p.transform, "circle");
            // The events recorded on this FSM show which animations the tie code asked for.
            p.pmf = p.gameObject.AddComponent<PlayMakerFSM>();
            p.lbMiniUnitCombo = Child(p.transform).AddComponent<UILabel>();
        });
    }

    /// <summary>
    /// One row of battle results: who played, the damage, the tribe attribute and an optional hint.
    /// </summary>
    static Hashtable Result(string socialId, int damage, string attribute, string hint = "")
    {
        return Json("{'social_id':'" + socialId + "','damage':" + damage + ",'attribute':'" + attribute + "','hint':'" + hint + "'}");
    }

    /// <summary>
    /// Winner w has four cards and loser l three; the results mix both players, a third id x and
    /// equal damages, and the logged indexes plus the later checks fix the chosen winning card as
    /// unitInfos[3].
    /// </summary>
    [Fact]
    public void TieBattlePicksEachBestUnitAndShowsTheWinnersEffects()
    {
        GamblerProfile winner = Profile("w", 4), loser = Profile("l", 3);
        MonoSingleton<GambleManager>.instance.gamblerProfiles = new[] { winner, Make<GamblerProfile>(), loser };
        BattleManager battle = Make<BattleManager>(b =>
        {
            b.winnerID = "w";
            b.winnerGambler = winner;
            // With this hint, ShowTieWinningDesc puts the higher-rank message on
            // lbBattleIndicator, as asserted below.
            b.hint_221 = "HIGH_RANK";
            b.lbBattleIndicator = Child(b.transform).AddComponent<UILabel>();
            b.battleIndicatorFSM = b.gameObject.AddComponent<PlayMakerFSM>();
        });
        Frames(1);
        var results = new ArrayList { Result("w", 30, "Human"), Result("l", 40, "Human"), Result("w", 50, "Human"), Result("w", 50, "Rage"),
            Result("l", 99, "Demon", "SAME"), Result("l", 45, "Demon"), Result("x", 10, "Human"), Result("l", 99, "Rage") };
        var tie = Make<TieBattleManager>();
        // SetTieData's choices are read from the log lines it writes, captured with Logged.
        string log = Logged(() => tie.SetTieData(results));
        Assert.Contains("Tie Winner Index : 4", log);
        Assert.Contains("Tie Loser Index : l : 6", log);

        tie.ShowGrandUnitInfo();
        tie.ShowUnitCircle();
        tie.ShowUnitSelectEffect();
        tie.ShowTieVictoryDefeatMark();
        tie.GetAnimateVictory();
        tie.LookAtVictor();
        tie.ShowWinnerTurnEffect();
        tie.ShowTieWinningDesc();
        // Four frames let the shown effects and the victory mark's fade-in reach their end values
        // before the checks.
        Frames(4);
        UnitInfo chosen = winner.unitInfos[3];
        Assert.Equal(58, chosen.panel.depth);
        Assert.True(winner.effectUnitCircle.activeSelf && winner.effectUnitSelect.activeSelf);
        // 3 * 100, from Profile: the circle has moved onto the chosen card.
        Assert.Equal(300f, winner.effectUnitCircle.transform.localPosition.x);
        Assert.True(chosen.imgVictoryMark.gameObject.activeSelf);
        Assert.Equal(1f, chosen.imgVictoryMark.alpha);
        // Card 2 stays unmarked, so only the chosen card gets the victory mark.
        Assert.False(winner.unitInfos[2].imgVictoryMark.gameObject.activeSelf);
        // The winner's FSM received Victory and then LookAtVictor, and nothing else.
        Assert.Equal(new[] { "Victory", "LookAtVictor" }, winner.pmf.sentEvents);
        Assert.Equal("The higher rank wins the tie!", battle.lbBattleIndicator.text);
        Assert.True(chosen.effectTurn.activeSelf);
        Assert.Equal(new[] { "Show" }, battle.battleIndicatorFSM.sentEvents);

        tie.HideWinnerTurnEffect();
        tie.HideTieVictoryMark();
        tie.HideUnitCircle();
        tie.HideUnitSelectEffect();
        tie.HideGrandUnitInfo();
        Frames(4);
        Assert.Equal(0f, chosen.imgVictoryMark.alpha);
        Assert.False(winner.effectUnitCircle.activeSelf || winner.effectUnitSelect.activeSelf || chosen.effectTurn.activeSelf);
        // Hiding restores the panel depth: 55 again, against 58 while shown.
        Assert.Equal(55, chosen.panel.depth);
    }

    /// <summary>
    /// Runs against a RecordingServer so that the chosen vault unit's request can be read back; the
    /// server URL has to be set before ConnectManager.
    /// </summary>
    [Fact]
    public void BattleVaultListsSortedUnitsWithComboPreviewAndSendsThePick()
    {
        using (var server = new RecordingServer())
        {
            BFServer.serverURL = server.url;
            ConnectManager();
            GamblerProfile me = Profile("me", 0);
            // Two units already in the player's hand; their count must still be two after the
            // vault is listed.
            me.receivedUnitSet = new List<Unit> { MakeUnit(7), MakeUnit(9, "Demon") };
            // Three vault units with damages 9, 3 and 7; only v3 carries an attribute, Nature.
            me.gambler.SetVault(Json("{'vault0':[{'id':'v1','damage':9},{'id':'v2','damage':3},{'id':'v3','damage':7,'attribute':'Nature'}]}"));
            MonoSingleton<GambleManager>.instance.userGamblerProfile = me;
            // A ONEPAIR combo is worth 5, the +5 expected on the rows that show a combo preview.
            Singleton<GameData>.instance.gameData_combo = Json("{'ONEPAIR':5}");
            Singleton<GameData>.instance.onTutorial = false;

            VaultUnitItem row = Make<VaultUnitItem>(v =>
            {
                v.btnVaultunit = v.gameObject.AddComponent<UIButton>();
                v.imgTribe = Child(v.transform).AddComponent<UISprite>();
                v.imgIcon = Child(v.transform).AddComponent<UITexture>();
                v.lbDamage = Child(v.transform).AddComponent<UILabel>();
                v.lbComboDamage = Child(v.transform).AddComponent<UILabel>();
                v.lbTotalDamage = Child(v.transform).AddComponent<UILabel>();
                v.effectComboAbleVault = Child(v.transform, "effect");
                v.tutorialSword = Child(v.transform, "sword");
            });
            VaultUnitSet set = Make<VaultUnitSet>(s =>
            {
                s.vaultUnitItem = row.gameObject;
                s.grid = Child(s.transform).AddComponent<UIGrid>();
                s.btnChooseVaultUnit = Child(s.transform).AddComponent<UIButton>();
                s.gambleManagerFSM = s.gameObject.AddComponent<PlayMakerFSM>();
            });
            UserVaultUI ui = Make<UserVaultUI>(u => { u.myBattleVaultFSM = u.gameObject.AddComponent<PlayMakerFSM>(); u.vaultUnitSetUI = set; });

            // The first call shows the vault (the FSM gets Show) and lists one row per vault unit
            // in vaultUnitItemList.
            ui.ShowHideMyBattleVault();
            var rows = set.vaultUnitItemList.ConvertAll(go => go.GetComponent<VaultUnitItem>());
            // Rows are sorted by damage, ascending: 3 (v2), 7 (v3), 9 (v1).
            Assert.Equal(new[] { "3", "7", "9" }, rows.ConvertAll(r => r.lbDamage.text));
            // The 3-damage row has no combo preview; the other two show the ONEPAIR value, and the
            // same two rows light effectComboAbleVault.
            Assert.Equal(new[] { "", "+5", "+5" }, rows.ConvertAll(r => r.lbComboDamage.text));
            // Row 1 is v3, the only unit with an attribute, so its tribe sprite is nature_card.
            Assert.Equal("nature_card", rows[1].imgTribe.spriteName);
            Assert.Equal(new[] { false, true, true }, rows.ConvertAll(r => r.effectComboAbleVault.activeSelf));
            Assert.Equal(2, me.receivedUnitSet.Count);
            // Nothing is picked yet, so the choose button stays disabled.
            Assert.False(set.btnChooseVaultUnit.isEnabled || ui.IsSelectedVault);

            // Picking row 1 chooses v3, enables the choose button and previews its combo name on
            // the profile's mini label.
            rows[1].OnSelected();
            Assert.True(set.btnChooseVaultUnit.isEnabled && ui.IsSelectedVault);
            Assert.Equal("ONEPAIR", me.lbMiniUnitCombo.text);
            ui.SendPushForced();
            // The request goes out asynchronously, so frames run until the recording server has a
            // choose call; its id is the picked v3.
            Assert.True(FramesUntil(() => server.Params("choose") != null));
            Assert.Equal("v3", server.Params("choose")["id"]);
            Assert.True(me.isVaultUnitUsed);
            // After the send, the vault unit counts as used and the combo preview is cleared.
            Assert.Equal(string.Empty, me.lbMiniUnitCombo.text);

            // A second send with the unit already used; across both sends, the gamble FSM got
            // exactly one event, CommonDex.
            ui.SendPushForced();
            Assert.Equal(new[] { "CommonDex" }, set.gambleManagerFSM.sentEvents);
            // The second toggle hides the vault, giving Show and then Hide.
            ui.ShowHideMyBattleVault();
            Assert.Equal(new[] { "Show", "Hide" }, ui.myBattleVaultFSM.sentEvents);

            // In tutorial mode the rows come from GameData.Vault0 instead of the emptied gambler
            // vault, and only the middle of the three rows is enabled and marked with the tutorial
            // sword.
            Singleton<GameData>.instance.onTutorial = true;
            me.gambler.SetVault(new Hashtable());
            Singleton<GameData>.instance.Vault0 = new List<Unit> { MakeUnit(4), MakeUnit(5), MakeUnit(6) };
            ui.ShowMyBattleVault();
            // onTutorial is cleared again at once, so only ShowMyBattleVault ran in tutorial mode.
            Singleton<GameData>.instance.onTutorial = false;
            rows = set.vaultUnitItemList.ConvertAll(go => go.GetComponent<VaultUnitItem>());
            Assert.Equal(new[] { false, true, false }, rows.ConvertAll(r => r.btnVaultunit.isEnabled && r.tutorialSword.activeSelf));
            // The grid holds just the three new rows; the earlier rows are not left beside them.
            Assert.Equal(3, set.grid.GetChildList().Count);
        }
    }

    [Fact]
    public void UnitCardShowsTheUnitItsComboTheDebuffAndTheVictoryMark()
    {
        // The card is expected to show this exact texture, which Assert.Same checks by reference.
        var thumb = new Texture2D(2, 2) { name = "human_fireimp" };
        Make<UnitThumbLinker>(l => l.unitThumbs = new[] { thumb });
        UnitInfo card = MakeUnitInfo();
        Frames(1);
        // The text after the damage and tribe is added to the unit's JSON: combo 3, and
        // from_vault, which turns on collectableUnitEffect.
        card.SetUnit(new ActiveUnit(MakeUnit(7, "Human", ",'combo':3,'from_vault':true")));
        card.ShowUnitInfo(true);
        Assert.Same(thumb, card.imgUnit.mainTexture);
        Assert.Equal("human_card", card.imgTribe.spriteName);
        Assert.Equal("7", card.lbDamage.text);
        Assert.True(card.uiParent.transform.FindChild("collectableUnitEffect").gameObject.activeSelf);
        card.ShowUnitCombo(true);
        Assert.Equal("+3", card.lbComboDamage.text);
        card.ShowUnitInfo(true);
        Assert.True(card.effectCombo.activeSelf);

        card.SetUnit(new ActiveUnit(MakeUnit(7, "Human", ",'combo':3,'debuff':1")));
        card.ShowUnitDebuff();
        // Debuff 1 takes the combo from 3 to +2 and the total to 7 + 2 = 9, and the combo effect
        // goes off.
        Assert.Equal("+2", card.lbComboDamage.text);
        Assert.Equal("9", card.lbTotalDamage.text);
        Assert.False(card.effectCombo.activeSelf);
        card.SetUnit(new ActiveUnit(MakeUnit(7, "Human", ",'combo':3,'debuff':3")));
        card.ShowUnitDebuff();
        // Debuff 3 cancels the whole combo of 3: after twelve frames the combo label has faded to
        // alpha 0, and the total is the bare damage, 7.
        Frames(12);
        Assert.Equal(0f, card.lbComboDamage.alpha);
        Assert.Equal("7", card.lbTotalDamage.text);

        // The later mark wins: once AnimateShowMark runs, the victory mark is shown and the X mark
        // hidden.
        card.SetMarkAsDefeat();
        card.SetMarkAsVictory();
        card.StartCoroutine(card.AnimateShowMark());
        Frames(4);
        Assert.True(card.imgVictoryMark.gameObject.activeSelf);
        Assert.False(card.imgXMark.gameObject.activeSelf);
        Assert.Equal(1f, card.imgVictoryMark.alpha);

        // ResetGame, sent as a message, clears the victory mark; SetUnit2 takes a Unit directly,
        // and damage 12 is shown as Q.
        card.SendMessage("ResetGame");
        card.SetUnit2(MakeUnit(12, "Rage"));
        card.ShowUnitInfo(true);
        Assert.Equal("Q", card.lbDamage.text);
        Assert.Equal("rage_card", card.imgTribe.spriteName);
        Assert.False(card.imgVictoryMark.gameObject.activeSelf);
    }

    /// <summary>
    /// The card sound goes through a SoundInvoker on the unit and reaches the AudioManager's first
    /// sound source only after the delay.
    /// </summary>
    [Fact]
    public void CardSoundPlaysAfterItsDelay()
    {
        var source = new GameObject().AddComponent<AudioSource>();
        Make<AudioManager>(a =>
        {
            a.gameObject.AddComponent<AudioSource>();
            a.bgm = a.unitSound = new AudioClip[0];
            a.sound = new[] { new AudioClip { name = "cardSound" } };
            a.soundSource = new[] { source };
        });
        UnitInfoInBattle unit = Make<UnitInfoInBattle>(u => u.gameObject.AddComponent<SoundInvoker>());
        // With a half-second delay, nothing has played after three frames, and the cardSound
        // one-shot has played after the fourth.
        unit.PlayCardSound(0.5f);
        Frames(3);
        Assert.Empty(source.oneShots);
        Frames(1);
        Assert.Equal("cardSound", source.oneShots[0].name);
        // Without a SoundInvoker on the unit, the call only logs that the message has no receiver.
        Assert.Contains("has no receiver", Logged(() => { Make<UnitInfoInBattle>().PlayCardSound(0f); Frames(1); }));
    }

    [Fact]
    public void WinnerPopupShowsTheWinnerAndSplitsThePotBetweenTwo()
    {
        WinnerPopup popup = Make<WinnerPopup>(w =>
        {
            w.imgPortrait1 = Child(w.transform).AddComponent<UISprite>();
            w.imgPortrait2 = Child(w.transform).AddComponent<UISprite>();
            w.lbUserName = Child(w.transform).AddComponent<UILabel>();
            w.lbGold = Child(w.transform).AddComponent<UILabel>();
        });
        // The pot is read from the global FSM int totalBet.
        PlayMakerGlobals.Instance.Variables.GetFsmInt("totalBet").Value = 101;
        GamblerProfile first = Profile("a", 0), second = Profile("b", 0);
        popup.SetWinnerPopup(first);
        Assert.Equal(new[] { "face_a", "Nick a", "101" }, new[] { popup.imgPortrait1.spriteName, popup.lbUserName.text, popup.lbGold.text });
        popup.SetWinnersPopup(first, second);
        // Two winners each get 101 / 2 = 50; integer division drops the odd coin.
        Assert.Equal(new[] { "face_a", "face_b", "50" }, new[] { popup.imgPortrait1.spriteName, popup.imgPortrait2.spriteName, popup.lbGold.text });
    }

    /// <summary>
    /// Set by Tutorial: a button the tutorial keeps disabled until it completes.
    /// </summary>
    UIButton lockedButton;

    /// <summary>
    /// Builds a two-step tutorial; GameData's tutorial flag, social id and nickname are set first
    /// because the manager's first pushes carry them.
    /// </summary>
    TutorialManager Tutorial()
    {
        Singleton<GameData>.instance.onTutorial = true;
        Singleton<GameData>.instance.social_id = "me-1";
        Singleton<GameData>.instance.nickname = "Mina";
        lockedButton = new GameObject().AddComponent<UIButton>();
        return Make<TutorialManager>(t =>
        {
            t.gameObject.AddComponent<SoundInvoker>();
            // The tutorial text comes from the Tutorial resource, such as the welcome line checked
            // for step one.
            t.tutorialJson = (TextAsset)Resources.Load("Tutorial");
            t.tutorialInfoUI = Make<TutorialGameUI>(ui =>
            {
                ui.lbTutorialInfo = Child(ui.transform).AddComponent<UILabel>();
                ui.tutorialStep = Child(ui.transform, "step");
                ui.btnTap = Child(ui.transform, "tap");
            });
            t.gambleManagerFSM = new GameObject().AddComponent<PlayMakerFSM>();
            // The battle manager FSM and sub-managers 1 and 4 share one recording FSM; sub-manager
            // 5 gets its own, so its Next events and active state can be checked alone.
            t.battleManagerFSM = t.subBattleManager1FSM = t.subBattleManager4FSM = new GameObject().AddComponent<PlayMakerFSM>();
            t.subBattleManager5FSM = new GameObject().AddComponent<PlayMakerFSM>();
            t.disabledButtons = new[] { lockedButton };
            t.maxStep = 2;
            for (int i = 1; i <= 2; i++)
            {
                TutorialStep step = Child(t.transform, "Step" + i).AddComponent<TutorialStep>();
                step.activatedObject = new[] { new GameObject("arrow" + i) };
                step.disabledButtons = new[] { new GameObject().AddComponent<UIButton>() };
                step.disabledCollider = new Collider[0];
                // Each step waits on the bet button and, when finished, sends one more JSON push.
                step.callbackBetButton = true;
                step.showTapButton = false;
                step.pushJsonCountOnFinishedStep = 1;
            }
        });
    }

    [Fact]
    public void TutorialPushesItsFirstMessagesAndStepsOnTheirCallbacks()
    {
        BFServer server = MonoSingleton<BFServerManager>.instance.GetServer();
        var pushed = new List<Hashtable>();
        // The callback stores the method name in each pushed table so that the order of the pushes
        // can be compared.
        server.setPushCallback((s, method, r, arg) => { r["method"] = method; pushed.Add(r); }, null);
        TutorialManager tutorial = Tutorial();
        // The manager disables its listed buttons as soon as it is made.
        Assert.False(lockedButton.isEnabled);
        Assert.Empty(pushed);
        // Nothing is pushed until a frame passes; then come room_updated and begin, and the room
        // names me-1 as Mina.
        Frames(1);
        Assert.Equal(new[] { "room_updated", "begin" }, pushed.ConvertAll(p => (string)p["method"]));
        Assert.Equal("Mina", new GameRoomInfo((Hashtable)pushed[0]["room"]).info["me-1"].nickname);

        tutorial.GoNextStep();
        TutorialStep step1 = tutorial.transform.FindChild("Step1").GetComponent<TutorialStep>();
        Assert.False(step1.disabledButtons[0].isEnabled);
        Assert.True(step1.activatedObject[0].activeSelf);
        Assert.Equal("Welcome to the table! Let's learn how a game goes.", tutorial.tutorialInfoUI.lbTutorialInfo.text);
        Assert.True(tutorial.tutorialInfoUI.tutorialStep.activeSelf);
        Assert.False(tutorial.tutorialInfoUI.btnTap.activeSelf);
        // NowFsmStep is read from sub-manager 5's state name, so Tuto 3 gives 3, while NowStep is
        // 2 after one GoNextStep.
        tutorial.subBattleManager5FSM.ActiveStateName = "Tuto 3";
        Assert.Equal(3, tutorial.NowFsmStep);
        Assert.Equal(2, tutorial.NowStep);

        tutorial.OnClickedBetButton();
        tutorial.OnClickedBetButton();
        // Only the first bet click advances: sub-manager 5 gets one Next, and the step's arrow and
        // panel are hidden.
        Assert.Equal(new[] { "Next" }, tutorial.subBattleManager5FSM.sentEvents);
        Assert.False(step1.activatedObject[0].activeSelf || tutorial.tutorialInfoUI.tutorialStep.activeSelf);
        Frames(1);
        // After a frame, the push that the finished step sends is the card push.
        Assert.Equal("card", pushed[2]["method"]);
        tutorial.GoNextStep();
        // Going to the next step re-enables the button that step one disabled.
        Assert.True(step1.disabledButtons[0].isEnabled);
    }

    /// <summary>
    /// Completing re-enables the locked button and leaves tutorial mode. It also stores tutorial 1
    /// on the server through set_user, and Next reaches the gamble FSM only after some frames.
    /// </summary>
    [Fact]
    public void CompletingTheTutorialSetsItsFlagOnTheServer()
    {
        using (var server = new RecordingServer())
        {
            BFServer.serverURL = server.url;
            ConnectManager();
            Singleton<GameData>.instance.tutorial = false;
            TutorialManager tutorial = Tutorial();
            tutorial.CompleteTutorial();
            Assert.True(lockedButton.isEnabled);
            Assert.False(Singleton<GameData>.instance.onTutorial);
            Assert.True(FramesUntil(() => tutorial.gambleManagerFSM.sentEvents.Count > 0));
            Assert.Equal(1.0, server.Params("set_user")["tutorial"]);
            Assert.Equal("Next", tutorial.gambleManagerFSM.sentEvents[0]);
            // A second completion sends Next again, so the FSM ends with two events.
            tutorial.CompleteTutorial();
            Assert.True(FramesUntil(() => tutorial.gambleManagerFSM.sentEvents.Count > 1));
            Assert.Equal(2, tutorial.gambleManagerFSM.sentEvents.Count);
        }
    }

    /// <summary>
    /// Skipping asks first: the message popup opens with its question.
    /// </summary>
    [Fact]
    public void SkippingTheTutorialAsksThroughTheMessagePopup()
    {
        MessagePopup popup = Make<MessagePopup>(p => p.lbMessage = Child(p.transform).AddComponent<UILabel>());
        popup.gameObject.SetActive(false);
        MonoSingleton<PopupManager>.instance.messagePopup = popup;
        TutorialManager tutorial = Tutorial();
        tutorial.SkipTutorial();
        Assert.True(popup.gameObject.activeSelf);
        Assert.Equal("Skip the tutorial?", popup.lbMessage.text);
        // Two confirms give one SkipTutorial, so the second confirm sends nothing more.
        popup.OnClickedConfirm();
        popup.OnClickedConfirm();
        Assert.Equal(new[] { "SkipTutorial" }, tutorial.gambleManagerFSM.sentEvents);

        tutorial.SkipTutorial();
        // Answering No drops the request, so a later confirm adds no event and the single one
        // stays.
        popup.OnClickedNo();
        popup.OnClickedConfirm();
        Assert.Single(tutorial.gambleManagerFSM.sentEvents);
    }
}
