/*
 * Shows the download size passed in stringData_1 as megabytes, and lets the player either open the
 * download scene or quit the app.
 */
using UnityEngine;
using UnityEngine.UI;

public class DownloadCheckPopup : Layer 
{
    [SerializeField]
    private Text fileSize;

    public override void StartLayer(DataStruct ds)
    {
        base.StartLayer(ds);
        fileSize.text = string.Format("다운로드 크기 : {0}MB", ds.stringData_1);
    }

    public void DownLoadBtn()
    {
        BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "ResourceDownloadScene", null);
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
