// Stand-in for the SDK's own-ads library: the ads it is asked to show (and the icon hide) are recorded;
// the ad-free flag is kept in PlayerPrefs.
using System.Collections.Generic;
using UnityEngine;

public class Day7ADLib
{
    public enum AniType { none }

    const string AdFreeKey = "Day7ADLib.AdFree";

    public static Day7ADLib Instance { get; } = new Day7ADLib();

    public static readonly List<string> shown = new List<string>();

    public bool GetAdFree() => PlayerPrefs.GetInt(AdFreeKey, 0) == 1;

    public void SetAdFree()
    {
        PlayerPrefs.SetInt(AdFreeKey, 1);
        PlayerPrefs.Save();
    }

    public bool isUseDay7Ad() => true;

    public void ShowADMainIcon() => shown.Add("ShowADMainIcon");

    public void HideADMainIcon() => shown.Add("HideADMainIcon");

    public void ShowADFront(AniType aniType) => shown.Add("ShowADFront");

    /// <summary>The mid-roll ad's close, heard by the game's start.</summary>
    public static event System.Action Event_MidAdClosed;

    /// <summary>The mid-roll ad closes on the next frame, as its close button would after the show.</summary>
    public void ShowADMid(AniType aniType)
    {
        shown.Add("ShowADMid");
        new GameObject("Day7ADLib.MidAd").AddComponent<MidAd>();
    }

    class MidAd : MonoBehaviour
    {
        void Update()
        {
            Destroy(gameObject);
            Event_MidAdClosed?.Invoke();
        }
    }

    /// <summary>The exit ad stands for the exit dialog, which the player confirms: the app quits.</summary>
    public void ShowADEnd()
    {
        shown.Add("ShowADEnd");
        Application.Quit();
    }
}
