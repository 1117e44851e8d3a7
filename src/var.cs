/*
 * Declares the shared enums for story episodes, screen animations, popup styles, UI layers,
 * characters, costumes, body parts, directions and build platforms.
 */
using UnityEngine;

	

public enum EPISODE
{
	PROLOGUE,		// 프롤로그
	EP_1,			// 에피소드 1
	EP_2,			// 에피소드 2
	EP_3,			// 에피소드 3
	EP_4_BeforeSelect,
	EP_4_AfterSelect,
	/// <summary>
	/// EP_5 has the value 6 because both EP_4 members come before it, so these values do not match
	/// episode numbers.
	/// </summary>
	EP_5,			// 에피소드 5
	EP_6,			// 에피소드 6
	EP_7,
	EP_7_NonSelection,
	EP_7_Selection,
	EP_8,			// 에피소드 8
	EP_9,			// 에피소드 9
	EP_10,			// 에피소드 10
	EP_11,
	Happy_Ending,
	Date,
	SpinOff,        // 스핀오프
    Nomal_Ending,
	Special_SpinOff,


	/// <summary>
	/// NONE and the three SpinOff_ numbers take explicit values, so they sit apart from the
	/// implicit run 0 to 19 above.
	/// </summary>
	NONE = 99,		// 플래그용

	SpinOff_1 = 51,	// 스핀오프1
	SpinOff_2 = 52,	// 스핀오프2
	SpinOff_3 = 53,	// 스핀오프3
}

public enum AnimationType
{
	None,
	Left,
	LeftOut,
	Right,
	RightOut,
	Center,
	CenterIn,
	CenterScale,
}

public enum PopupType
{
	ImmediatelyOnOff,
	TopToBottom,
	ScaleCenter_1,
	ScaleCenter_2,
	Sticker_Pibot01,
	ALPHA_FADE,
}

public enum LayerType
{
	/// <summary>
	/// NONE is 0, so a default LayerType means no layer and DATE_1 starts at 1.
	/// </summary>
	NONE = 0,
	DATE_1,
	DATE_2,
	DATE_3,
	DATE_4,
	GOLD_CHARGE,
    DAILYEVENT,
	COUPON,
	REVIEW,
	SETTING,
	FREECHARGE,
	NOTENOUGHGOLD,
	SPINOFF,
	BUY_PRODUCT,
	GET_PRODUCT,
	CLOTHES_SHARING,
	TODO_LIST,
	HIS_MIND,
	MY_MIND_SELECT_CHECK,
	MY_MIND,
	READ_FUTURE,
	GET_DATE,
	GET_DIARY,
	ILLUST_SHARING,
	BUY_GIFT,
	NOT_PURCHASE_GIFT,
	BUY_SOLUTION_PRODUCT,
	STICKER_TUTORIAL,
	DIARY_ZOOMIN,
	CHEAT_POPUP,
	SNS_CHECK,
	PACKAGE,
	INTERNET_CHECK,
	PACKAGE2,
	STORY_END_CHECK,
	DOWNLOAD_CHECK,
	GET_PREMIUM,
	ENDING_CHECK,
    PERMISSION
}

public enum CharacterType
{
	Heroine,		// 히로인
	Boy_1,			// 소년 1
	Boy_2,			// 소년 2
	Boy_3,			// 소년 3
	Boy_4,			// 소년 4
	Boy_5,			// 소년 5
	Girl_1,			// 소녀 1
	Girl_2,			// 소녀 2
	/// <summary>
	/// None is 99, so default(CharacterType) is Heroine.
	/// </summary>
	None = 99,
}

public enum CharacterCostumeType
{
	Nomal,			// 기본 코스츔
	Costume_1,		// 코스츔 1
	Costume_2,		// 코스츔 2
	Costume_3,		// 코스츔 3
	Costume_4,		// 코스츔 4
	Costume_5,		// 코스츔 5
}

public enum Part
{
    Body,   //몸
    Face,   //얼굴
    Hair,   //머리
    EyeBlow,   //눈썹
}

public enum Direction
{
    LeftOut,
    Left,
    Right,
    RightOut,
	Center,
	CenterOut,
    /// <summary>
    /// NONE is last, so default(Direction) is LeftOut, not NONE.
    /// </summary>
    NONE,
}

public enum BuildPlatform
{
	WebPlayer,
	Standalones,
	IOS,
	Android,
	WP8,
	WebGL,
	WinStoreApp,
}
