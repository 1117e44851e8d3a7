/*
 * Confirms the move to an ending. On OK, it starts that ending in StoryScene from its first line
 * as a normal play, not a replay.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndingCheckPopup : Layer
{
    [SerializeField]
    private Text info;
    [SerializeField]
    private Text tipMent;

    [SerializeField]
    private Button okayBtn;

    public override void StartLayer(DataStruct ds)
    {
        base.StartLayer(ds);

        EPISODE nextEpisode = EPISODE.Nomal_Ending;

        // intData_1 0 picks the normal ending with the tip shown, and 1 the happy ending with the
        // tip hidden. Any other value keeps Normal_Ending and leaves the texts unchanged.
        if (ds.intData_1 == 0)
        {
            tipMent.enabled = true;
            nextEpisode = EPISODE.Nomal_Ending;
            info.text = Localization.GetString("Label_269");
        }
        else if (ds.intData_1 == 1)
        {
            tipMent.enabled = false;
            nextEpisode = EPISODE.Happy_Ending;
            info.text = Localization.GetString("Label_270");
        }

        // Removing old listeners first keeps a reopened popup from stacking handlers that would
        // fire together.
        okayBtn.onClick.RemoveAllListeners();
        okayBtn.onClick.AddListener(delegate ()
        {
            UserData.EpisodeIndex = nextEpisode;
            UserData.CurrentSaveLine = 0;

            SoundManager.Instance.PlayUISfx("BUTTON_19", 0.35f);
            LayerManager.Instance.ClearOderAction();
            UserData.IsReplay = false;

            BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "StoryScene", null);
        });
    }
}
