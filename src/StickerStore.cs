/*
 * Fills one slot of the sticker drawer. SetUI shows the sticker image and decides by
 * EpisodeManager's clear check whether the button places the sticker or shows an unlock hint.
 */
using UnityEngine;
using UnityEngine.UI;

public class StickerStore : MonoBehaviour
{
    [SerializeField] private StickerArea area;
    [SerializeField] private StickerBox stickerBox;

    [HideInInspector] public StickerInfo stickerInfo;

    public Image lockImg;
    public Image stickerImg;
    public Text stickerName;
    public Button btn;

    public void SetUI(StickerInfo _info)
    {
        gameObject.SetActive(true);
        // The area comes from the nearest parent CommonBtns and replaces the serialized value on
        // each SetUI.
        area = GetComponentInParent<CommonBtns>().stickerArea;
        stickerInfo = _info;
        stickerImg.sprite = Resources.Load<Sprite>(string.Format("Sticker/{0}", _info.FileName));
        stickerImg.SetNativeSize();

        if (Singleton<EpisodeManager>.Instance.GetEpisodeClear(_info.GetEpisode, (CharacterType)_info.CharacterType))
        {
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(() =>
            {
                // Only a placement that StickerArea accepts shows the tutorial (once), plays the
                // sound and lowers the drawer.
                if (area.AddSticker((CharacterType)stickerInfo.CharacterType, stickerInfo.id))
                {
                    if (!UserData.ViewStickerTutorial)
                    {
                        UserData.ViewStickerTutorial = true;
                        Singleton<LayerManager>.Instance.UseLayer(LayerType.STICKER_TUTORIAL, new DataStruct(strTitle:string.Empty, strMessage:string.Empty));
                    }

                    SoundManager.Instance.PlayUISfx("BUTTON_32", 1.0f);
                    stickerBox.BoxDownAnimation();
                }
            });
            // Unlocked slots show StickerName_2 and locked ones StickerName_1.
            stickerName.text = _info.StickerName_2;
            lockImg.enabled = false;
        }
        else
        {
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(() =>
            {
                SoundManager.Instance.PlayUISfx("BUTTON_32", 1.0f);

                // Order matters. 1 to 3 take the first branch, for example 2, even though they
                // also fit the second; 4 to 14 name the character and the sticker; 15, 16 and 99
                // have their own labels. Any other value, such as 0 or 20, only plays the sound.
                if (stickerInfo.GetEpisode > 0 && stickerInfo.GetEpisode < 4)
                {
                    Singleton<NoticePopup>.Instance.PopupNotice
                        (string.Format(Localization.GetString("Label_262"), stickerInfo.StickerName_1), null);
                }
                else if (stickerInfo.GetEpisode > 0 && stickerInfo.GetEpisode < 15)
                {
                    Singleton<NoticePopup>.Instance.PopupNotice
                        (string.Format(Localization.GetString("Label_161"),
                        Strings.GetCharacterName((CharacterType)stickerInfo.CharacterType), stickerInfo.StickerName_1), null);
                }
                else if (stickerInfo.GetEpisode == 15)
                {
                    Singleton<NoticePopup>.Instance.PopupNotice(string.Format(Localization.GetString("Label_163"), Strings.GetCharacterName((CharacterType)stickerInfo.CharacterType)), null);
                }
                else if (stickerInfo.GetEpisode == 16)
                {
                    Singleton<NoticePopup>.Instance.PopupNotice(string.Format(Localization.GetString("Label_162"), Strings.GetCharacterName((CharacterType)stickerInfo.CharacterType)), null);
                }
                else if (stickerInfo.GetEpisode == 99)
                {
                    Singleton<NoticePopup>.Instance.PopupNotice(Localization.GetString("Label_164"), null);
                }
            });
            stickerName.text = _info.StickerName_1;
            lockImg.enabled = true;
        }
    }
}
