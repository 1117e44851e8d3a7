// The diary scene: pages, stickers, My Page, His Page and the offers that lead there (issue 5).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class DiaryTests
{
    const CharacterType Heroine = CharacterType.Heroine, Boy_1 = CharacterType.Boy_1, Boy_2 = CharacterType.Boy_2, Boy_3 = CharacterType.Boy_3;

    /// <summary>
    /// A launch with the prologue cleared and the first spin-off page open (as the title leaves them),
    /// whatever else the story left, then the diary scene.
    /// </summary>
    static DiaryScene Diary(StartPoint start = StartPoint.Diary, bool myPage = true, Action story = null)
    {
        // The story runs after these clears and before the start point and My Page flags are
        // written. It can set up state the scene reads on entry, but it cannot change those two
        // flags.
        Play.Launch();
        EpisodeManager.Instance.SetEpisodeClear(0, Heroine);
        EpisodeManager.Instance.SetEpisodeClear(51, CharacterType.Boy_5);
        story?.Invoke();
        UserData.DiaryStartPoint = start;
        UserData.FirstStartMyPage = myPage;
        // The replacement is only queued here. Play.Run(5) advances far enough for the scene to
        // enter and open its first offer before the live DiaryScene is taken.
        BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "DiaryScene");
        Play.Run(5);
        return Play.Live<DiaryScene>();
    }

    /// <summary>The diary with the package offer closed.</summary>
    static DiaryScene Quiet(StartPoint start = StartPoint.Diary, bool myPage = true, Action story = null)
    {
        var scene = Diary(start, myPage, story);
        // One Back must leave no layer, so Quiet only suits stories that queue nothing besides the
        // package offer.
        Play.Back();
        Assert.Null(Play.TopLayer);
        return scene;
    }

    static void Clear(CharacterType type, params int[] episodes)
    {
        foreach (int e in episodes) EpisodeManager.Instance.SetEpisodeClear(e, type);
    }

    static string Bgm => Play.Field<AudioSource>(SoundManager.Instance, "bgmSource").clip?.name;
    static string Notice => NoticePopup.Instance.message.text;
    /// <summary>
    /// The name of the current diary page object; the expected names end in (Clone), so the page is
    /// a copy of a prefab.
    /// </summary>
    static string Page => Play.Field<GameObject>(Play.Live<LoadDiaryPrefab>(), "currentDiaryPrefab").name;
    static CommonBtns Btns => Play.Live<CommonBtns>();
    static StickerArea Area => Btns.stickerArea;
    static StickerStore Sticker(int slot) => Btns.stickerBox.stickerBoxes[slot];

    static T Open<T>(LayerType type, DataStruct ds = null) where T : Layer
    {
        // An empty DataStruct is used when none is given. After one Run step the top layer must be
        // a T, or the test fails.
        LayerManager.Instance.UseLayer(type, ds ?? new DataStruct());
        Play.Run();
        return Assert.IsType<T>(Play.TopLayer);
    }

    static void Replays(EPISODE episode, CharacterType type)
    {
        // Checks that the story scene was entered as a replay of exactly this episode and
        // character.
        Assert.Equal("StoryScene", Play.Scene);
        Assert.True(UserData.IsReplay);
        Assert.Equal(episode, UserData.ReplayIdx);
        Assert.Equal(type, UserData.ReplayCharacterType);
    }

    [Fact]
    public void EnteringPlaysTheStartPointsMusicAndRunsOneQueuedOfferPerBack()
    {
        // Moving past EP_2 queues the review offer, which opens ahead of the package offer.
        var scene = Diary(StartPoint.MyPage, story: () =>
        {
            UserData.EpisodeIndex = EPISODE.EP_2;
            EpisodeManager.Instance.NextEpisode();
        });
        Assert.Equal("Sound/BGM/2", Bgm);
        // Entering on My Page puts the move panel at x -360, and the stored start point goes back
        // to Diary once it has been used.
        Assert.Equal(-360f, scene.movePanel.anchoredPosition.x);
        Assert.Equal(StartPoint.Diary, UserData.DiaryStartPoint);
        Assert.IsType<ReviewPopup>(Play.TopLayer);

        // Each Back closes the top offer and lets the next queued one open; after the last,
        // nothing is left in the order queue.
        Play.Back();
        Assert.IsType<PackagePopup>(Play.TopLayer);
        Play.Back();
        Assert.Null(Play.TopLayer);
        Assert.False(LayerManager.Instance.IsInOrder());
        Play.NoErrors();
    }

    [Fact]
    public void ThePackageOfferWaitsForTodaysCheckAndStopsWhenBothPackagesAreOwned()
    {
        // With today's package check already made, no offer opens. Entering on the diary gives BGM
        // 4 and puts the panel at x 360.
        var scene = Diary(myPage: false, story: () => UserData.TodayPackageCheck = true);
        Assert.Equal("Sound/BGM/4", Bgm);
        Assert.Equal(360f, scene.movePanel.anchoredPosition.x);
        Assert.Null(Play.TopLayer);

        // Owning both packages skips only the offer: what an episode queued still runs.
        Diary(story: () =>
        {
            UserData.BuyProduct(ProductType.ALL_PACKAGE);
            UserData.BuyProduct(ProductType.PREMIUM_PACKAGE);
            UserData.EpisodeIndex = EPISODE.EP_2;
            EpisodeManager.Instance.NextEpisode();
        });
        Assert.IsType<ReviewPopup>(Play.TopLayer);
        Play.Back();
        Assert.Null(Play.TopLayer);
        // The package button on the left bar is hidden once both packages are owned.
        Assert.False(Play.Live<LeftCommonBtns>().packgageBtn.gameObject.activeSelf);
    }

    [Fact]
    public void DiaryPagesShowTheNameAndZoomTheirMinicut()
    {
        Quiet(story: () => Clear(Heroine, 1));
        Assert.Equal("Diary0_0(Clone)", Page);
        // The helper clears episode 0 and this story clears 1, and the heroine's diary then counts
        // two pages.
        Assert.Equal("/ 2", Btns.pageNumText.text);
        Assert.Equal("오늘부터 최서리는 새 학교 학생이다.", Play.Field<Text>(Play.Live<DiaryTextJosa>(), "text").text);

        Play.Call(Btns, "FrontBtnFunc");
        Assert.Equal("Diary0_1(Clone)", Page);
        Assert.Equal("서리라고 불러 주는 친구가 생겼다.", Play.Field<Text>(Play.Live<DiaryTextJosa>(), "text").text);

        // The minicut opens the zoom popup with its image shown; UIOnOff flips the back canvas
        // alpha between 0 and 1.
        Play.Call(Play.Live<DiaryMinicut>(), "ExecuteMinicut");
        var zoom = Assert.IsType<DiaryZoomPopup>(Play.TopLayer);
        Assert.True(Play.Field<Image>(zoom, "minicut").gameObject.activeSelf);
        var ui = Play.Field<CanvasGroup>(zoom, "backCanvas");
        Play.Call(zoom, "UIOnOff");
        Assert.Equal(0f, ui.alpha);
        Play.Call(zoom, "UIOnOff");
        Assert.Equal(1f, ui.alpha);
        Play.NoErrors();
    }

    [Fact]
    public void ATabOpensOnlyWhenItsPageIsClearedAndPagesStopAtTheOwnedCount()
    {
        Quiet(story: () => Clear(Boy_2, 5, 6, 7, 10));
        // No page of Boy_1's is cleared here, so his tab only shows a notice and the selected
        // diary stays the heroine's.
        Play.Call(Btns, "ToggleClick", Boy_1);
        Assert.Equal("아직 '차현재'의 일기는 볼 수 없습니다.\n이야기를 더 진행해 주세요.", Notice);
        Assert.Equal(Heroine, UserData.LastSelectDiaryPageCharacter);
        // Back and then Front on the heroine's two pages ends on her last page, 1.
        Play.Call(Btns, "BackBtnFunc");
        Play.Call(Btns, "FrontBtnFunc");
        Assert.Equal(1, UserData.GetLastViewDiaryPage(Heroine));

        Play.Call(Btns, "ToggleClick", Boy_2);
        Play.Run(3);
        Assert.Equal(Boy_2, UserData.LastSelectDiaryPageCharacter);
        Assert.Equal("Diary2_4(Clone)", Page);
        // After the Run(3) steps the tab is on Diary2_4. Four Front presses then reach stored page
        // 4, Diary2_7_2, whose illustration index is "110".
        for (int i = 0; i < 4; i++) Play.Call(Btns, "FrontBtnFunc");
        Assert.Equal(4, UserData.GetLastViewDiaryPage(Boy_2));
        Assert.Equal("Diary2_7_2(Clone)", Page);
        Assert.Equal("110", Play.Field<string>(Play.Live<DiaryIllust>(), "illustIndex"));
        Play.Call(Btns, "BackBtnFunc");
        Assert.Equal("Diary2_6(Clone)", Page);
        Play.NoErrors();
    }

    [Fact]
    public void StickersArePlacedDraggedSavedAndEditedByALongPress()
    {
        Quiet(story: () => Clear(Heroine, 1));
        Assert.Equal(new[] { "사전예약 하트", "새 일기장", "첫 등교", "단짝 친구" },
            Btns.stickerBox.stickerBoxes.Where(s => s.gameObject.activeSelf).Select(s => s.stickerName.text));
        Assert.Equal(new[] { true, false, false, true }, Btns.stickerBox.stickerBoxes.Take(4).Select(s => s.lockImg.enabled));
        // The first slot is locked, so tapping it only shows the Label_164 notice.
        Play.Tap(Sticker(0), "btn");
        Assert.Equal(Localization.GetString("Label_164"), Notice);
        Play.CloseNotice();

        Play.Tap(Btns.stickerBox, "boxBtn");
        Play.Tap(Sticker(2), "btn");
        // The first use of a sticker opens its tutorial while the sticker to place is already
        // showing.
        Assert.IsType<StickerTutorialPopup>(Play.TopLayer);
        var use = DiaryScene.use;
        Assert.True(use.gameObject.activeSelf);
        // The drag reads Input.touchPosition, so setting it here decides where the sticker lands;
        // the frame is asserted below to be -10, 12.
        Input.touchPosition = new Vector2(-10, 12);
        use.OnBeginDrag(new PointerEventData());
        use.OnDrag(new PointerEventData());
        use.OnEndDrag(new PointerEventData());
        var frame = Play.Field<RectTransform>(use, "rect").anchoredPosition;
        Play.Call(use, "Check");
        Assert.False(use.gameObject.activeSelf);
        // Check hides the sticker in hand and saves it under ssdHeroine1 as a slash-separated
        // record ending in its x and y.
        Assert.Equal($"1/3/0/{frame.x}/{frame.y}", SecurityPlayerPrefs.GetString("ssdHeroine1", ""));
        Assert.Equal(new Vector2(-10, 12), frame);

        // Stickers belong to their page: the next page shows none, and going back brings this one
        // again at the same place.
        Play.Call(Btns, "FrontBtnFunc");
        Assert.Empty(Area.stickerList);
        Play.Call(Btns, "BackBtnFunc");
        var placed = Assert.Single(Area.stickerList);
        Assert.Equal(frame, placed.GetRect().anchoredPosition);

        // A pointer down followed by one run step counts as a long press and puts the area in
        // EDIT. Check then saves the same record again.
        placed.OnPointerDown(new PointerEventData());
        Play.Run(1);
        Assert.Equal(StickerArea.State.EDIT, Area.currentState);
        Play.Call(use, "Check");
        Assert.Equal($"1/3/0/{frame.x}/{frame.y}", SecurityPlayerPrefs.GetString("ssdHeroine1", ""));
        Area.stickerList[0].OnPointerDown(new PointerEventData());
        Play.Run(1);
        Play.Call(use, "Delete");
        Assert.Empty(Area.stickerList);
        // The default "x" tells a stored empty string apart from a missing key, so the assertion
        // shows that Delete wrote an empty record.
        Assert.Equal("", SecurityPlayerPrefs.GetString("ssdHeroine1", "x"));
        Play.NoErrors();
    }

    [Fact]
    public void APageHoldsFifteenStickersKeptApartFromOtherPages()
    {
        Quiet(story: () => Clear(Heroine, 1));
        for (int i = 0; i < 15; i++)
        {
            Play.Tap(Sticker(1), "btn");
            // Only the first use opens the tutorial, which Back closes before Check.
            if (i == 0) Play.Back();
            Play.Call(DiaryScene.use, "Check");
        }
        Assert.Equal(15, Area.stickerList.Count);
        // A sixteenth sticker is refused with the Label_160 notice, and none is picked up.
        Play.Tap(Sticker(1), "btn");
        Assert.Equal(Localization.GetString("Label_160"), Notice);
        Assert.False(DiaryScene.use.gameObject.activeSelf);
        Play.CloseNotice();

        Play.Call(Btns, "FrontBtnFunc");
        // One sticker placed on the next page is saved apart. Going back still shows exactly
        // fifteen, all with slot 1's idx of 2.
        Play.Tap(Sticker(2), "btn");
        Play.Call(DiaryScene.use, "Check");
        Assert.Single(Area.stickerList);
        Play.Call(Btns, "BackBtnFunc");
        Assert.Equal(15, Area.stickerList.Count);
        Assert.All(Area.stickerList, s => Assert.Equal(2, s.saveData.idx));
        Play.NoErrors();
    }

    [Fact]
    public void MyPageCostumesAreBoughtWornAndTakenOff()
    {
        Quiet(StartPoint.MyPage, story: () => { UserData.IsSolo = false; UserData.boyFriend = Boy_1; });
        var my = Play.Live<MyPageAnimator>();
        Assert.Equal("0%", my.lovePercent.text);
        // Coins are added first so the purchase below goes through.
        CoinManager.Instance.GetCoin(1000);

        Play.Tap(my.girlITemBox[0], "btn");
        Play.Tap(Assert.IsType<BuyPopup>(Play.TopLayer), "btn");
        Assert.IsType<GetProductPopup>(Play.TopLayer);
        Assert.True(UserData.HaveProduct(ProductType.GIRL_COSTUME_1));
        Assert.Equal("입기", my.girlITemBox[0].btnText.text);
        // Owning the costume raises the love percent from 0% to 16%.
        Assert.Equal("16%", my.lovePercent.text);
        Play.Back();

        // Taps on an owned costume switch between wearing it, with a sharing offer, and taking it
        // off.
        Play.Tap(my.girlITemBox[0], "btn");
        Assert.Equal(CharacterCostumeType.Costume_1, UserData.Heroine_Costume);
        Assert.IsType<SharingPopup>(Play.TopLayer);
        Assert.Equal("벗기", my.girlITemBox[0].btnText.text);
        Play.Back();
        Play.Tap(my.girlITemBox[0], "btn");
        Assert.Equal(CharacterCostumeType.Nomal, UserData.Heroine_Costume);

        // Slot 4 opens the package offer instead of a buy popup.
        Play.Tap(my.girlITemBox[4], "btn");
        Assert.IsType<Package2Popup>(Play.TopLayer);
        Play.NoErrors();
    }

    [Fact]
    public void GoingToSchoolPlaysTheEpisodeOrAsksForTheEnding()
    {
        // At the happy ending with a boyfriend set, going to school starts no episode. It asks
        // about the ending with the Label_269 text instead.
        Quiet(StartPoint.MyPage, story: () => { UserData.EpisodeIndex = EPISODE.Happy_Ending; UserData.boyFriend = Boy_1; });
        var my = Play.Live<MyPageAnimator>();
        Assert.Equal("엔딩 보러 가기", my.goToSchoolBtnText.text);
        Play.Call(my, "GoToSchoolBtnFunc");
        Assert.Equal(Localization.GetString("Label_269"), Play.Field<Text>(Assert.IsType<EndingCheckPopup>(Play.TopLayer), "info").text);

        Quiet(StartPoint.MyPage, story: () => UserData.EpisodeIndex = EPISODE.EP_2);
        my = Play.Live<MyPageAnimator>();
        Assert.Equal("학교 가기", my.goToSchoolBtnText.text);
        // IsReplay is set first to show that going to school clears it as the story scene starts.
        UserData.IsReplay = true;
        Play.Call(my, "GoToSchoolBtnFunc");
        Assert.Equal("StoryScene", Play.Scene);
        Assert.False(UserData.IsReplay);
    }

    [Fact]
    public void HisPageTabsButtonsAndShopFollowClearsAndOwnedItems()
    {
        Quiet(myPage: false, story: () => Clear(Boy_2, 10));
        var his = Play.Live<HisPage>();
        Assert.Equal("차현재", his.chaName.text);
        Assert.All(new Graphic[] { his.chaName, his.chaImg, his.boyItemBox.itemName, his.boyAccItemBox.btnText }, g => Assert.True(Play.Shown(g)));
        // Before its costume item is owned, the date only gives a notice naming the item it needs.
        Play.Tap(his, "date");
        Assert.Contains("'가죽 재킷' 아이템이 있어야", Notice);
        Play.CloseNotice();

        // Setting isOn fires the toggle's event; one Run step later the page shows Boy_2 and
        // stores him as the last one selected.
        his.toggles[1].isOn = true;
        Play.Run(1);
        Assert.Equal(Boy_2, UserData.LastSelectHisPageCharacter);
        Assert.Equal(Strings.GetCharacterName(Boy_2), his.chaName.text);
        // Observe opens the illustration sharing popup set to EP_7_Selection.
        Play.Tap(his, "observe");
        var illust = Assert.IsType<IllustSharingPopup>(Play.TopLayer);
        Assert.Equal(EPISODE.EP_7_Selection, Play.Field<EPISODE>(illust, "sharingEpisode"));
        Play.Back();

        CoinManager.Instance.GetCoin(1500);
        // With 1500 coins added, the item is bought; later taps wear it, with a sharing offer, and
        // take it off, as on My Page.
        Play.Tap(his.boyItemBox, "btn");
        Play.Tap(Assert.IsType<BuyPopup>(Play.TopLayer), "btn");
        Play.Back();
        Play.Tap(his.boyItemBox, "btn");
        Assert.Equal(CharacterCostumeType.Costume_1, UserData.BoyCostume(Boy_2));
        Assert.IsType<SharingPopup>(Play.TopLayer);
        Play.Back();
        Play.Tap(his.boyItemBox, "btn");
        Assert.Equal(CharacterCostumeType.Nomal, UserData.BoyCostume(Boy_2));

        // The item is owned but no longer worn, and the date now starts a replay, so owning the
        // item is what the date needs.
        Play.Tap(his, "date");
        Replays(EPISODE.Date, Boy_2);
    }

    [Fact]
    public void DateSpinOffAndHisMindOffersMoveToHisPageOnThatBoy()
    {
        var scene = Quiet();
        // DATE_3 is opened with empty data and its move lands on Boy_3, so the boy comes from the
        // layer type here.
        var date = Open<DatePopup>(LayerType.DATE_3);
        Assert.Equal("데이트하러 가기", Play.Field<LocalizationText>(date, "tableText").GetComponent<Text>().text);
        Play.Call(date, "GoHisPage");
        Play.Run(3);
        // Going to His Page slides the panel to x -360 and opens the page on that boy.
        Assert.Equal(-360f, scene.movePanel.anchoredPosition.x);
        Assert.Equal(Boy_3, UserData.LastSelectHisPageCharacter);
        var his = Play.Live<HisPage>();
        Assert.True(his.gameObject.activeInHierarchy);
        Assert.Equal(Strings.GetCharacterName(Boy_3), his.chaName.text);
        his.toggles[0].isOn = true;
        Play.Run(1);
        Assert.Equal(Strings.GetCharacterName(Boy_1), his.chaName.text);

        Play.Call(Play.Live<MyPageTab>(), "MyPageBtnFunc");
        Play.Run(2);
        // DataStruct(2) gives Boy_2, as the name after the move shows.
        var spinOff = Open<SpinOffPopup>(LayerType.SPINOFF, new DataStruct(2));
        Play.Tap(spinOff, "goHisPageBtn");
        Play.Run(3);
        Assert.Equal(Strings.GetCharacterName(Boy_2), his.chaName.text);

        Play.Call(Play.Live<MyPageTab>(), "MyPageBtnFunc");
        Play.Run(2);
        // Called directly, CheckSelectPoint opens the his-mind offer, whose date button also lands
        // on Boy_2.
        scene.CheckSelectPoint();
        Play.Call(Assert.IsType<HisMindPopup>(Play.TopLayer), "DateBtn");
        Play.Run(3);
        Assert.True(his.gameObject.activeInHierarchy);
        Assert.Equal(Strings.GetCharacterName(Boy_2), his.chaName.text);
        Play.NoErrors();
    }

    [Fact]
    public void AnUnlockedDateOrSpinOffDiaryPlaysAsAReplay()
    {
        Quiet();
        // The number in DataStruct picks the boy: 1 replays Boy_1's spin-off and 3 replays Boy_3's
        // date.
        Play.Tap(Open<GetDiaryPopup>(LayerType.GET_DIARY, new DataStruct(1)), "viewDateBtn");
        Replays(EPISODE.SpinOff, Boy_1);

        Quiet();
        Play.Tap(Open<GetDatePopup>(LayerType.GET_DATE, new DataStruct(3)), "viewDateBtn");
        Replays(EPISODE.Date, Boy_3);
    }

    [Fact]
    public void ThePremiumSpinOffPageOffersThePackageUntilItIsOwned()
    {
        Quiet();
        Play.Call(Btns, "ToggleClick", CharacterType.Boy_5);
        Play.Run(3);
        Assert.Equal("Diary5_1(Clone)", Page);
        var inapp = Play.Live<DiaryLayoutInapp>();
        Assert.Equal("3,300 won", Play.Field<Text>(inapp, "btnText").text);
        // Earlier requests are cleared so that only this tap's request is seen.
        Day7InappManager.requests.Clear();
        Play.Tap(inapp, "btn");
        Assert.Equal(new[] { "lovediary_pr_event_3300" }, Day7InappManager.requests);
        // While the package is not owned, the tap only requests the purchase and the diary stays
        // open.
        Assert.Equal("DiaryScene", Play.Scene);

        Play.Call(Open<GetPremiumPopup>(LayerType.GET_PREMIUM), "GoToSpinOffStory");
        Replays(EPISODE.Special_SpinOff, Heroine);
    }

    [Fact]
    public void ThePremiumPackageOpensCostumeFiveAndTheSpinOffReplay()
    {
        // The premium package's item is granted directly, with no purchase, before the scene
        // opens.
        Quiet(StartPoint.MyPage, story: () => ProductTable.Instance.GetItem(ProductTable.Instance.GetProduct(ProductType.PREMIUM_PACKAGE)));
        var my = Play.Live<MyPageAnimator>();
        // Slot 4, which offered the package before, now puts on Costume_5 at once.
        Play.Tap(my.girlITemBox[4], "btn");
        Assert.Equal(CharacterCostumeType.Costume_5, UserData.Heroine_Costume);
        Play.Back();

        Play.Call(Btns, "ToggleClick", CharacterType.Boy_5);
        Play.Run(3);
        // Once the package is owned, the same button replays the special spin-off instead of
        // requesting a purchase.
        Play.Tap(Play.Live<DiaryLayoutInapp>(), "btn");
        Replays(EPISODE.Special_SpinOff, Heroine);
    }

    [Fact]
    public void MyPageAndHisPageSwitchWithTheirMusicAndBackLeavesWithoutTheQueue()
    {
        var scene = Quiet();
        var tab = Play.Live<MyPageTab>();
        // His Page plays BGM 3 and hides My Page's love percent; My Page plays BGM 2.
        Play.Call(tab, "HisPageBtnFunc");
        Assert.Equal("Sound/BGM/3", Bgm);
        Assert.True(Play.Live<HisPage>().gameObject.activeInHierarchy);
        Assert.False(Play.Shown(Play.Live<MyPageAnimator>().lovePercent));
        Play.Call(tab, "MyPageBtnFunc");
        Assert.Equal("Sound/BGM/2", Bgm);
        Assert.True(Play.Live<MyPageAnimator>().gameObject.activeInHierarchy);

        var panel = Play.Live<MovePanel>();
        // The move panel slides between x -360 and x 360, and the diary side at 360 plays BGM 4.
        Play.Call(panel, "RightToLeft");
        Assert.Equal(-360f, scene.movePanel.anchoredPosition.x);
        Play.Call(panel, "LeftToRight");
        Assert.Equal("Sound/BGM/4", Bgm);
        Assert.Equal(360f, scene.movePanel.anchoredPosition.x);

        // An order is queued but not run. Back then leaves for the title and drops the order
        // instead of opening it.
        LayerManager.Instance.PushOrderAction(() => LayerManager.Instance.UseLayer(LayerType.REVIEW, new DataStruct()));
        Play.Back();
        Assert.Equal("MainScene", Play.Scene);
        Assert.False(LayerManager.Instance.IsInOrder());
        Play.NoErrors();

        Quiet();
        // The top bar's back button leaves for the title the same way.
        Play.Call(Play.Live<TopUI>(), "BackBtnFunc");
        Assert.Equal("MainScene", Play.Scene);
    }
}
