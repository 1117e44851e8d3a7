/*
 * Fills one character's progress row from the ratio of love points to that character's target,
 * capped at 1 for the slider and shown as a percent.
 */
using UnityEngine;
using UnityEngine.UI;

public class HisMindBoyBox : MonoBehaviour
{
	public CharacterType chaType;

	public Text stateText;
	public Text percentText;
	public Slider slider;

	public void SetUI(){
		float point = (float)UserData.GetLovePoint(chaType) / (float)Values.GetHisMindPoint(chaType);
		if(point >= 1.0f){
			point = 1.0f;
			stateText.text = Localization.GetString("Label_100");
			percentText.color = CommonFunc.GetColor("D35C55FF");
		}
		else{
			stateText.text = Localization.GetString("Label_101");
			percentText.color = CommonFunc.GetColor("6D6363FF");
		}

		slider.value = point;
		// The int cast truncates, so a ratio of 0.999 shows as 99%.
		percentText.text = string.Format("{0}%",(int)(point*100));
	}

}
