/*
 * Shows a shared illustration chosen from the character index and episode in the incoming
 * DataStruct, with a matching overlay effect, and lets the player post it to Instagram once for a
 * gold reward. StartLayer wires every button for either replay or normal mode, and InstaReward is
 * the post callback that records the share. Tapping the image toggles the UI or, for the happy
 * ending, steps through a three-tap sprite fade cycle run by SpriteSwapAnimation and
 * SpriteSwapComplete. Closing outside replay mode replaces the scene according to the episode.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class IllustSharingPopup : Layer
{
	[SerializeField]
	private Button backBtn;
	[SerializeField]
	private Button instaBtn;
	[SerializeField]
	private Button replayBtn;

	[SerializeField]
	private Button sharingImgBtn;
	[SerializeField]
	private Image illust;
	[SerializeField]
	private Image animationIllust;

	[SerializeField]
	private Text instaGoldText;
	[SerializeField]
	private CanvasGroup uiGroup;

	[SerializeField]
	private GameObject rain;
	[SerializeField]
	private GameObject glow_1;
	[SerializeField]
	private GameObject glow_2;
	[SerializeField]
	private GameObject glow_3;
	[SerializeField]
	private GameObject confetti;

	private CharacterType boyFriend;
	private EPISODE sharingEpisode;
	/// <summary>
	/// Position in the happy-ending tap cycle: 0 hides the UI, 1 fades to the alternate sprite, 2
	/// fades back and restores the UI.
	/// </summary>
	private int animationIdx;
	/// <summary>
	/// Set while a fade runs, so taps on the image are ignored until SpriteSwapComplete clears it.
	/// </summary>
	private bool isPlaying;
	private bool isReplay;

	/// <summary>
	/// Both flags live in UserData and outlast this popup; StartLayer clears them on each open.
	/// instaFlag blocks repeat posts until InstaReward runs.
	/// </summary>
	private bool twitterFlag{
		get{ return UserData.twitterFlag; }
		set{ UserData.twitterFlag = value; }
	}
	private bool instaFlag{
		get{ return UserData.instaFlag; }
		set{ UserData.instaFlag = value; }
	}

	public override void StartLayer(DataStruct ds){
		base.StartLayer(ds);

		uiGroup.alpha = 1;
		uiGroup.blocksRaycasts = true;


		twitterFlag = false;
		instaFlag = false;


		animationIdx = 0;
		isPlaying = false;

		// Replay mode offers a button that restarts the story scene for this character and
		// episode, and back just closes the layer.
		if(ds.stringData_1 == "replay"){
			isReplay = true;
			replayBtn.gameObject.SetActive(true);
			replayBtn.onClick.RemoveAllListeners();
			replayBtn.onClick.AddListener(() => {
				SoundManager.Instance.PlayUISfx("BUTTON_19");
				// boyFriend and sharingEpisode are read at click time, after StartLayer has
				// assigned them further down.
				UserData.ReplayCharacterType = boyFriend;
				UserData.ReplayIdx = sharingEpisode;
				UserData.IsReplay = true;
				BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "StoryScene");
			});

			backBtn.onClick.RemoveAllListeners();
			backBtn.onClick.AddListener(() => {
				BackBtn();
			});
		}
		else{
			isReplay = false;
			replayBtn.gameObject.SetActive(false);
			backBtn.onClick.RemoveAllListeners();
			// Outside replay, back replaces the whole scene: endings go to MainScene, everything
			// else to DiaryScene, the same mapping EndLayer uses.
			backBtn.onClick.AddListener(() => {
				if(ds.intData_2 == (int)EPISODE.EP_7_Selection){
					BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "DiaryScene");
				}
				else if(ds.intData_2 == (int)EPISODE.Date){
					BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "DiaryScene");
				}
				else if(ds.intData_2 == (int)EPISODE.Happy_Ending || ds.intData_2 == (int)EPISODE.Nomal_Ending){
					BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "MainScene");
				}
				else{
					BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "DiaryScene");
				}
			});
		}

		boyFriend = (CharacterType)ds.intData_1;
		sharingEpisode = (EPISODE)ds.intData_2;

		// Picks the share text and image set: 0 for EP_7_Selection, 1 for Date, 2 for
		// Happy_Ending; other episodes keep 0.
		int sharingImgIdx = 0;



		// All effects are switched off first so only the one chosen below stays visible.
		rain.SetActive(false);
		glow_1.SetActive(false);
		glow_2.SetActive(false);
		glow_3.SetActive(false);
		confetti.SetActive(false);

		sharingImgBtn.onClick.RemoveAllListeners();
		// Only the happy ending gets the sprite cycle; for every other episode an image tap just
		// toggles the UI.
		if(sharingEpisode == EPISODE.Happy_Ending){
			sharingImgBtn.onClick.AddListener(SpriteSwapAnimation);
		}
		else{
			sharingImgBtn.onClick.AddListener(UI_OnOff);
		}



		if(sharingEpisode == EPISODE.EP_7_Selection){
			// Background names step by 7 per character with an episode offset of 96, 97 or 98; for
			// character 2, EP_7_Selection loads bg_110.
			illust.sprite = Singleton<rBundleManager>.Instance.getObject(string.Format("bg_{0}", 96 + (ds.intData_1 * 7)), typeof(Sprite)) as Sprite;
			sharingImgIdx = 0;
			illust.SetNativeSize();
			// Each branch sets the rotation explicitly because the Nomal_Ending branch turns the
			// same Image by -90 degrees.
			illust.rectTransform.localRotation = Quaternion.Euler(0, 0, 0);

			if(ds.intData_1 == 1){
				glow_1.SetActive(true);
			}
			else if(ds.intData_1 == 2){
				glow_3.SetActive(true);
			}
			else if(ds.intData_1 == 3){
				rain.SetActive(true);
			}
			else if(ds.intData_1 == 4){
				glow_3.SetActive(true);
			}
		}
		else if(sharingEpisode == EPISODE.Nomal_Ending){
			illust.sprite = Singleton<rBundleManager>.Instance.getObject("bg_888", typeof(Sprite)) as Sprite;
			illust.SetNativeSize();
			illust.rectTransform.localRotation = Quaternion.Euler(0, 0, -90);
			glow_2.SetActive(true);
		}
		else if(sharingEpisode == EPISODE.Date){
			illust.sprite = Singleton<rBundleManager>.Instance.getObject(string.Format("bg_{0}", 97 + (ds.intData_1 * 7)), typeof(Sprite)) as Sprite;
			sharingImgIdx = 1;
			illust.SetNativeSize();
			illust.rectTransform.localRotation = Quaternion.Euler(0, 0, 0);

			if(ds.intData_1 == 1){
				glow_2.SetActive(true);
			}
			else if(ds.intData_1 == 2){
				confetti.SetActive(true);
			}
			else if(ds.intData_1 == 3){
				glow_2.SetActive(true);
			}
			else if(ds.intData_1 == 4){
				glow_3.SetActive(true);
			}
		}
		else if(sharingEpisode == EPISODE.Happy_Ending){
			illust.sprite = Singleton<rBundleManager>.Instance.getObject(string.Format("bg_{0}", 98 + (ds.intData_1 * 7)), typeof(Sprite)) as Sprite;
			sharingImgIdx = 2;
			illust.SetNativeSize();
			illust.rectTransform.localRotation = Quaternion.Euler(0, 0, 0);

			if(ds.intData_1 == 1){
				glow_2.SetActive(true);
			}
			else if(ds.intData_1 == 2){
				glow_2.SetActive(true);
			}
			else if(ds.intData_1 == 3){
				glow_2.SetActive(true);
			}
			else if(ds.intData_1 == 4){
				confetti.SetActive(true);
			}
		}

		instaGoldText.text = Values.IllustSharingGold.ToString();

		//인스타 버튼
		if(UserData.isSharingIllust(boyFriend, sharingEpisode, SNS_SHARING_TYPE.INSTAGRAM)){
			instaBtn.gameObject.SetActive(false);
		}
		else{
			instaBtn.gameObject.SetActive(true);
			instaBtn.onClick.RemoveAllListeners();
			// ResetSuccessAction is called before InstaReward is attached as the success callback
			// for this post.
			instaBtn.onClick.AddListener(() => {
				if(instaFlag)
					return;
				instaFlag = true;

				Singleton<InstagramManager>.Instance.ResetSuccessAction();
				Singleton<InstagramManager>.Instance.OnInstagramPostSuccess += InstaReward;

				if(sharingEpisode == EPISODE.Nomal_Ending){
					Singleton<InstagramManager>.Instance.InstagramPostSend(Localization.GetString("Label_271") + DevInfo.ShortPath, Resources.Load<Texture2D>("ShareImage/share_00"));
				}
				else{
					// Text key and image index both add sharingImgIdx*4 to the character index;
					// for character 2 on a Date that gives Label_221 and share_6.
					Singleton<InstagramManager>.Instance.InstagramPostSend(Localization.GetString(string.Format("Label_2{0}", ds.intData_1 + 15 + (sharingImgIdx * 4))) + DevInfo.ShortPath, Resources.Load<Texture2D>(string.Format("ShareImage/share_{0}", ds.intData_1 + (sharingImgIdx * 4))));
				}
			});
		}
	}

	/// <summary>
	/// InstagramManager calls this with the post result. Success records the share so the button
	/// stays hidden on later opens, grants the gold and refreshes; failure only shows a notice.
	/// Either way the flag is cleared so another attempt can start.
	/// </summary>
	public void InstaReward(bool _success){
		if(_success){
			UserData.SetSharingIllust(boyFriend, sharingEpisode, SNS_SHARING_TYPE.INSTAGRAM);
			SoundManager.Instance.PlayUISfx("BUTTON_5");
			instaBtn.gameObject.SetActive(false);
			
			Singleton<CoinManager>.Instance.GetCoin(Values.IllustSharingGold, true);
			Singleton<NoticePopup>.Instance.PopupNotice(string.Format("<color=#FFE970FF>\"{0}골드\"</color>{1}", Values.IllustSharingGold, Localization.GetString("Label_72")));
			RefreshLayer();
		}
		else{
			Singleton<NoticePopup>.Instance.PopupNotice(Localization.GetString("Label_273"));
		}

		instaFlag = false;
	}

	/// <summary>
	/// Switches the UI group between shown and hidden; while hidden its elements also stop
	/// receiving raycasts.
	/// </summary>
	public void UI_OnOff(){
		if(uiGroup.alpha == 1){
			uiGroup.alpha = 0;
			uiGroup.blocksRaycasts = false;
		}
		else{
			uiGroup.alpha = 1;
			uiGroup.blocksRaycasts = true;
		}
	}

	public override void RefreshLayer()
	{
		base.RefreshLayer();

		if(UserData.isSharingIllust(boyFriend, sharingEpisode, SNS_SHARING_TYPE.INSTAGRAM)){
			instaBtn.gameObject.SetActive(false);
		}
		else{
			instaBtn.gameObject.SetActive(true);
		}
	}


	/// <summary>
	/// Per tap: the first toggles the UI off at once, the second fades in bg_(99+7k), the third
	/// fades back to bg_(98+7k) and then restores the UI; k is the character index.
	/// </summary>
	public void SpriteSwapAnimation(){
		if(isPlaying){
			return;
		}
		isPlaying = true;

		// This step ends at once, so the guard is released here rather than in SpriteSwapComplete.
		if(animationIdx == 0){
			animationIdx ++;
			UI_OnOff();
			isPlaying = false;
		}
		else if(animationIdx == 1){
			animationIdx ++;
			SpriteSwapAnimation(string.Format("bg_{0}", 99 + ((int)boyFriend * 7)));
		}
		else if(animationIdx == 2){
			animationIdx = 0;
			SpriteSwapAnimation(string.Format("bg_{0}", 98 + ((int)boyFriend * 7)));
		}
	}

	private void SpriteSwapAnimation(string _bg){
		// The overlay starts transparent and fades to full alpha over one second on top of the
		// current image.
		animationIllust.color = new Color(1, 1, 1, 0f);
		animationIllust.enabled = true;
		animationIllust.sprite = Singleton<rBundleManager>.Instance.getObject(_bg, typeof(Sprite)) as Sprite;

		iTween.ColorTo(animationIllust.gameObject, iTween.Hash("alpha", 1f, "time", 1f, "easetype", iTween.EaseType.easeInOutSine,
			"oncompletetarget", gameObject, "oncomplete", "SpriteSwapComplete"));
	}

	/// <summary>
	/// animationIdx is already advanced when this runs, so 0 means the cycle has just returned to
	/// its start and the UI comes back. The faded sprite is copied into the base image before the
	/// overlay is hidden.
	/// </summary>
	private void SpriteSwapComplete(){
		if(animationIdx == 0){
			UI_OnOff();
		}

		illust.sprite = animationIllust.sprite;
		animationIllust.enabled = false;
		isPlaying = false;
	}

	public override void EndLayer()
	{
		// Replay mode closes normally; otherwise closing swaps scenes the same way the back button
		// does.
		if(isReplay){
			base.EndLayer();
		}
		else{
			if(sharingEpisode == EPISODE.EP_7_Selection){
				BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "DiaryScene");
			}
			else if(sharingEpisode == EPISODE.Date){
				BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "DiaryScene");
			}
			else if(sharingEpisode == EPISODE.Happy_Ending || sharingEpisode == EPISODE.Nomal_Ending){
				BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "MainScene");
			}
			else{
				BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "DiaryScene");
			}
		}
	}
}
