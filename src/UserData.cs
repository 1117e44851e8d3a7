/*
 * Keeps the player's saved progress, settings, purchases, mission counters and affection points as
 * static properties. Each property reads or writes one SecurityPlayerPrefs entry under a string
 * key, so values survive restarts and every caller sees the same state without needing an
 * instance. Plain static fields alongside them hold session-only flags for the replay, diary and
 * sharing screens, and these start over on each launch. Per-character, per-costume and per-product
 * values build their key from the enum's name, so renaming an enum member orphans its saved value
 * and the getter falls back to its default. DailyReset clears the daily counters and then asks the
 * current scene and the layers to redraw.
 */
using UnityEngine;

/// <summary>
/// 유저의 게임 진행도나, 재화(구매금액),그 외 몇가지를 저장하기 위한 클래스입니다. 
/// </summary>
public class UserData : MonoBehaviour
{
	public static string fileName = string.Empty;

	/// <summary>
	/// These static fields are not written to storage. They only carry state between scenes during
	/// one run and return to these initial values on the next launch.
	/// </summary>
	public static bool FirstStart = false;
	public static bool FirstStartMyPage = true;
	public static bool IsReplay = false;
	public static bool IsMyPage = false;

	public static bool isVideoClickFlag = false;
	public static bool isEp3_Spinoff = false;

	// 리플레이 재생시 사용하는 변수들 
	public static EPISODE ReplayIdx = EPISODE.NONE;
	public static CharacterType ReplayCharacterType = CharacterType.None;
	public static bool replayFlag = false;

	// 다이어리 스타트 포인트 설정을 위한 변수 
	public static StartPoint DiaryStartPoint = StartPoint.MyPage;
	// 트위터로 넘어가는가?
	public static bool twitterFlag = false;
	public static bool instaFlag = false;

	#region 히로인 의상 타입 

	public static CharacterCostumeType Heroine_Costume
	{
		// Stored as the enum's integer, so changing the numeric order of CharacterCostumeType
		// would change what saved values mean. A missing key yields Nomal.
		get { return (CharacterCostumeType)SecurityPlayerPrefs.GetInt("HeroineCostumeType", (int)CharacterCostumeType.Nomal); }
		set { SecurityPlayerPrefs.SetInt("HeroineCostumeType", (int)value); }
	}
	#endregion

	#region  주인공 이름

	public static string UserName_1
	{
		// Until a name is saved, both name parts fall back to these built-in defaults.
		get { return SecurityPlayerPrefs.GetString("UserName_1", "최"); }
		set { SecurityPlayerPrefs.SetString("UserName_1", value); }
	}

	public static string UserName_2
	{
		get { return SecurityPlayerPrefs.GetString("UserName_2", "서리"); }
		set { SecurityPlayerPrefs.SetString("UserName_2", value); }
	}


	#endregion


	#region 볼륨, 진동등의 설정값

	public static float BGM_Volume
	{
		// Both volumes default to 0.5 and are stored exactly as given, with no clamping here.
		get { return SecurityPlayerPrefs.GetFloat("BGM_Volume", 0.5f); }
		set { SecurityPlayerPrefs.SetFloat("BGM_Volume", value); }
	}

	public static float SFX_Volume
	{
		get { return SecurityPlayerPrefs.GetFloat("SFX_Volume", 0.5f); }
		set { SecurityPlayerPrefs.SetFloat("SFX_Volume", value); }
	}

	public static bool UseVibrate
	{
		get { return SecurityPlayerPrefs.GetBool("UseVibrate", true); }
		set { SecurityPlayerPrefs.SetBool("UseVibrate", value); }
	}
	#endregion




	#region Event에 관련된 설정들
	/// <summary>
	///  결재창에서 나갈때 돈을 안냈을때 나가는 1회성 Events 
	/// - 한번 이용후 초기화됩니다. 
	/// </summary>
	public static bool PressGoldChargePageEvents
	{
		get { return SecurityPlayerPrefs.GetBool("PressGoldChargePageEvents", false); }
		set { SecurityPlayerPrefs.SetBool("PressGoldChargePageEvents", value); }
	}

	/// <summary>
	/// 오늘 패키지 출력했는지 여부 
	/// </summary>
	public static bool TodayPackageCheck
	{
		get { return SecurityPlayerPrefs.GetBool("TodayPackageCheck", false); }
		set { SecurityPlayerPrefs.SetBool("TodayPackageCheck", value); }
	}

