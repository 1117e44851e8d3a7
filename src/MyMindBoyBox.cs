/*
 * Per-character row with a select button and a video-ad button. Select opens the confirmation
 * layer only once love points reach the character's target; below that it only shows a notice.
 * Finishing the ad raises the shared video counter and opens the READ_FUTURE layer for this
 * character.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyMindBoyBox : MonoBehaviour
{
	public CharacterType chaType;

	public Text stateText;
	public Button videoBtn;
	public Button selectBtn;
	public Text selectBtnText;

	public void SetUI(){
		float point = (float)UserData.GetLovePoint(chaType) / (float)Values.GetHisMindPoint(chaType);

		selectBtn.onClick.RemoveAllListeners();
		if(point >= 1.0f){
			point = 1.0f;
			stateText.text = Localization.GetString("Label_100");
			selectBtnText.text = Localization.GetString("Label_113");

			selectBtn.image.sprite = Resources.Load<Sprite>("UI/btn_p9_02");
			selectBtn.onClick.AddListener(() => {
				SoundManager.Instance.PlayUISfx("BUTTON_8");
				Singleton<LayerManager>.Instance.UseLayer(LayerType.MY_MIND_SELECT_CHECK, new DataStruct((int)chaType, 0, string.Empty, string.Empty));
			});
		}
		else{
			stateText.text = Localization.GetString("Label_101");
			selectBtnText.text = Localization.GetString("Label_114");

			selectBtn.image.sprite = Resources.Load<Sprite>("UI/btn_p9_01");
			selectBtn.onClick.AddListener(() => {
				SoundManager.Instance.PlayUISfx("BUTTON_37");
				Singleton<NoticePopup>.Instance.PopupNotice(Localization.GetString("Label_115"));
			});
		}

		videoBtn.onClick.RemoveAllListeners();
		videoBtn.onClick.AddListener(() => {
			SoundManager.Instance.PlayUISfx("BUTTON_8");
			// The UserData flag blocks repeated taps until VideoReward clears it; ResetAction runs
			// before VideoReward is attached.
			if(UserData.isVideoClickFlag)
				return;
			UserData.isVideoClickFlag = true;

			Singleton<Day7VideoAdManager>.Instance.ResetAction();
			Singleton<Day7VideoAdManager>.Instance.Day7VideoAdFinished += VideoReward;
			Singleton<Day7VideoAdManager>.Instance.ShowVideoAd();
		});
	}

	public void VideoReward(){
		UserData.isVideoClickFlag = false;

		// VideoCount is the same counter the VideoAD mission in MissionBox reads.
		UserData.VideoCount++;

		Singleton<LayerManager>.Instance.UseLayer(LayerType.READ_FUTURE, new DataStruct((int)chaType, 0, string.Empty, string.Empty));
	}
}
