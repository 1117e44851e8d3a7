/*
 * Shows the daily mission list. StartLayer refreshes every MissionBox and starts a coroutine that
 * redraws the time left until midnight every 0.25 seconds until EndLayer stops it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TodoListPopup : Layer
{
	public MissionBox[] missionBox;
	[SerializeField]
	private Text missionTimeCheck;

	private Coroutine timeCheckCoroutine;

	public override void StartLayer (DataStruct ds)
	{
		base.StartLayer (ds);

		timeCheckCoroutine = StartCoroutine (timeCheck ());

		for(int i=0; i<missionBox.Length; i++)
		{
			missionBox [i].Refresh ();
		}
	}

    public override void EndLayer()
    {
        base.EndLayer();

        // This stops the loop through the handle saved by StartLayer, so each opening's coroutine
        // is stopped when the popup ends.
        StopCoroutine(timeCheckCoroutine);
    }

	IEnumerator timeCheck()
	{
		while(true)
		{
			// Each part is zero-padded; for example, 1 h 5 min 9 s shows as [01:05:09].
			missionTimeCheck.text = string.Format (Localization.GetString ("Label_97"), string.Format ("[{0}:{1}:{2}]",
                Singleton<TimeManager>.Instance.remainMidnightTime.Hours.ToString("00"),
                Singleton<TimeManager>.Instance.remainMidnightTime.Minutes.ToString("00"),
                Singleton<TimeManager>.Instance.remainMidnightTime.Seconds.ToString("00")));

			yield return new WaitForSeconds (0.25f);
		}
	}
}
