using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks the player to follow a social page; gold is paid when the app regains focus after the link
/// was opened.
/// </summary>
public class SNSCheckPopup : Layer
{
	[SerializeField]
	private Text ment;
	[SerializeField]
	private Text desc;
	[SerializeField]
	private Image characterImg;
	[SerializeField]
	private Button eventBtn;

	private TYPE type;
	private bool linkOpened;

	public override void StartLayer (DataStruct ds)
	{
		base.StartLayer (ds);
		// intData_1 is 0 to 3 in the switch order below and picks the sprite (popup_c_b1 to b4),
		// the desc label (183 to 186) and the ment label (179 to 182).
		type = (TYPE)ds.intData_1;
		linkOpened = false;

		characterImg.sprite = Resources.Load<Sprite>(string.Format("UI/popup_c_b{0}", ds.intData_1+1));
		desc.text = Localization.GetString (string.Format ("Label_{0}", 183 + ds.intData_1));
		ment.text = Localization.GetString (string.Format ("Label_{0}", 179 + ds.intData_1));

		eventBtn.onClick.RemoveAllListeners ();

		switch (ds.intData_1) {
		case 0:
			eventBtn.onClick.AddListener (() => {
				// Facebook
				Application.OpenURL(DevInfo.FacebookURL);
				// Set only after the external page is opened, so focus returning for any other
				// reason pays nothing.
				linkOpened = true;
			});
			break;

		case 1:
			eventBtn.onClick.AddListener (() => {
				// Instagram
				Application.OpenURL(DevInfo.InstagramURL);
				linkOpened = true;
			});
			break;

		case 2:
			eventBtn.onClick.AddListener (() => {
				// Twitter
				Application.OpenURL(DevInfo.TwitterURL);
				linkOpened = true;
			});
			break;

		case 3:
			eventBtn.onClick.AddListener (() => {
				// Youtube
				Application.OpenURL(DevInfo.YoutubeURL);
				linkOpened = true;
			});
			break;
		}
	}

	/// <summary>
	/// Pays when focus comes back with linkOpened set, with no check that the page was actually followed.
	/// </summary>
	private void OnApplicationFocus(bool focus)
	{
		if(focus && linkOpened)
		{
			Singleton<CoinManager>.Instance.GetCoin(Values.SNSPrice, true);
			// BackBtn closes the popup; linkOpened is never reset here, so this class relies on the
			// closed popup getting no further focus events.
			BackBtn();
			Singleton<NoticePopup>.Instance.PopupNotice(string.Format (Localization.GetString ("Label_188"), Values.SNSPrice));
		}
	}
}
