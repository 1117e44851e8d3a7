/*
 * Drives the story scene end to end through the Play helpers and checks text, saves, points,
 * scenes and popups. ToStory walks a fresh launch from the privacy screen into the story. The
 * Story overload writes the episode, boy and line into UserData and replaces the scene, so a test
 * can start at any saved point. Tap and CanTap work the next button, Answer finds a choice by its
 * point type in the private btns list, and Look reads that choice's sprite name. Most tests launch
 * first and end with NoErrors.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryTests
{
    /// <summary>
    /// The scene is looked up through Play.Live on every call, so the helpers below see the current
    /// scene after a reload.
    /// </summary>
    static StoryScene Story() => Play.Live<StoryScene>();
    static string Line => Story().talkBox.mentText.text;
    static EpisodeManager Episodes => Singleton<EpisodeManager>.Instance;

    /// <summary>From the start to the story: privacy, intro, title, the art download and its start button.</summary>
    static void ToStory()
    {
        // Expects a fresh launch on the privacy screen. The toggle is tapped before the start
        // button, then the intro moves to the title and the diary button asks for the art
        // download.
        var permission = Play.Live<PermissionScene>();
        Play.Tap(permission, "agreeToggle");
        Play.Tap(permission, "gameStartBtn");
        Play.Call(Play.Live<IntroScene>(), "ChangeMainScene");
        Play.Call(Play.Live<MainScene>(), "GoDiaryBtn");
        Play.Call(Play.Live<DownloadCheckPopup>(), "DownLoadBtn");
        // Five seconds of play let the download finish before its start button opens the story.
        Play.Run(5f);
        Play.Call(Play.Live<ResourceDownloadScene>(), "StartBtnFunc");
    }

    /// <summary>A save at this episode and line, then the story scene loaded as the diary's go-to-school does.</summary>
    static void Story(EPISODE episode, CharacterType boy = CharacterType.Heroine, int line = 0)
    {
        // The prologue flag follows the episode, so loading any other episode clears it.
        UserData.IntoPrologue = episode == EPISODE.PROLOGUE;
        UserData.EpisodeIndex = episode;
        UserData.boyFriend = boy;
        UserData.CurrentSaveLine = line;
        BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "StoryScene");
        Play.Run();
    }

    /// <summary>
    /// A false CanTap means the next button is locked, as it is while a choice or the name entry is
    /// showing.
    /// </summary>
    static bool CanTap => Play.Live<NextBtn>().nextBtn.interactable;
    static void Tap() => Play.Tap(Play.Live<NextBtn>(), "nextBtn");
    /// <summary>
    /// Single throws unless exactly one button in the list has the type, so a test naming a missing
    /// type fails here.
    /// </summary>
    static SelectPointBtn Answer(SelectPointBtn.Type type) =>
        Play.Field<List<SelectPointBtn>>(Story().selectPoint, "btns").Single(b => b.currentType == type);
    static string Look(SelectPointBtn answer) => Play.Field<Image>(answer, "img").sprite.name;
    /// <summary>
    /// Returns null when no clip is loaded, so the comparison fails instead of throwing.
    /// </summary>
    static string Bgm => Play.Field<AudioSource>(SoundManager.Instance, "bgmSource").clip?.name;

    [Fact]
    public void EachTapShowsTheNextLineAndLeavingResumesThere()
    {
        Play.Launch();
        Story(EPISODE.EP_2);
        Assert.Equal("눈이 마주친 날", Story().episodeCover.typeABC_EpisodeTitle.text);
        Assert.Equal("에피소드 2", Story().topUI.titleText.text);

        Tap();
        Assert.Equal("최서리", Story().talkBox.nameText.text);
        Assert.Equal("저 애랑 또 눈이 마주쳤어.", Line);
        Assert.Equal(1, UserData.CurrentSaveLine);

        // Back asks first. Yes leaves for the diary, whose go-to-school reloads the story at the
        // saved line.
        Play.Back();
        Play.Tap(Assert.IsType<StoryEndCheckPopup>(Play.TopLayer), "yesBtn");
        Assert.Equal("DiaryScene", Play.Scene);
        Play.Call(Play.Live<MyPageAnimator>(), "GoToSchoolBtnFunc");
        Assert.Equal("StoryScene", Play.Scene);
        Assert.Equal("저 애랑 또 눈이 마주쳤어.", Line);
        Play.NoErrors();
    }

    [Fact]
    public void ARelaunchResumesTheEpisodeOnItsSceneAndThePrologueFromItsStart()
    {
        Play.Launch();
        ToStory();
        Story(EPISODE.EP_1, line: 4);
        Play.Launch(Application.persistentDataPath);
        BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "StoryScene");
        Play.Run();
        Assert.Equal("bg_1", Story().background.backgroundImg.sprite.name);
        Assert.Equal("Sound/BGM/5", Bgm);
        Assert.Equal(new[] { CharacterType.Heroine, CharacterType.None, CharacterType.Boy_1 }, Story().animationController.currentType);

        // The prologue ignores the saved line and restarts at 0 with its first step and music.
        Story(EPISODE.PROLOGUE, line: 3);
        Assert.Equal(0, UserData.CurrentSaveLine);
        Assert.True(Play.Field<GameObject>(Story().prologueObj, "prologue_1").activeSelf);
        Assert.Equal("Sound/BGM/15", Bgm);
        Play.NoErrors();
    }

    [Fact]
    public void AScriptWithEveryCodePlaysToItsEnd()
    {
        Play.Launch();
        ToStory();
        Story(EPISODE.EP_1);
        Tap();
        var background = Story().background.backgroundImg;
        Assert.Equal("bg_1", background.sprite.name);
        Assert.Equal(1f, background.color.a);

        var lines = new List<string>();
        var bubbles = new HashSet<string>();
        // Runs at most 40 steps and ends early when the scene leaves. The line is read only while
        // the story scene is live, and Point_15 is picked whenever a choice locks the next button.
        for (int i = 0; i < 40 && Play.Scene == "StoryScene"; i++)
        {
            if (CanTap) Tap();
            else Play.Tap(Answer(SelectPointBtn.Type.Point_15), "btn");
            if (Play.Scene == "StoryScene") lines.Add(Line);
            bubbles.UnionWith(Engine.AllComponents().OfType<TalkObj>().Select(t => t.talk.text));
        }

        // Lines from the Point_15 branch appear and the other branch's line does not. Talk bubbles
        // are collected separately because their text is not in the talk box.
        Assert.Contains("안녕, 난 차현재야.", lines);
        Assert.Contains("응, 내일 봐", bubbles);
        Assert.Contains("역시 너밖에 없어.", lines);
        Assert.DoesNotContain("아쉽네.", lines);
        Assert.StartsWith("하지만 그 때", lines.Last());
        Assert.Equal("DiaryScene", Play.Scene);
        // Reaching the end marks episode 1 cleared for the save's boy, which is the heroine by
        // default.
        Assert.True(Episodes.GetEpisodeClear(1, CharacterType.Heroine));
        Play.NoErrors();
    }

    [Fact]
    public void CharactersChangeSlotsAndBoxesShowANewLineMidFade()
    {
        Play.Launch();
        Story(EPISODE.EP_2);
        var stage = Story().animationController;
        Vector2 At(CharacterType type) => stage.activeCharacter.Single(a => a.chaType == type).GetComponent<RectTransform>().anchoredPosition;

        // Left and right swap places, then both change faces.
        stage.Execute("1_0", null, "2_0", "now");
        stage.Execute("2_1", null, "1_1", null);
        Play.Run(2f);
        Assert.Equal(Values.left, At(CharacterType.Boy_2));
        Assert.Equal(Values.right, At(CharacterType.Boy_1));
        stage.Execute("2_0", null, "1_0", null);

        // The right one moves to the centre as another comes in on the right, and the wait covers it;
        // then the centre one moves left as another takes the centre.
        stage.Execute(null, null, "1_0", "now");
        // ResetAnimationTime before the call makes animationTime hold only this move. It must be
        // positive so the two-second wait covers it.
        stage.ResetAnimationTime();
        stage.Execute(null, "1_0", "2_0", null);
        Assert.True(stage.animationTime > 0);
        Play.Run(2f);
        Assert.Equal(Values.center, At(CharacterType.Boy_1));
        Assert.Equal(Values.right, At(CharacterType.Boy_2));
        // Boy_1 leaves the centre for the left as another code takes the centre.
        stage.Execute("1_0", "3_0", null, null);
        Play.Run(2f);
        Assert.Equal(Values.left, At(CharacterType.Boy_1));

        // A cover with no title, and a new line while the box fades out.
        Story().episodeCover.SetCover(2, "축제", "EP #2");
        var talk = Story().talkBox;
        talk.SetTalkBox("차현재", "안녕.");
        Play.Run();
        // A new line set 0.1 s into the fade-out must show its text at full opacity rather than
        // fade out with the box.
        talk.TalkBoxOff();
        Play.Run(0.1f);
        talk.SetTalkBox("차현재", "다시 왔어.");
        Play.Run();
        Assert.True(Play.Shown(talk.mentText));
        Assert.Equal(1f, Play.Field<CanvasGroup>(talk, "canvasGroup").alpha);
        var call = Play.Live<PhoneCallTextBox>();
        // The phone call box follows the same rule through ChangeMent and OffBox.
        call.ChangeMent("여보세요?");
        Play.Run();
        call.OffBox();
        Play.Run(0.1f);
        call.ChangeMent("나야.");
        Play.Run();
        Assert.Equal(1f, Play.Field<CanvasGroup>(call, "canvasGroup").alpha);
        Play.NoErrors();
    }

    [Fact]
    public void PrologueTakesTheNameThenPlaysItsStepsIntoTheDiary()
    {
        Play.Launch();
        ToStory();
        var prologue = Play.Live<PrologueObj>();
        var family = Play.Field<InputField>(prologue, "username_1");
        // The family-name field starts filled, and the next button stays locked until the names
        // are accepted.
        Assert.Equal("최", family.text);
        Assert.False(CanTap);

        // An empty family name is refused with a notice, and the stored name keeps its earlier
        // value.
        family.text = "";
        Play.Call(prologue, "NameOkayBtn");
        Assert.Equal("잘못된 이름을 입력하셨습니다.", NoticePopup.Instance.message.text);
        Play.CloseNotice();
        Assert.Equal("최", UserData.UserName_1);

        family.text = "김";
        Play.Field<InputField>(prologue, "username_2").text = "하늘";
        Play.Call(prologue, "NameOkayBtn");
        // Twenty seconds let the prologue steps after the name play out. The talk box then shows
        // the family and given names joined with no space.
        Play.Run(20f);
        Assert.Equal("하늘", UserData.UserName_2);
        Assert.Equal("김하늘", Story().talkBox.nameText.text);
        Assert.Equal("마지막 장이네.", Line);

        // Runs up to 200 steps, tapping when allowed and otherwise running frames, until the
        // prologue hands over to the diary with EP_1 next.
        for (int i = 0; i < 200 && Play.Scene == "StoryScene"; i++)
            if (CanTap) Tap(); else Play.Run();
        Assert.Equal("DiaryScene", Play.Scene);
        Assert.Equal(EPISODE.EP_1, UserData.EpisodeIndex);
        Assert.False(UserData.IntoPrologue);
        Play.NoErrors();
    }

    [Fact]
    public void AnAnswerAddsItsPointsToThatBoyAndAHintMarksTheBest()
    {
        Play.Launch();
        Story(EPISODE.EP_1, line: 20);
        Assert.False(CanTap);
        Assert.Equal("물론이지!", Play.Field<Text>(Answer(SelectPointBtn.Type.Point_15), "text").text);

        // The hint marks the best answer with sprite 03 and the others with 02. It counts one hint
        // for Boy_1 and hides the count label.
        Play.Call(Story().selectPoint, "HintMovieFunc");
        Assert.Equal("UI/btn_p8_03", Look(Answer(SelectPointBtn.Type.Point_15)));
        Assert.Equal("UI/btn_p8_02", Look(Answer(SelectPointBtn.Type.Point_5)));
        Assert.Equal(1, UserData.SelectPoinHintCount(CharacterType.Boy_1));
        Assert.False(Play.Shown(Story().selectPoint.hintMovieCountText));
        Play.Tap(Answer(SelectPointBtn.Type.Point_5), "btn");
        Play.Tap(Answer(SelectPointBtn.Type.Point_5), "btn");
        Assert.Equal("+5", Story().selectPoint.heartParticle.text.text);
        Assert.Equal(5, UserData.GetSelectPoint(CharacterType.Boy_1));
        Assert.Equal("음, 그렇구나.", Line);
        Assert.Equal(22, UserData.CurrentSaveLine);

        // The hint product bought during the choice marks it at once; the points stop at 150.
        UserData.SetSelectPoint(CharacterType.Boy_1, 140);
        // 140 + 15 would make 155, but the sum stops at 150. The 300 gold pays for the hint
        // product, which marks the best answer before its popup is closed.
        CoinManager.Instance.GetCoin(300);
        Story(EPISODE.EP_1, line: 20);
        Play.Call(Story().selectPoint, "HintBuyFunc");
        Play.Tap(Assert.IsType<BuySolutionProductPopup>(Play.TopLayer), "btn");
        Assert.Equal("UI/btn_p8_03", Look(Answer(SelectPointBtn.Type.Point_15)));
        Play.Call(Assert.IsType<GetProductPopup>(Play.TopLayer), "OkayBtn");
        Play.Tap(Answer(SelectPointBtn.Type.Point_15), "btn");
        Assert.Equal(150, UserData.GetSelectPoint(CharacterType.Boy_1));
        Play.NoErrors();
    }

    [Fact]
    public void Ep7GiftChoiceTakesTheSelectionBranchOnlyWithTheGift()
    {
        Play.Launch();
        Story(EPISODE.EP_7, CharacterType.Boy_2, line: 2);
        var observe = Story().observe;
        Assert.Equal("오렌지 주스", observe.yesItemName.text);

        // Without the gift, no opens the not-purchased popup. After the gift is bought with the
        // 500 gold, yes takes the selection branch.
        Play.Tap(observe, "noBtn");
        Assert.IsType<NotPurchaseGiftProductPopup>(Play.TopLayer);
        Play.Back();
        CoinManager.Instance.GetCoin(500);
        Play.Tap(observe, "yesBtn");
        Play.Tap(Assert.IsType<BuyGiftProduct>(Play.TopLayer), "btn");
        Assert.True(UserData.HaveProduct(ProductType.BOY_SELECTPOINT_2));
        Play.Tap(observe, "yesBtn");
        Assert.Equal(EPISODE.EP_7_Selection, UserData.EpisodeIndex);
        Assert.Equal("소중한 선물", Story().episodeCover.typeABC_EpisodeTitle.text);

        // With the gift already owned, reloading and answering no takes the non-selection branch.
        Story(EPISODE.EP_7, CharacterType.Boy_2, line: 2);
        Play.Tap(Story().observe, "noBtn");
        Assert.Equal(EPISODE.EP_7_NonSelection, UserData.EpisodeIndex);
        Assert.Equal("마음만 받을게", Story().episodeCover.typeABC_EpisodeTitle.text);
        Play.NoErrors();
    }

    [Fact]
    public void TheBoyfriendChoiceTakesABoyAtHisMindPoint()
    {
        Play.Launch();
        // Only Boy_1 is given his mind point. Box 1's select is refused with a notice, and box 0's
        // video opens the future popup.
        UserData.SetSelectPoint(CharacterType.Boy_1, Values.GetHisMindPoint(CharacterType.Boy_1));
        Story(EPISODE.EP_4_BeforeSelect, line: 2);
        var mind = Assert.IsType<MyMindPopup>(Play.TopLayer);

        Play.Tap(mind.myMindBoyBox[1], "selectBtn");
        Assert.Equal(Localization.GetString("Label_115"), NoticePopup.Instance.message.text);
        Play.CloseNotice();
        Play.Tap(mind.myMindBoyBox[0], "videoBtn");
        Assert.IsType<ReadFuturePopup>(Play.TopLayer);
        Play.Back();

        Play.Tap(mind.myMindBoyBox[0], "selectBtn");
        // SetCouple pairs the player with Boy_1, ends solo play and moves the save to the
        // after-select episode.
        Play.Call(Assert.IsType<MyMindSelectCheckPopup>(Play.TopLayer), "SetCouple");
        Assert.Equal(CharacterType.Boy_1, UserData.boyFriend);
        Assert.False(UserData.IsSolo);
        Assert.Equal(EPISODE.EP_4_AfterSelect, UserData.EpisodeIndex);
        Assert.Equal("너를 고른 날", Story().episodeCover.typeD_EpisodeSubTitle.text);

        // The episode's end opens the couple's diary.
        for (int i = 0; i < 100 && Play.Scene == "StoryScene"; i++)
            if (CanTap) Tap(); else Play.Run();
        Assert.True(Play.Live<CoupleObj>().gameObject.activeInHierarchy);
        Play.NoErrors();
    }

    [Fact]
    public void FinishingAnEpisodeSavesItThenTheDiaryRunsTheOffersOneByOne()
    {
        Play.Launch();
        Story(EPISODE.EP_2, line: 2);
        Assert.True(Episodes.GetEpisodeClear(2, CharacterType.Heroine));
        Assert.Equal(EPISODE.EP_3, UserData.EpisodeIndex);
        Assert.Equal(0, UserData.CurrentSaveLine);
        Assert.Equal("DiaryScene", Play.Scene);
        // The diary's offers come one at a time: closing the review popup brings up the package
        // popup.
        Assert.IsType<ReviewPopup>(Play.TopLayer);
        Play.Back();
        Assert.IsType<PackagePopup>(Play.TopLayer);

        // The closed mid-roll ad moves the queue on.
        Play.Back();
        // Ending EP_3 shows the mid-roll ad. Once it closes, the sticker notice appears and then
        // the package popup again.
        Story(EPISODE.EP_3, line: 2);
        Assert.Equal("ShowADMid", Day7ADLib.shown.Last());
        Assert.Equal("새로운 스티커를 획득했습니다.", NoticePopup.Instance.message.text);
        Play.CloseNotice();
        Assert.IsType<PackagePopup>(Play.TopLayer);
        Play.NoErrors();
    }

    [Fact]
    public void Ep11LeadsToTheHappyEndingOnlyAtHisEndingPoint()
    {
        Play.Launch();
        UserData.SetSelectPoint(CharacterType.Boy_1, 150);
        UserData.SetObservePoint(CharacterType.Boy_1, 24);
        // With 150 select points, 24 observe points give the normal ending and 25 give the happy
        // one, so 25 is the bound.
        Story(EPISODE.EP_11, CharacterType.Boy_1, line: 2);
        Assert.Equal(EPISODE.Nomal_Ending, UserData.EpisodeIndex);

        UserData.SetObservePoint(CharacterType.Boy_1, 25);
        Story(EPISODE.EP_11, CharacterType.Boy_1, line: 2);
        Assert.Equal(EPISODE.Happy_Ending, UserData.EpisodeIndex);
        Play.NoErrors();
    }

    [Fact]
    public void BackAsksBeforeLeavingForTheTitleOrTheDiary()
    {
        Play.Launch();
        Story(EPISODE.PROLOGUE);
        Play.Back();
        var check = Assert.IsType<StoryEndCheckPopup>(Play.TopLayer);
        // The tip is hidden for the prologue, whose yes returns to the title. It is shown for
        // later episodes, whose yes returns to the diary.
        Assert.False(Play.Field<Text>(check, "tipMent").enabled);
        Play.Tap(check, "yesBtn");
        Assert.Equal("MainScene", Play.Scene);

        Play.Launch();
        Story(EPISODE.EP_5, CharacterType.Boy_1);
        Play.Back();
        check = Assert.IsType<StoryEndCheckPopup>(Play.TopLayer);
        Assert.True(Play.Field<Text>(check, "tipMent").enabled);
        Play.Tap(check, "yesBtn");
        Assert.Equal("DiaryScene", Play.Scene);
        Play.NoErrors();
    }

    [Fact]
    public void AnEndingPlaysFromTheDiaryThenStartsOverSolo()
    {
        Play.Launch();
        UserData.SetSelectPoint(CharacterType.Boy_1, 150);
        UserData.SetObservePoint(CharacterType.Boy_1, 25);
        Story(EPISODE.EP_11, CharacterType.Boy_1, line: 2);
        // The notice left by finishing EP_11 is closed before the diary's go-to-school and the
        // ending check start the ending.
        Play.CloseNotice();
        Play.Call(Play.Live<MyPageAnimator>(), "GoToSchoolBtnFunc");
        Play.Tap(Assert.IsType<EndingCheckPopup>(Play.TopLayer), "okayBtn");
        // TrimStart drops any leading #, so the check holds with or without it.
        Assert.Equal("Happy Ending", Story().episodeCover.typeABC_EpisodeNum.text.TrimStart('#'));

        // Two taps reach the ending art, and by then the save has started over: heroine, solo,
        // prologue next and Boy_1's points at 0. Back then goes to the title.
        Tap();
        Tap();
        var illust = Assert.IsType<IllustSharingPopup>(Play.TopLayer);
        Assert.Equal(CharacterType.Heroine, UserData.boyFriend);
        Assert.True(UserData.IsSolo && UserData.IntoPrologue);
        Assert.Equal(EPISODE.PROLOGUE, UserData.EpisodeIndex);
        Assert.Equal(0, UserData.GetSelectPoint(CharacterType.Boy_1));
        Play.Back();
        Assert.Equal("MainScene", Play.Scene);
        Play.NoErrors();
    }

    [Fact]
    public void AnIllustratedEpisodeShowsItsArtAndBackGoesToTheDiary()
    {
        Play.Launch();
        ToStory();
        Story(EPISODE.EP_7_Selection, CharacterType.Boy_2, line: 2);
        var illust = Assert.IsType<IllustSharingPopup>(Play.TopLayer);
        Assert.Equal("bg_110", Play.Field<Image>(illust, "illust").sprite.name);
        Assert.Equal(Values.ObservePoint, UserData.GetObservePoint(CharacterType.Boy_2));
        Play.Back();
        Assert.Equal("DiaryScene", Play.Scene);
        Play.CloseNotice();

        // A date is a replay of the boy it was bought for.
        LayerManager.Instance.UseLayer(LayerType.GET_DATE, new DataStruct(3));
        // The date popup's view button replays a story. Two taps reach its art, and Back returns
        // to the diary.
        Play.Tap(Assert.IsType<GetDatePopup>(Play.TopLayer), "viewDateBtn");
        Tap();
        Tap();
        illust = Assert.IsType<IllustSharingPopup>(Play.TopLayer);
        Assert.Equal("bg_118", Play.Field<Image>(illust, "illust").sprite.name);
        Play.Back();
        Assert.Equal("DiaryScene", Play.Scene);
        Play.NoErrors();
    }
}
