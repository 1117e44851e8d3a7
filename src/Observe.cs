/*
 * Shows a two-choice panel for a character: an item the player picks for "yes" and one for "no",
 * each with a name and a picture. Popup and Refresh do the same setup. First they check whether
 * the character's product is owned and wire the buttons. Owned products move the episode on and
 * refresh the scene. Unowned ones open a buy or not-purchase layer. Popup also fires the open
 * animation and starts a rocking tween on the yes image, so Awake must have run before either
 * method is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class Observe : MonoBehaviour
{
    /// <summary>
    /// Shown only while the product is not owned. Popup and Refresh hide it once the product is
    /// owned.
    /// </summary>
    public GameObject priceTag;
    public Text priceText;

    public Image yesItemImg;
    public Text yesItemName;
    public Button yesBtn;

    public Image noItemImg;
    public Text noItemName;
    public Button noBtn;

    /// <summary>
    /// Cached in Awake and used only by Popup to fire the "Popup" trigger.
    /// </summary>
    private Animator anim;

    private void Awake()
    {
        anim = GetComponent<Animator>();
    }

    public void Popup(CharacterType _type)
    {
        // The product id is 12 plus the character's enum value. For example, a character whose
        // value is 2 maps to product 14.
        if (UserData.HaveProduct((ProductType)(12 + (int)_type)))
        {
            priceTag.SetActive(false);

            // Listeners are cleared before adding so that repeated Popup or Refresh calls leave
            // each button with one handler, not a stack of them.
            yesBtn.onClick.RemoveAllListeners();
            yesBtn.onClick.AddListener(() =>
            {
                SoundManager.Instance.PlayUISfx("Up_3");
                // The yes choice passes 1 and the no choice passes 0. After either, the scene gets
                // a refresh action.
                Singleton<EpisodeManager>.Instance.NextEpisode(1);
                BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REFRESH);
            });

            noBtn.onClick.RemoveAllListeners();
            noBtn.onClick.AddListener(() =>
            {
                SoundManager.Instance.PlayUISfx("BUTTON_37");
                Singleton<EpisodeManager>.Instance.NextEpisode(0);
                BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REFRESH);
            });
        }
        else
        {
            priceTag.SetActive(true);
            priceText.text = Values.ObservePrice.ToString();

            yesBtn.onClick.RemoveAllListeners();
            yesBtn.onClick.AddListener(() =>
            {
                // UserData.boyFriend is read when the button is clicked, not when Popup runs. The
                // layer gets product id 12 plus that value; the other fields are 0 and empty
                // strings.
                Singleton<LayerManager>.Instance.UseLayer(LayerType.BUY_GIFT, new DataStruct((12 + (int)UserData.boyFriend), 0, string.Empty, string.Empty));
            });

            noBtn.onClick.RemoveAllListeners();
            noBtn.onClick.AddListener(() =>
            {
                Singleton<LayerManager>.Instance.UseLayer(LayerType.NOT_PURCHASE_GIFT, new DataStruct((12 + (int)UserData.boyFriend), 0, string.Empty, string.Empty));
            });
        }

        // Only the four listed characters set names and sprites. Any other value leaves the
        // previous text and images in place.
        switch (_type)
        {
            case CharacterType.Boy_1:
                {
                    yesItemName.text = "복숭아 젤리";
                    noItemName.text = "사과맛 사탕";

                    yesItemImg.sprite = Resources.Load<Sprite>("Insert/insert_8");
                    noItemImg.sprite = Resources.Load<Sprite>("Insert/insert_7");
                }
                break;

            case CharacterType.Boy_2:
                {
                    yesItemName.text = "오렌지 주스";
                    noItemName.text = "탄산 음료";

                    yesItemImg.sprite = Resources.Load<Sprite>("Insert/insert_5");
                    noItemImg.sprite = Resources.Load<Sprite>("Insert/insert_6");
                }
                break;

            case CharacterType.Boy_3:
                {
                    yesItemName.text = "귀여운 방석";
                    noItemName.text = "음악 교과서";

                    yesItemImg.sprite = Resources.Load<Sprite>("Insert/insert_13");
                    noItemImg.sprite = Resources.Load<Sprite>("Insert/insert_14");
                }
                break;

            case CharacterType.Boy_4:
                {
                    yesItemName.text = "피자빵";
                    noItemName.text = "파프리카 도시락";

                    yesItemImg.sprite = Resources.Load<Sprite>("Insert/insert_18");
                    noItemImg.sprite = Resources.Load<Sprite>("Insert/insert_19");
                }
                break;
        }

        // Resizes each image to its newly loaded sprite's pixel size. If a load returned no
        // sprite, the image keeps whatever size rule it has.
        yesItemImg.SetNativeSize();
        noItemImg.SetNativeSize();

        // This overwrites the text set from Values.ObservePrice in the unowned branch, so the
        // table price is what stays shown. Its id comes from UserData.boyFriend, not _type. The
        // "#,##0" format adds group separators, for example 1200 becomes "1,200" and 0 stays "0".
        priceText.text = Singleton<ProductTable>.Instance.GetProduct((ProductType)(12 + (int)UserData.boyFriend)).price.ToString("#,##0");

        anim.SetTrigger("Popup");

        // Rocks the yes image to 8 degrees about its local z axis and back, one second each way,
        // with ease-in-out. The loop keeps going after Popup returns.
        iTween.RotateTo(yesItemImg.gameObject, iTween.Hash("z", 8f, "islocal", true, "looptype", iTween.LoopType.pingPong, "time", 1f, "easetype", iTween.EaseType.easeInOutQuart));
    }

    /// <summary>
    /// Repeats Popup's ownership check, button wiring, item names, sprites and price text. It does
    /// not fire the animation trigger or start a new tween, so it can update an open panel in
    /// place.
    /// </summary>
    public void Refresh(CharacterType _type)
    {
        if (UserData.HaveProduct((ProductType)(12 + (int)_type)))
        {
            priceTag.SetActive(false);

            yesBtn.onClick.RemoveAllListeners();
            yesBtn.onClick.AddListener(() =>
            {
                SoundManager.Instance.PlayUISfx("Up_3");
                Singleton<EpisodeManager>.Instance.NextEpisode(1);
                BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REFRESH);
            });

            noBtn.onClick.RemoveAllListeners();
            noBtn.onClick.AddListener(() =>
            {
                SoundManager.Instance.PlayUISfx("BUTTON_37");
                Singleton<EpisodeManager>.Instance.NextEpisode(0);
                BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REFRESH);
            });
        }
        else
        {
            priceTag.SetActive(true);
            priceText.text = Values.ObservePrice.ToString();

            yesBtn.onClick.RemoveAllListeners();
            yesBtn.onClick.AddListener(() =>
            {
                Singleton<LayerManager>.Instance.UseLayer(LayerType.BUY_GIFT, new DataStruct((12 + (int)UserData.boyFriend), 0, string.Empty, string.Empty));
            });

            noBtn.onClick.RemoveAllListeners();
            noBtn.onClick.AddListener(() =>
            {
                Singleton<LayerManager>.Instance.UseLayer(LayerType.NOT_PURCHASE_GIFT, new DataStruct((12 + (int)UserData.boyFriend), 0, string.Empty, string.Empty));
            });
        }

        switch (_type)
        {
            case CharacterType.Boy_1:
                {
                    yesItemName.text = "복숭아 젤리";
                    noItemName.text = "사과맛 사탕";

                    yesItemImg.sprite = Resources.Load<Sprite>("Insert/insert_8");
                    noItemImg.sprite = Resources.Load<Sprite>("Insert/insert_7");
                }
                break;

            case CharacterType.Boy_2:
                {
                    yesItemName.text = "오렌지 주스";
                    noItemName.text = "탄산 음료";

                    yesItemImg.sprite = Resources.Load<Sprite>("Insert/insert_5");
                    noItemImg.sprite = Resources.Load<Sprite>("Insert/insert_6");
                }
                break;

            case CharacterType.Boy_3:
                {
                    yesItemName.text = "귀여운 방석";
                    noItemName.text = "음악 교과서";

                    yesItemImg.sprite = Resources.Load<Sprite>("Insert/insert_13");
                    noItemImg.sprite = Resources.Load<Sprite>("Insert/insert_14");
                }
                break;

            case CharacterType.Boy_4:
                {
                    yesItemName.text = "피자빵";
                    noItemName.text = "파프리카 도시락";

                    yesItemImg.sprite = Resources.Load<Sprite>("Insert/insert_18");
                    noItemImg.sprite = Resources.Load<Sprite>("Insert/insert_19");
                }
                break;
        }

        yesItemImg.SetNativeSize();
        noItemImg.SetNativeSize();

        // As in Popup, this replaces the unowned-branch price text with the table price for
        // product 12 plus UserData.boyFriend.
        priceText.text = Singleton<ProductTable>.Instance.GetProduct((ProductType)(12 + (int)UserData.boyFriend)).price.ToString("#,##0");
    }
}
