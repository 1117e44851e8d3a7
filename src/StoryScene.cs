using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The story player scene: reads the current episode's script and drives the story components.
/// Each tap runs the next row; the row shown is kept as UserData.CurrentSaveLine (not in a replay),
/// so the story resumes there. A row's FileName carries its component's command (text box place,
/// call side, minicut, item, prologue step, horizontal bg, the choice's boy, a chat bubble's key).
/// </summary>
public class StoryScene : BCScene
{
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
    public NextBtn nextBtn;
    public AnimationController animationController;
    public EpisodeCover episodeCover;
    public Background background;
    public GirlTextBox girlTextBox;
    public GradationTextBox gradationTextBox;
    public Phone phone;
    public PhoneCallTextBoxes phoneCallTextBoxes;
    public PhoneTalk phoneTalk;
    public SelectPoint selectPoint;
    public Minicut minicut;
    public IllustMinicut illustMinicut;
    public Item item;
    public PrologueObj prologueObj;
    public HorizontalDirect horizontalDirect;
    public RemindFX remindFX;
    public Observe observe;

    List<XmlForm> rows;
    int line;
    XmlForm row;
    DirectType current = DirectType.NONE;

    EPISODE Episode { get { return UserData.IsReplay ? UserData.ReplayIdx : UserData.EpisodeIndex; } }

    /// <summary>
    /// The first row runs a frame later, once every component has started. The prologue's steps
    /// build on each other, so it always starts from its first row.
    /// </summary>
    IEnumerator Start()
    {
        EpisodeManager episodes = Singleton<EpisodeManager>.Instance;
        var info = UserData.IsReplay ? episodes.GetEpisode(UserData.ReplayCharacterType, UserData.ReplayIdx) : episodes.GetCurrentEpisode();
        rows = XmlParser.Read<XmlForm>(info.XMLFileName, false, false);
        line = UserData.IsReplay || Episode == EPISODE.PROLOGUE ? 0 : UserData.CurrentSaveLine;

        episodeCover.Reset();
        nextBtn.SetNext();
        topUI.titleText.text = info.EpisodeName;
        topUI.ChangeUI(StoryTopUI.State.EPISODE_UI);
        yield return null;
        Restore();
        Next();
    }

    /// <summary>
    /// A resumed episode first puts back what the rows before its line left: the latest background
    /// (in its Now form), BGM and the characters on stage, without their text.
    /// </summary>
    void Restore()
    {
        XmlForm bg = null, bgm = null, stage = null;
        for (int i = 0; i < line; i++)
        {
            DirectType type = Values.GetDirectType(rows[i].DirectType);
            if (OtherAnswer(type))
                continue;
            if (rows[i].BG != null && type != DirectType.Call)
                bg = rows[i];
            if (rows[i].BGM != null)
                bgm = rows[i];
            if (type == DirectType.Talk_1 || type == DirectType.a || (type >= DirectType.SP_1 && type <= DirectType.SP_3))
                stage = rows[i];
        }

        if (bg != null)
        {
            if (bg.Now != null) background.ChangeNowNomalBackground(bg.BG);
            else background.ChangeNomalBackground(bg.BG);
        }
        if (bgm != null)
            SoundManager.Instance.PlayBGM(bgm.BGM);
        if (stage != null)
            animationController.Execute(stage.Left, stage.Center, stage.Right, "now");
    }

