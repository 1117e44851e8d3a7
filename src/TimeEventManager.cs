using UnityEngine;

/// <summary>
/// Checks timed events when the title screen opens (MainScene.Start).
/// </summary>
public class TimeEventManager : MonoBehaviour
{
    public void CheckEvent()
    {
        // Empty: no timed event is named anywhere in the code, and the day's own reset is run by
        // TimeManager once a fetched server time passes UserData.MidNight.
    }
}
