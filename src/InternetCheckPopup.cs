/// <summary>
/// Popup with the back key disabled: Retry checks reachability and either moves from the download
/// scene to MainScene or closes itself and refreshes server time; with no connection it shows a
/// notice.
/// </summary>
public class InternetCheckPopup : Layer
{
	public override void StartLayer(DataStruct ds)
	{
		base.StartLayer(ds);
		backKeyEnable = false;
	}

	public void Quit(){
		UnityEngine.Application.Quit();
	}

	public void Retry(){
		if(UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable){
			if(BCSceneManager.Instance.CurrentScene().name == "ResourceDownloadScene"){
				BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "MainScene");
			}
			else{
				backKeyEnable = true;
				BackBtn();
				Singleton<TimeManager>.Instance.RefreshServerTime();
			}
		}
		else{
			Singleton<NoticePopup>.Instance.PopupNotice("인터넷 연결에 실패했습니다. 다시 시도해주세요.");
		}
	}
}
