/*
 * Sets up a package button once at Start, depending on whether the premium package is owned.
 * Without the package, the button shows a price and starts an in-app purchase. With it, the item
 * texts are hidden and the button replays the special spin-off episode as the heroine.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiaryLayoutInapp : MonoBehaviour {

    [SerializeField]
    private Text btnText;

    [SerializeField]
    private Text itemText_1;

    [SerializeField]
    private Text itemText_2;
    
    [SerializeField]
    private Button btn;

    [SerializeField]
    private Image packageImg;
   
    void Start()
    {
        // Listeners are cleared before the one handler for the current ownership state is added.
        // Ownership is read only here, so a later purchase is not shown until this object starts
        // again.
        btn.onClick.RemoveAllListeners();
        if (!UserData.HaveProduct(ProductType.PREMIUM_PACKAGE))
        {
            itemText_1.enabled = true;
            itemText_2.enabled = true;
            // A price value of 12000 shows as 12,000 won.
            btnText.text = string.Format("{0} won", Values.SpinOffClearPackagePrice.ToString("#,##0"));
            packageImg.sprite = Resources.Load<Sprite>("UI/04package_unicorn01");
            btn.onClick.AddListener(() =>
            {
                SoundManager.Instance.PlayUISfx("BUTTON_19", 0.35f);
                Singleton<Day7InappManager>.Instance.InappPurchase("lovediary_pr_event_3300");
            });
        }
        else
        {
            itemText_1.enabled = false;
            itemText_2.enabled = false;
            btnText.text = Localization.GetString("Label_238");
            packageImg.sprite = Resources.Load<Sprite>("UI/04package_unicorn02");
            btn.onClick.AddListener(() =>
            {
                // The replay flags are written to UserData before the scene is replaced with
                // StoryScene.
                UserData.IsReplay = true;
                UserData.ReplayCharacterType = CharacterType.Heroine;
                UserData.ReplayIdx = EPISODE.Special_SpinOff;
                SoundManager.Instance.PlayUISfx("BUTTON_19", 0.35f);
                BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "StoryScene", null);
            });
        }
    }
}
