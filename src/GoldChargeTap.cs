/*
 * Toggles one tab: its content shows and its button takes the on sprite only when the given index
 * equals this tab's enum value, which SetUI returns.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldChargeTap : MonoBehaviour
{
	public enum TapType
	{
		Package = 0, GOLD_CHARGE = 1, GOLD_EVENT = 2
	}
	public TapType tapType;
	public GameObject go;
	public Button btn;

	public bool SetUI(int _type) {
		bool getFocus = (int)tapType == _type;
		go.SetActive(getFocus);

		if (getFocus) {
			btn.image.sprite = Resources.Load<Sprite>("UI/tap_p12_01_on");
		} else {
			btn.image.sprite = Resources.Load<Sprite>("UI/tap_p12_01_off");
		}

		return getFocus;
	}
}
