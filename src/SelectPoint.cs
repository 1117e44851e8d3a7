/*
 * Runs a three-answer choice worth 15, 5 and 3 points for one character. It also offers hints
 * through a purchasable product or up to three video ads. SetSelcetPointBtns shuffles the child
 * buttons and gives each a score type and a handler. A tapped button first records its type in
 * StoryScene.spType and then calls PushBtn, which adds that score once and lets the caller's
 * action run. A finished ad calls HintReward, which counts the view and highlights the 15-point
 * answer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class SelectPoint : MonoBehaviour
{
    public GameObject hintMovie;
    public Text hintMovieCountText;
    public GameObject hintBuy;
    public Image hintBuyImg;
    public HeartParticle heartParticle;

    /// <summary>
    /// Filled from the children in Awake. The code indexes entries 0 to 2, so at least three
    /// buttons must exist.
    /// </summary>
    private List<SelectPointBtn> btns;
    private Animator anim;
    /// <summary>
    /// Reset to false for each new choice and set by the first accepted tap.
    /// </summary>
    private bool isSelect = false;
    private CharacterType chaType;

    private void Awake()
    {
        btns = new List<SelectPointBtn>(GetComponentsInChildren<SelectPointBtn>());
        anim = GetComponent<Animator>();
        UserData.isVideoClickFlag = false;
    }

    public void SetSelcetPointBtns(string _point15, string _point5, string _point3, string _chaType, UnityEngine.Events.UnityAction _action, bool useHint = false)
    {
        UserData.isVideoClickFlag = false;
        // _chaType must be an integer string, because int.Parse throws on anything else.
        chaType = (CharacterType)int.Parse(_chaType);

        hintBuyImg.sprite = Resources.Load<Sprite>(string.Format("UI/btn_hint_p8_b{0}", _chaType));

        // After the shuffle, whichever buttons land first, second and third get 15, 5 and 3, so
        // the screen position of each score changes.
        CommonFunc.ShuffleList(btns);

        btns[0].SetType(SelectPointBtn.Type.Point_15, _point15, () =>
        {
            if (PushBtn())
                _action();
        });
        btns[1].SetType(SelectPointBtn.Type.Point_5, _point5, () =>
        {
            if (PushBtn())
                _action();
        });
        btns[2].SetType(SelectPointBtn.Type.Point_3, _point3, () =>
        {
            if (PushBtn())
                _action();
        });
        if (useHint)
        {
            SetHint();
        }
        else
        {
            // The buy button shows only while the character's product (type plus 4) is not owned.
            // The movie button shows while the hint count is under 3. For example, a count of 2
            // shows "2/3", and 3 hides the button.
            HintBuyBtn(!UserData.HaveProduct((ProductType)int.Parse(_chaType) + 4));
            HintMovieBtn(UserData.SelectPoinHintCount((CharacterType)int.Parse(_chaType)), UserData.SelectPoinHintCount((CharacterType)int.Parse(_chaType)) < 3);
        }
        anim.SetTrigger("Popup");

        isSelect = false;
    }

	/// <summary>
	/// Updates only the hint buttons. The answer buttons and isSelect are left as they are.
	/// </summary>
	public void Refresh(string _chaType, bool useHint = false)
	{
		chaType = (CharacterType)int.Parse(_chaType);
		if (useHint)
		{
			SetHint();
		}
		else
		{
			HintBuyBtn(!UserData.HaveProduct((ProductType)int.Parse(_chaType) + 4));
			HintMovieBtn(UserData.SelectPoinHintCount((CharacterType)int.Parse(_chaType)), UserData.SelectPoinHintCount((CharacterType)int.Parse(_chaType)) < 3);
		}
	}
	/// <summary>
	/// False for a repeated tap, so the choice moves the story on only once.
	/// </summary>
	public bool PushBtn()
    {
        if (isSelect) return false;
        anim.SetTrigger("Popup");
        isSelect = true;

        SoundManager.Instance.PlayUISfx("BUTTON_35");

        // The score comes from StoryScene.spType, which the tapped button's first listener has
        // just set. For example, tapping the Point_5 button adds 5 to the character's total and
        // starts the particles with 5.
        UserData.SetSelectPoint(chaType, UserData.GetSelectPoint(chaType) + GetScore(StoryScene.spType));
        heartParticle.StartParticle(GetScore(StoryScene.spType));
        return true;
    }

    public void SetHint()
    {
        for (int a = 0; a < btns.Count; ++a)
        {
            btns[a].Hint();
        }
        HintMovieBtn(0, false);
        HintBuyBtn(false);
    }

    public void HintMovieBtn(int _videoCount, bool _active = true)
    {
        if (_active)
        {
            // The count is shown in color, out of a fixed 3.
            hintMovieCountText.text = string.Format("{0}\n[<color=#C94E2DFF>{1}</color>/{2}]"
                , Localization.GetString("Label_3"), _videoCount, 3);
        }

        hintMovie.SetActive(_active);
        // hintMovie must carry a CanvasGroup; interactable follows visibility.
        hintMovie.GetComponent<CanvasGroup>().interactable = _active;


    }

    public void HintBuyBtn(bool _active = true)
    {
        hintBuy.SetActive(_active);
        hintBuy.GetComponent<CanvasGroup>().interactable = _active;
    }

    /// <summary>
    /// None and any unlisted value score 0.
    /// </summary>
    private int GetScore(SelectPointBtn.Type _type)
    {
        switch (_type)
        {
            case SelectPointBtn.Type.Point_15:
                return 15;
            case SelectPointBtn.Type.Point_5:
                return 5;
            case SelectPointBtn.Type.Point_3:
                return 3;
            case SelectPointBtn.Type.None:
                return 0;

            default:
                return 0;
        }
    }

    public void HintBuyFunc()
    {
        SoundManager.Instance.PlayUISfx("BUTTON_12");

        Singleton<LayerManager>.Instance.UseLayer(
            LayerType.BUY_SOLUTION_PRODUCT,
            new DataStruct(
                    (int)chaType + 4, 
                    0, 
                    "", 
                    ""));
    }

    public void HintMovieFunc()
    {
        SoundManager.Instance.PlayUISfx("BUTTON_12");

        // The click sound still plays, but a second ad request is ignored until HintReward clears
        // the flag.
        if (UserData.isVideoClickFlag) return;
        UserData.isVideoClickFlag = true;

        Singleton<Day7VideoAdManager>.Instance.ResetAction();
        Singleton<Day7VideoAdManager>.Instance.Day7VideoAdFinished += HintReward;

        Singleton<Day7VideoAdManager>.Instance.ShowVideoAd();
    }
    /// <summary>
    /// Unsubscribes itself so later ads elsewhere don't grant this hint again. It clears the click
    /// flag last so another ad can be requested.
    /// </summary>
    private void HintReward()
    {
        UserData.SetSelectPoinHintCount(chaType, UserData.SelectPoinHintCount(chaType) + 1);
        UserData.VideoCount++;
        SetHint();
        Singleton<Day7VideoAdManager>.Instance.Day7VideoAdFinished -= HintReward;
        UserData.isVideoClickFlag = false;
    }
}