	public static string ExecuteMainPopup
	{
		// Empty until something is saved; the meaning of the stored string is decided by its
		// callers.
		get { return SecurityPlayerPrefs.GetString("ExecuteMainPopup", string.Empty); }
		set { SecurityPlayerPrefs.SetString("ExecuteMainPopup", value); }
	}

	/// <summary>
	/// 개인정보 처리방침에 동의 해서 다음버튼까지 누른지 여부
	/// </summary>
	public static bool AgreePrivacy
	{
		get { return SecurityPlayerPrefs.GetBool("AgreePrivacy", false); }
		set { SecurityPlayerPrefs.SetBool("AgreePrivacy", value); }
	}


	public static CharacterCostumeType BoyCostume(CharacterType _type)
	{
		// Each character's costume is stored under its enum name. Characters that were never set
		// return Nomal.
		return (CharacterCostumeType)SecurityPlayerPrefs.GetInt(string.Format("BoyCostume{0}", _type.ToString()), (int)CharacterCostumeType.Nomal);
	}

	public static void SetBoyCostume(CharacterType _type, CharacterCostumeType _value)
	{
		// Writes the same key that BoyCostume reads, so the two format strings must stay identical
		// or saved costumes will not be found.
		SecurityPlayerPrefs.SetInt(string.Format("BoyCostume{0}", _type.ToString()), (int)_value);
	}


	public static CharacterCostumeType BoyAccCostume(CharacterType _type)
	{
		// Accessory keys use their own "BoyAccCostume" prefix, so they never share storage with
		// the main costume of the same character.
		return (CharacterCostumeType)SecurityPlayerPrefs.GetInt(string.Format("BoyAccCostume{0}", _type.ToString()), (int)CharacterCostumeType.Nomal);
	}

	public static void SetBoyAccCostume(CharacterType _type, CharacterCostumeType _value)
	{
		SecurityPlayerPrefs.SetInt(string.Format("BoyAccCostume{0}", _type.ToString()), (int)_value);
	}

	public static float MyLovePercent
	{
		// Always returns 0.5 and reads no stored value.
		get { return 0.5f; }
	}
	#endregion

	#region 분재형, 커플형 모드 
	/// <summary>
	/// 솔로 모드는 분재형, 커플 모드는 버튼 색상 증가형 
	/// </summary>
	public static bool IsSolo
	{
		// Defaults to true, so a new player starts in solo mode.
		get { return SecurityPlayerPrefs.GetBool("IsSolo", true); }
		set { SecurityPlayerPrefs.SetBool("IsSolo", value); }
	}

	public static CharacterType boyFriend
	{
		// The default boyfriend is Heroine. The last selected character on the character page defaults
		// to Boy_1 instead.
		get { return (CharacterType)SecurityPlayerPrefs.GetInt("boyFriend", (int)CharacterType.Heroine); }
		set { SecurityPlayerPrefs.SetInt("boyFriend", (int)value); }
	}

	public static CharacterType LastSelectHisPageCharacter
	{
		get { return (CharacterType)SecurityPlayerPrefs.GetInt("LastSelectHisPageCharacter", (int)CharacterType.Boy_1); }
		set { SecurityPlayerPrefs.SetInt("LastSelectHisPageCharacter", (int)value); }
	}

	public static CharacterType LastSelectDiaryPageCharacter
	{
		get { return (CharacterType)SecurityPlayerPrefs.GetInt("LastSelectDiaryPageCharacter", (int)CharacterType.Heroine); }
		set { SecurityPlayerPrefs.SetInt("LastSelectDiaryPageCharacter", (int)value); }
	}
	#endregion
	#region 관찰에 보을 획득했는가~

	public static bool HaveObserve(CharacterType _type)
	{
		// Returns false for any character whose flag was never written.
		return SecurityPlayerPrefs.GetBool(string.Format("HaveObserve{0}", _type.ToString()), false);
	}

	public static void SetHaveObserve(CharacterType _type, bool _value)
	{
		SecurityPlayerPrefs.SetBool(string.Format("HaveObserve{0}", _type.ToString()), _value);
	}


	public static bool HaveSelctPoint(CharacterType _type)
	{
		return SecurityPlayerPrefs.GetBool(string.Format("HaveSelctPoint{0}", _type.ToString()), false);
	}

