/*
 * Holds the game's fixed tuning numbers as static readonly fields: prices, gold rewards,
 * per-character point thresholds and shared screen positions. Awake fills a static map from short
 * story direction codes to StoryScene.DirectType, and GetDirectType reads that map, so any lookup
 * made before Awake has run finds it empty and returns NONE. GetHisMindPoint and GetHisEndingPoint
 * give each of the four boy characters a threshold and give 0 for any other type.
 */
using System.Collections.Generic;
using UnityEngine;

public class Values : Singleton<Values>
{
    readonly public static int AllClearPackagePrice = 11000;
    readonly public static int SpinOffClearPackagePrice = 3300;
    readonly public static int SNSPrice = 200;
    readonly public static int ObservePrice = 500;
    readonly public static int DailyEvent = 400;
    readonly public static int DailyVideoGold = 150;
    readonly public static int CostumeSharingGold = 250;
    readonly public static int SpinOffCostumeShairngGold = 200;
    readonly public static int IllustSharingGold = 300;
    readonly public static int TodoFreeChargeRewardGold = 800;
    readonly public static int TodoVideoRewardGold = 200;
    readonly public static int TodoDateRewardGold = 400;
    readonly public static int TodoEndingRewardGold = 800;
    
    /// <summary>
    /// Select-point values rise with the boy's number; GetHisMindPoint returns them by character,
    /// so Boy_3 gives 45.
    /// </summary>
    readonly public static int boy1_selectPoint = 9;
    readonly public static int boy2_selectPoint = 30;
    readonly public static int boy3_selectPoint = 45;
    readonly public static int boy4_selectPoint = 60;
    
    /// <summary>
    /// Happy-ending thresholds step up by 30 from 175 to 265; GetHisEndingPoint returns them by
    /// character.
    /// </summary>
    readonly public static int boy1_HappyEndingPoint = 175;
    readonly public static int boy2_HappyEndingPoint = 205;
    readonly public static int boy3_HappyEndingPoint = 235;
    readonly public static int boy4_HappyEndingPoint = 265;
    
    readonly public static int DatePoint = 30;
    readonly public static int ObservePoint = 25;
    
    /// <summary>
    /// The map is static, so every caller shares one copy, and it stays empty until an instance's
    /// Awake fills it.
    /// </summary>
    private static Dictionary<string, StoryScene.DirectType> DirectType = new Dictionary<string, StoryScene.DirectType>();
    
    public static char[] split = { '_' };
    
    public Color EpisodeBackgroundColor_1;
    public Color EpisodeBackgroundColor_2;
    public Color EpisodeBackgroundColor_3;

    public static DataStruct nullData = new DataStruct();

    /// <summary>
    /// The horizontal slots mirror each other around center at x = -560, -180, 0, 180 and 560, and
    /// y is always 0.
    /// </summary>
    public static Vector2 leftOut = new Vector2(-560f, 0);
    public static Vector2 left = new Vector2(-180, 0);
    public static Vector2 right = new Vector2(180, 0);
    public static Vector2 rightOut = new Vector2(560f, 0);
    public static Vector2 center = new Vector2(0, 0);

    private void Awake()
    {
        // Because these are set in Awake, they replace whatever values the inspector held for the
        // three public colors.
        EpisodeBackgroundColor_1 = CommonFunc.GetColor("EBD0A6FF");
        EpisodeBackgroundColor_2 = CommonFunc.GetColor("E8B2A1FF");
        EpisodeBackgroundColor_3 = CommonFunc.GetColor("EBD0A6FF");
        
        
        // Keys must match exactly and are case-sensitive, so "sp" and "sp_1" are distinct codes
        // and "end" would not find "END".
        DirectType.Add("e", StoryScene.DirectType.COVER);
        DirectType.Add("t1", StoryScene.DirectType.Talk_1);
        DirectType.Add("t2", StoryScene.DirectType.Talk_2);
        DirectType.Add("t3", StoryScene.DirectType.Talk_3);
        DirectType.Add("t4", StoryScene.DirectType.Talk_4);
        DirectType.Add("t5", StoryScene.DirectType.Talk_5);
        DirectType.Add("c", StoryScene.DirectType.Call);
        DirectType.Add("ct", StoryScene.DirectType.CallTalk);
        DirectType.Add("m", StoryScene.DirectType.Message);
        DirectType.Add("sm", StoryScene.DirectType.SendMessagem);
        DirectType.Add("sp", StoryScene.DirectType.SelectPoint);
        DirectType.Add("sp_1", StoryScene.DirectType.SP_1);
        DirectType.Add("sp_2", StoryScene.DirectType.SP_2);
        DirectType.Add("sp_3", StoryScene.DirectType.SP_3);
        DirectType.Add("minicut", StoryScene.DirectType.Minicut);
        DirectType.Add("illust", StoryScene.DirectType.Minicut_Illust);
        DirectType.Add("item", StoryScene.DirectType.Item);
        DirectType.Add("a", StoryScene.DirectType.a);
        DirectType.Add("END", StoryScene.DirectType.END);
        DirectType.Add("p", StoryScene.DirectType.PROLOGUE);
        DirectType.Add("h", StoryScene.DirectType.HORIZONTAL);
    }

    /// <summary>
    /// An unknown code, including any code read before Awake, returns NONE instead of throwing, but
    /// a null code still makes TryGetValue throw.
    /// </summary>
    public static StoryScene.DirectType GetDirectType(string _XMLDirect)
    {
        if(DirectType.TryGetValue(_XMLDirect, out StoryScene.DirectType _DirectType))
        {
            return _DirectType;
        }
        return StoryScene.DirectType.NONE;
    }

    public static int GetHisMindPoint(CharacterType _type)
    {
        switch(_type)
        {
            case CharacterType.Boy_1:
                return boy1_selectPoint;
            case CharacterType.Boy_2:
                return boy2_selectPoint;
            case CharacterType.Boy_3:
                return boy3_selectPoint;
            case CharacterType.Boy_4:
                return boy4_selectPoint;
            // Any CharacterType outside Boy_1 to Boy_4 gets a threshold of 0.
            default:
                return 0;
        }
    }

    public static int GetHisEndingPoint(CharacterType _type)
    {
        switch(_type)
        {
            case CharacterType.Boy_1:
                return boy1_HappyEndingPoint;
            case CharacterType.Boy_2:
                return boy2_HappyEndingPoint;
            case CharacterType.Boy_3:
                return boy3_HappyEndingPoint;
            case CharacterType.Boy_4:
                return boy4_HappyEndingPoint;
            default:
                return 0;
        }
    }
}
