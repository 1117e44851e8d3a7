/*
 * Top bar that shows one of three panels: episode, coin charge or left-episode. Awake hides all
 * three and places the bar at y 680. ChangeUI waits for the delay and then runs a transition. The
 * visible panel fades out while the bar slides up to 680, then the target fades in while the bar
 * slides down to 600. Raycasts on the target are enabled only after its fade ends. UseFreeCharge
 * opens one of four offerwalls by index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StoryTopUI : MonoBehaviour
{
    public Text titleText;
    public CanvasGroup coinChargeUI;
    public CanvasGroup episodeUI;
    public CanvasGroup leftEpisodeUI;
    public RectTransform thisRectTrans;

    public enum State
    {
        NONE,
        EPISODE_UI,
        COIN_CHARGE_UI,
        LEFT_EPISODE_UI,
    }
    /// <summary>
    /// Records which panel was last faded in. It is NONE at start and after LEFT_EPISODE_UI, which
    /// makes the next change skip the fade-out step.
    /// </summary>
    public State currentState;

    private void Awake()
    {
        coinChargeUI.alpha = 0f;
        coinChargeUI.blocksRaycasts = false;

        episodeUI.alpha = 0f;
        episodeUI.blocksRaycasts = false;

        leftEpisodeUI.alpha = 0f;
        leftEpisodeUI.blocksRaycasts = false;

        thisRectTrans.anchoredPosition = new Vector2(0f, 680f);

        if (!Day7ADLib.Instance.isUseDay7Ad())
        {
            coinChargeUI.blocksRaycasts = false;
            coinChargeUI.alpha = 0f;
        }
    }

    /// <summary>
    /// Every call starts its own coroutine. Nothing cancels one that is already running, so calls
    /// made close together overlap.
    /// </summary>
    public void ChangeUI(State _state, float _delay = 0f)
    {
		StartCoroutine(ChangeUICo(_state, _delay));
	}
	private IEnumerator ChangeUICo(State _state, float _delay = 0f)
	{
		yield return new WaitForSeconds(_delay);
		// Raycasts stay blocked on every panel during the transition, so nothing can be tapped
		// mid-fade.
		coinChargeUI.blocksRaycasts = false;
		episodeUI.blocksRaycasts = false;
		leftEpisodeUI.blocksRaycasts = false;

		// The left-episode panel is snapped hidden, without a fade, for any target state.
		leftEpisodeUI.alpha = 0f;

		if (_state.Equals(State.EPISODE_UI))
		{
			// When a panel is visible (this one too), it fades out and the bar slides up before
			// the new panel comes in. From NONE it slides straight down.
			if (!currentState.Equals(State.NONE))
			{
				// Selects the panel to fade out. An episode panel already showing fades itself
				// out; otherwise the coin panel fades. For example, going from COIN_CHARGE_UI to
				// EPISODE_UI fades the coin panel.
				bool shown = currentState.Equals(State.EPISODE_UI);
				// ValueTo changes no property itself. Each step calls the named method on this
				// object, which writes the alpha, so renaming those methods breaks the fade.
				iTween.ValueTo((shown ? episodeUI : coinChargeUI).gameObject, iTween.Hash("from", 1f,
					"to", 0f,
					"time", 0.25f,
					"onupdatetarget", gameObject,
					"onupdate", shown ? "OnUpdateEpisodeUI" : "OnUpdateCoinChargeUI",
					"easeType", iTween.EaseType.easeInOutSine
					));
				iTween.MoveTo(gameObject, iTween.Hash(
					"y", 680f,
					"islocal", true,
					"time", 0.25f,
					"easetype", iTween.EaseType.easeInOutSine
					));
				// The wait matches the 0.25 s tween time, so the fade-in starts only after the
				// fade-out ends.
				yield return new WaitForSeconds(0.25f);
			}

			iTween.ValueTo(episodeUI.gameObject, iTween.Hash("from", 0f,
				"to", 1f,
				"time", 0.25f,
				"onupdatetarget", gameObject,
				"onupdate", "OnUpdateEpisodeUI",
				"easeType", iTween.EaseType.easeInOutSine
				));
			iTween.MoveTo(gameObject, iTween.Hash(
				"y", 600f,
				"islocal", true,
				"time", 0.25f,
				"easetype", iTween.EaseType.easeInOutSine
				));
			currentState = State.EPISODE_UI;
			yield return new WaitForSeconds(0.25f);
			// Input is enabled only after the fade-in time has passed.
			episodeUI.blocksRaycasts = true;
		}
		else if (_state.Equals(State.COIN_CHARGE_UI))
		{
			// Mirrors the episode branch with the roles of the two panels swapped.
			if (!currentState.Equals(State.NONE))
			{
				bool shown = currentState.Equals(State.COIN_CHARGE_UI);
				iTween.ValueTo((shown ? coinChargeUI : episodeUI).gameObject, iTween.Hash("from", 1f,
					"to", 0f,
					"time", 0.25f,
					"onupdatetarget", gameObject,
					"onupdate", shown ? "OnUpdateCoinChargeUI" : "OnUpdateEpisodeUI",
					"easeType", iTween.EaseType.easeInOutSine
					));
				iTween.MoveTo(gameObject, iTween.Hash(
					"y", 680f,
					"islocal", true,
					"time", 0.25f,
					"easetype", iTween.EaseType.easeInOutSine
					));
				yield return new WaitForSeconds(0.25f);
			}

			iTween.ValueTo(coinChargeUI.gameObject, iTween.Hash("from", 0f,
				"to", 1f,
				"time", 0.25f,
				"onupdatetarget", gameObject,
				"onupdate", "OnUpdateCoinChargeUI",
				"easeType", iTween.EaseType.easeInOutSine
				));
			iTween.MoveTo(gameObject, iTween.Hash(
				"y", 600f,
				"islocal", true,
				"time", 0.25f,
				"easetype", iTween.EaseType.easeInOutSine
				));
			currentState = State.COIN_CHARGE_UI;
			yield return new WaitForSeconds(0.25f);
			coinChargeUI.blocksRaycasts = true;
		}
		else if (_state.Equals(State.LEFT_EPISODE_UI))
		{
			// Everything is set at once, with no tween, and the bar is not moved. Setting NONE
			// makes the next episode or coin change slide straight in.
			currentState = State.NONE;
			coinChargeUI.alpha = 0f;
			episodeUI.alpha = 0f;
			leftEpisodeUI.blocksRaycasts = true;
			leftEpisodeUI.alpha = 1f;
		}
	}

    /// <summary>
    /// Indices 0 to 3 open the matching offerwall. Any other index plays only the sound.
    /// </summary>
    public void UseFreeCharge(int _idx)
    {
        SoundManager.Instance.PlayUISfx("BUTTON_19");

        if (_idx.Equals(0))
            Day7OfferwallAds.Instance.ShowOfferwall1();
        else if (_idx.Equals(1))
            Day7OfferwallAds.Instance.ShowOfferwall2();
        else if (_idx.Equals(2))
            Day7OfferwallAds.Instance.ShowOfferwall3();
        else if (_idx.Equals(3))
            Day7OfferwallAds.Instance.ShowOfferwall4();
    }

    /// <summary>
    /// Called by iTween through the "onupdate" name with the tweened value, which runs from 0 to 1.
    /// </summary>
    private void OnUpdateEpisodeUI(float _dt)
    {
        episodeUI.alpha = _dt;
    }
    private void OnUpdateCoinChargeUI(float _dt)
    {
        coinChargeUI.alpha = _dt;
    }
}
