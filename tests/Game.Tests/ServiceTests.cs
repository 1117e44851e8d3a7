// Offerwalls, SNS rewards and the server time, run from the game's start (issue 7).
using System;
using System.IO;
using System.Linq;
using IgaworksUnityAOS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServiceTests
{
    /// <summary>From the start to the title, the daily popup closed.</summary>
    static MainScene Title()
    {
        Play.ToTitle();
        // Back dismisses the daily popup that opens over the title, so callers start with no layer
        // above the main scene.
        Play.Back();
        return Play.Live<MainScene>();
    }

    static GoldChargePopup Shop()
    {
        Play.Call(Play.Live<MainScene>(), "EventBtn");
        // IsType both checks that the event button opened the gold shop and returns it typed, so
        // tests can read its fields and rows.
        return Assert.IsType<GoldChargePopup>(Play.TopLayer);
    }

    /// <summary>The app leaves (an offerwall, a page, Instagram) and comes back.</summary>
    static void ComeBack()
    {
        // Losing focus, stepping one frame and regaining focus is the pause and resume the game
        // sees when another app takes over. Rewards paid on the return are checked after the Run
        // that follows.
        Engine.Focus(false);
        Engine.Step();
        Engine.Focus(true);
        Play.Run();
    }

    /// <summary>From the title into the diary (prologue skipped, data downloaded), after the given clears for Boy_1.</summary>
    static void Diary(params int[] boy1Clears)
    {
        var main = Title();
        Play.Call(main, "SKipPrologueBtn");
        // Clears are written before the diary opens, so the diary is built from them. With no
        // arguments, nothing is marked.
        foreach (int e in boy1Clears) Singleton<EpisodeManager>.Instance.SetEpisodeClear(e, CharacterType.Boy_1, true);
        Play.Call(main, "GoDiaryBtn");
        // The diary first asks for the art download. Five seconds of play cover it before the
        // start button, and Back closes the layer left on top so the scene check sees the diary.
        Play.Call(Play.TopLayer, "DownLoadBtn");
        Play.Run(5);
        Play.Call(Play.Live<ResourceDownloadScene>(), "StartBtnFunc");
        Play.Run(4);
        Play.Back();
        Assert.Equal("DiaryScene", Play.Scene);
    }

    static int Gold => CoinManager.Instance.Coin;
    static string Notice => Play.Field<Text>(NoticePopup.Instance, "message").text;
    /// <summary>
    /// Files are matched by name prefix, such as instagram-*. GetFiles throws when the outbox
    /// folder is missing, so a test that expects no share checks the folder with Directory.Exists
    /// instead.
    /// </summary>
    static string[] Outbox(string kind) => Directory.GetFiles(Path.Combine(Application.persistentDataPath, "outbox"), kind + "-*");

    [Fact]
    public void OfferwallsOpenFromTheShopTheFreeChargePopupAndTheStory()
    {
        Title();
        var shop = Shop();
        // Without the phone-state permission, the shop puts the permission layer up first and
        // opens no wall until OkayBtn is pressed.
        Play.Call(shop, "ShowOfferwall", 0);
        Assert.Equal(LayerType.PERMISSION, Play.TopLayer.layerType);
        Assert.Equal(0, TnkAd.Plugin.openCount);
        Play.Call(Play.TopLayer, "OkayBtn");
        Assert.Equal(1, TnkAd.Plugin.openCount);
        Assert.Same(shop, Play.TopLayer);

        // Closing the shop a second time leaves the free-charge popup on top. Its offerwall opens
        // with no permission layer this time and leaves no layer open.
        Play.Back();
        Shop();
        Play.Back();
        Play.Call(Assert.IsType<FreeChargePopup>(Play.TopLayer), "ExecuteOfferwall");
        Assert.Equal(2, TnkAd.Plugin.openCount);
        Assert.Null(Play.TopLayer);

        Play.Call(Play.Live<MainScene>(), "GoDiaryBtn");
        Play.Call(Play.TopLayer, "DownLoadBtn");
        Play.Run(5);
        Play.Call(Play.Live<ResourceDownloadScene>(), "StartBtnFunc");
        Assert.Equal("StoryScene", Play.Scene);
        var top = Play.Live<StoryTopUI>();
        // Indices 0 to 3 reach the four walls in the order of the array below. Wall 0 was already
        // opened twice, hence 3 against 1 for the rest.
        for (int i = 0; i < 4; i++) Play.Call(top, "UseFreeCharge", i);
        Assert.Equal(new[] { 3, 1, 1, 1 }, new[] { TnkAd.Plugin.openCount, TapjoyUnity.Tapjoy.openCount, IgaworksUnityPluginAOS.Adpopcorn.openCount, Nas.Plugin.openCount });
        Play.NoErrors();
    }

    [Fact]
    public void AWallsBalanceBecomesGoldOnceWhenThePlayerComesBack()
    {
        Title();
        int gold = Gold;
        // Granting the permission up front lets ShowOfferwall open the wall at once instead of the
        // permission layer.
        Day7AdPlugin.AndroidInterface.requestPermission(Day7AdPlugin.PERMISSION.READ_PHONE_STATE);
        var shop = Shop();
        Play.Call(shop, "ShowOfferwall", 0);
        // The balance appears while the player is away. Two returns still pay the 30 only once,
        // because the first return reads the balance and zeroes it.
        TnkAd.Plugin.balance = 30;
        ComeBack();
        ComeBack();
        Assert.Equal(gold + 30, Gold);
        Assert.Equal(0, TnkAd.Plugin.balance);
        Assert.Equal(1, UserData.UseFreeCharge);
        Assert.Equal("30골드를 획득했습니다!", Notice);
        // The shop's own gold label is refreshed with thousands separators; for example, 1234
        // shows as 1,234.
        Assert.Equal(Gold.ToString("#,##0"), shop.gold.text);

        TapjoyUnity.Tapjoy.balance = 20;
        IgaworksUnityPluginAOS.Adpopcorn.balance = 10;
        Nas.Plugin.balance = 5;
        // Adding 20 + 10 + 5 = 35 brings the total to 65 since the start. The notice shows that
        // same 65, and the counter reaches 3.
        for (int i = 1; i < 4; i++) Play.Call(shop, "ShowOfferwall", i);
        ComeBack();
        Assert.Equal(gold + 65, Gold);
        Assert.Equal("65골드를 획득했습니다!", Notice);
        Assert.Equal(3, UserData.UseFreeCharge);
        Assert.Equal(new[] { 0, 0, 0 }, new[] { TapjoyUnity.Tapjoy.balance, IgaworksUnityPluginAOS.Adpopcorn.balance, Nas.Plugin.balance });
        Assert.True(AppsFlyer.initialized);
        // Only three events appear, in wall order, so the third wall's reward is logged under no
        // event of its own.
        Assert.Equal(new[] { "af_TNK_Reward", "af_Tapjoy_Reward", "af_Nas_Reward" }, AppsFlyer.events.Select(e => e.name));
        Play.NoErrors();
    }

    [Fact]
    public void AWallWithNoBalanceGivesNothing()
    {
        Title();
        int gold = Gold;
        Day7AdPlugin.AndroidInterface.requestPermission(Day7AdPlugin.PERMISSION.READ_PHONE_STATE);
        var shop = Shop();
        // All four walls open with zero balances, so the return must pay nothing, count nothing
        // and log nothing.
        for (int i = 0; i < 4; i++) Play.Call(shop, "ShowOfferwall", i);
        ComeBack();
        Assert.Equal(gold, Gold);
        Assert.Equal(0, UserData.UseFreeCharge);
        Assert.Empty(AppsFlyer.events);
    }

    [Fact]
    public void ShopSharesPayOnceEach()
    {
        Title();
        int gold = Gold;
        var rows = Shop().snsEventbtns;

        // The first row pays at the tap itself and writes a .txt to the outbox holding the
        // localized label followed by the short path. Tapping again writes no second file, and the
        // price stays hidden.
        Play.Tap(rows[0], "btn");
        Assert.Equal(gold + Values.SNSPrice, Gold);
        Assert.Equal(Localization.GetString("Label_189") + DevInfo.ShortPath, File.ReadAllText(Outbox("instagram").Single(f => f.EndsWith(".txt"))));
        Play.CloseNotice();
        Play.Tap(rows[0], "btn");
        Assert.Single(Outbox("instagram"), f => f.EndsWith(".txt"));
        Assert.False(Play.Shown(rows[0].price));

        // The other two rows open their page and pay SNSPrice only after the player comes back.
        // Gold is read again for each row so each check covers one payment, and two returns still
        // pay once.
        foreach (var (row, url) in new[] { (rows[1], DevInfo.KakaoStoryURL), (rows[2], DevInfo.YellowIDURL) })
        {
            gold = Gold;
            Play.Tap(row, "btn");
            Assert.Equal(url, Application.openedURLs.Last());
            Assert.Equal(gold, Gold);
            ComeBack();
            ComeBack();
            Assert.Equal(gold + Values.SNSPrice, Gold);
            Assert.True(row.getReward);
            Play.CloseNotice();
        }
        Play.NoErrors();
    }

    /// <summary>The device without its network for a while.</summary>
    static void Offline(Action play)
    {
        // The finally block puts the LAN state back even when an assertion inside fails, so the
        // rest of the test runs online.
        Application.internetReachability = NetworkReachability.NotReachable;
        try { play(); }
        finally { Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; }
    }

    [Fact]
    public void OfflineTheDailyVideoACouponAndAnInstagramShareFailAndPayNothing()
    {
        // The server time is fetched online; the network is lost before the title.
        Offline(() => { Play.Launch(); Play.Run(); });
        // Retry runs online, because Offline has already restored the network.
        Play.Call(Play.TopLayer, "Retry");
        Offline(() =>
        {
            var main = Play.ToTitle(launch: false);
            int gold = Gold;
            // The daily video fails offline: two seconds pass and no gold is added.
            Play.Call(Assert.IsType<DailyEventPopup>(Play.TopLayer), "ViewVideoBtn");
            Play.Run(2);
            Assert.Equal(gold, Gold);
            Play.Back();

            // The coupon is registered, so its failure here comes from the lost network rather
            // than from an unknown code.
            Day7GameCore.CouponManager.Register("GOLD", new Day7GameCore.CouponServerData.Reward { compIdx = 0, compCnt = 100 });
            Play.Call(main, "CouponBtn");
            Play.Field<InputField>(Play.TopLayer, "inputField").text = "GOLD";
            Play.Call(Play.TopLayer, "UseCoupon");
            Assert.Equal("쿠폰 사용에 실패했습니다.\n다시 시도해주세요.", Notice);
            Play.CloseNotice();
            Play.Back();

            Play.Tap(Shop().snsEventbtns[0], "btn");
            Assert.Equal(Localization.GetString("Label_274"), Notice);
            Assert.Equal(gold, Gold);
            // No outbox folder means the failed share wrote neither text nor image.
            Assert.False(Directory.Exists(Path.Combine(Application.persistentDataPath, "outbox")));
        });

        // Back online, the video that failed to load is asked for again and pays.
        Play.CloseNotice();
        int before = Gold;
        // The shop left open under the notice is on top again, and its video box now pays
        // DailyVideoGold.
        Play.Tap(Assert.IsType<GoldChargePopup>(Play.TopLayer).videoBox, "btn");
        Assert.Equal(before + Values.DailyVideoGold, Gold);
    }

    [Fact]
    public void FollowingAChannelPaysOnceOnTheReturnAndLaterOnlyOpensItsPage()
    {
        Diary();
        int gold = Gold;
        var twitter = Play.Live<TopUI>().freeEventBtns[2];
        Play.Call(twitter, "BtnFunc");
        var check = Assert.IsType<SNSCheckPopup>(Play.TopLayer);
        ComeBack();
        Assert.Equal(gold, Gold);

        Play.Tap(check, "eventBtn");
        Assert.Equal(DevInfo.TwitterURL, Application.openedURLs.Last());
        ComeBack();
        ComeBack();
        Assert.Equal(gold + Values.SNSPrice, Gold);
        Assert.Null(Play.TopLayer);

        Play.Call(twitter, "BtnFunc");
        Assert.Equal(2, Application.openedURLs.Count(u => u == DevInfo.TwitterURL));
        ComeBack();
        Assert.Null(Play.TopLayer);
        Assert.Equal(gold + Values.SNSPrice, Gold);
        Play.NoErrors();
    }

    [Fact]
    public void SharingANewOutfitPaysOnceAtItsRate()
    {
        Diary();
        CoinManager.Instance.GetCoin(2500);
        Play.Call(Play.Live<MyPageTab>(), "MyPageBtnFunc");
        var costume = Play.Live<MyPageAnimator>().girlITemBox[0];
        Play.Tap(costume, "btn");
        Play.Tap(Play.TopLayer, "btn");
        Play.Call(Play.TopLayer, "OkayBtn");
        var share = Assert.IsType<SharingPopup>(Play.TopLayer);
        int gold = Gold;
        Play.Tap(share, "instaBtn");
        Assert.Equal(gold + Values.CostumeSharingGold, Gold);
        Assert.False(share.instaBtn.gameObject.activeSelf);
        Assert.StartsWith("캐주얼 룩 획득!", File.ReadAllText(Outbox("instagram").Single(f => f.EndsWith(".txt"))));
        Play.CloseNotice();
        Play.Back();
        Play.Tap(costume, "btn");
        Play.Tap(costume, "btn");
        Assert.Null(Play.TopLayer);

        Play.Call(Play.Live<MyPageTab>(), "HisPageBtnFunc");
        Play.Run(3);
        Play.Tap(Play.Live<HisPage>().boyAccItemBox, "btn");
        Play.Tap(Play.TopLayer, "btn");
        Play.Call(Play.TopLayer, "OkayBtn");
        gold = Gold;
        Play.Tap(Assert.IsType<SharingPopup>(Play.TopLayer), "instaBtn");
        Assert.Equal(gold + Values.SpinOffCostumeShairngGold, Gold);
        Assert.Equal(2, Outbox("instagram").Length / 2);
        Play.NoErrors();
    }

    [Fact]
    public void SharingAnIllustrationPaysOnce()
    {
        Diary(10);
        Play.Call(Play.Live<MyPageTab>(), "HisPageBtnFunc");
        Play.Run(3);
        var his = Play.Live<HisPage>();
        Play.Tap(his, "observe");
        var illust = Assert.IsType<IllustSharingPopup>(Play.TopLayer);
        int gold = Gold;
        Play.Tap(illust, "instaBtn");
        Assert.Equal(gold + Values.IllustSharingGold, Gold);
        Assert.Single(Outbox("instagram"), f => f.EndsWith(".png"));
        Play.CloseNotice();

        Play.Back();
        Play.Tap(his, "observe");
        Assert.False(Play.Field<Button>(Play.TopLayer, "instaBtn").gameObject.activeSelf);
        Assert.Equal(gold + Values.IllustSharingGold, Gold);
        Play.NoErrors();
    }

    /// <summary>The server's clock from now on (a launch puts back the real one): today at the given time, plus days.</summary>
    static void ServerTime(int days, int hour, int minute) => TimeServer.Clock = () => DateTime.Today.AddDays(days).AddHours(hour).AddMinutes(minute);

    [Fact]
    public void CrossingTheServersMidnightResetsTheDayOnce()
    {
        Title();
        // The fetch on the way to the title stores tomorrow's midnight and marks the daily event
        // done. The counter is then set to 2 to see whether a reset clears it.
        Assert.Equal(DateTime.Today.AddDays(1), Convert.ToDateTime(UserData.MidNight));
        Assert.True(UserData.DailyEventClear);
        UserData.UseFreeCharge = 2;

        // 23:59 today is still before the stored midnight, so nothing resets.
        ServerTime(0, 23, 59);
        ComeBack();
        Assert.Equal(2, UserData.UseFreeCharge);

        // 00:01 tomorrow crosses the stored midnight. The counter and daily flag clear, the next
        // midnight moves to the day after, and about 23 h 59 min remain, with a minute of slack in
        // the range.
        ServerTime(1, 0, 1);
        ComeBack();
        Assert.Equal(0, UserData.UseFreeCharge);
        Assert.False(UserData.DailyEventClear);
        Assert.Equal(DateTime.Today.AddDays(2), Convert.ToDateTime(UserData.MidNight));
        Assert.InRange(Singleton<TimeManager>.Instance.remainMidnightTime, new TimeSpan(23, 58, 0), new TimeSpan(23, 59, 0));

        UserData.UseFreeCharge = 1;
        // 09:00 the same day is before the new midnight, so the reset does not happen twice.
        ServerTime(1, 9, 0);
        ComeBack();
        Assert.Equal(1, UserData.UseFreeCharge);
        Play.NoErrors();
    }

    [Fact]
    public void AnOfflineStartAsksForTheNetworkThenAFirstFetchOnlyStoresTheNextMidnight()
    {
        // The failed fetch asks for the network over the privacy screen; back can't close it and an offline Retry only says so.
        Offline(() =>
        {
            Play.Launch();
            Play.Run();
            Assert.Equal(LayerType.INTERNET_CHECK, Play.TopLayer.layerType);
            Assert.False(Play.Tappable(Play.Field<Button>(Play.Live<PermissionScene>(), "gameStartBtn")));
            // Back and the offline Retry are each followed by the same layer check, so neither may
            // close the layer.
            Play.Back();
            Play.Call(Play.TopLayer, "Retry");
            Assert.Equal(LayerType.INTERNET_CHECK, Play.TopLayer.layerType);
            Assert.Equal("인터넷 연결에 실패했습니다. 다시 시도해주세요.", Notice);
            Play.CloseNotice();
        });
        // With no successful fetch, the stored midnight stays empty.
        Assert.Equal("", UserData.MidNight);
        UserData.UseFreeCharge = 2;

        // The first online fetch at day 3, 08:00 stores day 4's midnight but leaves the counter at
        // 2.
        ServerTime(3, 8, 0);
        Play.Call(Play.TopLayer, "Retry");
        Assert.Null(Play.TopLayer);
        Assert.Equal(DateTime.Today.AddDays(4), Convert.ToDateTime(UserData.MidNight));
        Assert.Equal(2, UserData.UseFreeCharge);

        // An offline relaunch: the fetch fails over the intro, and the title asks again until a Retry online.
        Play.ToTitle(launch: false);
        // The save path is kept so the offline relaunch loads the same data.
        string save = Application.persistentDataPath;
        Offline(() =>
        {
            Play.ToTitle(save);
            Assert.Equal("MainScene", Play.Scene);
            Assert.Equal(LayerType.INTERNET_CHECK, Play.TopLayer.layerType);
        });
        Play.Call(Play.TopLayer, "Retry");
        Assert.Null(Play.TopLayer);
        // A nonzero nowTime shows that the Retry fetched the server time.
        Assert.NotEqual(default, Singleton<TimeManager>.Instance.nowTime);
    }
}
