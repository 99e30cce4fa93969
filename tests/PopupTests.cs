/*
 * Drives the popups through their public show, answer and spawn members, and reads the results off
 * labels, sprites, active state, recorded FSM events and the sound source. Popup<T> wires each
 * popup to a label pair, a SoundInvoker and an AudioManager whose only effect clip is popup, so
 * the opening sound can be seen in soundSource. ScrollList builds a scroll view with a grid, a
 * pooled helper and four end arrows, and the last two tests drive it with ResetGrid, GoTarget and
 * Drag.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class PopupTests : Scene
{
    /// <summary>
    /// Receives the popup one-shots, and is replaced on each Popup call.
    /// </summary>
    AudioSource soundSource;

    /// <summary>A popup as the scene holds it: message label, confirm label, sound invoker.</summary>
    T Popup<T>() where T : PopupBase
    {
        soundSource = new GameObject().AddComponent<AudioSource>();
        Make<AudioManager>(a =>
        {
            a.gameObject.AddComponent<AudioSource>();
            // bgm and unitSound share one empty array, so popup is the only clip the manager can
            // play.
            a.bgm = a.unitSound = new AudioClip[0];
            a.sound = new[] { new AudioClip { name = "popup" } };
            a.soundSource = new[] { soundSource };
        });
        return Make<T>(p =>
        {
            p.lbMessage = Child(p.transform).AddComponent<UILabel>();
            p.lbConfirmButton = Child(p.transform).AddComponent<UILabel>();
            p.soundInvoker = p.gameObject.AddComponent<SoundInvoker>();
            p.popupSoundString = "popup";
        });
    }

    [Fact]
    public void MessagePopupShowsTextAndRaisesConfirmAndNo()
    {
        MessagePopup popup = Popup<MessagePopup>();
        MonoSingleton<PopupManager>.instance.messagePopup = popup;
        // The popup is hidden and scaled to zero first. Reading PopupManager.MessagePopup must
        // reactivate it, restore scale one and play the popup sound.
        popup.transform.localScale = Vector3.zero;
        popup.gameObject.SetActive(false);

        Assert.Same(popup, MonoSingleton<PopupManager>.instance.MessagePopup);
        Assert.True(popup.gameObject.activeSelf);
        Assert.Equal(Vector3.one, popup.transform.localScale);
        Assert.Equal("popup", soundSource.oneShots[0].name);
        popup.SetMessage("Hello");
        // Button text is upper-cased, so ok becomes OK.
        popup.SetConfirmButtonText("ok");
        Assert.Equal("Hello", popup.lbMessage.text);
        Assert.Equal("OK", popup.lbConfirmButton.text);

        var clicks = new List<string>();
        // The handler records activeSelf, and the False it sees shows the popup is already closed
        // when confirm is raised.
        popup.OnClickedConfirmEvent += () => clicks.Add("confirm:" + popup.gameObject.activeSelf);
        popup.OnClickedNoEvent += () => clicks.Add("no");
        popup.OnClickedConfirm();
        popup.OnClickedNo();
        Assert.Equal(new[] { "confirm:False", "no" }, clicks);
    }

    [Fact]
    public void InputPopupHandsItsTextToConfirm()
    {
        InputPopup popup = Popup<InputPopup>();
        popup.input = Child(popup.transform).AddComponent<UIInput>();
        popup.input.value = "Nick";
        string received = null;
        // Confirm passes the input text, and the False shows the popup closes before the handler
        // runs.
        popup.OnClickedConfirmEvent += text => received = text + popup.gameObject.activeSelf;
        popup.OnClickedConfirm();
        Assert.Equal("NickFalse", received);
    }

    [Fact]
    public void BuyInClosesOnEitherButton()
    {
        BuyInPopup popup = Popup<BuyInPopup>();
        int answers = 0;
        popup.OnClickedConfirmEvent += () => answers++;
        popup.OnClickedNoEvent += () => answers++;
        popup.OnClickedConfirm();
        Assert.False(popup.gameObject.activeSelf);
        // ShowPopup reopens the popup so the No path is checked on an open popup. Each answer
        // raises its event once.
        popup.ShowPopup();
        popup.OnClickedNo();
        Assert.False(popup.gameObject.activeSelf);
        Assert.Equal(2, answers);
    }

    [Fact]
    public void ExitPopupIgnoresTapsForHalfASecondThenQuits()
    {
        ExitPopup popup = Popup<ExitPopup>();
        // Taps inside the guard window after OnSpawnPopup are ignored, and a second spawn restarts
        // that window. Three frames after the restart Yes still does nothing, and one frame later
        // it closes the popup and quits once.
        int quits = Application.quitCount;
        popup.OnSpawnPopup();
        popup.OnClickedYes();
        popup.OnClickedNo();
        Frames(3);
        popup.OnSpawnPopup();
        Frames(1);
        popup.OnClickedNo();
        Frames(2);
        popup.OnClickedYes();
        Assert.True(popup.gameObject.activeSelf);
        Assert.Equal(quits, Application.quitCount);
        Frames(1);
        popup.OnClickedYes();
        Assert.False(popup.gameObject.activeSelf);
        Assert.Equal(quits + 1, Application.quitCount);
    }

    [Fact]
    public void NoticeStaysForShowTimeThenFadesAndDespawns()
    {
        AutoCloseNoticePopup notice = Popup<AutoCloseNoticePopup>();
        // The second ShowPopup after 1.5 s restarts the display time. 1.875 s later alpha is still
        // 1, and after another 0.5 s it is 0.5. Within 0.625 s more the popup has despawned, with
        // alpha put back to 1 for its next use.
        notice.OnSpawnPopup();
        notice.ShowPopup();
        Frames(12, 0.125f);
        notice.ShowPopup();
        Frames(15, 0.125f);
        Assert.Equal(1f, notice.lbMessage.alpha);
        Frames(4, 0.125f);
        Assert.Equal(0.5f, notice.lbMessage.alpha, 3);
        Assert.True(notice.gameObject.activeSelf);
        Frames(5, 0.125f);
        Assert.False(notice.gameObject.activeSelf);
        Assert.Equal(1f, notice.lbMessage.alpha);
    }

    [Fact]
    public void ConditionalShopPopupShowsTheItemAndStaysOpenFromTheConditionalUI()
    {
        // The shop entry is looked up by the key passed to SetShopItem. Currency ruby picks
        // icon_ruby and sale 30 reads 30% OFF. The sprite name is the key without cond_, and
        // scale_ratio 0.5 turns the atlas size of 200 x 100 into 100 x 50.
        Singleton<GameData>.instance.shopDic["cond_starter"] = Json("{'currency_type':'ruby','cost':300,'scale_ratio':0.5,'sale':30}");
        ConditionalBuyPopup popup = Popup<ConditionalBuyPopup>();
        popup.lbSaleOff = Child(popup.transform).AddComponent<UILabel>();
        popup.lbPrice = Child(popup.transform).AddComponent<UILabel>();
        popup.imgCurrency = Child(popup.transform).AddComponent<UISprite>();
        popup.imgShopItem = Child(popup.transform).AddComponent<UISprite>();
        popup.imgShopItem.atlas = new GameObject().AddComponent<UIAtlas>();
        popup.imgShopItem.atlas.spriteSizes["starter"] = new Vector2(200, 100);

        popup.SetShopItem("cond_starter");
        Assert.Equal("icon_ruby", popup.imgCurrency.spriteName);
        Assert.Equal("300", popup.lbPrice.text);
        Assert.Equal("30% OFF", popup.lbSaleOff.text);
        Assert.Equal("starter", popup.imgShopItem.spriteName);
        Assert.Equal(new[] { 100, 50 }, new[] { popup.imgShopItem.width, popup.imgShopItem.height });

        int answers = 0;
        popup.OnClickedConfirmEvent += () => answers++;
        popup.OnClickedNoEvent += () => answers++;
        // Coming from the conditional UI, the answers raise their events but leave the popup open.
        popup.SetFromConditionalUI();
        popup.OnClickedConfirm();
        popup.OnClickedNo();
        Assert.True(popup.gameObject.activeSelf);
        Assert.Equal(2, answers);
    }

    [Fact]
    public void ShopPopupDespawnsOnAnswerAndMapsCurrencies()
    {
        ConditionalBuyPopup popup = Popup<ConditionalBuyPopup>();
        // A popup not marked as coming from the conditional UI despawns on confirm.
        popup.OnClickedConfirm();
        Assert.False(popup.gameObject.activeSelf);
        // Currency names are matched by case, so Gold gives NONE, whose icon is empty.
        Assert.Equal(CURRENCY_TYPE.GOLD, ShopItem.ConvertCurrencyType("gold"));
        Assert.Equal(CURRENCY_TYPE.CASH, ShopItem.ConvertCurrencyType("cash"));
        Assert.Equal(CURRENCY_TYPE.NONE, ShopItem.ConvertCurrencyType("Gold"));
        Assert.Equal(string.Empty, ShopItem.GetCurrencyIcon(CURRENCY_TYPE.NONE));
    }

    [Fact]
    public void EnemyOnlinePopupOffersAFightAndHidesOutsideTheUI()
    {
        var flow = new GameObject().AddComponent<PlayMakerFSM>();
        AutoSingleton<UIManager>.Instance.initUIFlowFSM = flow;
        EnemyLoginPopup popup = Popup<EnemyLoginPopup>();
        popup.pmf = popup.gameObject.AddComponent<PlayMakerFSM>();
        popup.imgBanner = Child(popup.transform).AddComponent<UISprite>();
        popup.imgProfile = Child(popup.transform).AddComponent<UITexture>();
        popup.lbEnemyDesc = Child(popup.transform).AddComponent<UILabel>();
        Singleton<GameData>.instance.now_ui_state = GameData.UI_STATE.UI;

        // The picture is a local temp file loaded by file URL. A fresh persistentDataPath lets the
        // test count the single cached copy under others.
        string picture = Path.GetTempFileName();
        File.WriteAllBytes(picture, new byte[] { 1, 2, 3 });
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "data-" + System.Guid.NewGuid());
        popup.SetEnemyLoginPopupUI("enemy-9", "Bob", "7", "file://" + picture);
        Assert.Equal("Bob is online now. Fight?", popup.lbEnemyDesc.text);
        Assert.Equal("houseseal_7", popup.imgBanner.spriteName);
        // The profile texture arrives over later frames, so the test waits for it.
        Assert.True(FramesUntil(() => popup.imgProfile.mainTexture != null));
        Assert.Equal(new byte[] { 1, 2, 3 }, ((Texture2D)popup.imgProfile.mainTexture).bytes);
        Assert.Single(Directory.GetFiles(Path.Combine(Application.persistentDataPath, "others")));

        // Confirm stores the enemy id and sends Fight to the UI flow FSM. The popup's own FSM gets
        // Show from ShowPopup, then Hide.
        popup.OnSpawnPopup();
        popup.ShowPopup();
        popup.OnClickedConfirm();
        Assert.Equal("enemy-9", AutoSingleton<UIManager>.Instance.EnemyID);
        Assert.Equal(new[] { "Fight" }, flow.sentEvents);
        Assert.Equal(new[] { "Show", "Hide" }, popup.pmf.sentEvents);

        // An empty picture URL disables the profile texture.
        popup.SetEnemyLoginPopupUI("enemy-2", "Ann", "", "");
        Assert.False(popup.imgProfile.enabled);
        popup.pmf.sentEvents.Clear();
        // Leaving the UI state for one frame sends Hide once. The state is then put back to UI.
        Singleton<GameData>.instance.now_ui_state = GameData.UI_STATE.GAME;
        Frames(1);
        Singleton<GameData>.instance.now_ui_state = GameData.UI_STATE.UI;
        Assert.Equal(new[] { "Hide" }, popup.pmf.sentEvents);
    }

    UIScrollView view;
    UIPanel panel;
    UIDragScrollHelper helper;
    UIDragScrollEndIndicator indicator;
    UISprite[] arrows;

    /// <summary>
    /// Builds the scroll root inactive so the grid, helper and arrows are assigned before it wakes.
    /// The root sits at x 40, cells are 100 wide and the pool holds 8 items.
    /// </summary>
    void ScrollList()
    {
        Collider block = new GameObject().AddComponent<Collider>();
        // GoTarget turns this PopupManager input block on and off while it moves.
        MonoSingleton<PopupManager>.instance.inputBlock = block;
        GameObject item = new GameObject("item");
        var root = new GameObject("scroll");
        root.SetActive(false);
        root.transform.localPosition = new Vector3(40, 0, 0);
        panel = root.AddComponent<UIPanel>();
        view = root.AddComponent<UIScrollView>();
        indicator = root.AddComponent<UIDragScrollEndIndicator>();
        arrows = new UISprite[4];
        for (int i = 0; i < 4; i++) arrows[i] = Child(root.transform).AddComponent<UISprite>();
        indicator.leftArrow = arrows[0];
        indicator.rightArrow = arrows[1];
        indicator.topArrow = arrows[2];
        indicator.bottomArrow = arrows[3];
        GameObject content = Child(root.transform, "grid");
        UIGrid grid = content.AddComponent<UIGrid>();
        grid.cellWidth = 100;
        helper = content.AddComponent<UIDragScrollHelper>();
        helper.childItem = item;
        helper.prepareItemCount = 8;
        root.SetActive(true);
        Frames(1);
    }

    [Fact]
    public void ScrollListFillsItsPoolWrapsAndMovesToATarget()
    {
        ScrollList();
        var filled = new List<int>();
        // Three items fit in the pool of 8, so all are filled, with real indices 0, -1 and -2, and
        // no UIWrapContent is added.
        helper.ResetGrid(3, (go, wrap, real) => filled.Add(real));
        Assert.Equal(new[] { 0, -1, -2 }, filled);
        Assert.Equal(3, helper.grid.GetChildList().Count);
        Assert.Null(helper.GetComponent<UIWrapContent>());

        filled.Clear();
        // 25 items exceed the pool, so only 8 are filled, and a UIWrapContent spans indices 0 to
        // 24 with an item size of 100.
        helper.ResetGrid(25, (go, wrap, real) => filled.Add(real));
        Assert.Equal(8, filled.Count);
        UIWrapContent wrap = helper.GetComponent<UIWrapContent>();
        Assert.Equal(0, wrap.minIndex);
        Assert.Equal(24, wrap.maxIndex);
        Assert.Equal(100, wrap.itemSize);

        // With a 550-wide panel, GoTarget(9) blocks input, sets a spring target x of -635 within
        // two frames and then unblocks. Once the spring settles, the clip offset reads 675.
        panel.width = 550;
        helper.GoTarget(9);
        Assert.True(MonoSingleton<PopupManager>.instance.inputBlock.enabled);
        Frames(2);
        SpringPanel spring = panel.GetComponent<SpringPanel>();
        Assert.Equal(-635f, spring.target.x);
        Assert.False(MonoSingleton<PopupManager>.instance.inputBlock.enabled);
        Frames(20);
        Assert.Equal(675f, panel.clipOffset.x, 0);
        // ResetGrid brings the clip offset back to 0.
        helper.ResetGrid(25, (go, wrap, real) => { });
        Frames(2);
        Assert.Equal(0f, panel.clipOffset.x);
    }

    [Fact]
    public void EndArrowsFollowTheContent()
    {
        ScrollList();
        // All arrows start off, and three items leave both side arrows off.
        Assert.DoesNotContain(arrows, a => a.enabled);
        helper.ResetGrid(3, (go, wrap, real) => { });
        Assert.False(arrows[0].enabled || arrows[1].enabled);

        // With a left pivot, 8 items overflow only to the right, so just the right arrow shows and
        // the top arrow stays off.
        view.contentPivot = UIWidget.Pivot.Left;
        helper.ResetGrid(8, (go, wrap, real) => { });
        Assert.False(arrows[0].enabled);
        Assert.True(arrows[1].enabled);
        Assert.False(arrows[2].enabled);

        // Bounds reaching past both sides light both side arrows after a drag. Moving them so the
        // left edge fits turns the left arrow off. Changing bounds without a Drag leaves the
        // arrows as they were.
        view.bounds = new Bounds(new Vector3(-300, -50, 0), new Vector3(500, 50, 0));
        view.Drag();
        Frames(1);
        Assert.True(arrows[0].enabled && arrows[1].enabled);
        view.bounds = new Bounds(new Vector3(-250, -50, 0), new Vector3(550, 50, 0));
        view.Drag();
        Frames(1);
        Assert.False(arrows[0].enabled);
        Frames(2);
        view.bounds = new Bounds(new Vector3(-300, -50, 0), new Vector3(500, 50, 0));
        Frames(1);
        Assert.False(arrows[0].enabled);
    }
}
