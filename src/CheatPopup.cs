/*
 * A debug panel that shows four characters' select and love points, the coin balance and a log of
 * save state, and offers buttons that change that state. SetUI rebuilds every text from UserData
 * and CoinManager, and it runs on start, on refresh and after each action that changes shown data.
 * The actions that wipe saved prefs or the asset cache reload MainScene instead of redrawing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class CheatPopup : Layer
{
    [SerializeField] private Text boy_1;
    [SerializeField] private Text boy_2;
    [SerializeField] private Text boy_3;
    [SerializeField] private Text boy_4;

    [SerializeField] private Text log_1;
    [SerializeField] private Text log_2;

    //돈 text
    [SerializeField] private Text coin;

    public override void StartLayer(DataStruct ds)
    {
        base.StartLayer(ds);
        SetUI();
    }

    public override void RefreshLayer()
    {
        base.RefreshLayer();
        SetUI();
    }

    void SetUI()
    {
        // "#,##0" groups thousands and drops decimals, so 1234567 shows as "1,234,567".
        coin.text = CoinManager.Instance.Coin.ToString("#,##0");

        // The first line is select points against a fixed cap of 150 and the second is love
        // points. For 75 select points the percent is RoundToInt(75 / 150 * 100) = 50, giving
        // "75p/150p (50%)". A love percent of 0.426 shows as 43.
        boy_1.text =
            string.Format("{0}p/150p ({1}%)\n{2}"
            , UserData.GetSelectPoint(CharacterType.Boy_1)
            , Mathf.RoundToInt(UserData.GetSelectPoint(CharacterType.Boy_1) / 150f * 100f)
            , string.Format("{0}Point ({1}%)"
            , UserData.GetLovePoint(CharacterType.Boy_1)
            , Mathf.RoundToInt(UserData.GetLovePointPercent(CharacterType.Boy_1) * 100f)));

        boy_2.text =
            string.Format("{0}p/150p ({1}%)\n{2}"
            , UserData.GetSelectPoint(CharacterType.Boy_2)
            , Mathf.RoundToInt(UserData.GetSelectPoint(CharacterType.Boy_2) / 150f * 100f)
            , string.Format("{0}Point ({1}%)"
            , UserData.GetLovePoint(CharacterType.Boy_2)
            , Mathf.RoundToInt(UserData.GetLovePointPercent(CharacterType.Boy_2) * 100f)));


        boy_3.text =
            string.Format("{0}p/150p ({1}%)\n{2}"
            , UserData.GetSelectPoint(CharacterType.Boy_3)
            , Mathf.RoundToInt(UserData.GetSelectPoint(CharacterType.Boy_3) / 150f * 100f)
            , string.Format("{0}Point ({1}%)"
            , UserData.GetLovePoint(CharacterType.Boy_3)
            , Mathf.RoundToInt(UserData.GetLovePointPercent(CharacterType.Boy_3) * 100f)));


        boy_4.text =
            string.Format("{0}p/150p ({1}%)\n{2}"
            , UserData.GetSelectPoint(CharacterType.Boy_4)
            , Mathf.RoundToInt(UserData.GetSelectPoint(CharacterType.Boy_4) / 150f * 100f)
            , string.Format("{0}Point ({1}%)"
            , UserData.GetLovePoint(CharacterType.Boy_4)
            , Mathf.RoundToInt(UserData.GetLovePointPercent(CharacterType.Boy_4) * 100f)));

        // The log lists the episode, the current script line, the skip cheat flag, the boyfriend's
        // name and vibration ON/OFF, one per line.
        StringBuilder _sb = new StringBuilder();

        _sb.Append("=== LOG === \n");

        _sb.Append("현재 에피소드 : ");
        _sb.Append(UserData.EpisodeIndex.ToString());
        _sb.Append("\n");

        _sb.Append("현재 XML 라인 : ");
        _sb.Append(UserData.CurrentSaveLine);
        _sb.Append("\n");

        _sb.Append("스킵 On/Off : ");
        _sb.Append(UserData.SkipCheat);
        _sb.Append("\n");

        _sb.Append("남자친구 : ");
        _sb.Append(Strings.GetCharacterName(UserData.boyFriend));
        _sb.Append("\n");

        _sb.Append("진동 기능 : ");
        _sb.Append(UserData.UseVibrate == false ? "OFF" : "ON");
        _sb.Append("\n");

        log_1.text = _sb.ToString();
    }

    /// <summary>
    /// Takes the character as an int so a UI button can pass it, and adds 10 to that character's
    /// select point. It then redraws this panel and the current scene's BCScene so both show the
    /// new value.
    /// </summary>
    public void GetLovePoint(int _type)
    {
        CharacterType _cheatType = (CharacterType)_type;

        UserData.SetSelectPoint(_cheatType, UserData.GetSelectPoint(_cheatType) + 10);
        SetUI();
        BCSceneManager.Instance.CurrentScene().scene.GetComponent<BCScene>().RefreshScene();
    }

    public void GetCoin(int _coin)
    {
        CoinManager.Instance.GetCoin(_coin, true);
        SetUI();
    }

    public void DeleteAll()
    {
        // Wipes every PlayerPrefs key, then reloads MainScene so the game starts over from the
        // emptied prefs.
        PlayerPrefs.DeleteAll();
        BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "MainScene", null);
    }

    public void LineZero()
    {
        // Resets only the script line; the episode is kept.
        UserData.CurrentSaveLine = 0;
        SetUI();
    }

    //남자친구 초기화
    public void BoyFriendReset()
    {
        UserData.boyFriend = CharacterType.Heroine;
        UserData.EpisodeIndex = EPISODE.EP_4_BeforeSelect;
        UserData.CurrentSaveLine = 0;
        SetUI();
    }

    public void SkipOn(bool _on)
    {
        UserData.SkipCheat = _on;
        SetUI();
    }

    public void CleanCache()
    {
        // Clears Unity's cache of downloaded asset bundles, then reloads MainScene.
        Caching.ClearCache();
        BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "MainScene", null);   
    }
}
