/*
 * Holds the episode table read from the "Episode" XML data and tracks per-episode clear flags kept
 * in SecurityPlayerPrefs under keys made of "C", the episode index and the character type number.
 * Lookups match rows on Index together with CharacterType, taking the current position from
 * UserData.EpisodeIndex and UserData.boyFriend. NextEpisode acts as the story's state machine: it
 * records the clear, updates diary bookkeeping, moves UserData.EpisodeIndex on to the following
 * episode or branch, and pushes follow-up notices, ads or offers onto LayerManager's ordered
 * actions. The table is filled from Start, so lookups made before that search an empty list and
 * return null.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// One row of the episode table, filled field by field by XmlParser.Read; EpisodeManager's lookups
/// identify a row by Index together with CharacterType.
/// </summary>
public class Episode
{
    public int Index;
    public int CharacterType;
    public string EpisodeName;
    public string XMLFileName;
    public string ETC;

    public bool GetClear()
    {
        // Builds the same key as EpisodeManager.GetEpisodeClear, e.g. Index 5 with CharacterType 2
        // reads "C52"; a key that was never written reads as false.
        return SecurityPlayerPrefs.GetBool("C" + Index.ToString() + CharacterType.ToString(), false);
    }
}

/// <summary>
/// Reached by other code through the Singleton base's Instance, which NextEpisode and
/// CreateDummyXmlFile also use on themselves.
/// </summary>
public class EpisodeManager : Singleton<EpisodeManager>
{
    /// <summary>
    /// These match the page ranges HaveDiaryCount walks: four heroine pages (0-3) and nine pages
    /// (4-12) for Boy_1 to Boy_4.
    /// </summary>
    public static int TotalGirlEpisodeCount = 4;
    public static int TotalBoyEpisodeCount = 9;


    public List<Episode> episodeList = new List<Episode>();

    /// <summary>
    /// Reads and writes pass straight through to UserData.EpisodeIndex, so every move NextEpisode
    /// makes is what other code sees as the current episode.
    /// </summary>
    EPISODE currentEpisodeIndex
    {
        get
        {
            return UserData.EpisodeIndex;
        }
        set
        {
            UserData.EpisodeIndex = value;
        }
    }

    void Start()
    {
        LoadEpisodeList();
    }

    public void LoadEpisodeList()
    {
        StartCoroutine(LoadEpisodeListCo());
    }

    /// <summary>
    /// The whole table is read in one call before the first yield, so episodeList is replaced in
    /// the same frame the coroutine starts; calling LoadEpisodeList again swaps in a fresh list.
    /// </summary>
    IEnumerator LoadEpisodeListCo()
    {
                // Key Value Pair된 에피소드 리스트 만들어서 저장
        episodeList = XmlParser.Read<Episode>("Episode", false, false);

        StringBuilder log = new StringBuilder();
        log.Append("====== Episode List ======");
        for (int i = 0; i < episodeList.Count; i++)
        {
            log.Append(string.Format("\nIdx: {0}, CharacterType: {1}, EpisodeName: {2}, XmlFileName: {3}",
                    episodeList[i].Index, episodeList[i].CharacterType, episodeList[i].EpisodeName, episodeList[i].XMLFileName));
        }
        yield return null;
    }

    public bool GetEpisodeClear(int _index, CharacterType _type)
    {
        // The character type is appended as its number, so the key is the episode index followed
        // directly by that number.
        return SecurityPlayerPrefs.GetBool("C" + _index.ToString() + ((int)_type).ToString(), false);
    }

    public void SetEpisodeClear(int _index, CharacterType _type, bool _value = true)
    {
        // For indices 0, 1, 3, 4, 18 and 99 the flag is written for every character number 0
        // through 5 and _type is ignored, so the episode counts as cleared for all characters;
        // e.g. _index 3 writes "C30" through "C35".
        switch (_index)
        {
            case 0: //프롤로그 불리언값 전체 설정
            case 1: //차현재 불리언값 전체 설정
            case 3: //송지호 불리언값 전체 설정
            case 4: //이신 불리언값 전체 설정
            case 18://서브 - 학원물
            case 99:
                    //모든 옵션 해금
                for (int i = 0; i < 6; i++)
                {
                    SecurityPlayerPrefs.SetBool("C" + _index.ToString() + i.ToString(), _value);
                }
                break;

            default:
                // Every other index writes only the key for the given character.
                SecurityPlayerPrefs.SetBool("C" + _index.ToString() + ((int)_type).ToString(), _value);

                // Clearing index 15 also sets index 18 for all six character numbers, and always
                // to true, even when _value is false.
                if (_index == 15)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        SecurityPlayerPrefs.SetBool("C18" + i.ToString(), true);
                    }
                }
                break;
        }
    }

    public Episode GetCurrentEpisode()
    {
        // The normal ending is matched on Index alone, so the first row with that index wins
        // whatever the current boyFriend; every other episode needs both the index and
        // UserData.boyFriend to match.
        if (currentEpisodeIndex == EPISODE.Nomal_Ending)
        {
            for (int i = 0; i < episodeList.Count; i++)
            {
                if (episodeList[i].Index == (int)currentEpisodeIndex)
                {
                    return episodeList[i];
                }
            }
        }
        else
        {
            for (int i = 0; i < episodeList.Count; i++)
            {
                if (episodeList[i].CharacterType == (int)UserData.boyFriend && episodeList[i].Index == (int)currentEpisodeIndex)
                {
                    return episodeList[i];
                }
            }
        }

        // Null when no row matches, which includes any call made before the table has loaded.
        return null;
    }

    public Episode GetEpisode(CharacterType _type, EPISODE episode)
    {
        for (int i = 0; i < episodeList.Count; i++)
        {
            if (episodeList[i].CharacterType == (int)_type && episodeList[i].Index == (int)episode)
            {
                return episodeList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Chooses the row exactly as GetCurrentEpisode does, but returns only its XMLFileName.
    /// </summary>
    public string GetCurrentEpisodeFileName()
    {
        if (currentEpisodeIndex == EPISODE.Nomal_Ending)
        {
            for (int i = 0; i < episodeList.Count; i++)
            {
                if (episodeList[i].Index == (int)currentEpisodeIndex)
                {
                    return episodeList[i].XMLFileName;
                }
            }
        }
        else
        {
            for (int i = 0; i < episodeList.Count; i++)
            {
                if (episodeList[i].CharacterType == (int)UserData.boyFriend && episodeList[i].Index == (int)currentEpisodeIndex)
                {

                    return episodeList[i].XMLFileName;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Takes the character and the episode from its arguments instead of UserData, and unlike
    /// GetCurrentEpisode has no special case for the normal ending.
    /// </summary>
    public string GetReplayEpisodeFileName(CharacterType _type, EPISODE episode)
    {
        for (int i = 0; i < episodeList.Count; i++)
        {
            if (episodeList[i].CharacterType == (int)_type && episodeList[i].Index == (int)episode)
            {
                return episodeList[i].XMLFileName;
            }
        }

        return null;
    }

    /// <summary>
    /// _info matters only after EP_7: 0 routes to EP_7_NonSelection and any other value routes to
    /// EP_7_Selection.
    /// </summary>
    public void NextEpisode(int _info = 0)
    {
        if (UserData.IsReplay)//리플레이모드일 때 진행방향
        {
                        // In replay mode the story position never moves; only the first clear of
                        // the replayed episode is recorded, and a Date replay also sets that
                        // character's date point and announces a sticker.
                        if (!GetEpisodeClear((int)UserData.ReplayIdx, UserData.ReplayCharacterType))
            {
                SetEpisodeClear((int)UserData.ReplayIdx, UserData.ReplayCharacterType);

                switch (UserData.ReplayIdx)
                {
                    case EPISODE.Date:
                        UserData.SetDatePoint(UserData.ReplayCharacterType, Values.DatePoint);
                        LayerManager.Instance.PushOrderAction(() =>
                        {
                            NoticePopup.Instance.PopupNotice("새로운 스티커를 획득했습니다.",()=>{ LayerManager.Instance.BackPressdMidAd(); });
                        });
                        break;
                }

            }

        }
        else//리플레이모드가 아닐 때
        {
            bool needToGetSticker = false;
            // The clear flag is read here before it is written below, so this block runs once per
            // episode and character, and only for episodes isDiaryEpisode accepts.
            if(!GetEpisodeClear((int)currentEpisodeIndex, UserData.boyFriend) && isDiaryEpisode(currentEpisodeIndex))
            {
                if (GetStickerEpisode(currentEpisodeIndex))
                {
                   needToGetSticker = true;
                }

                if (currentEpisodeIndex == EPISODE.PROLOGUE)
                {
                    UserData.DiaryStartPoint = StartPoint.MyPage;
                }
                else
                {
                    UserData.DiaryStartPoint = StartPoint.Diary;
                }

                if (currentEpisodeIndex == EPISODE.EP_7_Selection)
                    UserData.SetObservePoint(UserData.boyFriend, Values.ObservePoint);

                // Clearing before HaveDiaryCount makes the count include this episode, so the last
                // viewed page becomes the newly earned one; e.g. with 3 pages already cleared the
                // page is set to 4.
                SetEpisodeClear((int)currentEpisodeIndex, UserData.boyFriend);
                UserData.LastSelectDiaryPageCharacter = UserData.boyFriend;
                
                UserData.SetLastViewDiaryPage(UserData.boyFriend, EpisodeManager.Instance.HaveDiaryCount(UserData.boyFriend));
            }
            else
            {
                UserData.DiaryStartPoint = StartPoint.MyPage;
            }

            // Runs on every completion, so the flag is also set for episodes that are not diary
            // pages, such as EP_7 or Date.
            SetEpisodeClear((int)currentEpisodeIndex, UserData.boyFriend);
            UserData.CurrentSaveLine = 0;

            // Most cases advance with += 1, which moves to the EPISODE whose numeric value is one
            // higher, so the enum's order defines the story order; the other cases jump to a named
            // episode or leave the index where it is.
            switch (currentEpisodeIndex)
            {
                case EPISODE.PROLOGUE://프롤로그를 다 보면
                    currentEpisodeIndex += 1;
                    UserData.IntoPrologue = false;
                    break;

                case EPISODE.EP_1: // 첫 에피소드를 다 보면
                    currentEpisodeIndex += 1;//차현재 에피소드 시작
                    List<int> randomItem = new List<int>();
                    // Collects item numbers 1-4 whose product ITEM1 + i is not owned; the chosen
                    // number is cast straight to a LayerType, so the layer opened is the one with
                    // that same number, and if all four are owned nothing is pushed.
                    for (int i = 1; i < 5; i++)
                    {
                        if (!UserData.HaveProduct(ProductType.ITEM1 + i))
                            randomItem.Add(i);
                    }

                    if (randomItem.Count > 0)
                        LayerManager.Instance.PushOrderAction(() => { LayerManager.Instance.UseLayer((LayerType)randomItem[Random.Range(0, randomItem.Count)], new DataStruct()); });
                    break;

                case EPISODE.EP_2: // 차현재 에피소드를 다 보면
                    currentEpisodeIndex += 1;//차현재 에피소드 시작
                    // The review layer is pushed only while UserData.UseReview is false.
                    if (!UserData.UseReview)
                        LayerManager.Instance.PushOrderAction(() => { LayerManager.Instance.UseLayer(LayerType.REVIEW, new DataStruct()); });
                    break;

                case EPISODE.EP_3: // 첫 에피소드를 다 보면
                    currentEpisodeIndex += 1;//차현재 에피소드 시작
                    // The mid ad is pushed only when the player is not ad-free.
                    if (!Day7ADLib.Instance.GetAdFree())
                        LayerManager.Instance.PushOrderAction(() => { Day7ADLib.Instance.ShowADMid(Day7ADLib.AniType.none); });
                    break;
                case EPISODE.EP_4_BeforeSelect://송지호 에피소드를 다 보면
                    currentEpisodeIndex += 1;//송지호 에피소드 시작
                    break;
                case EPISODE.EP_4_AfterSelect://송지호 에피소드를 다 보면
                    currentEpisodeIndex += 1;//송지호 에피소드 시작
                    break;

                case EPISODE.EP_5: //1개 에피소드(EP_5)를 다 보면
                    currentEpisodeIndex += 1;

                    if (!UserData.HaveProduct(ProductType.PREMIUM_PACKAGE))
                        LayerManager.Instance.PushOrderAction(() => { LayerManager.Instance.UseLayer(LayerType.PACKAGE2, new DataStruct()); });
                    break;

                case EPISODE.EP_6: //1개 에피소드(EP_6)를 다 보면
                    currentEpisodeIndex += 1;

                    if (!UserData.UseReview)
                        LayerManager.Instance.PushOrderAction(() => { LayerManager.Instance.UseLayer(LayerType.REVIEW, new DataStruct()); });
                    break;

                case EPISODE.EP_7:
                    if (_info == 0)
                    {
                        currentEpisodeIndex = EPISODE.EP_7_NonSelection;
                    }
                    else
                    {
                        currentEpisodeIndex = EPISODE.EP_7_Selection;
                    }
                    break;

                case EPISODE.EP_7_NonSelection: //에피소드 7(프렌치47)를 다 보면
                    // NonSelection jumps to EP_8 by name, while Selection advances by += 1.
                    currentEpisodeIndex = EPISODE.EP_8;//에피소드 7에 따라 8번 에피소드 진행 방향이 다르다!

                    if (!Day7ADLib.Instance.GetAdFree())
                        LayerManager.Instance.PushOrderAction(() => { Day7ADLib.Instance.ShowADMid(Day7ADLib.AniType.none); });
                    break;

                case EPISODE.EP_7_Selection: //에피소드 7(프렌치47)를 다 보면
                    currentEpisodeIndex += 1;

                    if (!Day7ADLib.Instance.GetAdFree())
                        LayerManager.Instance.PushOrderAction(() => { Day7ADLib.Instance.ShowADMid(Day7ADLib.AniType.none); });
                    break;

                case EPISODE.EP_8: //에피소드 8(유이담)를 다 보면
                    currentEpisodeIndex += 1;

                    List<int> randomItem2 = new List<int>();
                    for (int i = 1; i < 5; i++)
                    {
                        if (!UserData.HaveProduct(ProductType.ITEM1 + i))
                            randomItem2.Add(i);
                    }
                    if (randomItem2.Count > 0)
                    {
                        // Prefers the item matching the current boyFriend's number when it is not
                        // owned, e.g. boyFriend 3 with ITEM1 + 3 unowned opens LayerType 3;
                        // otherwise an unowned item is picked at random.
                        if (!UserData.HaveProduct(ProductType.ITEM1 + (int)UserData.boyFriend))
                        {
                            LayerManager.Instance.PushOrderAction(() => { LayerManager.Instance.UseLayer((LayerType)UserData.boyFriend, new DataStruct()); });
                        }
                        else
                        {
                            LayerManager.Instance.PushOrderAction(() => { LayerManager.Instance.UseLayer((LayerType)randomItem2[Random.Range(0, randomItem2.Count)], new DataStruct()); });
                        }
                    }
                    break;

                case EPISODE.EP_9: //에피소드 9(천태산)을 다 보면
                    currentEpisodeIndex += 1;

                    if (!Day7ADLib.Instance.GetAdFree())
                        LayerManager.Instance.PushOrderAction(() => { Day7ADLib.Instance.ShowADMid(Day7ADLib.AniType.none); });
                    break;

                case EPISODE.EP_10: //에피소드 9(천태산)을 다 보면
                    currentEpisodeIndex += 1;

                    List<int> randomItem3 = new List<int>();
                    for (int i = 1; i < 5; i++)
                    {
                        if (!UserData.HaveProduct(ProductType.SPINOFF_1 + i))
                            randomItem3.Add(i);
                    }
                    if (randomItem3.Count > 0)
                    {
                        if (!UserData.HaveProduct(ProductType.SPINOFF_1 + (int)UserData.boyFriend))
                        {
                            // Same choice as at EP_8 but against the SPINOFF products, always
                            // opening the SPINOFF layer and passing the chosen number in
                            // DataStruct.
                            LayerManager.Instance.PushOrderAction(() => { LayerManager.Instance.UseLayer(LayerType.SPINOFF, new DataStruct((int)UserData.boyFriend)); });
                        }
                        else
                        {
                            LayerManager.Instance.PushOrderAction(() => { LayerManager.Instance.UseLayer(LayerType.SPINOFF, new DataStruct(randomItem3[Random.Range(0, randomItem3.Count)])); });
                        }
                    }

                    break;

                case EPISODE.EP_11: //에피소드-11(유사스터디(좋은엔딩)) 다 보면, 에피소드 12로(히로인 좋은 엔딩)
                    // 해피엔딩을 확인해서 진행하는 방향 바꾸기!

                    if (UserData.EndingPossible(UserData.boyFriend)) //남주에 맞춰서 엔딩 분기기 확인하려면 UserData.boyFriend 사용
                    {
                        currentEpisodeIndex = EPISODE.Happy_Ending;
                    }
                    else
                    {
                        currentEpisodeIndex = EPISODE.Nomal_Ending;
                    }
                    break;

                case EPISODE.Happy_Ending: //에피소드 12(베스트) 다 보면, 프롤로그로
                    // Both endings reset to a solo run from the prologue and reset the select points
                    // of characters 1-4 to 0.
                    UserData.boyFriend = CharacterType.Heroine;
                    UserData.IsSolo = true;
                    currentEpisodeIndex = EPISODE.PROLOGUE;
                    UserData.IntoPrologue = true;

                    for (int i = 1; i < 5; i++)
                    {
                        UserData.SetSelectPoint((CharacterType)i);
                    }
                    break;

                // Date, SpinOff and Special_SpinOff leave the index unchanged; only the clear flag
                // and the save line change.
                case EPISODE.Date:
                    break;

                case EPISODE.SpinOff:
                    break;

                case EPISODE.Nomal_Ending: // 일반, 배드 엔딩(Ep 13) 다 보면, 프롤로그로
                    UserData.boyFriend = CharacterType.Heroine;
                    UserData.IsSolo = true;
                    currentEpisodeIndex = EPISODE.PROLOGUE;
                    UserData.IntoPrologue = true;

                    for (int i = 1; i < 5; i++)
                    {
                        UserData.SetSelectPoint((CharacterType)i);
                    }
                    break;

                case EPISODE.Special_SpinOff:
                    break;
            }

            // Pushed after anything the switch pushed, so the sticker notice comes after any
            // offer, review or ad; closing it calls BackPressdMidAd.
            if (needToGetSticker)
            {
                LayerManager.Instance.PushOrderAction(() =>
                {
                    NoticePopup.Instance.PopupNotice("새로운 스티커를 획득했습니다.", () => { LayerManager.Instance.BackPressdMidAd(); });
                });
            }
        }
    }


    /// <summary>
    /// Pages 0-12 follow the main story, with page 4 giving EP_4_AfterSelect and page 7 the
    /// unbranched EP_7; pages 51-53 are the spin-offs, and any other number gives EPISODE.NONE.
    /// </summary>
    public EPISODE DiaryIndexToEpisodeIndex(int _diaryIndex)
    {
        switch (_diaryIndex)
        {
            case 0:
                return EPISODE.PROLOGUE;
            case 1:
                return EPISODE.EP_1;
            case 2:
                return EPISODE.EP_2;
            case 3:
                return EPISODE.EP_3;
            case 4:
                return EPISODE.EP_4_AfterSelect;
            case 5:
                return EPISODE.EP_5;
            case 6:
                return EPISODE.EP_6;
            case 7:
                return EPISODE.EP_7;
            case 8:
                return EPISODE.EP_8;
            case 9:
                return EPISODE.EP_9;
            case 10:
                return EPISODE.EP_10;
            case 11:
                return EPISODE.EP_11;
            case 12:
                return EPISODE.Happy_Ending;
            case 51:
                return EPISODE.SpinOff_1;
            case 52:
                return EPISODE.SpinOff_2;
            case 53:
                return EPISODE.SpinOff_3;
            default:
                return EPISODE.NONE;
        }
    }

    /// <summary>
    /// EP_7 itself, EP_4_BeforeSelect, Date and the spin-offs are not diary episodes here, so
    /// finishing them skips the first-clear diary block in NextEpisode.
    /// </summary>
    public bool isDiaryEpisode(EPISODE _diaryIndex)
    {

        switch (_diaryIndex)
        {   
            case EPISODE.PROLOGUE://프롤로그
            case EPISODE.EP_1://에피소드1
            case EPISODE.EP_2://에피소드2
            case EPISODE.EP_3://에피소드3
            case EPISODE.EP_4_AfterSelect://송지호선택에피소드4
            case EPISODE.EP_5://에피소드5
            case EPISODE.EP_6://에피소드6
            case EPISODE.EP_7_NonSelection://채이강선택에피소드7
            case EPISODE.EP_7_Selection://채이강선택에피소드7
            case EPISODE.EP_8://에피소드8
            case EPISODE.EP_9://에피소드9
            case EPISODE.EP_10://에피소드10
            case EPISODE.EP_11://에피소드11
            case EPISODE.Happy_Ending://에피소드12
                return true;

            default:
                return false;
        }
    }

    /// <summary>
    /// A subset of the diary episodes plus Date; since isDiaryEpisode rejects Date, NextEpisode's
    /// non-replay path never awards a sticker through this for it.
    /// </summary>
    public bool GetStickerEpisode(EPISODE _diaryIndex)
    {
        switch (_diaryIndex)
        {
            case EPISODE.PROLOGUE://프롤로그
            case EPISODE.EP_1://에피소드1
            case EPISODE.EP_3://에피소드3
            case EPISODE.EP_5://에피소드5
            case EPISODE.EP_7_NonSelection://채이강선택에피소드7
            case EPISODE.EP_7_Selection://채이강선택에피소드7
            case EPISODE.EP_9://에피소드9
            case EPISODE.EP_11://에피소드11
            case EPISODE.Happy_Ending://에피소드12
            case EPISODE.Date://Date
                return true;

            default:
                return false;
        }
    }

    /// <summary>
    /// Counts cleared diary pages for one character by reading the clear flags through
    /// DiaryIndexToEpisodeIndex; NextEpisode uses the result as the last viewed page.
    /// </summary>
    public int HaveDiaryCount(CharacterType _type)
    {
        int haveCount = 0;
        switch (_type)
        {
            case CharacterType.Heroine:
                for (int i = 0; i < 4; i++)
                {
                    if (GetEpisodeClear((int)DiaryIndexToEpisodeIndex(i), _type))
                    {
                        haveCount += 1;
                    }
                }
                return haveCount;

            case CharacterType.Boy_1:
            case CharacterType.Boy_2:
            case CharacterType.Boy_3:
            case CharacterType.Boy_4:
       
                // Nine pages; e.g. Boy_2 having cleared EP_4_AfterSelect, EP_5 and EP_7_Selection
                // counts 3.
                for (int i = 4; i < 13; i++)
                {
                    // Page 7 counts if either EP_7 branch is cleared.
                    if (i == 7)
                    {
                        if (GetEpisodeClear((int)EPISODE.EP_7_Selection, _type) || GetEpisodeClear((int)EPISODE.EP_7_NonSelection, _type))
                        {
                            haveCount += 1;
                        }
                    }
                    else
                    {
                        if (GetEpisodeClear((int)DiaryIndexToEpisodeIndex(i), _type))
                        {
                            haveCount += 1;
                        }
                    }
                }
                return haveCount;

            case CharacterType.Boy_5:

                // Boy_5 checks episode indices 51-53 directly, without going through
                // DiaryIndexToEpisodeIndex.
                for (int i = 51; i <= 53; i++)
                {
                    if (GetEpisodeClear(i, _type))
                    {
                        haveCount += 1;
                    }
                }
                return haveCount;
        }

        // Any other character type gets 999.
        return 999;
    }

    // 에피소드 리스트의 각 항목마다 기본 내용을 담은 XML 파일을 생성합니다.
    // 생성될 XML 파일 이름은 Episode에 등록해 놓은 XMLFileName에 ".xml"을 추가한 이름입니다.
    public void CreateDummyXmlFile()
    {
        // xEmpty and xEnd are shared by every list; xTemp is also a single object rewritten on
        // each pass, and each list is written out before the next pass changes it.
        XmlForm xEmpty = new XmlForm();
        xEmpty.DirectType = "e";

        XmlForm xTemp = new XmlForm();
        xTemp.DirectType = "t1";
        xTemp.Name = "차현재";
        xTemp.StringValue = "";

        XmlForm xEnd = new XmlForm();
        xEnd.DirectType = "END";

        for (int i = 0; i < EpisodeManager.Instance.episodeList.Count; i++)
        {
            List<XmlForm> writeTarget = new List<XmlForm>();
            writeTarget.Add(xEmpty);

            Episode episode = EpisodeManager.Instance.episodeList[i];
            xTemp.Name = episode.EpisodeName.ToString();
            // The t1 entry's text holds the episode name, the file name and the character type
            // number, one per line.
            xTemp.StringValue = episode.EpisodeName + "\n"
                    + episode.XMLFileName + "\n"
                    + episode.CharacterType.ToString();
            writeTarget.Add(xTemp);
            writeTarget.Add(xEnd);

            XmlParser.Write<XmlForm>(writeTarget, episode.XMLFileName + ".xml", true, true, false);
        }
    }
}
