/*
 * A package promotion popup with two modes, chosen by stringData_1. In "story" mode it shows a
 * backdrop, disables the back key and sets isEp3_Spinoff, and its back button clears that flag and
 * replaces the scene with DiaryScene. In the other mode it closes like any layer.
 */
using UnityEngine;
using UnityEngine.UI;

public class Package2Popup : Layer
{
    [SerializeField]
    private Button backBtn;
    [SerializeField]
    private Image backBG;

    public override void StartLayer(DataStruct ds)
    {
        base.StartLayer(ds);

        // Cleared first so a listener from an earlier opening isn't kept alongside the new one.
        backBtn.onClick.RemoveAllListeners();

        if (ds.stringData_1 == "story")
        {
            backBG.enabled = true;
            backKeyEnable = false;
            UserData.isEp3_Spinoff = true;
            backBtn.onClick.AddListener(() =>
            {
                UserData.isEp3_Spinoff = false;
                BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "DiaryScene");
            });
        }
        else
        {
            backBG.enabled = false;
            backKeyEnable = true;
            UserData.isEp3_Spinoff = false;
            backBtn.onClick.AddListener(BackBtn);
        }
    }

    public override void BackBtn()
    {
        base.BackBtn();
    }

    public void BuyBtn()
    {
        Singleton<Day7InappManager>.Instance.InappPurchase("lovediary_pr_event_3300");
    }
}
