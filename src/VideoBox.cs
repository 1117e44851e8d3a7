/*
 * Shows the daily free-video reward box. Each pip in boxCheckImg fills for one watched video, and
 * checkImg fills when the mission is clear. The button starts a video ad and sets
 * UserData.isVideoClickFlag to block repeat clicks. The public Reward pays and animates the next
 * pip, and the flag is released by OnFail or by OnComplete once the animation ends. Progress and
 * completion live in UserData, so Init and Refresh only redraw stored state.
 */
using UnityEngine;
using UnityEngine.UI;

public class VideoBox : MonoBehaviour 
{
	public Image checkImg;
	public Image[] boxCheckImg;
	public Button btn;
	public Image coinImg;
	public Image clearImg;
	public Text rewardText;
	public Text completeText;
	public Text videoCountText;

	public bool clearVideoMission
	{
		get
		{
			return UserData.FreeVideoMissionClear;
		}
	}

    public int videoCount
    {
        get
        {
            return UserData.FreeVideoCount;
        }

        set
        {
            UserData.FreeVideoCount = value;
        }
    }

	public void Init()
	{
        rewardText.text = Values.DailyVideoGold.ToString ();

		if (clearVideoMission)
		{
			checkImg.fillAmount = 0;
			// When the mission is clear, every pip is shown full and checkImg animates from empty
			// to full over 0.25 seconds through OnUpdate2.
			for (int i = 0; i < boxCheckImg.Length; i++)
			{
				boxCheckImg[i].fillAmount = 1;
			}
			iTween.ValueTo(checkImg.gameObject, iTween.Hash("from",0f, "to",1f, "time",.25f, "easetype",iTween.EaseType.easeInSine,"onupdatetarget",gameObject,"onupdate","OnUpdate2","onupdateparam", checkImg.fillAmount));
		}
		else
		{
			checkImg.fillAmount = 0;
			for (int i = 0; i < boxCheckImg.Length; i++)
			{
                // Pip i is full when i < videoCount; for example, a count of 2 fills pips 0 and 1
                // and empties the rest.
                if (i < videoCount)
				{
					boxCheckImg[i].fillAmount = 1;
				}
				else
				{
					boxCheckImg[i].fillAmount = 0;
				}
			}
		}
		Refresh ();
	}

	public void Refresh()
	{
		// The total of 5 is fixed text and does not depend on boxCheckImg.Length.
		videoCountText.text = string.Format ("(<color=#CA5E49FF>{0}</color>/5)", videoCount);
		BtnSetting (clearVideoMission);
	}

	public void BtnSetting(bool _clear)
	{
		coinImg.enabled = !_clear;
		clearImg.enabled = _clear;
        rewardText.enabled = !_clear;
        completeText.enabled = _clear;
		btn.image.sprite = Resources.Load<Sprite> (string.Format ("UI/btn_0{0}", _clear ? 1 : 2));
		btn.onClick.RemoveAllListeners ();
		if (!_clear) {
			btn.onClick.AddListener (() => {

                // Clicks are ignored while a video is pending; the flag is cleared again in OnFail
                // or OnComplete.
                if(UserData.isVideoClickFlag)
                {
                    return;
                }

                UserData.PressGoldChargePageEvents = true;
                UserData.isVideoClickFlag = true;

				SoundManager.Instance.PlayUISfx("BUTTON_12", 0.35f);
                Singleton<Day7VideoAdManager>.Instance.ShowVideoAd();

			});
		}
	}

    public void Reward()
    {
        // Two counters advance, UserData.VideoCount and FreeVideoCount (through videoCount). The
        // pip index below uses the second, so after the third video boxCheckImg[2] animates.
        UserData.VideoCount++;
        videoCount++;
        Singleton<CoinManager>.Instance.GetCoin(Values.DailyVideoGold, true);
        Singleton<NoticePopup>.Instance.PopupNotice(string.Format(Localization.GetString("Label_188"), Values.DailyVideoGold));

        iTween.ValueTo(boxCheckImg[videoCount-1].gameObject, iTween.Hash("from", 0f, "to", 1f, "time", .25f, "easetype", iTween.EaseType.easeInSine, "onupdatetarget", gameObject, "onupdate", "OnUpdate","onupdateparam", boxCheckImg[videoCount-1], "oncompletetarget", gameObject, "oncomplete", "OnComplete"));

        // clearVideoMission is read after the counters increase, so the check animation plays on
        // the reward after which UserData reports the mission clear.
        if (clearVideoMission)
        {
			iTween.ValueTo(checkImg.gameObject, iTween.Hash("from",0f, "to",1f, "time",.25f, "easetype",iTween.EaseType.easeInSine,"onupdatetarget",gameObject,"onupdate","OnUpdate2","onupdateparam", checkImg.fillAmount));
        }

        Refresh();
        Singleton<LayerManager>.Instance.RefreshLayers();
    }

    public void OnFail()
    {
        UserData.isVideoClickFlag = false;
    }

    public void OnUpdate(float _dt)
    {
        boxCheckImg[videoCount - 1].fillAmount = _dt;
    }


    public void OnUpdate2(float _dt)
    {
        checkImg.fillAmount = _dt;
    }

    public void OnComplete()
    {
        // This runs when the pip animation finishes, so the next video click is accepted only
        // after that animation ends.
        UserData.isVideoClickFlag = false;
    }
}
