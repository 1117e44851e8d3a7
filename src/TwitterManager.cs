/*
 * Posts a message and an optional image through Twitter compose. The first call stores its
 * arguments, then logs in or reuses the existing session. OnLoginSuccess calls TwitterPostSend
 * again with the stored values. While a post is in progress, mIsPostingFlag makes new calls return
 * at once, and every login and compose callback clears it.
 */
using System;
using UnityEngine;
using SA.Common.Pattern;
using TwitterKit.Unity;

public class TwitterManager : Singleton<TwitterManager>
{
	/// <summary>
	/// 트위터 포스팅 결과
	/// </summary>
	public Action<bool> OnTwitterPostSuccess = null;

	private bool mIsTwitterAuntifivated = false;

	/// <summary>
	/// 포스팅할 메시지
	/// </summary>
	private string mShareMessage = string.Empty;

	/// <summary>
	/// 포스팅 중.
	/// </summary>
	private bool mIsPosting = false;

	/// <summary>
	/// 포스팅 중.
	/// </summary>
	private bool mIsPostingFlag = false;

	/// <summary>
	/// 포스팅할 이미지.
	/// </summary>
	private Texture2D mShareTexture = null;

	/// <summary>
	/// 트위터 세션
	/// </summary>
	private TwitterSession mSession = null;


	/// <summary>
	/// The Twitter kit is initialized in two steps, AwakeInit in Awake and then Init in Start.
	/// </summary>
	void Awake()
	{
		Twitter.AwakeInit();
	}

	void Start()
	{
		Twitter.Init();
	}


	public void ResetSuccessAction()
	{
		OnTwitterPostSuccess = null;
	}

	public void TwitterPostSend(string message, Texture2D tex = null)
	{
		// A call made while a login or compose is still pending is dropped.
		if (mIsPostingFlag)
			return;

		mIsPostingFlag = true;

		// The message and texture are kept in fields so the call made after login can still use
		// them.
		if(mIsTwitterAuntifivated == false)
		{
			mIsPosting = true;

			mShareMessage = message;

			mShareTexture = tex;

			TwitterSession session = Twitter.Session;

			if(session == null)
			{
				// API 인증이 안된 경우.
				Twitter.LogIn(OnLoginSuccess, OnLoginFail);
			}
			else
			{
				OnLoginSuccess(session);
			}
		}
		else
		{
			if(message == null)
				message = string.Empty;

			string encodeBitmap = string.Empty;

			if(tex != null)
			{
				// The texture is encoded as PNG and given to Compose as a Base64 string. Without a
				// texture an empty string is passed.
				byte[] dataPNG = tex.EncodeToPNG();
				encodeBitmap = Convert.ToBase64String(dataPNG);
			}

			Twitter.Compose(
				mSession,
				encodeBitmap,
				message,
				null,
				OnComposeSuccess,
				OnComposeFail,
				OnComposeCancle
				);
		}
	}

	private void OnLoginSuccess(TwitterSession _session)
	{
		mSession = _session;

		// The flag has to be cleared before the call below, or the guard at the top of
		// TwitterPostSend would reject the retried post.
		mIsPostingFlag = false;
		mIsTwitterAuntifivated = true;

		if(mIsPosting)
		{
			mIsPosting = false;

			this.TwitterPostSend(mShareMessage, mShareTexture);
		}
	}

	private void OnLoginFail(ApiError _error)
	{
		mIsPostingFlag = false;
		UserData.twitterFlag = false;
	}

	private void OnComposeSuccess(string _detail)
	{
		mIsPostingFlag = false;
		UserData.twitterFlag = false;

		if(OnTwitterPostSuccess != null)
			OnTwitterPostSuccess(true);
	}

	private void OnComposeFail(ApiError _error)
	{
		mIsPostingFlag = false;
		UserData.twitterFlag = false;

		if(OnTwitterPostSuccess != null)
			OnTwitterPostSuccess(false);
	}

	/// <summary>
	/// Cancelling clears the flags but does not invoke OnTwitterPostSuccess, so subscribers get no
	/// result.
	/// </summary>
	private void OnComposeCancle()
	{
		mIsPostingFlag = false;
		UserData.twitterFlag = false;
	}
}
