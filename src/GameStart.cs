using UnityEngine;

/// <summary>
/// Launch: creates what lives across scenes, then loads the first scene.
/// </summary>
public static class GameStart
{
    [RuntimeInitializeOnLoadMethod]
    static void Launch()
    {
        // Tables load in Awake/Start (Localization, Values, CharacterDatabase, EpisodeManager,
        // StickerManager); LayerManager needs 39 frames before it opens popups; TimeManager and the
        // ad managers run on their own.
        _ = Localization.Instance;
        _ = Values.Instance;
        _ = CharacterDatabase.Instance;
        _ = Singleton<EpisodeManager>.Instance;
        _ = Singleton<StickerManager>.Instance;
        _ = LayerManager.Instance;
        _ = Singleton<TimeManager>.Instance;
        _ = Day7VideoAdManager.Instance;
        _ = BCSceneManager.Instance;
        Object.DontDestroyOnLoad(new GameObject("Day7OfferwallAds").AddComponent<Day7OfferwallAds>());
        Day7OfferwallAds.Event_OfferwallSuccess += point =>
        {
            UserData.UseFreeCharge++;
            CoinManager.Instance.GetCoin(point);
            NoticePopup.Instance.PopupOfferwallNotice(point);
        };
        Day7ADLib.Event_MidAdClosed += () => LayerManager.Instance.BackPressdMidAd();
        Singleton<AppsFlyerManager>.Instance.Initialize();

        BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, UserData.AgreePrivacy ? "IntroScene" : "PermissionScene");
    }
}
