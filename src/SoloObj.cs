/*
 * Shows the heroine's portrait panel. Init hides the character, the love mark and the profile,
 * sets the name and picks the costume sprite from UserData.Heroine_Costume. StartAnimation runs
 * Init and then fades and scales those pieces in turn, making the profile clickable only at the
 * end. CostumeChangeAnimation blocks input on the profile and on a caller's group. It swaps the
 * sprite through CostumeChange while a frame-by-frame cloth effect plays, then gives input back.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SoloObj : MonoBehaviour
{
    public Image character;
    public Image loveCheck;
    public CanvasGroup profile;
    public Text girlText;

    /// <summary>
    /// Flip-book image: it shows the t_cloth_1 to t_cloth_7 sprites during a costume change and is
    /// disabled otherwise.
    /// </summary>
    public Image clothChangeEffect;
    public GameObject particle;

    /// <summary>
    /// Leaves the panel invisible and unclickable, so StartAnimation can fade it in from alpha 0;
    /// blocksRaycasts is false so the hidden profile cannot take clicks.
    /// </summary>
    public void Init()
    {
        character.color = new Color(1, 1, 1, 0);
        loveCheck.color = new Color(1, 1, 1, 0);
        girlText.text = Strings.GetCharacterName(CharacterType.Heroine);
        profile.alpha = 0;
        profile.blocksRaycasts = false;
        // Each costume maps to the sprite UI/g_N, and any unlisted value falls back to g_0;
        // CostumeChange holds the same mapping, so the two must be kept in step.
        switch (UserData.Heroine_Costume)
        {
            case CharacterCostumeType.Nomal:
                character.sprite = Resources.Load<Sprite>("UI/g_0");
                break;
            case CharacterCostumeType.Costume_1:
                character.sprite = Resources.Load<Sprite>("UI/g_1");
                break;
            case CharacterCostumeType.Costume_2:
                character.sprite = Resources.Load<Sprite>("UI/g_2");
                break;
            case CharacterCostumeType.Costume_3:
                character.sprite = Resources.Load<Sprite>("UI/g_3");
                break;
            case CharacterCostumeType.Costume_4:
                character.sprite = Resources.Load<Sprite>("UI/g_4");
                break;
            case CharacterCostumeType.Costume_5:
                character.sprite = Resources.Load<Sprite>("UI/g_5");
                break;
            default:
                character.sprite = Resources.Load<Sprite>("UI/g_0");
                break;
        }
    }

    /// <summary>
    /// Must run through StartCoroutine. Timeline: the character fades in over 1.5s; at 1s the love
    /// mark scales up from zero and fades in over 0.5s; at 1.5s the profile fades from 0 to 1 over
    /// 0.75s; at 2.25s the profile accepts clicks.
    /// </summary>
    public IEnumerator StartAnimation()
    {
        Init();
        iTween.ColorTo(character.gameObject, iTween.Hash("alpha", 1f, "time", 1.5f, "easetype", iTween.EaseType.easeOutSine));
        yield return new WaitForSeconds(1f);
        iTween.ScaleFrom(loveCheck.gameObject, iTween.Hash("scale", Vector3.zero, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
        iTween.ColorTo(loveCheck.gameObject, iTween.Hash("alpha", 1f, "time", 0.5f, "easetype", iTween.EaseType.easeOutSine));
        yield return new WaitForSeconds(0.5f);
        // ValueTo sends each tweened value to the method named "OnUpdate" on this object, so
        // renaming OnUpdate silently stops the profile fade.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.75f, "easetype", iTween.EaseType.easeOutSine,
            "onupdatetarget", gameObject, "onupdate", "OnUpdate"));
        yield return new WaitForSeconds(0.75f);
        profile.blocksRaycasts = true;
    }

    /// <summary>
    /// _group is the caller's canvas group, kept unclickable together with the profile until the
    /// swap ends.
    /// </summary>
    public IEnumerator CostumeChangeAnimation(CanvasGroup _group)
    {
        profile.blocksRaycasts = false;
        _group.blocksRaycasts = false;

        particle.SetActive(false);
        // Fades out in 0.2s and waits 0.3s, so the sprite is replaced while the character is fully
        // transparent.
        iTween.ColorTo(character.gameObject, iTween.Hash("alpha", 0f, "time", 0.2f, "easetype", iTween.EaseType.easeOutSine));
        yield return new WaitForSeconds(0.3f);
        CostumeChange();
        clothChangeEffect.enabled = true;
        clothChangeEffect.sprite = Resources.Load<Sprite>("UI/t_cloth_1");
        // Sets alpha straight back to 1 with no fade; the cloth effect drawn over it hides the
        // jump.
        character.color = Color.white;
        yield return new WaitForSeconds(0.2f);
        // Frame 1 stays 0.2s, then frames 2 to 7 stay 0.15s each (0.9s). The particle is switched
        // on after frame 3's wait, so from frame 4 on. The whole change takes about 1.5s.
        for (int i = 2; i < 8; i++)
        {
            clothChangeEffect.sprite = Resources.Load<Sprite>(string.Format("UI/t_cloth_{0}", i));
            yield return new WaitForSeconds(0.15f);
            if(i == 3)
            {
                particle.SetActive(true);
            }
        }
        clothChangeEffect.enabled = false;

        yield return new WaitForSeconds(0.1f);
        profile.blocksRaycasts = true;
        _group.blocksRaycasts = true;
        particle.SetActive(false);
    }

    public void CostumeChange()
    {
        switch (UserData.Heroine_Costume)
        {
            case CharacterCostumeType.Nomal:
                character.sprite = Resources.Load<Sprite>("UI/g_0");
                break;
            case CharacterCostumeType.Costume_1:
                character.sprite = Resources.Load<Sprite>("UI/g_1");
                break;
            case CharacterCostumeType.Costume_2:
                character.sprite = Resources.Load<Sprite>("UI/g_2");
                break;
            case CharacterCostumeType.Costume_3:
                character.sprite = Resources.Load<Sprite>("UI/g_3");
                break;
            case CharacterCostumeType.Costume_4:
                character.sprite = Resources.Load<Sprite>("UI/g_4");
                break;
            case CharacterCostumeType.Costume_5:
                character.sprite = Resources.Load<Sprite>("UI/g_5");
                break;
            default:
                character.sprite = Resources.Load<Sprite>("UI/g_0");
                break;
        }
    }

    /// <summary>
    /// _dt is the tweened value from 0 to 1 given by the ValueTo in StartAnimation, not a frame
    /// time.
    /// </summary>
    void OnUpdate(float _dt)
    {
        profile.alpha = _dt;
    }
}
