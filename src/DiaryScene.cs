/*
 * Runs the diary scene. Awake finds the sticker component and caches the right panel's page
 * objects. Start picks background music and the panel slide offset from the recorded start point,
 * then queues a package offer layer and runs the queued layer actions. RefreshScene pulls coin,
 * shop, story and tab state into whichever pages are active. EndScene drops queued layer actions
 * before replacing the scene with MainScene. The static use field lets other code reach the
 * UseSticker found in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiaryScene : BCScene
{
	public CoinPlusBtn coinPlusBtn;
	public MyPageAnimator myPageAnimator;
	public HisPage hisPage;
	public static UseSticker use;
	public CommonBtns btns;
	public LeftCommonBtns leftCommonBtns;
    public RectTransform movePanel;
	static System.Action sn;

	void Awake () {
		// GameObject.Find only finds an active object with this exact name, so the scene must
		// contain an active UseSticker object before GetComponent is called on the result.
		use = GameObject.Find("UseSticker").GetComponent<UseSticker>();
		// RefreshScene updates the pages the right panel shows.
		myPageAnimator = leftCommonBtns.myPageTab.rightPanelController.myPageAnimator;
		hisPage = leftCommonBtns.myPageTab.rightPanelController.hisPage;
		// The panel that DatePopup and SpinOffPopup slide, found by the same name.
		movePanel = (RectTransform)GameObject.Find("MovePanel").GetComponent<MovePanel>().transform;
	}

	void Start () {
		// A MyPage start plays one of two tracks depending on FirstStartMyPage. Any other start
		// point plays a third track.
		if(UserData.DiaryStartPoint == StartPoint.MyPage)
        {
            if(UserData.FirstStartMyPage)
            {
                SoundManager.Instance.PlayBGM("2");
            }
            else
            {
                SoundManager.Instance.PlayBGM("3");
            }
            
        }
		else
		{
			SoundManager.Instance.PlayBGM("4");
        }

        // The panel is placed at x -360 for a MyPage start and at +360 otherwise. Either way the
        // start point is reset to Diary, so the next load takes the +360 path unless a caller sets
        // MyPage again.
        if(UserData.DiaryStartPoint == StartPoint.MyPage)
        {
            movePanel.anchoredPosition = new Vector2(-360f, 0);
            UserData.DiaryStartPoint = StartPoint.Diary;
        }
        else
        {
            movePanel.anchoredPosition = new Vector2(360f, 0);
            UserData.DiaryStartPoint = StartPoint.Diary;
        }

        if (!UserData.TodayPackageCheck)
		{
			// The offer is queued unless the user owns both the premium and the all package.
			// Owning only one of them still queues it.
			if(!(UserData.HaveProduct(ProductType.PREMIUM_PACKAGE) && UserData.HaveProduct(ProductType.ALL_PACKAGE)))
			{
				Singleton<LayerManager>.Instance.PushOrderAction(()=>
				{
					Singleton<LayerManager>.Instance.UseLayer(LayerType.PACKAGE, new DataStruct());
				});
			}
		}

		// Runs the queued order actions, including the package layer pushed just above.
		Singleton<LayerManager>.Instance.ExecuteOrderAction();
	}

	public void ExecutePackageLayer()
	{
		Singleton<LayerManager>.Instance.UseLayer(LayerType.PACKAGE, new DataStruct());
	}


    public override void RefreshScene()
    {
        base.RefreshScene();

		coinPlusBtn.Refresh();

		// Each page is refreshed only while its GameObject is active, so hidden pages keep stale
		// data until the next refresh.
		if(hisPage.gameObject.activeSelf)
		{
			hisPage.RefreshShop();
			hisPage.RefreshStoryBtn();
		}

		if(myPageAnimator.gameObject.activeSelf)
		{
			myPageAnimator.SetGirlShopUI();
		}

        if(myPageAnimator.gameObject.activeSelf)
        {
            myPageAnimator.Refresh();
        }
		leftCommonBtns.Refresh();
		btns.ToggleInit();
    }

	public void CheckSelectPoint()
	{
		Singleton<LayerManager>.Instance.UseLayer(LayerType.HIS_MIND, new DataStruct());
	}

	public override void EndScene()
	{
		base.EndScene();

		// Queued order actions are cleared here so none of them carries into MainScene.
		Singleton<LayerManager>.Instance.ClearOderAction();
        BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "MainScene");
    }

	public void UseCheatLayer()
	{
	}
}
