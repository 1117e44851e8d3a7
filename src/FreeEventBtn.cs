/*
 * Drives one social-media reward button, using a flag stored per event type in
 * SecurityPlayerPrefs. SetState shows the onObj set once the reward is claimed and the offObj set
 * before that. The first press records the claim and opens the SNS_CHECK layer with the event
 * type; later presses open that network's page.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeEventBtn : MonoBehaviour
{
    public TYPE eventType;
    public GameObject[] onObj;
    public GameObject[] offObj;
    private Text rewardText;
    private System.Action rewardAction;
    private int rewardPoint = Values.SNSPrice;

    /// <summary>
    /// Stored under "{eventType}_FreeEventBtn", e.g. "FACEBOOK_FreeEventBtn". An unset key reads as
    /// false, and buttons that share an eventType share the flag.
    /// </summary>
    public bool getReward
    {
        get
        {
            return SecurityPlayerPrefs.GetBool(string.Format("{0}_{1}", eventType.ToString(), "FreeEventBtn"), false);
        }
        set
        {
            SecurityPlayerPrefs.SetBool(string.Format("{0}_{1}", eventType.ToString(), "FreeEventBtn"), value);
        }
    }

    /// <summary>
    /// InitColor runs before the first Text child is found and given the reward amount. SetState
    /// runs last so the right object set shows from the start.
    /// </summary>
    private void Awake()
    {
        InitColor();
        rewardText = this.GetComponentInChildren<Text>();
        rewardText.text = rewardPoint.ToString();
        SetState();
    }

    public void SetState()
    {
        if(getReward)
        {
            for (int i = 0; i < offObj.Length; i++)
            {
                offObj[i].SetActive(false);
            }
            for (int i = 0; i < onObj.Length; i++)
            {
                onObj[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < offObj.Length; i++)
            {
                offObj[i].SetActive(true);
            }
            for (int i = 0; i < onObj.Length; i++)
            {
                onObj[i].SetActive(false);
            }
        }
    }

    public void BtnFunc()
    {
        SoundManager.Instance.PlayUISfx("BUTTON_19", 0.35f);
        if(getReward)
        {
            switch(eventType)
            {
                case TYPE.FACEBOOK:
                    Application.OpenURL(DevInfo.FacebookURL);
                    break;
                case TYPE.INSTAGRAM:
                    Application.OpenURL(DevInfo.InstagramURL);
                    break;
                case TYPE.TWITTER:
                    Application.OpenURL(DevInfo.TwitterURL);
                    break;
                case TYPE.YOUTUBE:
                    Application.OpenURL(DevInfo.YoutubeURL);
                    break;
            }
        }
        else
        {
            // The claim is stored and shown before the SNS_CHECK layer opens, and nothing here
            // clears it afterwards.
            getReward = true;
            SetState();
            Singleton<LayerManager>.Instance.UseLayer(LayerType.SNS_CHECK, new DataStruct((int)eventType, 0, string.Empty, string.Empty));
        }
    }

    /// <summary>
    /// Marks the reward claimed and refreshes the objects, without opening any layer.
    /// </summary>
    public void Reward()
    {
        getReward = true;
        SetState();
    }

    /// <summary>
    /// Recolors every child Text found now with the CommonFunc color and makes every child Image
    /// fully transparent white.
    /// </summary>
    public void InitColor()
    {
        Text[] texts = this.GetComponentsInChildren<Text>();

        foreach (Text t in texts)
        {
            t.color = CommonFunc.GetColor("58300A00");
        }

        Image[] images = this.GetComponentsInChildren<Image>();

        foreach(Image i in images)
        {
            i.color = new Color(1f, 1f, 1f, 0f);
        }
    }
}
