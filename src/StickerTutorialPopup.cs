/*
 * Marks the sticker tutorial as seen in UserData whenever this popup opens.
 */
using UnityEngine;

public class StickerTutorialPopup : Layer
{
	public override void StartLayer (DataStruct ds)
	{
		base.StartLayer (ds);

		UserData.ViewStickerTutorial = true;
	}
}