	public static void SetHaveSelctPoint(CharacterType _type, bool _value)
	{
		SecurityPlayerPrefs.SetBool(string.Format("HaveSelctPoint{0}", _type.ToString()), _value);
	}

	public static int SelectPoinHintCount(CharacterType _type)
	{
		// Starts at 0 for each character, and the setter below stores any value without bounds.
		return SecurityPlayerPrefs.GetInt(string.Format("SelectPoinHintCount{0}", _type.ToString()), 0);
	}

	public static void SetSelectPoinHintCount(CharacterType _type, int _value)
	{
		SecurityPlayerPrefs.SetInt(string.Format("SelectPoinHintCount{0}", _type.ToString()), _value);
	}


	public static bool HaveCostume(CharacterType _type, int _costumeNum)
	{
		// The key is "HaveCostume_", the character name, an underscore and the costume number,
		// e.g. "HaveCostume_Boy_1_2" for Boy_1's costume 2. HaveAccCostume omits the first
		// underscore ("HaveAccCostumeBoy_1_2"), so the two families stay apart.
		return SecurityPlayerPrefs.GetBool("HaveCostume_" + _type.ToString() + "_" + _costumeNum, false);
	}

	public static void SetHaveCostume(CharacterType _type, int _costumeNum, bool _value)
	{
		SecurityPlayerPrefs.SetBool("HaveCostume_" + _type.ToString() + "_" + _costumeNum, _value);
	}

	public static bool HaveAccCostume(CharacterType _type, int _costumeNum)
	{
		return SecurityPlayerPrefs.GetBool(string.Format("HaveAccCostume{0}_{1}", _type.ToString(), _costumeNum), false);
	}

	public static void SetHaveAccCostume(CharacterType _type, int _costumeNum, bool _value)
	{
		SecurityPlayerPrefs.SetBool(string.Format("HaveAccCostume{0}_{1}", _type.ToString(), _costumeNum), _value);
	}

	public static bool HaveProduct(ProductType _type)
	{
		// The key is the product's bare enum name, so ownership only reflects whether BuyProduct
		// has ever written true. Nothing here sets it back to false.
		return SecurityPlayerPrefs.GetBool(_type.ToString(), false);
	}

	public static void BuyProduct(ProductType _type)
	{
		SecurityPlayerPrefs.SetBool(_type.ToString(), true);
	}

	#region SNS 리워드 

	public static bool isSharingProduct(ProductType _type)
	{
		// Sharing flags put "Sh" in front of the product name, which keeps them separate from the
		// ownership flag stored under the bare name.
		return SecurityPlayerPrefs.GetBool(string.Format("Sh{0}", _type.ToString()), false);
	}

	public static void SetSharingProduct(ProductType _type)
	{
		SecurityPlayerPrefs.SetBool(string.Format("Sh{0}", _type.ToString()), true);
	}

	// 하나. 유니 엔딩 - 타입 필요 없음
	// 둘. 해피/노말 - 타입 필요함 
	// 이벤트는 유니 / 해피 로 구성됨
	public static bool isSharingIllust(CharacterType _type, EPISODE _episode, SNS_SHARING_TYPE _sns)
	{
		return SecurityPlayerPrefs.GetBool(string.Format("Sh{0}{1}{2}", _type.ToString(), _episode.ToString(), _sns.ToString()), false);
	}

	public static void SetSharingIllust(CharacterType _type, EPISODE _episode, SNS_SHARING_TYPE _sns)
	{
		// For Nomal_Ending the flag is written for every character value from 0 through 4,
		// whatever _type is, so one share marks that ending as shared for all of them. Any other
		// episode marks only the given character.
		if (_episode == EPISODE.Nomal_Ending)
		{
			for (int index = 0; index < 5; index++)
			{
				// Casting the loop index to CharacterType relies on characters being numbered 0 to
				// 4. For example, index 1 gives "Sh" + the name of value 1 + "Nomal_Ending" + the
				// SNS name.
				SecurityPlayerPrefs.SetBool(string.Format("Sh{0}{1}{2}", ((CharacterType)index).ToString(), _episode.ToString(), _sns.ToString()), true);
			}
		}
		else
		{
			SecurityPlayerPrefs.SetBool(string.Format("Sh{0}{1}{2}", _type.ToString(), _episode.ToString(), _sns.ToString()), true);
		}
	}
	#endregion


