/*
 * Shows a spin-off note for the boy character given by ds.intData_1, with a button that closes the
 * popup and opens that character's page through MyPageTab.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpinOffPopup : Layer
{
	public Text title;
	public Text memo;
	public Text ps;
	public Button goHisPageBtn;
	public Image characterSketch;

	private MovePanel movePanel;
	private MyPageTab myPageTab;

	private Vector2[] pos = new Vector2[]{new Vector2(-155,90),new Vector2(-110,90),new Vector2(-160,90),new Vector2(-150,71)};

	public override void StartLayer (DataStruct ds)
	{
		base.StartLayer (ds);

		// Both lookups use GameObject.Find each time the popup opens, so active objects named
		// CommonBtns and MovePanel must exist.
		myPageTab = GameObject.Find ("CommonBtns").GetComponent<MyPageTab> ();
		movePanel = GameObject.Find ("MovePanel").GetComponent <MovePanel>();

		title.text = string.Format("\'{0}\'{1}", Strings.GetCharacterName((CharacterType)ds.intData_1), Localization.GetString("Label_87"));
		memo.text = Localization.GetString(string.Format("Label_{0}", 87+ds.intData_1));
		ps.text = Localization.GetString(string.Format("Label_{0}", 91+ds.intData_1));
		characterSketch.sprite = Resources.Load<Sprite> (string.Format ("CharacterSketch/b{0}_0_off", ds.intData_1));
		// pos is indexed with intData_1 - 1, so only values 1 to 4 have an entry; for example, 1
		// gives (-155, 90).
		characterSketch.rectTransform.anchoredPosition = pos[ds.intData_1-1];

		goHisPageBtn.onClick.RemoveAllListeners ();
		goHisPageBtn.onClick.AddListener (() => {
			GoHisPage ((CharacterType)ds.intData_1);
		});
	}

	public void GoHisPage(CharacterType _type)
	{
		// The popup closes before the panel moves, and lockCharacterTap is set before
		// HisPageBtnFunc runs.
		BackBtn ();
		movePanel.RightToLeftMain ();
		UserData.LastSelectHisPageCharacter = _type;
		myPageTab.rightPanelController.hisPage.lockCharacterTap = true;
		myPageTab.HisPageBtnFunc ();
	}
}
