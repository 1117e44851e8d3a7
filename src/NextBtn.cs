/*
 * Switches the single next button between covering the full 720 by 1280 screen and a 720 by 300
 * strip at y -490. Each switch rewires its click to the matching StoryScene advance method.
 */
using UnityEngine;
using UnityEngine.UI;

public class NextBtn : Singleton<NextBtn> {

    public Button nextBtn;
    public StoryScene storyScene;

    //full btn size
    //720 1280

    public void SetNext()
    {
        nextBtn.image.rectTransform.sizeDelta = new Vector2(720f, 1280f);
        nextBtn.image.rectTransform.anchoredPosition = Vector2.zero;
        // Clearing first keeps each click to a single advance call.
        nextBtn.onClick.RemoveAllListeners();
        nextBtn.onClick.AddListener(storyScene.Next);
    }

    public void SetDragNext()
    {
        nextBtn.image.rectTransform.sizeDelta = new Vector2(720f, 300f);
        nextBtn.image.rectTransform.anchoredPosition = new Vector2(0, -490f);
        nextBtn.onClick.RemoveAllListeners();
        nextBtn.onClick.AddListener(storyScene.DragNext);
    }
}
