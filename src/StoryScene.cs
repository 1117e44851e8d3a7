using UnityEngine;

/// <summary>
/// The story player scene: reads the current episode's script and drives the story components.
/// </summary>
public class StoryScene : BCScene
{
    // TODO: filled by issue 4

    /// <summary>
    /// Script kinds, in the order Values maps the script codes to them; NONE is an unknown code.
    /// </summary>
    public enum DirectType
    {
        COVER,
        Talk_1,
        Talk_2,
        Talk_3,
        Talk_4,
        Talk_5,
        Call,
        CallTalk,
        Message,
        SendMessagem,
        SelectPoint,
        SP_1,
        SP_2,
        SP_3,
        Minicut,
        Minicut_Illust,
        Item,
        a,
        END,
        PROLOGUE,
        HORIZONTAL,
        NONE,
    }

    public static SelectPointBtn.Type spType;

    public TalkBox talkBox;
    public TextBoxes textBoxes;
    public StoryTopUI topUI;

    public void Next()
    {
        // TODO: filled by issue 4
    }

    public void DragNext()
    {
        // TODO: filled by issue 4
    }

    public void enableNextBtn()
    {
        // TODO: filled by issue 4
    }

    public void DisableNextBtn()
    {
        // TODO: filled by issue 4
    }
}
