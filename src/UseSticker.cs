/*
 * Drives a drag frame for placing stickers on a diary page: Use brings in a new sticker at the
 * centre, Edit picks up one already placed, and while the frame is open the sticker is its child,
 * so dragging the frame moves both. Check hands the sticker back to the sticker area and saves the
 * page, Delete destroys it and saves, and EndEditMode only closes the frame. The frame,
 * stickerBlock, moveObj's raycast blocking and stickerArea.currentState are switched together, so
 * calls pair up: Use or Edit first, then one of Check, Delete or EndEditMode.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UseSticker : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    [SerializeField]
    private RectTransform parent, rect;

    /// <summary>
    /// Hidden while a drag is under way and shown again when it ends.
    /// </summary>
    [SerializeField]
    private GameObject[] obj;

    [SerializeField]
    private StickerArea stickerArea;

    [SerializeField]
    private GameObject stickerBlock;

    [SerializeField]
    private StickerBox stickerBox;

    [SerializeField]
    private CanvasGroup moveObj;

    /// <summary>
    /// Set by Use or Edit and cleared by Check and Delete, which both dereference it, so each needs
    /// one of those calls first.
    /// </summary>
    private LoadStickerSaveData currentSticker;

    void Awake()
    {
        // Starts hidden so the frame and the input blocker only appear once Use or Edit hands it a
        // sticker; in Awake, as a Start first run by the first Use would hide that sticker's frame.
        gameObject.SetActive(false);
        stickerBlock.SetActive(false);
        // Placed stickers go back under the sticker area; the drawer is the page's.
        parent = (RectTransform)stickerArea.transform;
        stickerBox = GetComponentInParent<CommonBtns>().stickerBox;
    }

    /// <summary>
    /// Centres the frame, draws it above its siblings and makes it 30 units larger than the sticker
    /// in each dimension.
    /// </summary>
    public void Use(LoadStickerSaveData _sticker)
    {
        currentSticker = _sticker;
        rect.anchoredPosition = Vector2.zero;
        rect.SetAsLastSibling();
        // Setting transform.parent keeps the sticker's world position; SetAsFirstSibling puts it
        // beneath the frame's other children.
        _sticker.transform.parent = rect;
        _sticker.transform.SetAsFirstSibling();
        rect.sizeDelta = new Vector2(_sticker.GetSizeDelta().x + 30, _sticker.GetSizeDelta().y + 30);

        gameObject.SetActive(true);
        stickerBlock.SetActive(true);
        // moveObj stops taking pointer hits until Check, Delete or EndEditMode turn it back on.
        moveObj.blocksRaycasts = false;
    }

    public void Edit(LoadStickerSaveData _sticker)
    {
        // Ignored while an edit is already open, so a second tap cannot take the frame away from
        // the sticker in hand.
        if (stickerArea.currentState == StickerArea.State.EDIT)
            return;

        SoundManager.Instance.PlayUISfx("BUTTON_14", 0.35f);

        stickerArea.currentState = StickerArea.State.EDIT;

        currentSticker = _sticker;
        // Copies the sticker's own anchoredPosition to the frame, so the frame opens at the
        // sticker's placed position rather than at the centre.
        rect.anchoredPosition = _sticker.GetRect().anchoredPosition;
        rect.SetAsLastSibling();
        _sticker.transform.parent = rect;
        _sticker.transform.SetAsFirstSibling();
        rect.sizeDelta = new Vector2(_sticker.GetSizeDelta().x + 30, _sticker.GetSizeDelta().y + 30);

        gameObject.SetActive(true);
        stickerBlock.SetActive(true);
        moveObj.blocksRaycasts = false;

        stickerBox.BoxDownAnimation();
    }

    public void Delete()
    {
        // Unregisters only if the area holds it, so a sticker fresh from Use that was never added
        // is just destroyed; saving afterwards writes the page without it.
        if (stickerArea.ContainSticker(currentSticker))
        {
            stickerArea.DeleteSticker(currentSticker);
        }

        SoundManager.Instance.PlayUISfx("BUTTON_14", 0.35f);
        GameObject.Destroy(currentSticker.gameObject);

        stickerArea.SaveStickerData(UserData.LastSelectDiaryPageCharacter,
                                    UserData.GetLastViewDiaryPage(UserData.LastSelectDiaryPageCharacter));

        currentSticker = null;
        stickerBox.BoxUpAnimation();

        stickerArea.currentState = StickerArea.State.NONE;
        moveObj.blocksRaycasts = true;
        stickerBlock.SetActive(false);

        gameObject.SetActive(false);
    }

    public void Check()
    {
        if (!stickerArea.ContainSticker(currentSticker))
        {
            stickerArea.AddSticker(currentSticker);
        }

        SoundManager.Instance.PlayUISfx("BUTTON_14", 0.35f);
        currentSticker.transform.parent = parent;
        currentSticker.transform.SetAsLastSibling();

        RectTransform stickerRect = currentSticker.GetComponent<RectTransform>();

        // The position is stored rounded to whole units, e.g. 120.4 becomes 120.
        currentSticker.saveData.x = Mathf.Round(stickerRect.anchoredPosition.x);
        currentSticker.saveData.y = Mathf.Round(stickerRect.anchoredPosition.y);

        stickerArea.SaveStickerData(UserData.LastSelectDiaryPageCharacter,
                                    UserData.GetLastViewDiaryPage(UserData.LastSelectDiaryPageCharacter));

        currentSticker = null;
        stickerBox.BoxUpAnimation();

        stickerArea.currentState = StickerArea.State.NONE;
        moveObj.blocksRaycasts = true;
        stickerBlock.SetActive(false);

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Closes the frame without saving, reparenting or clearing currentSticker, and without the box
    /// animation.
    /// </summary>
    public void EndEditMode()
    {
        stickerArea.currentState = StickerArea.State.NONE;
        moveObj.blocksRaycasts = true;
        stickerBlock.SetActive(false);

        gameObject.SetActive(false);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        for (int i = 0; i < obj.Length; i++)
        {
            obj[i].SetActive(false);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Follows touch 0 through Input.GetTouch rather than eventData, projected from Camera.main
        // at depth 10, then clamps the result.
        rect.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 10));
        //Top
        if (parent.sizeDelta.y * 0.5f - rect.sizeDelta.y * 0.5f < rect.anchoredPosition.y)
        {
            // The limit is half the area's height minus half the frame's, e.g. an area 1000 tall
            // and a frame 230 tall allow y from -385 to 385.
            rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, (parent.sizeDelta.y * 0.5f - rect.sizeDelta.y * 0.5f));
        }
        //Bottom
        else if ((parent.sizeDelta.y * 0.5f - rect.sizeDelta.y * 0.5f) * -1 > rect.anchoredPosition.y)
        {
            rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, (parent.sizeDelta.y * 0.5f - rect.sizeDelta.y * 0.5f) * -1);
        }

        //Right
        if (parent.sizeDelta.x * 0.5f - rect.sizeDelta.x * 0.5f < rect.anchoredPosition.x)
        {
            rect.anchoredPosition = new Vector2((parent.sizeDelta.x * 0.5f - rect.sizeDelta.x * 0.5f), rect.anchoredPosition.y);
        }
        //Left
        else if ((parent.sizeDelta.x * 0.5f - rect.sizeDelta.x * 0.5f) * -1 > rect.anchoredPosition.x)
        {
            rect.anchoredPosition = new Vector2((parent.sizeDelta.x * 0.5f - rect.sizeDelta.x * 0.5f) * -1, rect.anchoredPosition.y);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        for (int i = 0; i < obj.Length; i++)
        {
            obj[i].SetActive(true);
        }
    }
}
