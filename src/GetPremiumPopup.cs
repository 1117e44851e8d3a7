/*
 * Either moves to DiaryScene for later, or sets up a replay of the Special_SpinOff episode as
 * Heroine and refreshes StoryScene into it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetPremiumPopup : Layer 
{
    public void LaterStory()
    {
        BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "DiaryScene", null);

    }

    public void GoToSpinOffStory()
    {
        UserData.replayFlag = true;
        UserData.IsReplay = true;
        UserData.ReplayCharacterType = CharacterType.Heroine;
        UserData.ReplayIdx = EPISODE.Special_SpinOff;
        SoundManager.Instance.PlayUISfx("BUTTON_19", 0.35f);
        BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REFRESH, "StoryScene", null);

    }
}
