/*
 * Renders one daily mission row for the kind set in missionType: name, progress count, box checks
 * and a reward button. Refresh reads counters and flags from UserData, then BtnSetting puts the
 * button into one of three states. Only the Clear state has a click handler, which pays the gold,
 * sets the claimed flag, animates the check fill through OnUpdate and moves to the claimed state
 * so it cannot pay twice.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionBox : MonoBehaviour
{
	public enum MissionType
	{
		FreeCharge, VideoAD, Date, Ending
	}
	public MissionType missionType;

	public Image checkImg;
	public Image[] boxCheckImg;
	public Button btn;
	public Image coinImg;
	public Image clearImg;
	public Text rewardText;
	public Text completeText;

	public Text missionCountText;
	public Text missionNameText;
	/// <summary>
	/// Progress read from UserData in Refresh; decides how many box checks are filled.
	/// </summary>
	private int clearCount;
	private int rewardGold;

	/// <summary>
	/// NotClear: goal not reached; Clear: reward can be claimed; GetReward: reward already taken.
	/// </summary>
	private enum BtnState
	{
		NotClear, Clear, GetReward
	}

	public void Refresh(){
		switch (missionType) {
		case MissionType.FreeCharge:
			clearCount = UserData.UseFreeCharge;
			rewardGold = Values.TodoFreeChargeRewardGold;

			// The time left until midnight is formatted once per call, so the countdown shown
			// changes only when Refresh runs again.
			missionNameText.text = string.Format(Localization.GetString("Label_97"),
				string.Format("[{0}:{1}:{2}]", Singleton<TimeManager>.Instance.remainMidnightTime.Hours.ToString("00"),
					Singleton<TimeManager>.Instance.remainMidnightTime.Minutes.ToString("00"),
					Singleton<TimeManager>.Instance.remainMidnightTime.Seconds.ToString("00")));
			// Target counts are fixed in each format string (3, 5, 2, 1) and are not checked
			// against the counter.
			missionCountText.text = string.Format("(<color=#CA5E49FF>{0}</color>/3)", UserData.UseFreeCharge);

			// The claimed flag is checked first, so a claimed mission shows the claimed state even
			// when its clear flag is also set.
			if(UserData.GetRewardUseFreeChargeMission){
				checkImg.fillAmount = 1f;
				BtnSetting(BtnState.GetReward);
			}
			else{
				if(UserData.UseFreeChargeMissionClear){
					BtnSetting(BtnState.Clear);
				}
				else{
					BtnSetting(BtnState.NotClear);
				}
				checkImg.fillAmount = 0f;
			}
			break;
		case MissionType.VideoAD:
			clearCount = UserData.VideoCount;
			rewardGold = Values.TodoVideoRewardGold;

			missionNameText.text = Localization.GetString("Label_60");
			missionCountText.text = string.Format("(<color=#CA5E49FF>{0}</color>/5)", UserData.VideoCount);

			if(UserData.GetRewardVideoMission){
				checkImg.fillAmount = 1f;
				BtnSetting(BtnState.GetReward);
			}
			else{
				if(UserData.VideoMissionClear){
					BtnSetting(BtnState.Clear);
				}
				else{
					BtnSetting(BtnState.NotClear);
				}
				checkImg.fillAmount = 0f;
			}
			break;
		case MissionType.Date:
			clearCount = UserData.DateCount;
			rewardGold = Values.TodoDateRewardGold;

			missionNameText.text = Localization.GetString("Label_98");
			missionCountText.text = string.Format("(<color=#CA5E49FF>{0}</color>/2)", UserData.DateCount);

			if(UserData.GetRewardDateCountMission){
				checkImg.fillAmount = 1f;
				BtnSetting(BtnState.GetReward);
			}
			else{
				if(UserData.DateCountMissionClear){
					BtnSetting(BtnState.Clear);
				}
				else{
					BtnSetting(BtnState.NotClear);
				}
				checkImg.fillAmount = 0f;
			}
			break;
		case MissionType.Ending:
			clearCount = UserData.EndingCount;
			rewardGold = Values.TodoEndingRewardGold;

			missionNameText.text = Localization.GetString("Label_99");
			missionCountText.text = string.Format("(<color=#CA5E49FF>{0}</color>/1)", UserData.EndingCount);

			if(UserData.GetRewardEndingCountMission){
				checkImg.fillAmount = 1f;
				BtnSetting(BtnState.GetReward);
			}
			else{
				if(UserData.EndingCountMissionClear){
					BtnSetting(BtnState.Clear);
				}
				else{
					BtnSetting(BtnState.NotClear);
				}
				checkImg.fillAmount = 0f;
			}
			break;
		}

		// Boxes with an index below clearCount are filled: with clearCount 2 and three boxes,
		// boxes 0 and 1 fill and box 2 stays empty; 0 empties all, and a count past the array
		// fills all.
		for(int i=0;i<boxCheckImg.Length;i++){
			if(i > clearCount - 1){
				boxCheckImg[i].fillAmount = 0f;
			}
			else{
				boxCheckImg[i].fillAmount = 1f;
			}
		}

		rewardText.text = rewardGold.ToString();
	}

	private void BtnSetting(BtnState _state){
		switch (_state) {
		case BtnState.NotClear:
			coinImg.enabled = true;
			clearImg.enabled = false;
			rewardText.enabled = true;
			completeText.enabled = false;

			rewardText.color = CommonFunc.GetColor("1C1C1CFF");
			btn.image.sprite = Resources.Load<Sprite>("UI/btn_01");
			btn.onClick.RemoveAllListeners();
			break;
		case BtnState.Clear:
			coinImg.enabled = true;
			clearImg.enabled = false;
			rewardText.enabled = true;
			completeText.enabled = false;

			rewardText.color = Color.white;
			btn.image.sprite = Resources.Load<Sprite>("UI/btn_02");
			btn.onClick.RemoveAllListeners();
			// Setting the claimed flag in UserData makes later Refresh calls show the GetReward
			// state.
			btn.onClick.AddListener(() => {
				SoundManager.Instance.PlayUISfx("BUTTON_12");
				switch (missionType) {
				case MissionType.FreeCharge:
					Singleton<CoinManager>.Instance.GetCoin(Values.TodoFreeChargeRewardGold, true);
					Singleton<NoticePopup>.Instance.PopupNotice(string.Format("<color=#FFE970FF>\"{0}골드\"</color>{1}", Values.TodoFreeChargeRewardGold, Localization.GetString("Label_72")));
					UserData.GetRewardUseFreeChargeMission = true;
					break;
				case MissionType.VideoAD:
					Singleton<CoinManager>.Instance.GetCoin(Values.TodoVideoRewardGold, true);
					Singleton<NoticePopup>.Instance.PopupNotice(string.Format("<color=#FFE970FF>\"{0}골드\"</color>{1}", Values.TodoVideoRewardGold, Localization.GetString("Label_72")));
					UserData.GetRewardVideoMission = true;
					break;
				case MissionType.Date:
					Singleton<CoinManager>.Instance.GetCoin(Values.TodoDateRewardGold, true);
					Singleton<NoticePopup>.Instance.PopupNotice(string.Format("<color=#FFE970FF>\"{0}골드\"</color>{1}", Values.TodoDateRewardGold, Localization.GetString("Label_72")));
					UserData.GetRewardDateCountMission = true;
					break;
				case MissionType.Ending:
					Singleton<CoinManager>.Instance.GetCoin(Values.TodoEndingRewardGold, true);
					Singleton<NoticePopup>.Instance.PopupNotice(string.Format("<color=#FFE970FF>\"{0}골드\"</color>{1}", Values.TodoEndingRewardGold, Localization.GetString("Label_72")));
					UserData.GetRewardEndingCountMission = true;
					break;
				}
				// Tweens from 0 to 1 in 0.25 seconds; iTween calls OnUpdate on this object with
				// each value to fill the check image.
				iTween.ValueTo(checkImg.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.25f, "easetype", iTween.EaseType.easeInSine,
					"onupdatetarget", gameObject, "onupdate", "OnUpdate"));
				// Switching state here removes this listener, so a second tap grants nothing.
				BtnSetting(BtnState.GetReward);
			});
			break;
		case BtnState.GetReward:
			coinImg.enabled = false;
			clearImg.enabled = true;
			rewardText.enabled = false;
			completeText.enabled = true;

			rewardText.color = CommonFunc.GetColor("1C1C1CFF");
			btn.image.sprite = Resources.Load<Sprite>("UI/btn_01");
			btn.onClick.RemoveAllListeners();
			break;
		}
	}

	/// <summary>
	/// Receives the tweened value, already in the 0 to 1 fill range.
	/// </summary>
	public void OnUpdate(float _dt){
		checkImg.fillAmount = _dt;
	}
}