    public void Next()
    {
        int idx = line++;
        row = rows[idx];
        if (!UserData.IsReplay)
            UserData.CurrentSaveLine = idx;
        DirectType type = Values.GetDirectType(row.DirectType);

        if (OtherAnswer(type))
        {
            Next();
            return;
        }

        minicut.EndMinicut(idx);
        illustMinicut.OffMinicut(idx);
        item.EndPopup(idx);
        // The prologue steps place and clear their own boxes.
        if (type != DirectType.PROLOGUE)
            CloseOthers(type);
        current = type;

        bool now = row.Now != null;
        switch (type)
        {
            case DirectType.COVER:
                // StringValue is the cover's "name_title", Name its number text ("EP #1"), FileName the boy.
                episodeCover.SetCover((int)Episode, row.StringValue, row.Name, row.FileName);
                break;
            case DirectType.Talk_1:
            case DirectType.SP_1:
            case DirectType.SP_2:
            case DirectType.SP_3:
                animationController.ResetAnimationTime();
                animationController.Execute(row.Left, row.Center, row.Right, row.Now);
                animationController.SetSpeaker(Text(row.Name));
                talkBox.SetTalkBox(Text(row.Name), Text(row.StringValue));
                break;
            case DirectType.a:
                // Nothing in the code shows what "a" does; taken as the characters moving without a line.
                animationController.ResetAnimationTime();
                animationController.Execute(row.Left, row.Center, row.Right, row.Now);
                break;
            // The code does not show which box t2-t5 use; taken in order: caption box, girl's bubble, gradation up, down.
            case DirectType.Talk_2:
                textBoxes.PushBox(row.FileName, Text(row.StringValue));
                break;
            case DirectType.Talk_3:
                girlTextBox.Popup(Text(row.StringValue), row.FileName);
                break;
            case DirectType.Talk_4:
            case DirectType.Talk_5:
                gradationTextBox.SetGradationTextBox(Text(row.StringValue), type == DirectType.Talk_4 ? GradationTextBox.State.UP : GradationTextBox.State.DOWN);
                break;
            case DirectType.Call:
                // The call's BG is the phone view's background.
                background.ModeChange(Background.State.PHONE, row.BG);
                phone.SetState(Phone.PhoneState.Call, Next);
                break;
            case DirectType.CallTalk:
                phoneCallTextBoxes.ExecuteCommand(row.FileName, Text(row.StringValue));
                break;
            case DirectType.Message:
                phone.SetState(Phone.PhoneState.Message, Next);
                break;
            case DirectType.SendMessagem:
                phoneTalk.ExecuteCommand(row.Left, row.Right, row.Center, row.FileName);
                break;
            case DirectType.SelectPoint:
                // Left, Center and Right are the 15, 5 and 3 point answers; the boy's hint product marks the best one.
                DisableNextBtn();
                selectPoint.SetSelcetPointBtns(Text(row.Left), Text(row.Center), Text(row.Right), row.FileName, () => { enableNextBtn(); Next(); }, HasHint(row.FileName));
                break;
            case DirectType.Minicut:
                minicut.PopupMinicut(row.FileName, idx);
                break;
            case DirectType.Minicut_Illust:
                illustMinicut.OnMinicut(row.FileName, idx);
                break;
            case DirectType.Item:
                item.ItemPopup(row.FileName, idx);
                break;
            case DirectType.PROLOGUE:
                StartCoroutine(prologueObj.Execute(row.FileName));
                break;
            case DirectType.HORIZONTAL:
                horizontalDirect.ChangeBG(int.Parse(row.FileName));
                break;
            case DirectType.END:
                End();
                break;
        }

        if (row.BG != null && type != DirectType.Call)
        {
            if (now) background.ChangeNowNomalBackground(row.BG);
            else background.ChangeNomalBackground(row.BG);
        }
        if (row.BGM != null)
            SoundManager.Instance.PlayBGM(row.BGM);
        if (row.SFX != null)
            SoundManager.Instance.PlaySfx(row.SFX, 1f);
        if (row.ETC != null)
            remindFX.ExecuteCommand(row.ETC, now);
    }

    /// <summary>
    /// The strip under the open phone chat advances the story as a tap does.
    /// </summary>
    public void DragNext()
    {
        Next();
    }

    public void enableNextBtn()
    {
        nextBtn.nextBtn.interactable = true;
    }

    public void DisableNextBtn()
    {
        nextBtn.nextBtn.interactable = false;
    }

