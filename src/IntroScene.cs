/*
 * Title intro scene: it starts background music and exposes methods for UI or animation events to
 * play a picture sound effect or replace the scene with MainScene.
 */
using UnityEngine;

public class IntroScene : BCScene
{

	void Start () {
        SoundManager.Instance.PlayBGM("1");
	}

	public void ChangeMainScene()
	{
		BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "MainScene");
	}

	public void PictureSoundPlay()
	{
		SoundManager.Instance.PlaySfx("4", 0.75f);
	}
}
