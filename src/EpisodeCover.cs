/*
 * Fills in an episode cover card from an episode index, a title command and an episode label, then
 * hides it with a fade. SetCover maps the index to one of four cover types, turns on that type's
 * object group, and sets the texts, colours, cover image and tapes for it. It turns no group off.
 * Reset, run at the end of CoverOff's fade or called directly, is what hides all four groups
 * before the next cover. The shared CanvasGroup shows and hides the whole card.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class EpisodeCover : MonoBehaviour
{
    public Text typeABC_EpisodeNum;             // ex)EP #1
    public Text typeABC_EpisodeName;
    public Text typeABC_EpisodeTitle;           // ex)주인공과의 첫만남
    public Text typeD_EpisodeTitle;             // ex)Happy Ending    
    public Text typeD_EpisodeSubTitle;          // ex)Happy Ending     
    public Image coverImg;                      // 커버 이미지
    public Image bacgroundImg;                  // 백그라운드 이미지    
    public Image tape_1;                        // 테잎 1
    public Image tape_2;                        // 테잎 2
    public Image character;                     // 캐릭터

    //테잎 스프라이트
    public Sprite tapeSpt_1;                    // 테잎의 스프라이트
    public Sprite tapeSpt_2;                    // 테잎의 스프라이트

    //각 커버 타입에 따른 Tuple
    public GameObject[] typeA;                  // 히로인 A 루트
    public GameObject[] typeB;                  // 파트너 A 루트
    public GameObject[] typeC;                  // 데이트 A 루트
    public GameObject[] typeD;                  // 파트너 선택지    

    //커버 Type
    public enum CoverType
    {
        Heroine_Episode,
        Partner_Episode,
        Date_Cover,
        Partner_Select_Cover
    }

    //각 커버 타입에 따른 위치 지정
    private Vector2 titlePosY_TypeA = new Vector2(0, -155f);
    private Vector2 titlePosY_TypeB = new Vector2(0, 145f);
    private Vector2 titlePosY_TypeC = new Vector2(0, -125);

    private Color episodeBackgroundColor_TypeA;
    private Color episodeBackgroundColor_TypeB;
    private Color episodeBackgroundColor_TypeC;
    private Color episodeNumColor_TypeA;
    private Color episodeNumColor_TypeB;
    private Color episodeNumColor_TypeC;
    private Color episodeNumColor_TypeAB;


    private CanvasGroup canvasGroup;

    /// <summary>
    /// canvasGroup and the colours are set here and used by SetCover, Reset and the fade callback,
    /// so none of those may run before Awake.
    /// </summary>
    void Awake()
    {
        episodeBackgroundColor_TypeA = CommonFunc.GetColor("EBD0A6FF");
        episodeBackgroundColor_TypeB = CommonFunc.GetColor("E8B2A1FF");
        episodeBackgroundColor_TypeC = CommonFunc.GetColor("ECBAC3FF");
        episodeNumColor_TypeA = CommonFunc.GetColor("A28D6BFF");
        episodeNumColor_TypeB = CommonFunc.GetColor("CC967BFF");
        episodeNumColor_TypeC = CommonFunc.GetColor("AC6465FF");
        episodeNumColor_TypeAB = CommonFunc.GetColor("584130FF");
        canvasGroup = GetComponent<CanvasGroup>();
    }

    public void SetCover(int episodeIdx, string command, string episodeNum, string fileName = null)
    {
        // Plays the page sound and shows the card at full alpha and clickable at once, with no
        // fade in.
        SoundManager.Instance.PlayUISfx("book_20", 0.35f);
        canvasGroup.alpha = 1;
        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;
        // The command splits on Values.split into name and title. A null command gives two empty
        // strings, which clear both texts.
        var strs = (command != null) ? command.Split(Values.split) : new string[2] { string.Empty, string.Empty };
        CoverType coverType;
        // Index to type: 1 to 3 Heroine, 4 and 5 Partner select, 8 Date, the rest of 6 to 14
        // Partner, 15 and 16 Date. Anything else, such as 0, negatives, 17 and up (including 18
        // and 19), is Heroine. The test for 8 comes before the 6 to 14 range, so 8 gets a Date
        // cover rather than a Partner one.
        if(episodeIdx > 0 && episodeIdx < 4)
        {
            coverType = CoverType.Heroine_Episode;
        }
        else if(episodeIdx > 3 && episodeIdx < 6)
        {
            coverType = CoverType.Partner_Select_Cover;
        }
        else if(episodeIdx == 8)
        {
            coverType = CoverType.Date_Cover;
        }
        else if(episodeIdx >= 6 && episodeIdx < 15)
        {
            coverType = CoverType.Partner_Episode;
        }
        else if(episodeIdx == 15 || episodeIdx == 16)
        {
            coverType = CoverType.Date_Cover;
        }
        else
        {
            coverType = CoverType.Heroine_Episode;
        }
        switch (coverType)
        {
            case CoverType.Heroine_Episode:
                ActivateGameobject(typeA, true);
                character.enabled = false;
                // Indexes 18 and 19 keep the Heroine layout but use fixed labels in place of
                // episodeNum. Index 18 also uses a fixed image, sub-asset 1 of bg_24.
                if (episodeIdx == 18)
                {
                    coverImg.sprite = Singleton<rBundleManager>.Instance.getObjectSubAssets("bg_24", typeof(Sprite), 1) as Sprite;
                    typeABC_EpisodeNum.text = "#Normal Ending";
                }
                else if (episodeIdx == 19)
                {
                    // The random number is replaced by a background number, and sub-asset 1 of
                    // that bg_ object becomes the cover image.
                    int rand = Random.Range(0, 3);
                    if (rand == 0)
                        rand = 4;
                    else if (rand == 1)
                        rand = 12;
                    else if (rand == 2)
                        rand = 14;
                    else
                        rand = 24;

                    coverImg.sprite = Singleton<rBundleManager>.Instance.getObjectSubAssets(string.Format("bg_{0}", rand), typeof(Sprite), 1) as Sprite;
                    typeABC_EpisodeNum.text = "#Spin-off";
                }
                else
                {
                    int rand = Random.Range(0, 3);
                    if (rand == 0)
                        rand = 4;
                    else if (rand == 1)
                        rand = 12;
                    else if (rand == 2)
                        rand = 14;
                    else
                        rand = 24;

                    coverImg.sprite = Singleton<rBundleManager>.Instance.getObjectSubAssets(string.Format("bg_{0}", rand), typeof(Sprite), 1) as Sprite;
                    typeABC_EpisodeNum.text = episodeNum;
                }
                // A command with no separator has no title, and leaves both texts as they were.
                if (strs.Length > 1)
                {
                    typeABC_EpisodeName.text = strs[0];
                    typeABC_EpisodeTitle.text = strs[1];
                }
                typeABC_EpisodeTitle.GetComponent<RectTransform>().anchoredPosition = titlePosY_TypeA;

                typeABC_EpisodeNum.color = episodeNumColor_TypeA;
                typeABC_EpisodeName.color = episodeNumColor_TypeA;
                typeABC_EpisodeTitle.color = episodeNumColor_TypeAB;
                bacgroundImg.color = episodeBackgroundColor_TypeA;
                tape_1.sprite = tapeSpt_1;
                tape_2.sprite = tapeSpt_1;
                break;

            case CoverType.Partner_Episode:
                // Partner covers show a character image in place of a cover picture. coverImg and
                // the tapes are not touched here, so they keep what an earlier cover set.
                ActivateGameobject(typeB, true);
                character.enabled = true;
                // Loads the sprite from Resources at "UI/b" plus fileName. A null fileName formats
                // as an empty string, giving "UI/b". SetNativeSize then sizes the image to that
                // sprite.
                character.sprite = Resources.Load<Sprite>(string.Format("UI/b{0}", fileName));
                character.SetNativeSize();
                typeABC_EpisodeNum.text = episodeNum;
                if (strs.Length > 1)
                {
                    typeABC_EpisodeName.text = strs[0];
                    typeABC_EpisodeTitle.text = strs[1];
                }
                typeABC_EpisodeTitle.GetComponent<RectTransform>().anchoredPosition = titlePosY_TypeB;

                typeABC_EpisodeNum.color = episodeNumColor_TypeB;
                typeABC_EpisodeName.color = episodeNumColor_TypeB;
                typeABC_EpisodeTitle.color = episodeNumColor_TypeAB;
                bacgroundImg.color = episodeBackgroundColor_TypeB;
                break;

            case CoverType.Date_Cover:
                ActivateGameobject(typeC, true);
                character.enabled = false;
                // fileName must parse as an integer n, and the image is bg_(base + 7n), with base
                // 98 for index 15, 96 for 8 and 97 for 16. int.Parse throws on a null or
                // non-numeric fileName. Example: fileName "2" gives bg_112 at index 15, bg_110 at
                // 8 and bg_111 at 16.
                if (episodeIdx == 15)
                {
                    coverImg.sprite = Singleton<rBundleManager>.Instance.getObjectSubAssets(string.Format("bg_{0}", 98 + (7 * int.Parse(fileName))), typeof(Sprite), 1) as Sprite;
                    typeABC_EpisodeNum.text = "#Happy Ending";
                }
                else if (episodeIdx == 8)
                {
                    coverImg.sprite = Singleton<rBundleManager>.Instance.getObjectSubAssets(string.Format("bg_{0}", 96 + (7 * int.Parse(fileName))), typeof(Sprite), 1) as Sprite;
                    typeABC_EpisodeNum.text = "EP #7";
                }
                else if (episodeIdx == 16)
                {
                    coverImg.sprite = Singleton<rBundleManager>.Instance.getObjectSubAssets(string.Format("bg_{0}", 97 + (7 * int.Parse(fileName))), typeof(Sprite), 1) as Sprite;
                    typeABC_EpisodeNum.text = "Date";
                }
                if (strs.Length > 1)
                {
                    typeABC_EpisodeName.text = strs[0];
                    typeABC_EpisodeTitle.text = strs[1];
                }
                typeABC_EpisodeTitle.GetComponent<RectTransform>().anchoredPosition = titlePosY_TypeC;

                typeABC_EpisodeNum.color = episodeNumColor_TypeC;
                typeABC_EpisodeName.color = episodeNumColor_TypeC;
                // Unlike types A and B, the title here takes the same colour as the number and
                // name.
                typeABC_EpisodeTitle.color = episodeNumColor_TypeC;
                bacgroundImg.color = episodeBackgroundColor_TypeC;
                tape_1.sprite = tapeSpt_2;
                tape_2.sprite = tapeSpt_2;
                break;

            case CoverType.Partner_Select_Cover:
                // Only the typeD group and its two texts change. Colours, images and the typeABC
                // texts stay as they were.
                ActivateGameobject(typeD, true);
                if (strs.Length > 1)
                {
                    typeD_EpisodeTitle.text = strs[0];
                    typeD_EpisodeSubTitle.text = strs[1];
                }
                break;

            default:
                Singleton<CommonFunc>.Instance.Error("해당되는 커버 명령어가 존재하지 않습니다.");
                break;
        }
    }

    /// <summary>
    /// Sets every object in the array to the given state, so each element must be non-null.
    /// </summary>
    public void ActivateGameobject(GameObject[] go, bool active = true)
    {
        for (int i = 0; i < go.Length; i++)
        {
            go[i].SetActive(active);
        }
    }

    /// <summary>
    /// Turns every cover group off and makes the card invisible and click-through. CoverOff's tween
    /// calls it by name when the fade ends.
    /// </summary>
    public void Reset()
    {
        ActivateGameobject(typeA, false);
        ActivateGameobject(typeB, false);
        ActivateGameobject(typeC, false);
        ActivateGameobject(typeD, false);
        canvasGroup.alpha = 0;
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
    }

    #region 커버 끄기
    public void CoverOff()
    {
        // Fades the group alpha from 1 to 0 over 0.4 s through OnUpdateCallBack. The card keeps
        // blocking raycasts until Reset runs at the end.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 1f, "to", 0f, "time", .4f, "easetype", iTween.EaseType.easeInSine, "oncomplete", "Reset", "oncompletetarget", this.gameObject, "onupdatetarget", this.gameObject, "onupdate", "OnUpdateCallBack"));
    }

    void OnUpdateCallBack(float _value)
    {
        canvasGroup.alpha = _value;
    }
    #endregion
}