	public static int GetLastViewDiaryPage(CharacterType _type)
	{
		// Defaults to 1, so a diary that was never opened starts at page 1 rather than 0.
		return SecurityPlayerPrefs.GetInt(string.Format("LastViewDiaryPage{0}", _type.ToString()), 1);
	}

	public static void SetLastViewDiaryPage(CharacterType _type, int _value)
	{
		SecurityPlayerPrefs.SetInt(string.Format("LastViewDiaryPage{0}", _type.ToString()), _value);
	}
	#endregion
	#region 미션 타입

	/// <summary>
	/// 무료 리워드 광고 시청 횟수(5회 대상)
	/// </summary>
	public static int FreeVideoCount
	{
		get { return SecurityPlayerPrefs.GetInt("FreeVideoCount", 0); }
		set
		{
			// Clamps at the top only. Setting 7 stores 5, while a negative value is stored
			// unchanged.
			if (value >= 5)
			{
				value = 5;
			}
			SecurityPlayerPrefs.SetInt("FreeVideoCount", value);
		}
	}

	public static bool FreeVideoMissionClear
	{
		// True once the stored count reaches 5, which the clamp makes the highest value it can
		// hold.
		get { return FreeVideoCount < 5 ? false : true; }
	}

	/// <summary>
	/// 광고 클릭 횟수(5회 대상)
	/// </summary>
	public static int VideoCount
	{
		get { return SecurityPlayerPrefs.GetInt("VideoCount", 0); }
		set
		{
			// Uses the same cap of 5 as FreeVideoCount, but under its own key.
			if (value >= 5)
			{
				value = 5;
			}
			SecurityPlayerPrefs.SetInt("VideoCount", value);
		}
	}

	public static bool VideoMissionClear
	{
		get
		{
			return VideoCount < 5 ? false : true;
		}
	}


	/// <summary>
	/// 광고 클리어 미션을 전부 완료해서, 화면에서 보상을 받을수 있는지 여부 
	/// </summary>
	public static bool GetRewardVideoMission
	{
		// Independent of VideoMissionClear. Clearing depends on the count, while this flag is
		// stored separately and DailyReset sets it back to false.
		get { return SecurityPlayerPrefs.GetBool("GetRewardVideoMission", false); }
		set { SecurityPlayerPrefs.SetBool("GetRewardVideoMission", value); }
	}



	/// <summary>
	/// 무료충전의 횟수(3회 대상)
	/// </summary>
	public static int UseFreeCharge
	{
		get { return SecurityPlayerPrefs.GetInt("UseFreeCharge", 0); }
		set
		{
			// Capped at 3 rather than 5. For example, a fourth free charge in one day still stores
			// 3.
			if (value >= 3)
			{
				value = 3;
			}
			SecurityPlayerPrefs.SetInt("UseFreeCharge", value);
		}
	}

	/// <summary>
	/// 무료코인을 미션할당량(3회) 대상을 모두 완료했는지 여부 
	/// </summary>
	public static bool UseFreeChargeMissionClear
	{
		get { return UseFreeCharge < 3 ? false : true; }
	}

	/// <summary>
	/// 무료코인 미션 클리어 미션을 전부 완료해서, 화면에서 보상을 받을수 있는지 여부 
	/// </summary>
	public static bool GetRewardUseFreeChargeMission
	{
		get { return SecurityPlayerPrefs.GetBool("GetRewardUseFreeChargeMission", false); }
		set { SecurityPlayerPrefs.SetBool("GetRewardUseFreeChargeMission", value); }
	}


	/// <summary>
	/// 일일 이벤트를 클리어 했는지 
	/// </summary>
	public static bool DailyEventClear
	{
		// DailyReset sets this back to false each day.
		get { return SecurityPlayerPrefs.GetBool("DailyEventClear", false); }
		set { SecurityPlayerPrefs.SetBool("DailyEventClear", value); }
	}


	public static bool UseReview
	{
		// DailyReset does not touch this flag, so once it is set it stays set across days.
		get { return SecurityPlayerPrefs.GetBool("UseReview", false); }
		set { SecurityPlayerPrefs.SetBool("UseReview", value); }
	}