    /// <summary>
    /// Puts away what the rows before left on screen that the new kind of row does not use.
    /// </summary>
    void CloseOthers(DirectType type)
    {
        bool talk = type == DirectType.Talk_1 || (type >= DirectType.SP_1 && type <= DirectType.SP_3);
        if (current == DirectType.COVER && type != DirectType.COVER)
            episodeCover.CoverOff();
        if (!talk)
            talkBox.TalkBoxOff();
        if (type != DirectType.Talk_2)
            textBoxes.OffBoxes();
        if (type != DirectType.Talk_3)
            girlTextBox.EndPopup();
        if (type != DirectType.Talk_4 && type != DirectType.Talk_5)
            gradationTextBox.OffGradationTextBox();
        if ((current == DirectType.Call || current == DirectType.CallTalk) && type != DirectType.CallTalk)
        {
            phoneCallTextBoxes.CleanBox();
            phone.SetState(Phone.PhoneState.End);
            background.ModeChange(Background.State.NOMAL);
        }
        if ((current == DirectType.Message || current == DirectType.SendMessagem) && type != DirectType.SendMessagem)
        {
            phoneTalk.PageDown();
            phone.SetState(Phone.PhoneState.End);
        }
        if (horizontalDirect.isUse && type != DirectType.HORIZONTAL)
            horizontalDirect.OffBG();
        if (current == DirectType.PROLOGUE)
            prologueObj.OffPrologueObj();
    }

    /// <summary>
    /// The end of the episode: EP_7 asks for the gift and EP_4_BeforeSelect for the boyfriend, whose
    /// answers move the story on; any other episode is cleared and the diary (where the queued offers
    /// run) or, after an illustrated episode, its illustration follows.
    /// </summary>
    void End()
    {
        DisableNextBtn();
        EPISODE episode = Episode;
        // A Date is always a replay, of the boy it was bought for.
        CharacterType boy = episode == EPISODE.Date ? UserData.ReplayCharacterType : UserData.boyFriend;

        if (episode == EPISODE.EP_7)
        {
            observe.Popup(boy);
            return;
        }
        if (episode == EPISODE.EP_4_BeforeSelect)
        {
            AddLayer(LayerType.MY_MIND, new DataStruct());
            return;
        }

        Singleton<EpisodeManager>.Instance.NextEpisode();
        if (episode == EPISODE.Date || (!UserData.IsReplay && (episode == EPISODE.EP_7_Selection || episode == EPISODE.Happy_Ending || episode == EPISODE.Nomal_Ending)))
            AddLayer(LayerType.ILLUST_SHARING, new DataStruct((int)boy, (int)episode, string.Empty, string.Empty));
        else
            BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "DiaryScene");
    }

    /// <summary>
    /// The back key asks before leaving, for where the story was entered from: the title enters it
    /// only for the prologue, replays come from the diary, other episodes from My Page's go-to-school.
    /// </summary>
    public override void EndScene()
    {
        CheckingType from = UserData.IsReplay ? CheckingType.Diary : UserData.IntoPrologue ? CheckingType.Main : CheckingType.MyPage;
        AddLayer(LayerType.STORY_END_CHECK, new DataStruct((int)from));
    }

    /// <summary>
    /// A purchase (hint or gift) shows at once on the open choice.
    /// </summary>
    public override void RefreshScene()
    {
        if (current == DirectType.SelectPoint)
            selectPoint.Refresh(row.FileName, HasHint(row.FileName));
        else if (current == DirectType.END && Episode == EPISODE.EP_7)
            observe.Refresh(UserData.boyFriend);
    }

    /// <summary>
    /// An answer's own lines (sp_1 for 15 points, sp_2 for 5, sp_3 for 3) play only after that answer.
    /// </summary>
    static bool OtherAnswer(DirectType type)
    {
        return type >= DirectType.SP_1 && type <= DirectType.SP_3 && type - DirectType.SP_1 != (int)spType;
    }

    static bool HasHint(string _boy)
    {
        return UserData.HaveProduct((ProductType)int.Parse(_boy) + 4);
    }

    /// <summary>
    /// Script text names the heroine as the phone chat's lines do (TalkObj): "Full " is the family
    /// name, "Name" the given name.
    /// </summary>
    static string Text(string _text)
    {
        return _text == null ? null : Myevan.Korean.ReplaceJosa(_text.Replace("Full ", UserData.UserName_1).Replace("Name", UserData.UserName_2));
    }
}
