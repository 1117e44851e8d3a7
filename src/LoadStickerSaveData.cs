/*
 * Shows one saved sticker and turns a long press on it into an edit request. LoadData sets the
 * sprite from StickerManager at native size and places it at the saved coordinates. A pointer down
 * starts a timer coroutine, and a pointer up or Clear stops it. Only a press held past downTime
 * reaches DiaryScene.use.Edit with this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LoadStickerSaveData : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField]
    Image stickerImg;

    [SerializeField]
    RectTransform rectTrans;

    /// <summary>
    /// Handle of the running hold timer, kept so that each press restarts a single timer instead of
    /// stacking several.
    /// </summary>
    Coroutine timeChecker;
    public float downTime = 0.5f;
    /// <summary>
    /// Seconds accumulated by the current hold, reset at each new press.
    /// </summary>
    public float dt = 0f;

    public StickerSaveData saveData;

    public void LoadData(StickerSaveData _data)
    {
        saveData = _data;
        // rectTrans is taken from this object's own transform, which overrides any value set in
        // the inspector.
        rectTrans = (RectTransform)transform;
        stickerImg.enabled = true;
        stickerImg.sprite = Singleton<StickerManager>.Instance.GetStickerSprite((CharacterType)_data.characterType, _data.idx);
        stickerImg.SetNativeSize();
        rectTrans.anchoredPosition = new Vector2(_data.x, _data.y);
    }

    public Vector2 GetSizeDelta()
    {
        return rectTrans.sizeDelta;
    }

    public RectTransform GetRect()
    {
        return rectTrans;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // A timer that is still running is stopped first, so only one press is timed at a time.
        if (timeChecker != null)
        {
            StopCoroutine(timeChecker);
            timeChecker = null;
        }
        timeChecker = StartCoroutine(TimeCheck());
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (timeChecker != null)
        {
            StopCoroutine(timeChecker);
            timeChecker = null;
        }
    }

    IEnumerator TimeCheck()
    {
        dt = 0f;
        // Because of the <=, dt must exceed downTime. With the default of 0.5 and frames of about
        // 0.0167 s at 60 fps, the loop runs about 31 frames before Edit is called.
        while (dt <= downTime)
        {
            dt += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        DiaryScene.use.Edit(this);
    }

    /// <summary>
    /// Cancels a pending long press without waiting for a pointer up.
    /// </summary>
    public void Clear()
    {
        if (timeChecker != null)
        {
            StopCoroutine(timeChecker);
            timeChecker = null;
        }
    }
}
