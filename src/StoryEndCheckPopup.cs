/*
 * Confirms leaving the story. ds.intData_1 selects a CheckingType, and the yes button then
 * replaces the current scene with DiaryScene or MainScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoryEndCheckPopup : Layer
{
	[SerializeField]
	private Button yesBtn;
	[SerializeField]
	private Text tipMent;

	public override void StartLayer (DataStruct ds)
	{
		base.StartLayer (ds);

		// If intData_1 matches no CheckingType, the yes button is left with no action.
		yesBtn.onClick.RemoveAllListeners ();

		if (ds.intData_1 == (int)CheckingType.Diary)
		{
			tipMent.enabled = false;
			yesBtn.onClick.AddListener (() => {
                // For the Diary check, IsInOrder decides whether the diary starts from Diary or
                // MyPage; the MyPage check always uses MyPage.
                if(Singleton<LayerManager>.Instance.IsInOrder() == true)
                {
                    UserData.DiaryStartPoint = StartPoint.Diary;
                }
                else
                {
                    UserData.DiaryStartPoint = StartPoint.MyPage;
                }
                
				BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "DiaryScene", null);
			});
		}
		else if (ds.intData_1 == (int)CheckingType.MyPage)
		{
			tipMent.enabled = true;
			yesBtn.onClick.AddListener (() => {
				UserData.DiaryStartPoint = StartPoint.MyPage;
				BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "DiaryScene", null);
			});
		}
		else if (ds.intData_1 == (int)CheckingType.Main)
		{
            tipMent.enabled = false;
			yesBtn.onClick.AddListener (() => {
				BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "MainScene", null);
			});
		}
	}
}
