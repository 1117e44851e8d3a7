using System;
using System.Collections;
using Day7SDK;
using UnityEngine;
using UnityEngine.Networking;

public class TimeManager : Singleton<TimeManager>
{
    /// <summary>
    /// Server endpoint that returns the current time as JSON; the time string is read from its
    /// "desc" field.
    /// </summary>
    private static readonly string           dateJasonUrl              = "http://coupon.timeserver.example/becomeCoupon/init/getCurrentTime.ctv";
    private                 Coroutine        timeCoroutine             = null;
    /// <summary>
    /// Holds default(DateTime) until the first successful fetch, and keeps its last value when a
    /// fetch fails.
    /// </summary>
    public                  DateTime         nowTime;
    private                 DateTime         nowTimeReceivedAt;
    public                  TimeSpan remainMidnightTime
    {
        get
        {
            TimeSpan sinceReceived;

            DateTime serverTime = System.Convert.ToDateTime(nowTime.ToString());

            // Adding the local time passed since nowTime arrived onto nowTime gives the current
            // moment on the server's time line.
            sinceReceived = DateTime.Now.Subtract(nowTimeReceivedAt);
            
            TimeSpan remainTime = UserData.MidNight == string.Empty ? TimeSpan.Zero : System.Convert.ToDateTime(UserData.MidNight) - serverTime.AddSeconds(sinceReceived.TotalSeconds);

            // Once the stored midnight has passed, or none is stored yet, a fetch is started; that
            // fetch stores the first midnight, or runs the daily reset and moves the midnight on.
            if (remainTime <= TimeSpan.Zero)
                timeCoroutine = StartCoroutine(GetTime());
            
            return remainTime;
        }
    }

    private IEnumerator Start()
    {
        yield return new WaitForSeconds(2f);
        yield return timeCoroutine = StartCoroutine(GetTime());
    }

    private IEnumerator GetTime()
    {
        var www = new WWW(dateJasonUrl);
        
        do
        {
            yield return null;
        } while (!www.isDone);
        
        // Without the server time the player is asked to retry (InternetCheckPopup.Retry fetches again).
        if (www.error != null)
        {
            www.Dispose();
            Singleton<LayerManager>.Instance.UseLayer(LayerType.INTERNET_CHECK, new DataStruct());
            yield break;
        }

        {
            var jsonText = www.text;
            www.Dispose();
            JSONObject json = new JSONObject(jsonText);

            nowTime = System.Convert.ToDateTime(json.GetField("desc").str);
            nowTimeReceivedAt = DateTime.Now;
            
            // First run: only store the next midnight, with no daily reset.
            if (UserData.MidNight == string.Empty)
            {
                UserData.MidNight = new DateTime(nowTime.Year, nowTime.Month, nowTime.Day).AddDays(1).ToString();
            }
            else
            {
                // The new midnight is always the day after nowTime, so one crossing resets once.
                // Example: a server time of 23:10 on the 5th stores 00:00 on the 6th.
                if (nowTime >= System.Convert.ToDateTime(UserData.MidNight.ToString()))
                {
                    UserData.MidNight = new DateTime(nowTime.Year, nowTime.Month, nowTime.Day).AddDays(1).ToString();
                    UserData.DailyReset();
                }
            }
        }
    }
    
    public void RefreshServerTime()
    {
        // Stop any running fetch so that only one writes nowTime and MidNight at a time.
        if (timeCoroutine != null)
        {
            StopCoroutine(timeCoroutine);
            timeCoroutine = null;
        }

        timeCoroutine = StartCoroutine(GetTime());
    }
    
    private void OnApplicationFocus(bool focus)
    {
        // Time passes while the app is in the background, so the server time is fetched again when
        // focus returns.
        if (focus)
        {
            if (timeCoroutine != null)
            {
                StopCoroutine(timeCoroutine);
                timeCoroutine = null;
            }

            timeCoroutine = StartCoroutine(GetTime());
        }
    }
}
