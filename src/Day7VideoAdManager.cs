using UnityEngine;
using System.Collections;
using System;
using GoogleMobileAds.Api;

/// <summary>
/// Keeps one rewarded video loaded. The reward is raised only after the user has earned it and
/// closed the ad.
/// </summary>
public class Day7VideoAdManager : Singleton<Day7VideoAdManager> {

	// Video Ad
	public RewardBasedVideoAd mRewardBasedVideo;

	// 영상광고 보상 액션
	public event Action Day7VideoAdFinished;

	// 영상광고 보상 Flag
	private bool rewardFlag = false;

	// 영상 광고 init 플래그
	private bool mRewardBasedIsInitialized = false;

	// 영상 광고 보상받기.
	private bool mVideoAdRewardFlag = false;

	void Start()
	{
		RequestRewardBasedVideo ();
	}

	/// <summary>
	/// rewardFlag is set inside the ad callback and consumed here, so the reward coroutine starts
	/// from Unity's update loop.
	/// </summary>
	void Update()
	{
		// 영상광고 끝났음!
		if (rewardFlag) {
			rewardFlag = false;
			StartCoroutine (DelayVideoAdReward());
		}
	}

	public void ResetAction()
	{
		this.Day7VideoAdFinished = null;
	}

	private void RequestRewardBasedVideo()
	{
		mRewardBasedVideo = RewardBasedVideoAd.Instance;

		// Handlers are attached only once; later calls just load a new ad.
		if (mRewardBasedIsInitialized == false) 
		{
			// Called when an ad request has successfully loaded.
			mRewardBasedVideo.OnAdLoaded += OnRewardBasedVideoLoaded;
			// Called when an ad request failed to load.
			mRewardBasedVideo.OnAdFailedToLoad += OnRewardBasedVideoFailedToLoad;
			// Called when an ad is shown.
			mRewardBasedVideo.OnAdOpening += OnRewardBasedVideoOpened;
			// Called when the ad starts to play.
			mRewardBasedVideo.OnAdStarted += OnRewardBasedVideoStarted;
			// Called when the user should be rewarded for watching a video.
			mRewardBasedVideo.OnAdRewarded += OnRewardBasedVideoRewarded;
			// Called when the ad is closed.
			mRewardBasedVideo.OnAdClosed += OnRewardBasedVideoClosed;
			// Called when the ad click caused the user to leave the application.
			mRewardBasedVideo.OnAdLeavingApplication += OnRewardBasedVideoLeftApplication;

			mRewardBasedIsInitialized = true;
		}

		LoadRewardBasedVideo ();
	}

	private void LoadRewardBasedVideo()
	{
		var request = new AdRequest.Builder().Build();
		mRewardBasedVideo.LoadAd(request, Day7SDKSettings.Instance.VideoAdKey);
	}

	// 외부에서 영상 광고를 호출할때 사용함.
	public void ShowVideoAd()
	{
		// An ad that failed to load is asked for again, or the poller below would wait forever.
		if (!mRewardBasedVideo.IsLoaded())
			LoadRewardBasedVideo ();
		// The string form lets StopCoroutine cancel an earlier wait, so repeated calls keep a
		// single poller.
		StopCoroutine ("CheckVideoAd");
		StartCoroutine ("CheckVideoAd");
	}

	#region 잉앱크리에이티브 영상 광고 함수
	private IEnumerator CheckVideoAd()
	{
		// Polls every frame, with no timeout, until an ad is loaded.
		while(true)
		{
			// 광고 준비 되면~
			if(mRewardBasedVideo.IsLoaded())
			{
				mRewardBasedVideo.Show();
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}
	}

	public void OnRewardBasedVideoLoaded(object sender, EventArgs args)
	{
	}

	public void OnRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		UserData.isVideoClickFlag = false;
	}

	public void OnRewardBasedVideoOpened(object sender, EventArgs args)
	{
	}

	public void OnRewardBasedVideoStarted(object sender, EventArgs args)
	{
	}

	public void OnRewardBasedVideoClosed(object sender, EventArgs args)
	{
		UserData.isVideoClickFlag = false;
		// Preloads the next ad right away so a later ShowVideoAd finds it ready.
		LoadRewardBasedVideo();

		// 영상광고 보상
		if(mVideoAdRewardFlag)
		{
			// Pays out only if OnAdRewarded fired before this close; closing early pays nothing.
			mVideoAdRewardFlag = false;
			rewardFlag = true;
		}
	}

	private IEnumerator DelayVideoAdReward()
	{
		yield return new WaitForEndOfFrame();

		// With no subscriber the reward is dropped.
		if (Day7VideoAdFinished != null) 
		{
			UserData.isVideoClickFlag = false;
			Day7VideoAdFinished ();
		}
	}

	// 실제 영상 광고를 보았을 때.
	public void OnRewardBasedVideoRewarded(object sender, Reward reward)
	{
		mVideoAdRewardFlag = true;
	}

	public void OnRewardBasedVideoLeftApplication(object sender, EventArgs args)
	{
	}
	#endregion
}
