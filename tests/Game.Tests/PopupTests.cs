// Title-screen and shop popups, gold and products, run from the game's start (issue 3).
using System.Linq;
using Day7GameCore;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PopupTests
{
    /// <summary>From the start to the title, with the daily popup still open.</summary>
    static MainScene Title(string save = null) => Play.ToTitle(save);

    /// <summary>The title with the daily popup closed by its own button.</summary>
    static MainScene TitleClosed()
    {
        var main = Title();
        // Closes the daily popup with its own button, then checks that no layer is left open.
        Play.Call(Play.TopLayer, "CloseBtn");
        Assert.Null(Play.TopLayer);
        return main;
    }

    static T Open<T>(LayerType type, DataStruct ds = null) where T : Layer
    {
        // An empty `DataStruct` is passed when the test gives none, so every popup always receives
        // a data object.
        LayerManager.Instance.UseLayer(type, ds ?? new DataStruct());
        // The run gives the layer a frame to come up before it is checked as the top layer.
        Play.Run();
        return Assert.IsType<T>(Play.TopLayer);
    }

    static void Redeem(string code, params (int kind, int count)[] rewards)
    {
        // A code is registered only when rewards are given. Calling with a code alone redeems one
        // that an earlier call already registered, as the reused-coupon test does.
        if (rewards.Length > 0) CouponManager.Register(code, rewards.Select(r => new CouponServerData.Reward { compIdx = r.kind, compCnt = r.count }).ToArray());
        Play.Call(Play.Live<MainScene>(), "CouponBtn");
        var coupon = Assert.IsType<CouponPopup>(Play.TopLayer);
        Play.Field<InputField>(coupon, "inputField").text = code;
        Play.Call(coupon, "UseCoupon");
        // A notice that still blocks input is closed, so the caller can keep tapping whatever is
        // underneath.
        if (NoticePopup.Instance.canvasGroup.blocksRaycasts) Play.CloseNotice();
    }

    static string Notice => Play.Field<Text>(NoticePopup.Instance, "message").text;
    static int Gold => CoinManager.Instance.Coin;

    [Fact]
    public void DailyAttendancePaysOnOpenAndForAVideo()
    {
        // A fresh save folder under the temp path ensures today's attendance has not been claimed
        // yet.
        var save = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests", System.Guid.NewGuid().ToString("N"));
        Title(save);
        var daily = Assert.IsType<DailyEventPopup>(Play.TopLayer);
        // Opening the title pays the daily amount once. The popup text shows 400 gold, and the
        // shop later shows 400 as the whole balance.
        Assert.Equal(Values.DailyEvent, Gold);
        Assert.True(UserData.DailyEventClear);
        Assert.Contains("400골드", daily.infoText.text);

        Play.Call(daily, "ViewVideoBtn");
        // Watching the video pays the daily amount a second time, doubling the balance.
        Assert.Equal(2 * Values.DailyEvent, Gold);
        Assert.Contains("400골드", Notice);
        Play.CloseNotice();
        Assert.Null(Play.TopLayer);
        Assert.False(Play.Shown(NoticePopup.Instance.message));
        Assert.False(Play.Tappable(NoticePopup.Instance.btn));

        // Same day, next launch: no popup, no gold.
        Title(save);
        Assert.Null(Play.TopLayer);
        Assert.Equal(2 * Values.DailyEvent, Gold);
        Play.NoErrors();
    }

    [Fact]
    public void CouponGrantsEveryRewardKind()
    {
        TitleClosed();
        Redeem("ALL5", (0, 700), (1, 0), (2, 0), (3, 0), (4, 0));
        // Expected gold is the daily payout, plus the coupon's 700, plus a further 2000 that the
        // other reward kinds bring.
        Assert.Equal(Values.DailyEvent + 700 + 2000, Gold);
        Assert.True(Singleton<EpisodeManager>.Instance.GetEpisodeClear(99, CharacterType.Heroine));
        Assert.True(Day7ADLib.Instance.GetAdFree());
        // Turning ads off also hides the ad icon on the title, and that call is the last one the
        // ad library recorded.
        Assert.Equal("HideADMainIcon", Day7ADLib.shown.Last());
        Assert.True(UserData.HaveProduct(ProductType.ALL_PACKAGE));
        Assert.True(UserData.HaveProduct(ProductType.PREMIUM_PACKAGE));
        Assert.True(UserData.HaveProduct(ProductType.GIRL_COSTUME_5));
        Assert.Null(Play.TopLayer);
        Play.NoErrors();
    }

    [Fact]
    public void CouponErrorsUnlockTheField()
    {
        TitleClosed();
        Play.Call(Play.Live<MainScene>(), "CouponBtn");
        var coupon = Assert.IsType<CouponPopup>(Play.TopLayer);
        var field = Play.Field<InputField>(coupon, "inputField");

        // An empty code shows an empty notice and leaves the field editable.
        Play.Call(coupon, "UseCoupon");
        Assert.Equal("", Notice);
        Assert.True(field.interactable);

        field.text = "NOPE";
        Play.Call(coupon, "UseCoupon");
        Assert.Equal("쿠폰 번호가 잘 못 되었습니다.", Notice);
        Assert.True(field.interactable);
        // A wrong code clears the field and unlocks it for another try.
        Assert.Equal("", field.text);
        // Back closes the coupon popup, so `Redeem` can open a fresh one.
        Play.Back();

        Redeem("ONCE", (0, 100));
        Redeem("ONCE");
        Assert.Equal("이미 사용된 쿠폰입니다.", Notice);
        // A second use of the same code pays nothing: gold is only the daily 400 plus the first
        // redemption's 100, and the coupon popup stays open.
        Assert.Equal(Values.DailyEvent + 100, Gold);
        Assert.IsType<CouponPopup>(Play.TopLayer);
        Play.NoErrors();
    }

    [Fact]
    public void SettingsKeepNamesVolumesAndVibration()
    {
        var main = TitleClosed();
        Play.Call(main, "SettingBtn");
        var setting = Assert.IsType<SettingPopup>(Play.TopLayer);
        setting.name_1.text = "김";
        setting.name_2.text = "하늘";
        setting.bgmSlider.value = 0f;
        // Setting a slider's value does not trigger its handler here, so each handler is called
        // directly with the same value.
        Play.Call(setting, "OnValueChangeBGM", 0f);
        setting.sfxSlider.value = 0.8f;
        Play.Call(setting, "OnValueChangeSFX", 0.8f);
        Play.Tap(setting, "offToggle");
        Play.Call(setting, "OffToggleValueChanged", true);
        Assert.False(UserData.UseVibrate);
        // Turning vibration off does not vibrate. Turning it back on vibrates once as feedback.
        Assert.Equal(0, Handheld.vibrations);
        Play.Tap(setting, "onToggle");
        Play.Call(setting, "OnToggleValueChanged", true);
        Assert.True(UserData.UseVibrate);
        Assert.Equal(1, Handheld.vibrations);
        Play.Call(setting, "OpenPermissionURL");
        Assert.Equal(DevInfo.PermissionURL, Application.openedURLs.Last());
        Play.Back();

        Assert.Equal("김", UserData.UserName_1);
        Assert.Equal("하늘", UserData.UserName_2);
        Assert.Equal(0f, UserData.BGM_Volume);
        // A BGM volume of zero is applied to the playing audio source as well as saved.
        Assert.Equal(0f, Play.Field<AudioSource>(SoundManager.Instance, "bgmSource").volume);
        Assert.Equal(0.8f, UserData.SFX_Volume);
        Play.Call(main, "SettingBtn");
        // Reopening the settings shows the saved values, and opening them causes no extra
        // vibration.
        Assert.Equal(0.8f, setting.sfxSlider.value);
        Assert.Equal("김", setting.name_1.text);
        Assert.Equal(1, Handheld.vibrations);
        Play.NoErrors();
    }

    [Fact]
    public void NoticePageAndRestoreGrantNothing()
    {
        var main = TitleClosed();
        Play.Call(main, "OpenURLBtn");
        Assert.StartsWith("http://news.example/", Application.openedURLs.Last());
        // Restore, with no purchases on record, grants neither package.
        Play.Call(main, "Restore");
        Assert.False(UserData.HaveProduct(ProductType.ALL_PACKAGE));
        Assert.False(UserData.HaveProduct(ProductType.PREMIUM_PACKAGE));
        Play.NoErrors();
    }

    [Fact]
    public void SkipPrologueStartsEpisodeOneSolo()
    {
        Play.Call(TitleClosed(), "SKipPrologueBtn");
        // Skipping the prologue marks episode 0 as cleared and starts the player solo on episode
        // 1.
        Assert.True(Singleton<EpisodeManager>.Instance.GetEpisodeClear(0, CharacterType.Heroine));
        Assert.False(UserData.IntoPrologue);
        Assert.Equal(EPISODE.EP_1, UserData.EpisodeIndex);
        Assert.Equal(CharacterType.Heroine, UserData.boyFriend);
        Assert.True(UserData.IsSolo);
        Play.NoErrors();
    }

    [Fact]
    public void GoldShopSwitchesTabsAndOffersFreeChargeOnAnIdleClose()
    {
        Play.Call(TitleClosed(), "EventBtn");
        var shop = Assert.IsType<GoldChargePopup>(Play.TopLayer);
        Assert.Equal("400", shop.gold.text);
        // The shop opens on its third tab, and the all-clear button cannot be tapped from that
        // tab.
        Assert.Equal(new[] { false, false, true }, shop.goldChargeTaps.Select(t => t.go.activeSelf));
        Assert.False(Play.Tappable(shop.allClearBtn));

        Play.Call(shop, "GoldChargeTapClickFunc", 0);
        Assert.Equal(new[] { true, false, false }, shop.goldChargeTaps.Select(t => t.go.activeSelf));
        Assert.Equal("UI/tap_p12_01_on", shop.goldChargeTaps[0].btn.image.sprite.name);
        Assert.Equal("11,000 won", shop.allClearBtnText.text);
        // On the first tab the video and social buttons cannot be tapped, and the package prices
        // appear instead.
        Assert.False(Play.Tappable(shop.videoBox.btn) || Play.Tappable(shop.snsEventbtns[0].btn));

        Play.Back();
        // Closing the shop without doing anything offers the free charge popup.
        Assert.IsType<FreeChargePopup>(Play.TopLayer);
        Play.NoErrors();
    }

    [Fact]
    public void BuyingWithMoneyIsUnpaid()
    {
        Play.Call(TitleClosed(), "EventBtn");
        var shop = (GoldChargePopup)Play.TopLayer;
        // The count is taken as a baseline so that purchase requests from earlier tests are left
        // out.
        int asked = Day7InappManager.requests.Count;
        for (int i = 0; i < 4; i++) Play.Call(shop, "PurchaseItem", i);
        Play.Call(shop, "GoldChargeTapClickFunc", 0);
        Play.Tap(shop, "allClearBtn");
        Play.Tap(shop, "spinOffBtn");
        // The four gold packs, then the all-clear and spin-off packages from the first tab,
        // produce six store requests in tap order.
        Assert.Equal(new[] { "lovediary_gold_3300", "lovediary_gold_5500", "lovediary_gold_11000", "lovediary_gold_16500",
            "lovediary_pr_all_11000", "lovediary_pr_event_3300" }, Day7InappManager.requests.Skip(asked));
        // A request alone grants nothing: gold stays at the daily payout and no package is owned.
        Assert.Equal(Values.DailyEvent, Gold);
        Assert.False(UserData.HaveProduct(ProductType.ALL_PACKAGE));

        // A shop action was taken: closing it offers no free charge.
        Play.Back();
        Assert.Null(Play.TopLayer);

        var package = Open<PackagePopup>(LayerType.PACKAGE);
        Play.Tap(package, "spinOffBtn");
        Play.Back();
        Play.Call(Open<Package2Popup>(LayerType.PACKAGE2), "BuyBtn");
        // The package popup's spin-off and the second package popup's buy button add two more
        // requests, making eight.
        Assert.Equal(8, Day7InappManager.requests.Count - asked);
        Assert.False(UserData.HaveProduct(ProductType.PREMIUM_PACKAGE));
        Play.NoErrors();
    }

    [Fact]
    public void OwnedPackagesShowAsOwned()
    {
        TitleClosed();
        // Coupon reward kinds 3 and 4 make the shop's all-clear and spin-off buttons read
        // "purchase complete".
        Redeem("PACKS", (3, 0), (4, 0));
        Play.Call(Play.Live<MainScene>(), "EventBtn");
        var shop = (GoldChargePopup)Play.TopLayer;
        Play.Call(shop, "GoldChargeTapClickFunc", 0);
        Assert.Equal("구매 완료", shop.allClearBtnText.text);
        Assert.Equal("구매 완료", shop.spinOffBtnText.text);
        Play.Back();

        var package = Open<PackagePopup>(LayerType.PACKAGE);
        Assert.Equal("구매 완료", Play.Field<Text>(package, "allClearPriceText").text);
        int asked = Day7InappManager.requests.Count;
        Play.Tap(package, "allClearBtn");
        // Tapping an item that is already owned sends no purchase request.
        Assert.Equal(asked, Day7InappManager.requests.Count);
        Play.NoErrors();
    }

    [Fact]
    public void VideosPayUpToFiveADay()
    {
        Play.Call(TitleClosed(), "EventBtn");
        Play.Back();
        var free = Assert.IsType<FreeChargePopup>(Play.TopLayer);
        Play.Call(free, "ShowVideoAd");
        Assert.Equal(Values.DailyEvent + Values.DailyVideoGold, Gold);
        // The first video pays once, and the button counts it as 1 of 5.
        Assert.Equal("영상 보기 (1/5)", free.viewBtnText.text);
        Play.CloseNotice();
        Play.Back();

        Play.Call(Play.Live<MainScene>(), "EventBtn");
        var box = ((GoldChargePopup)Play.TopLayer).videoBox;
        // Four more videos from the shop's video box bring the day's total to five, so both
        // counters reach 5 and the box shows as cleared.
        for (int i = 0; i < 4; i++) { Play.Tap(box, "btn"); Play.CloseNotice(); }
        Assert.Equal(5, UserData.FreeVideoCount);
        Assert.Equal(5, UserData.VideoCount);
        Assert.Equal(Values.DailyEvent + 5 * Values.DailyVideoGold, Gold);
        Assert.True(box.clearImg.enabled);
        // A sixth tap pays nothing, and because an action was taken, closing the shop then offers
        // no free charge.
        Play.Tap(box, "btn");
        Play.Back();
        Assert.Null(Play.TopLayer);

        Play.Call(Play.Live<MainScene>(), "EventBtn");
        // This visit has no action, so closing the shop offers the free charge popup again.
        Play.Back();
        Play.Call(Assert.IsType<FreeChargePopup>(Play.TopLayer), "ShowVideoAd");
        Assert.Equal(Values.DailyEvent + 5 * Values.DailyVideoGold, Gold);
        // Past the daily limit, the video pays nothing and a notice says all of today's videos
        // have been watched.
        Assert.StartsWith("오늘 시청할 수 있는 영상을 모두 보셨습니다.", Notice);
        Play.CloseNotice();
        Assert.Null(Play.TopLayer);
        Play.NoErrors();
    }

    [Fact]
    public void BuyingWithGoldOwnsAndWearsTheItem()
    {
        TitleClosed();
        Redeem("RICH", (0, 3000));
        Open<BuyPopup>(LayerType.BUY_PRODUCT, new DataStruct((int)ProductType.BOY_ACC_1));
        Play.Tap(Play.TopLayer, "btn");
        // 400 daily plus 3000 from the coupon is 3400, and the item costs 1500, leaving 1900.
        Assert.Equal(3400 - 1500, Gold);
        Assert.True(UserData.HaveProduct(ProductType.BOY_ACC_1));
        var got = Assert.IsType<GetProductPopup>(Play.TopLayer);
        Assert.Equal("은목걸이를 획득했습니다!", got.infoText.text);

        Play.Call(got, "OkayBtn");
        // Confirming the new item also puts it on the character, then the sharing popup opens.
        Assert.Equal(CharacterCostumeType.Costume_1, UserData.BoyAccCostume(CharacterType.Boy_1));
        Assert.IsType<SharingPopup>(Play.TopLayer);
        Play.NoErrors();
    }

    [Fact]
    public void HintsAndGiftsAreBoughtWithGoldAndTooLittleGoldLeadsToTheShop()
    {
        TitleClosed();
        Open<BuySolutionProductPopup>(LayerType.BUY_SOLUTION_PRODUCT, new DataStruct(1 + 4));
        Play.Tap(Play.TopLayer, "btn");
        // The hint costs 300, leaving 100 of the daily 400.
        Assert.Equal(Values.DailyEvent - 300, Gold);
        Play.Call(Assert.IsType<GetProductPopup>(Play.TopLayer), "OkayBtn");
        Assert.Null(Play.TopLayer);

        Open<BuyGiftProduct>(LayerType.BUY_GIFT, new DataStruct(12 + 2));
        Play.Tap(Play.TopLayer, "btn");
        // With only 100 gold the gift is not bought and no gold is taken. The not-enough-gold
        // popup appears instead.
        Assert.Equal(Values.DailyEvent - 300, Gold);
        Assert.False(UserData.HaveProduct(ProductType.BOY_SELECTPOINT_2));
        var notEnough = Assert.IsType<NotEnoughGoldPopup>(Play.TopLayer);
        Play.Call(notEnough, "GoGoldChargePage");
        Assert.IsType<GoldChargePopup>(Play.TopLayer);
        // That popup opens the gold shop on its second tab, not on the default third.
        Assert.True(((GoldChargePopup)Play.TopLayer).goldChargeTaps[1].go.activeSelf);
        Play.Back();
        // The first Back closes the shop without offering free charge, and the second closes the
        // not-enough-gold popup, returning to the gift popup.
        Play.Back();
        Assert.IsType<BuyGiftProduct>(Play.TopLayer);

        Redeem("GIFT", (0, 400));
        Play.Tap(Play.TopLayer, "btn");
        // 100 left plus the coupon's 400 is 500, which the gift uses up exactly. The gift popup
        // then closes.
        Assert.Equal(0, Gold);
        Assert.True(UserData.HaveProduct(ProductType.BOY_SELECTPOINT_2));
        Assert.Null(Play.TopLayer);
        Play.NoErrors();
    }

    [Fact]
    public void MissionsShowProgressAndPayOnce()
    {
        TitleClosed();
        UserData.VideoCount = 5;
        // Five videos complete the video mission. The free-charge count of 1 gives the first
        // mission 1 of 3 and fills only the first of its three boxes.
        UserData.UseFreeCharge = 1;
        var todo = Open<TodoListPopup>(LayerType.TODO_LIST);
        Assert.Matches(@"^미션 초기화까지 \[\d\d:\d\d:\d\d\]$", Play.Field<Text>(todo, "missionTimeCheck").text);
        Assert.Equal("(<color=#CA5E49FF>1</color>/3)", todo.missionBox[0].missionCountText.text);
        Assert.Equal(new[] { 1f, 0f, 0f }, todo.missionBox[0].boxCheckImg.Select(i => i.fillAmount));
        Assert.Equal("(<color=#CA5E49FF>5</color>/5)", todo.missionBox[1].missionCountText.text);

        Play.Tap(todo.missionBox[1], "btn");
        // Claiming the completed video mission pays its reward once.
        Assert.Equal(Values.DailyEvent + Values.TodoVideoRewardGold, Gold);
        Play.CloseNotice();
        Play.Tap(todo.missionBox[0], "btn");
        // Tapping the unfinished mission pays nothing, and tapping the paid mission again pays
        // nothing either.
        Play.Tap(todo.missionBox[1], "btn");
        Play.Back();
        Open<TodoListPopup>(LayerType.TODO_LIST);
        Play.Tap(todo.missionBox[1], "btn");
        // Even after the list is reopened, the video mission stays paid, so the total is still the
        // daily 400 plus one mission reward.
        Assert.Equal(Values.DailyEvent + Values.TodoVideoRewardGold, Gold);
        Assert.True(todo.missionBox[1].completeText.enabled);
        Play.NoErrors();
    }

    [Fact]
    public void ReviewOpensTheStorePage()
    {
        TitleClosed();
        Play.Call(Open<ReviewPopup>(LayerType.REVIEW), "OpenReview");
        Assert.Equal(DevInfo.AndroidUrl, Application.openedURLs.Last());
        // Opening the store page records that the review was given and closes the popup.
        Assert.True(UserData.UseReview);
        Assert.Null(Play.TopLayer);
        Play.NoErrors();
    }

    [Fact]
    public void BackClosesOnlyTheTopPopupThatAllowsIt()
    {
        Play.Call(TitleClosed(), "CouponBtn");
        Open<Package2Popup>(LayerType.PACKAGE2);
        Play.Back();
        // Back closes the second package popup opened with default data, uncovering the coupon
        // popup beneath it.
        Assert.IsType<CouponPopup>(Play.TopLayer);

        Open<Package2Popup>(LayerType.PACKAGE2, new DataStruct(0, 0, "story"));
        Play.Back();
        // Opened with this data, the second package popup refuses Back, so both it and the coupon
        // popup stay open.
        Assert.IsType<Package2Popup>(Play.TopLayer);
        Assert.Equal(2, LayerManager.Instance.ActiveLayerCount());
        Play.NoErrors();
    }
}
