using SA.Common.Pattern;
using System;
using UnityEngine;

public class InstagramManager : Singleton<InstagramManager>
{
	/// <summary>
	/// 인스타그램 포스팅 결과
	/// </summary>
	public Action<bool> OnInstagramPostSuccess = null;

	public void ResetSuccessAction()
	{
		OnInstagramPostSuccess = null;
	}

	/// <summary>
	/// Subscribes for each post; OnPostingComplete unsubscribes, so the listener stays attached
	/// only while a post is pending.
	/// </summary>
	public void InstagramPostSend(string message, Texture2D tex = null)
	{
        // 인스타 그램 결과 받을 이벤트 함수 연결
        AndroidInstagramManager.OnPostingCompleteAction += OnPostingComplete;

        // 받아온 텍스쳐 인자로 전달해줌.
        AndroidInstagramManager.Instance.Share(tex, message);
	}

	private void OnPostingComplete(InstagramPostResult result)
	{
		// Cleared on every result, success or failure.
		UserData.instaFlag = false;

		// 인스타 그램 결과 받을 이벤트 함수 연결 해제
		AndroidInstagramManager.OnPostingCompleteAction -= OnPostingComplete;
		
		if (result == InstagramPostResult.ok) {
			// 인스타그램 업로드 성공
			if(OnInstagramPostSuccess != null)
				OnInstagramPostSuccess(true);
		}
		else 
		{
			// 인스타그램 업로드 실패
			if(OnInstagramPostSuccess != null)
				OnInstagramPostSuccess(false);
		}
	}
}
