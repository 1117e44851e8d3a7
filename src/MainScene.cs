/*
 * Drives the main title scene. Start plays music and marks one episode cleared. It then takes a
 * first-run or first-start ad and fade path, opens the daily event layer when it is not yet
 * cleared, and fetches server time if none is held. Finally it checks timed events and starts
 * looping background and flower tweens. GoDiaryBtn continues into StoryScene or DiaryScene once
 * the asset bundles for the current path and version are cached; otherwise it opens a download
 * check layer showing the size. The other handlers open coupon, setting and charge layers, skip
 * the prologue, or restore purchases.
 */
using UnityEngine;
using System.Collections;
using SA.Common.Pattern;

public class MainScene : BCScene {

    [SerializeField] private GameObject bg;
    [SerializeField] private GameObject flower_1;
    [SerializeField] private GameObject flower_2;
    [SerializeField] private GameObject restore;
    [SerializeField] private GameObject couponBtn;

    IEnumerator Start () {

        SoundManager.Instance.PlayBGM("1");

        // Diary index 51 is converted to an episode index and marked cleared for Boy_5 every time
        // this scene starts.
        Singleton<EpisodeManager>.Instance.SetEpisodeClear((int)Singleton<EpisodeManager>.Instance.DiaryIndexToEpisodeIndex(51), CharacterType.Boy_5, true);
        restore.SetActive(false);
        // There are three start paths. The very first play clears SetUpFirstPlay, sets FirstStart
        // and fades in. A later play with FirstStart still false also changes the layer order and
        // shows the front ad before fading. Any other start only shows the main icon.
        if(UserData.SetUpFirstPlay)
        {
            UserData.SetUpFirstPlay = false;
            UserData.FirstStart = true;
            Day7ADLib.Instance.ShowADMainIcon();
            // The coroutine waits for the one-second white fade to finish before the daily event
            // and time checks run.
            yield return StartCoroutine(Singleton<Indicator>.Instance.OffColorFade(1.0f, Color.white));
        }
        else
        {
            if(UserData.FirstStart == false)
            {
                UserData.FirstStart = true;
                Singleton<LayerManager>.Instance.ChangeOrderLayer(5);
                Day7ADLib.Instance.ShowADMainIcon();
                Day7ADLib.Instance.ShowADFront(Day7ADLib.AniType.none);
                yield return StartCoroutine(Singleton<Indicator>.Instance.OffColorFade(1.0f, Color.white));
            }
            else
            {
                Day7ADLib.Instance.ShowADMainIcon();
            }
        }
        

		if(UserData.DailyEventClear == false)
		{
			Singleton<LayerManager>.Instance.UseLayer(LayerType.DAILYEVENT, new DataStruct());
		}

		// With no server time fetched yet (an offline start), the title asks again: a failure opens INTERNET_CHECK.
		if (Singleton<TimeManager>.Instance.nowTime == default(System.DateTime))
			Singleton<TimeManager>.Instance.RefreshServerTime();

		SA.Common.Pattern.Singleton<TimeEventManager>.Instance.CheckEvent();

		// The background pans to local x 720 over 60 seconds and back. The two flowers rock toward
		// z 30 and z 2 every 5 seconds. All three tweens repeat indefinitely through pingPong.
		iTween.MoveTo(bg.gameObject, iTween.Hash("x", 720.0f, "islocal", true, "time", 60.0f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
		iTween.RotateTo(flower_1.gameObject, iTween.Hash("z", 30.0f, "time", 5.0f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
		iTween.RotateTo(flower_2.gameObject, iTween.Hash("z", 2.0f, "time", 5.0f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));

        yield return null;
    }

    public void GoDiaryBtn()
    {
        SoundManager.Instance.PlayUISfx("BUTTON_14", 0.35f);
        SoundManager.Instance.StopBGM();

		if (Singleton<rBundleManager>.Instance.isCashedFileArray (Singleton<ResourcesDownloadManager>.Instance.path, Singleton<ResourcesDownloadManager>.Instance.version)) {
                // The prologue story runs if IntoPrologue is set or the heroine's prologue is not
                // cleared. Otherwise the diary opens at MyPage with FirstStartMyPage set, which
                // DiaryScene.Start reads to pick its music and panel offset.
                if (UserData.IntoPrologue || !Singleton<EpisodeManager>.Instance.GetEpisodeClear((int)EPISODE.PROLOGUE, CharacterType.Heroine))
                {
                    BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "StoryScene");
                }
                else
                {
                    UserData.FirstStartMyPage = true;
                    UserData.DiaryStartPoint = StartPoint.MyPage;
                    BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "DiaryScene");
                }
		} else {
			// The remaining download size from isDownloadFileSize is passed as a string in the
			// DataStruct's third field.
			Singleton<LayerManager>.Instance.UseLayer (LayerType.DOWNLOAD_CHECK, new DataStruct (0, 0,
				Singleton<rBundleManager>.Instance.isDownloadFileSize (Singleton<ResourcesDownloadManager>.Instance.path, Singleton<ResourcesDownloadManager>.Instance.version, Singleton<ResourcesDownloadManager>.Instance.fileSize).ToString(), 
				""));
		}

    }
    public void CouponBtn()
    {
        AddLayer(LayerType.COUPON, new DataStruct());
    }
	public void SettingBtn()
	{
        AddLayer(LayerType.SETTING, new DataStruct());
	}

    public void EventBtn()
    {
        AddLayer(LayerType.GOLD_CHARGE, new DataStruct(2));
    }

    public void OpenURLBtn()
    {
        SoundManager.Instance.PlayUISfx("BUTTON_12", 0.35f);
        Application.OpenURL("http://news.example/api/notice/regView.ctv?appPackage=day7&noticeId=f39258830a5c83fc0d956b5f04bde094");
    }

    public void SKipPrologueBtn()
    {
        // Marks the prologue cleared and sets a solo heroine state at episode 1. After this,
        // GoDiaryBtn takes the DiaryScene path whenever the bundles are cached.
        Singleton<EpisodeManager>.Instance.SetEpisodeClear((int)EPISODE.PROLOGUE, CharacterType.Heroine, true);
        UserData.IntoPrologue = false;
        UserData.EpisodeIndex = EPISODE.EP_1;
        UserData.boyFriend = CharacterType.Heroine;
        UserData.IsSolo = true;
    }

	public override void EndScene ()
	{
		base.EndScene ();
		// The end ad is shown after the base teardown each time this scene ends.
		Day7ADLib.Instance.ShowADEnd();
	}

	public void Restore()
	{
        Singleton<Day7InappManager>.Instance.RestorePurchasedItem();
    }
}
