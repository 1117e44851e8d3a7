/*
 * Renders the couple card for the current boyfriend and the heroine: their sprites, names, love
 * percentage, a description line and a ten-image heart gauge. Start places and names the figures
 * and starts a looping heart pulse. InitColor hides the card and rebuilds its contents, and
 * StartAnimation calls it before fading the card in. CostumeChangeAnimation plays a cloth effect
 * while the given group cannot take clicks. CostumeChange refreshes the same contents without
 * animation.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CoupleObj : MonoBehaviour {

    public CanvasGroup canvasGroup;

    public CanvasGroup fadeObj;

    public Text desc;
    public Text loverPercent;
    public Image[] heartPercentImg;
    public Image boyImg;
    public Image girlImg;
    public Text girlName;
    public Text boyName;

    public Image heart;

    public Image clothEffect;

    void Start()
    {
        InitPosition(UserData.boyFriend);
        boyName.text = Strings.GetCharacterName(UserData.boyFriend);
        girlName.text = Strings.GetCharacterName(CharacterType.Heroine);
        // ScaleFrom with pingPong loops the heart between 98% and its set scale, one second in
        // each direction.
        iTween.ScaleFrom(heart.gameObject, iTween.Hash("scale", new Vector3(.98f, .98f, .98f), "time", 1f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeOutSine));
        clothEffect.enabled = false;
    }

    public void InitPosition(CharacterType _boyFriend)
    {
        // Only Boy_1 to Boy_4 have set offsets. Any other boyfriend keeps the current anchored
        // positions.
        switch (_boyFriend)
        {
            case CharacterType.Boy_1:
                boyImg.rectTransform.anchoredPosition = new Vector2(-97f, 52f);
                girlImg.rectTransform.anchoredPosition = new Vector2(-126.8f, 41f);
                break;

            case CharacterType.Boy_2:
                boyImg.rectTransform.anchoredPosition = new Vector2(-61f, 52f);
                girlImg.rectTransform.anchoredPosition = new Vector2(-126.8f, 47.7f);
                break;

            case CharacterType.Boy_3:
                boyImg.rectTransform.anchoredPosition = new Vector2(-109f, 61.2f);
                girlImg.rectTransform.anchoredPosition = new Vector2(-118.4f, 47.7f);
                break;

            case CharacterType.Boy_4:
                boyImg.rectTransform.anchoredPosition = new Vector2(-96.7f, 37.1f);
                girlImg.rectTransform.anchoredPosition = new Vector2(-104.6f, 47.7f);
                break;
            
        }
    }

    public void InitColor()
    {
        canvasGroup.alpha = 0f;
        desc.color = CommonFunc.GetColor("32323200");
        SetBoyfriend();
        SetGirl();
        SetPercentUI();
    }

    public void SetBoyfriend()
    {
        // The accessory state picks the _off or _on sprite, and the outfit enum value fills the
        // middle slot. Boyfriend value 3 with outfit value 1 and a Costume_1 accessory loads
        // CharacterSketch/b3_1_on. Any other accessory value leaves the sprite unchanged.
        CharacterCostumeType tempCostumeType = UserData.BoyAccCostume(UserData.boyFriend);

        if (tempCostumeType == CharacterCostumeType.Nomal)
        {
            boyImg.sprite = Resources.Load<Sprite>(string.Format("CharacterSketch/b{0}_{1}_off", (int)UserData.boyFriend, (int)UserData.BoyCostume(UserData.boyFriend)));
        }

        else if (tempCostumeType == CharacterCostumeType.Costume_1)
        {
            boyImg.sprite = Resources.Load<Sprite>(string.Format("CharacterSketch/b{0}_{1}_on", (int)UserData.boyFriend, (int)UserData.BoyCostume(UserData.boyFriend)));
        }
    }

    public void SetGirl()
    {
        girlImg.sprite = Resources.Load<Sprite>(string.Format("UI/g_{0}", (int)UserData.Heroine_Costume));
    }

    public IEnumerator StartAnimation()
    {
        InitColor();
        iTween.ValueTo(canvasGroup.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 1.5f, "easetype", iTween.EaseType.easeOutSine, "onupdatetarget", this.gameObject, "onupdate", "OnUpdateCallBack"));
        iTween.ColorTo(desc.gameObject, iTween.Hash("alpha", 1f, "time", 1f, "delay", 1f, "easetype", iTween.EaseType.easeOutSine));
        // The coroutine yields only once and the tweens keep running after it ends, so a caller
        // cannot wait on it for the fade to finish.
        yield return null;
       
    }

    public IEnumerator CostumeChangeAnimation(CanvasGroup group)
    {
        // Clicks on the given group are blocked for the whole effect, about .3 + .2 + 7 × .15 + .1
        // = 1.65 s, and restored at the end.
        group.blocksRaycasts = false;
        iTween.ValueTo(fadeObj.gameObject, iTween.Hash("from", 1f, "to", 0f, "time", .2f, "easetype", iTween.EaseType.easeOutSine, "onupdatetarget", this.gameObject, "onupdate", "OnUpdateCallBack2"));
        yield return new WaitForSeconds(.3f);
        clothEffect.enabled = true;
        clothEffect.sprite = Resources.Load<Sprite>("UI/t_cloth_c1");
        // The fade object snaps back to full alpha and the heroine sprite is swapped while the
        // first cloth frame is showing.
        fadeObj.alpha = 1f;
        SetGirl();
        yield return new WaitForSeconds(.2f);

        // Frames 2 to 8 follow frame 1: seven frames at .15 s each.
        for (int i = 2; i < 9; i++)
        { 
            clothEffect.sprite = Resources.Load<Sprite>(string.Format("UI/t_cloth_c{0}", i));
            yield return new WaitForSeconds(.15f);
        }

        clothEffect.enabled = false;
        yield return new WaitForSeconds(.1f);
        group.blocksRaycasts = true;
    }

    public void CostumeChange()
    {
        SetBoyfriend();
        SetGirl();
        SetPercentUI();
    }

    public void OnUpdateCallBack(float _dt)
    {
        canvasGroup.alpha = _dt;
    }

    public void OnUpdateCallBack2(float _dt)
    {
        fadeObj.alpha = _dt;
    }

    public void SetPercentUI()
    {
        float tempPercent = UserData.GetLovePointPercent(UserData.boyFriend);
        // Turns the love point fraction into a whole percent, so .456 shows as 46%.
        loverPercent.text = string.Format("{0}%", Mathf.RoundToInt(tempPercent * 100f));

        // The description bands are 0 to .3, above .3 to .5, above .5 to .7, above .7 and below 1,
        // and 1 or more. A negative value leaves the previous text.
        if (tempPercent >= 0f && tempPercent <= .3f)
        {
            desc.text = Localization.GetString("Label_170");
        }

        else if (tempPercent > .3f && tempPercent <= .5f)
        {
            desc.text = Localization.GetString("Label_171");
        }

        else if (tempPercent > .5f && tempPercent <= .7f)
        {
            desc.text = Localization.GetString("Label_172");
        }

        else if (tempPercent > .7f && tempPercent < 1f)
        {
            desc.text = Localization.GetString("Label_173");
        }
        
        else if (tempPercent >= 1f)
        {
            desc.text = Localization.GetString("Label_174");
        }

        // Each of the ten heart images stands for 10%. For .456 the index is 4, so images 0 to 3
        // are full, image 4 gets about .56 of its fill from the remainder times 10, and images 5
        // to 9 are emptied. The array must hold at least ten images.
        float tempIndex = Mathf.FloorToInt(tempPercent / .1f);

        for (int i = 0; i < tempIndex; i++)
        { 
            heartPercentImg[i].fillAmount = 1f;
        }

        // With no remainder, the image at the index is cleared along with the rest instead of
        // being partly filled.
        if (tempPercent % .1f == 0)
        {
            for (int i = (int)tempIndex; i <= 9; i++)
            {
                heartPercentImg[i].fillAmount = 0f;
            }
        }
        else
        {
            if ((int)tempIndex < 10)
            {
                heartPercentImg[(int)tempIndex].fillAmount = (tempPercent % .1f) * 10f;
            }

            if ((int)tempIndex + 1 < 10)
            {
                for (int i = (int)tempIndex + 1; i <= 9; i++)
                {
                    heartPercentImg[i].fillAmount = 0f;
                }
            }
        }
    }
}
