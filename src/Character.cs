/*
 * Builds a layered character portrait from the child Image components. Judging by the database
 * lookups that feed each slot, slot 0 holds the body, 1 the face, 2 the hair and 3 the eyebrows.
 * Awake gathers the slots and sets their pivots and anchors. One of the ChangeCharacter overloads
 * must then fill the sprites and pick a CharacterForm whose offsets place each layer and the whole
 * portrait. ChangeFace swaps only the face and eyebrow layers for the current type, ResetCharacter
 * blanks the layers, and ChageBodyColor tints them white or gray.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Character : MonoBehaviour
{
    private CharacterForm form;

    /// <summary>
    /// Filled in Awake in the order GetComponentsInChildren returns, so the child hierarchy order
    /// decides which Image is body, face, hair or eyebrow; at least four Images are needed for the
    /// index 3 accesses.
    /// </summary>
    private List<Image> body;

    private RectTransform rectTrans;
    public CharacterType type = CharacterType.None;

    private char[] split_char = new char[] { '_' };
    /// <summary>
    /// Top-left pivot for every layer after the first, so the form's face, hair and eyebrow
    /// positions place each sprite's top-left corner.
    /// </summary>
    private Vector2 pivot = new Vector2(0.0f, 1.0f);

    public float GetBodyHeight
    {
        get
        {
            // Height of the body layer as last sized by SetNativeSize, or 0 when the body slot is
            // null.
            if (body[0] != null)
                return body[0].rectTransform.sizeDelta.y;
            return 0f;
        }
    }

    private void Awake()
    {
        body = new List<Image>(GetComponentsInChildren<Image>());

        rectTrans = GetComponent<RectTransform>();
        for (int i = 0; i < body.Count; i++)
        {
            // The body pivots at its bottom-left corner and the others at the top-left; all
            // anchors collapse to the parent's bottom-left, so anchoredPosition values are offsets
            // from that corner.
            if (i == 0)
                body[i].rectTransform.pivot = Vector2.zero;
            else
                body[i].rectTransform.pivot = pivot;
            body[i].rectTransform.anchorMax = Vector2.zero;
            body[i].rectTransform.anchorMin = Vector2.zero;
        }
    }

    public void ChangeCharacter(string _command)
    {
        try
        {
            // Commands look like type_face with an optional third token: "2_3" gives type 2 and
            // face 3 with the default body and hair, while a third token, whatever its value,
            // selects the costume variants below.
            string[] token = _command.Split(split_char);
            type = (CharacterType)int.Parse(token[0]);
            form = CharacterDatabase.Instance.GetCharacterForm(type);

            if (type == CharacterType.Heroine)
            {
                if (token.Length <= 2)
                {
                    body[0].sprite = rBundleManager.Instance.getObject(CharacterDatabase.Instance.GetBody(type), typeof(Sprite)) as Sprite;
                }
                else
                {
                    body[0].sprite = rBundleManager.Instance.getObject(CharacterDatabase.Instance.GetBody(type, CharacterCostumeType.Costume_5), typeof(Sprite)) as Sprite;
                }
                body[1].sprite = rBundleManager.Instance.getObject(CharacterDatabase.Instance.GetFace(type, int.Parse(token[1])), typeof(Sprite)) as Sprite;
                body[3].sprite = rBundleManager.Instance.getObject(CharacterDatabase.Instance.GetEyeblow(type, int.Parse(token[1])), typeof(Sprite)) as Sprite;
            }
            else
            {
                body[0].sprite = rBundleManager.Instance.getObject(CharacterDatabase.Instance.GetBody(type), typeof(Sprite)) as Sprite;
                body[1].sprite = rBundleManager.Instance.getObject(CharacterDatabase.Instance.GetFace(type, int.Parse(token[1])), typeof(Sprite)) as Sprite;
                body[3].sprite = rBundleManager.Instance.getObject(CharacterDatabase.Instance.GetEyeblow(type, int.Parse(token[1])), typeof(Sprite)) as Sprite;
            }
            body[0].SetNativeSize();
            body[1].SetNativeSize();
            body[3].SetNativeSize();
            body[0].rectTransform.anchoredPosition = form.bodyPos;
            body[1].rectTransform.anchoredPosition = form.facePos;
            body[3].rectTransform.anchoredPosition = form.eyeBlowPos;

            if (CharacterDatabase.Instance.IsUseHair(type))
            {
                //선주 전설은 항상 일반으로 출력 시켜야됌
                if (type == CharacterType.Boy_1 && UserData.EpisodeIndex == EPISODE.EP_9)
                {
                    body[2].sprite = rBundleManager.Instance.getObject(CharacterDatabase.Instance.GetHair(type, CharacterCostumeType.Nomal), typeof(Sprite)) as Sprite;
                }
                else
                {
                    // With a third token the Heroine gets Costume_5 hair, matching her body, and
                    // every other type gets Costume_1 hair.
                    body[2].sprite = rBundleManager.Instance.getObject(token.Length <= 2 ? CharacterDatabase.Instance.GetHair(type) : CharacterDatabase.Instance.GetHair(type, type == CharacterType.Heroine ? CharacterCostumeType.Costume_5 : CharacterCostumeType.Costume_1), typeof(Sprite)) as Sprite;
                }
                body[2].SetNativeSize();
                body[2].rectTransform.anchoredPosition = form.hairPos;
            }
            else
            {
                // A zero size makes the slot draw nothing even though it keeps its previous
                // sprite.
                body[2].rectTransform.sizeDelta = Vector2.zero;
            }
            rectTrans.localScale = form.scale;

            // Needs SetNativeSize to have run on the body first, since x uses its unscaled width:
            // a 200-wide body gives (360 - 200) * 0.5 = 80.
            rectTrans.anchoredPosition = new Vector2((360 - body[0].rectTransform.sizeDelta.x) * 0.5f, form.offset.y);
        }
        catch (System.Exception e)
        {
            // Parse and index failures are only logged; layers assigned before the failure keep
            // their new sprites.
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// Takes the costume choices directly, has no exception handling, and ends with fixed per-type
    /// placement instead of the form's scale and offset.
    /// </summary>
    public void ChangeCharacter(CharacterType _type, CharacterCostumeType _bodyType, CharacterCostumeType _accType, int faceType)
    {
        type = _type;
        form = CharacterDatabase.Instance.GetCharacterForm(type);

        body[0].sprite = rBundleManager.Instance.getObject(CharacterDatabase.Instance.GetBody(type, _bodyType), typeof(Sprite)) as Sprite;
        body[1].sprite = rBundleManager.Instance.getObject(CharacterDatabase.Instance.GetFace(type, faceType), typeof(Sprite)) as Sprite;
        body[3].sprite = rBundleManager.Instance.getObject(CharacterDatabase.Instance.GetEyeblow(type, faceType), typeof(Sprite)) as Sprite;

        body[0].SetNativeSize();
        body[1].SetNativeSize();
        body[3].SetNativeSize();
        body[0].rectTransform.anchoredPosition = form.bodyPos;
        body[1].rectTransform.anchoredPosition = form.facePos;
        body[3].rectTransform.anchoredPosition = form.eyeBlowPos;

        if (CharacterDatabase.Instance.IsUseHair(type))
        {
            body[2].sprite = rBundleManager.Instance.getObject(CharacterDatabase.Instance.GetHair(type, _accType), typeof(Sprite)) as Sprite;
            body[2].SetNativeSize();
            body[2].rectTransform.anchoredPosition = form.hairPos;
        }
        else
        {
            body[2].rectTransform.sizeDelta = Vector2.zero;
        }

        // Types not listed keep the scale and position they already had.
        switch (_type)
        {
            case CharacterType.Heroine:
                rectTrans.localScale = new Vector3(0.87f, 0.87f, 0.87f);
                rectTrans.anchoredPosition = new Vector2(-150f, -65f);
                break;

            case CharacterType.Boy_1:
                rectTrans.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                rectTrans.anchoredPosition = new Vector2(-170f, -94f);
                break;
            case CharacterType.Boy_2:
                rectTrans.localScale = new Vector3(0.78f, 0.78f, 0.78f);
                rectTrans.anchoredPosition = new Vector2(-203f, -124f);
                break;
            case CharacterType.Boy_3:
                rectTrans.localScale = new Vector3(0.75f, 0.75f, 0.75f);
                rectTrans.anchoredPosition = new Vector2(-196f, -143f);
                break;
            case CharacterType.Boy_4:
                rectTrans.localScale = new Vector3(0.75f, 0.75f, 0.75f);
                rectTrans.anchoredPosition = new Vector2(-186f, -150f);
                break;

        }

    }

    /// <summary>
    /// Only the second token is read, e.g. "2_5" shows face 5 for the current type; the layers are
    /// not resized or moved.
    /// </summary>
    public void ChangeFace(string _command)
    {
        body[1].sprite = rBundleManager.Instance.getObject(CharacterDatabase.Instance.GetFace(type, int.Parse(_command.Split(split_char)[1])), typeof(Sprite)) as Sprite;
        body[3].sprite = rBundleManager.Instance.getObject(CharacterDatabase.Instance.GetEyeblow(type, int.Parse(_command.Split(split_char)[1])), typeof(Sprite)) as Sprite;
    }

    public void ChangeFace(int _command)
    {
        body[1].sprite = rBundleManager.Instance.getObject(CharacterDatabase.Instance.GetFace(type, _command), typeof(Sprite)) as Sprite;
        body[3].sprite = rBundleManager.Instance.getObject(CharacterDatabase.Instance.GetEyeblow(type, _command), typeof(Sprite)) as Sprite;
    }

    /// <summary>
    /// Only the type, the sprites and the scale are reset; positions, layer sizes and colors
    /// remain.
    /// </summary>
    public void ResetCharacter()
    {
        type = CharacterType.None;
        for (int i = 0; i < body.Count; i++)
        {
            body[i].sprite = null;
        }
        rectTrans.localScale = Vector3.one;
    }

    /// <summary>
    /// None compares against this character's own type and so gives white; a Boy_1 portrait passed
    /// Boy_2 turns every layer gray.
    /// </summary>
    public void ChageBodyColor(CharacterType _type)
    {
        if (_type == CharacterType.None)
            _type = type;

        for (int i = 0; i < body.Count; i++)
        {
            if (type == _type)
                body[i].color = Color.white;
            else
                body[i].color = Color.gray;

        }
    }
}