	public static int DateCount
	{
		get
		{
			var _val = 0;
			// The loop starts at 1, so character value 0 is never counted. Characters 1 through 4
			// are each checked through EpisodeManager, which must already exist whenever this is
			// read.
			for (int i = 1; i < 5; i++)
			{


				// A cleared Date episode of a character counts as one date.
				if (Singleton<EpisodeManager>.Instance.GetEpisodeClear((int)EPISODE.Date, (CharacterType)i))
				{
					_val++;
				}
			}
			// The result is capped at 2. With three cleared dates the loop counts 3, but 2 is
			// returned, which is exactly the value DateCountMissionClear looks for.
			return _val < 2 ? _val : 2;
		}
	}

	public static bool GetRewardDateCountMission
	{
		// DailyReset leaves this flag and GetRewardEndingCountMission unchanged.
		get { return SecurityPlayerPrefs.GetBool("GetRewardDateCountMission", false); }
		set { SecurityPlayerPrefs.SetBool("GetRewardDateCountMission", value); }
	}

	public static bool DateCountMissionClear
	{
		get { return DateCount < 2 ? false : true; }
	}

	public static int EndingCount
	{
		get
		{
			var _val = 0;
			for (int i = 1; i < 5; i++)
			{
				// A cleared Happy_Ending episode of a character counts as one ending.
				if (Singleton<EpisodeManager>.Instance.GetEpisodeClear((int)EPISODE.Happy_Ending, (CharacterType)i))
				{
					_val++;
				}
			}
			// Capped at 1, so any single cleared happy ending among characters 1 to 4 satisfies
			// EndingCountMissionClear.
			return _val < 1 ? _val : 1;
		}
	}

	public static bool GetRewardEndingCountMission
	{
		get { return SecurityPlayerPrefs.GetBool("GetRewardEndingCountMission", false); }
		set { SecurityPlayerPrefs.SetBool("GetRewardEndingCountMission", value); }
	}

	public static bool EndingCountMissionClear
	{
		get { return EndingCount < 1 ? false : true; }
	}
	#endregion

	#region 방치게임
	public static int CharmingPoint
	{
		get { return SecurityPlayerPrefs.GetInt("CharmingPoint", 0); }
		set
		{
			// Clamped at 130 from above only; lower values, including negatives, are stored as
			// given.
			if (value >= 130)
			{
				value = 130;
			}
			SecurityPlayerPrefs.SetInt("CharmingPoint", value);
		}
	}

	public static float CharmingPointPercent
	{
		get
		{
			// Divides by 120 rather than by the 130 cap, then clamps to 1. For example, 60 gives
			// 0.5, and any value from 120 to 130 gives 1.
			return CharmingPoint / 120f > 1 ? 1 : CharmingPoint / 120f;
		}
	}

	public static int GetSelectPoint(CharacterType _type)
	{
		// string.Format calls ToString on the enum, so this key has the same "SelectPoint" plus
		// name form as the other per-character keys.
		return SecurityPlayerPrefs.GetInt(string.Format("SelectPoint{0}", _type), 0);
	}

	public static void SetSelectPoint(CharacterType _type, int _value = 0)
	{
		// Capped at 150. Because of the optional argument, a call that passes only the character
		// resets that character's points to 0.
		if (_value >= 150)
		{
			_value = 150;
		}
		SecurityPlayerPrefs.SetInt(string.Format("SelectPoint{0}", _type), _value);
	}

	public static int GetObservePoint(CharacterType _type)
	{
		return SecurityPlayerPrefs.GetInt(string.Format("ObservePoint{0}", _type), 0);
	}

	public static void SetObservePoint(CharacterType _type, int _value)
	{
		// Unlike select points, observe and date points have no cap here.
		SecurityPlayerPrefs.SetInt(string.Format("ObservePoint{0}", _type), _value);
	}

	public static int GetDatePoint(CharacterType _type)
	{
		return SecurityPlayerPrefs.GetInt(string.Format("DatePoint{0}", _type), 0);
	}

	public static void SetDatePoint(CharacterType _type, int _value)
	{
		SecurityPlayerPrefs.SetInt(string.Format("DatePoint{0}", _type), _value);
	}

	public static int GetLovePoint(CharacterType _type)
	{
		// The shared CharmingPoint is added to this character's own select, observe and date
		// points. For example, 100 + 50 + 20 + 10 = 180.
		return CharmingPoint + GetSelectPoint(_type) + GetObservePoint(_type) + GetDatePoint(_type);
	}

