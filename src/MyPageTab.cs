/*
 * Switches the right panel between my page and his page from two tab buttons and stores the choice
 * under the IsMyPage key through SecurityPlayerPrefs. Each button handler returns early if its
 * page is already selected. Otherwise it plays a sound, restyles both tabs and starts the matching
 * RightPanelController transition. SetMyPageBtn and SetHisPageBtn read the same flag in opposite
 * senses, so passing them one value raises exactly one tab.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyPageTab : MonoBehaviour
{
    public Image myPageTabImg;
    public Image hisPageTabImg;
    public Text myPageText;
    public Text hisPageText;

    public RightPanelController rightPanelController;

    /// <summary>
    /// This property reads and writes the stored preference on every access instead of a field; it
    /// defaults to true when nothing is stored.
    /// </summary>
    public bool isMyPage
    {
        get
        {
            return SecurityPlayerPrefs.GetBool("IsMyPage", true);
        }
        set
        {
            SecurityPlayerPrefs.SetBool("IsMyPage", value);
        }
    }

    private void Awake()
    {
        // The key is set to true unconditionally, while the tab styling follows
        // UserData.FirstStartMyPage.
        isMyPage = true;
        SetMyPageBtn(UserData.FirstStartMyPage);
        SetHisPageBtn(UserData.FirstStartMyPage);
    }

    public void ColorInit()
    {
        myPageTabImg.color = new Color(1.0f, 1.0f, 1.0f, 0f);
        hisPageTabImg.color = new Color(1.0f, 1.0f, 1.0f, 0f);
        myPageText.color = CommonFunc.GetColor("5F3A2600");
        hisPageText.color = CommonFunc.GetColor("3B555400");
    }

    public void MyPageBtnFunc()
    {
        // A repeated tap on the open tab returns here, so no transition restarts.
        if (isMyPage)
            return;

        SoundManager.Instance.PlayUISfx("book_20", 0.35f);
        isMyPage = true;
        SetMyPageBtn(true);
        SetHisPageBtn(true);
        StartCoroutine(rightPanelController.MoveMyPage());
    }

    public void HisPageBtnFunc()
    {
        if (!isMyPage)
            return;

        SoundManager.Instance.PlayUISfx("book_20", 0.35f);
        isMyPage = false;
        SetMyPageBtn(false);
        SetHisPageBtn(false);
        StartCoroutine(rightPanelController.MoveHisPage());
    }

    /// <summary>
    /// A raised tab is 72 high at y 500, and a lowered one is 54 high at y 505, with its label
    /// moved from -3.7 to -3. SetAsLastSibling draws the raised tab over the other one.
    /// </summary>
    void SetMyPageBtn(bool isActive)
    {
        if (isActive)
        {
            myPageTabImg.sprite = Resources.Load<Sprite>("UI/tap_p3_01_on");
            myPageTabImg.rectTransform.sizeDelta = new Vector2(175f, 72f);
            myPageTabImg.rectTransform.anchoredPosition = new Vector2(245f, 500f);
            myPageText.rectTransform.anchoredPosition = new Vector2(2.1f, -3.7f);
            myPageTabImg.rectTransform.SetAsLastSibling();
        }
        else
        {
            myPageTabImg.sprite = Resources.Load<Sprite>("UI/tap_p3_01_off");
            myPageTabImg.rectTransform.sizeDelta = new Vector2(175f, 54f);
            myPageTabImg.rectTransform.anchoredPosition = new Vector2(245f, 505f);
            myPageText.rectTransform.anchoredPosition = new Vector2(2.1f, -3f);
        }
    }

    /// <summary>
    /// The flag is inverted here, so false raises his tab; this lets callers pass SetMyPageBtn's
    /// value unchanged.
    /// </summary>
    void SetHisPageBtn(bool isActive)
    {
        if (!isActive)
        {
            hisPageTabImg.sprite = Resources.Load<Sprite>("UI/tap_p3_02_on");
            hisPageTabImg.rectTransform.sizeDelta = new Vector2(175f, 72f);
            hisPageTabImg.rectTransform.anchoredPosition = new Vector2(85f, 500f);
            hisPageText.rectTransform.anchoredPosition = new Vector2(2.1f, -3.7f);
            hisPageTabImg.rectTransform.SetAsLastSibling();
        }
        else
        {
            hisPageTabImg.sprite = Resources.Load<Sprite>("UI/tap_p3_02_off");
            hisPageTabImg.rectTransform.sizeDelta = new Vector2(175f, 54f);
            hisPageTabImg.rectTransform.anchoredPosition = new Vector2(85f, 505f);
            hisPageText.rectTransform.anchoredPosition = new Vector2(2.1f, -3f);
        }
    }
}
