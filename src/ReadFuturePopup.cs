/*
 * Preview popup in which intData_1, counted from 1, selects both the preview image and which of
 * the texts is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReadFuturePopup : Layer
{
    [SerializeField]
    private Image previewPicture;
    [SerializeField]
    private ScrollRect scrollRect;
    [SerializeField]
    private Text[] texts;

    public override void StartLayer(DataStruct ds)
    {
        base.StartLayer(ds);

        scrollRect.enabled = false;

        previewPicture.sprite = Resources.Load<Sprite>(string.Format("UI/preview_p9_b{0}", ds.intData_1));

        for (int i = 0; i < texts.Length; i++)
        {
            // The text index is one less than intData_1, so 1 shows texts[0]; a value outside
            // 1..texts.Length shows no text.
            if (ds.intData_1 - 1 == i)
            {
                texts[i].gameObject.SetActive(true);

                // The content is moved to minus half the shown text's height, so a text 600 units
                // tall puts it at y = -300.
                scrollRect.content.anchoredPosition =  new Vector2(0, texts[i].rectTransform.sizeDelta.y * -0.5f);
            }
            else
            {
                texts[i].gameObject.SetActive(false);
            }
        }

        scrollRect.enabled = true;
    }
}