	public static float GetLovePointPercent(CharacterType _type)
	{
		// When love is zero the method returns 0 without dividing, so a threshold of 0 cannot
		// produce NaN in that case.
		if (GetLovePoint(_type) == 0) return 0;
		// Values.GetHisEndingPoint supplies the per-character threshold. For example, 90 points
		// against a threshold of 180 gives 0.5, and any ratio above 1 is clamped to 1.
		var val = (float)GetLovePoint(_type) / Values.GetHisEndingPoint(_type);
		return val >= 1.0f ? 1.0f : val;
	}

	public static bool EndingPossible(CharacterType _type)
	{
		// Compares the same sum against the same threshold that GetLovePointPercent divides by.
		return GetLovePoint(_type) >= Values.GetHisEndingPoint(_type);
	}

	#endregion

	#region  디버그 타입 
	public static bool SkipCheat
	{
		get { return SecurityPlayerPrefs.GetBool("SkipCheat", false); }
		set { SecurityPlayerPrefs.SetBool("SkipCheat", value); }
	}
	#endregion
	#region 게임 진행도 

	public static EPISODE EpisodeIndex
	{
		// Starts at PROLOGUE for a new save and is stored as the enum's integer.
		get { return (EPISODE)SecurityPlayerPrefs.GetInt("EpisodeIndex", (int)EPISODE.PROLOGUE); }
		set { SecurityPlayerPrefs.SetInt("EpisodeIndex", (int)value); }
	}

	/// <summary>
	/// 저장된 에피소드의 라인 길이  
	/// </summary>
	public static int CurrentSaveLine
	{
		// Reads 0 when nothing has been saved.
		get { return SecurityPlayerPrefs.GetInt("CurrentSaveLine", 0); }
		set { SecurityPlayerPrefs.SetInt("CurrentSaveLine", value); }
	}
	/// <summary>
	/// 처음에 프롤로그를 넘어갔는가 
	/// </summary>
	public static bool IntoPrologue
	{
		// Defaults to true, as does SetUpFirstPlay below. Both become false only after a caller
		// writes false.
		get { return SecurityPlayerPrefs.GetBool("IntoPrologue", true); }
		set { SecurityPlayerPrefs.SetBool("IntoPrologue", value); }
	}

	/// <summary>
	/// 셋업씬의 최초실행 체크기능 
	/// </summary>
	public static bool SetUpFirstPlay
	{
		get { return SecurityPlayerPrefs.GetBool("SetUpFirstPlay", true); }
		set { SecurityPlayerPrefs.SetBool("SetUpFirstPlay", value); }
	}

	public static bool ViewStickerTutorial
	{
		get { return SecurityPlayerPrefs.GetBool("ViewStickerTutorial", false); }
		set { SecurityPlayerPrefs.SetBool("ViewStickerTutorial", value); }
	}
	#endregion


	public static string MidNight
	{
		// Empty until a value is stored. DailyReset neither reads nor writes it.
		get { return SecurityPlayerPrefs.GetString("MidNight", string.Empty); }
		set { SecurityPlayerPrefs.SetString("MidNight", value); }
	}
	/// <summary>
	/// 매일매일 리셋되는 값들. 
	/// </summary>
	public static void DailyReset()
	{
		// 무료보상 
		DailyEventClear = false;


		// 코인 충전 횟수가 하루 3번까지이니, 유저에게 초기화 필요.
		UseFreeCharge = 0;
		// The count and its reward flag are cleared together, so after a reset both the
		// free-charge progress and its reward read as not done.
		GetRewardUseFreeChargeMission = false;

		// 비디오 광고에서 체크하는 수 
		VideoCount = 0;
		GetRewardVideoMission = false;

		// 패키지 나타났는지 안나타났는지 체크
		TodayPackageCheck = false;

		// 무료 보상 바텀에서 광고보고 보상 받아갈수 있는지 
		FreeVideoCount = 0;


		// The current scene is looked up only when at least one scene is registered. The refresh
		// is skipped if that scene's object has no BCScene component.
		if (BCSceneManager.Instance.SceneCount() > 0)
		{
			var _nowScene = BCSceneManager.Instance.CurrentScene().scene.GetComponent<BCScene>();
			if (_nowScene != null)
			{
				// All stored values above are reset before this refresh, so the redrawn scene
				// reads the new daily state.
				_nowScene.RefreshScene();
			}
		}

		// Layers are refreshed whether or not a scene was found.
		Singleton<LayerManager>.Instance.RefreshLayers();

	}
}
