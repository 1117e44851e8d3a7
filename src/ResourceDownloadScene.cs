/*
 * Shows a character introduction while asset bundles download. Start hides the character and the
 * buttons, starts the rotating status line, requests the bundles for the current path and version,
 * then plays the four character slides in order before fading in the arrow buttons. OnEnable and
 * OnDisable hook the bundle manager's progress and completion events. These update the counter and
 * slider and, on success, swap the progress UI for the start button. After the intro, the arrows
 * replay NextAnimation for the neighbouring index, wrapping between 0 and 3. The start button
 * enters the story or the diary.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using TMPro;

public class ResourceDownloadScene : BCScene 
{
	public Image bg;
	public Image chaImg;
	public Image starBar;
	/// <summary>
	/// Anchored position of the character image for each index. NextAnimation indexes it with idx
	/// directly, so it needs at least four entries.
	/// </summary>
	public Vector2[] chaPos; 


	public TMP_Text downloadText;
	public Text downloadProgressText;
	public TMP_Text nameText;
	public TMP_Text ageText;
	public TMP_Text heightText;
	public TMP_Text kiddingText;
	public TMP_Text centerInfoText;

	public Button leftbtn;
	public Button rightBtn;
	public Button startBtb;

	public CanvasGroup chaObjCanvasGroup;
	public CanvasGroup btnCanvas;
	public Slider progressSlider;

    private float animationTime = 0.5f;
    int currentIdx = 0;
    bool firstShown = false;
    /// <summary>
    /// Handles to the arrow-started slide coroutines and the text coroutine. They are kept so that
    /// a new press can stop any running one first.
    /// </summary>
    Coroutine leftCo;
    Coroutine rightCo;
    Coroutine textCo;
    /// <summary>
    /// Set once the scripted intro has shown all four characters. From then on, NextAnimation hides
    /// the character instantly instead of fading it out.
    /// </summary>
    bool introDone = false;
    /// <summary>
    /// Set only by a successful download, and it ends the ChangeMent loop.
    /// </summary>
    bool downloadComplete = false;

	IEnumerator Start()
	{
		SoundManager.Instance.PlayBGM("14");
		InitText();

        chaObjCanvasGroup.alpha = 0;
        btnCanvas.alpha = 0;
        btnCanvas.blocksRaycasts = false;

		downloadText.maxVisibleCharacters = 0;

		StartCoroutine(ChangeMent());
		// The bundle request starts only after the end of the first frame, once ChangeMent has
		// already begun.
		yield return new WaitForEndOfFrame();
		Singleton<rBundleManager>.Instance.assetBundleRequestArray (Singleton<ResourcesDownloadManager>.Instance.path, Singleton<ResourcesDownloadManager>.Instance.version);

		yield return StartCoroutine(NextAnimation(0));
		// Each scripted slide is held for 6 × 0.5 = 3 seconds after its animation finishes.
		yield return new WaitForSeconds(animationTime * 6);
		yield return StartCoroutine(NextAnimation(1));
		yield return new WaitForSeconds(animationTime * 6);
		yield return StartCoroutine(NextAnimation(2));
		yield return new WaitForSeconds(animationTime * 6);
		yield return StartCoroutine(NextAnimation(3));
		yield return new WaitForSeconds(animationTime * 6);

		// The buttons fade in over 0.25 seconds. BtnsOn enables raycasts only when the tween
		// completes, so clicks pass through while the buttons are fading.
		iTween.ValueTo (btnCanvas.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", animationTime*0.5f, "easetype", iTween.EaseType.easeOutCubic, "onupdatetarget", gameObject,"onupdate", "OnUpdateBtns", "oncompletetarget", gameObject, "oncomplete", "BtnsOn"));
        // Rebinds the arrows to currentIdx, which is 3 after the scripted sequence, so right goes
        // to 0 and left goes to 2.
        ChangeCharacter(currentIdx);
        introDone = true;

        yield return new WaitForSeconds(animationTime * 0.5f);
	}

	void OnEnable()
	{
		Singleton<rBundleManager>.Instance.downloadProgress += OnDownLoadProgress;
		Singleton<rBundleManager>.Instance.downloadComplete += OnDownLoadComplete;
    }

	void OnDisable()
	{
		Singleton<rBundleManager>.Instance.downloadProgress -= OnDownLoadProgress;
		Singleton<rBundleManager>.Instance.downloadComplete -= OnDownLoadComplete;
	}

	public void OnDownLoadProgress(float f, int index, int totalSize)
	{
		// Shows the counter as index over total, for example index 2 of totalSize 5 reads 2/5. f
		// goes straight to the slider, so it must fall within the slider's range.
		downloadProgressText.text = string.Format("{0}/{1}", index, totalSize);
		progressSlider.value = f;
	}

	public void OnDownLoadComplete(bool isSuccess)
	{
		// A failed download leaves the progress UI in place, and ChangeMent keeps cycling lines.
		if(isSuccess)
		{
			starBar.gameObject.SetActive(false);
			progressSlider.gameObject.SetActive(false);
			downloadText.gameObject.SetActive(false);
			downloadProgressText.gameObject.SetActive(false);

			startBtb.gameObject.SetActive(true);

            downloadComplete = true;
        }
	}

	public void StartBtnFunc()
	{
        // Uses the same prologue test as MainScene.GoDiaryBtn. On the diary path the start point
        // is Diary, so DiaryScene plays its third track and uses the +360 offset.
        if (UserData.IntoPrologue || !Singleton<EpisodeManager>.Instance.GetEpisodeClear((int)EPISODE.PROLOGUE, CharacterType.Heroine))
        {
            BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "StoryScene");
        }
        else
        {
            UserData.DiaryStartPoint = StartPoint.Diary;
            BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "DiaryScene");
        }
    }

    /// <summary>
    /// Each call replaces both arrow listeners. The lambdas capture idx, so left goes to idx-1 and
    /// right to idx+1, wrapping at the ends: from 0, left gives 3; from 3, right gives 0. Before
    /// starting a slide, each listener stops iTweens on this object and its children and any
    /// running slide or text coroutine, so two slides never animate at once.
    /// </summary>
    public void ChangeCharacter(int idx)
    {
        leftbtn.onClick.RemoveAllListeners();
        leftbtn.onClick.AddListener(() =>
        {
            iTween.Stop(gameObject, true);

            if (leftCo != null)
                StopCoroutine(leftCo);

            if (rightCo != null)
                StopCoroutine(rightCo);

            if (textCo != null)
                StopCoroutine(textCo);

            leftCo = StartCoroutine(NextAnimation(idx - 1 >= 0 ? idx - 1 : 3));
        });

        rightBtn.onClick.RemoveAllListeners();
        rightBtn.onClick.AddListener(() =>
        {
            iTween.Stop(gameObject, true);

            if (rightCo != null)
                StopCoroutine(rightCo);

            if (leftCo != null)
                StopCoroutine(leftCo);

            if (textCo != null)
                StopCoroutine(textCo);

            rightCo = StartCoroutine(NextAnimation(idx + 1 <= 3 ? idx + 1 : 0));
        });
    }

    public IEnumerator NextAnimation(int idx)
    {
        // The arrows are rebound to this slide's own index first, so a press during a slide moves
        // relative to it.
        currentIdx = idx;

        ChangeCharacter(currentIdx);

        // firstShown is false only on the first call, so the first character appears without a
        // fade-out.
        if (firstShown && !introDone)
        {
            iTween.ValueTo(chaObjCanvasGroup.gameObject, iTween.Hash("from", 1f, "to", 0f, "time", animationTime, "easetype", iTween.EaseType.easeOutCubic, "onupdatetarget", gameObject, "onupdate", "OnUpdateChaObj", "oncompletetarget", gameObject, "oncomplete", "InitText"));
            yield return new WaitForSeconds(animationTime * 0.5f);
        }
        else
        {
            yield return new WaitForSeconds(animationTime * 0.15f);
        }

        // After the intro, the fade-out is skipped and the character is hidden at once, ahead of
        // the background move.
        if (introDone)
        {
            chaObjCanvasGroup.alpha = 0;
            InitText();
        }

        switch (idx)
        {
            // Index 0 moves the background only after the first call; the first call only sets
            // firstShown.
            case 0:
                if (firstShown)
                {
                    iTween.MoveTo(bg.gameObject, iTween.Hash("position", new Vector3(-342, 10, 0), "islocal", true, "time", animationTime, "easetype", iTween.EaseType.easeOutQuart));
                    iTween.RotateTo(bg.gameObject, iTween.Hash("z", 0f, "time", animationTime, "easetype", iTween.EaseType.easeOutQuart));
                    yield return new WaitForSeconds(animationTime);
                }
                firstShown = true;
                break;
            // Cases 1 to 3 each tween the background to a fixed local position and z rotation over
            // 0.5 seconds, then wait for the tween to finish.
            case 1:
                iTween.MoveTo(bg.gameObject, iTween.Hash("position", new Vector3(-421, 203, 0), "islocal", true, "time", animationTime, "easetype", iTween.EaseType.easeOutQuart));
                iTween.RotateTo(bg.gameObject, iTween.Hash("z", -45f, "time", animationTime, "easetype", iTween.EaseType.easeOutQuart));
                yield return new WaitForSeconds(animationTime);
                break;
            case 2:
                iTween.MoveTo(bg.gameObject, iTween.Hash("position", new Vector3(-706, 726, 0), "islocal", true, "time", animationTime, "easetype", iTween.EaseType.easeOutQuart));
                iTween.RotateTo(bg.gameObject, iTween.Hash("z", -9.3f, "time", animationTime, "easetype", iTween.EaseType.easeOutQuart));
                yield return new WaitForSeconds(animationTime);
                break;
            case 3:
                iTween.MoveTo(bg.gameObject, iTween.Hash("position", new Vector3(-687, 834, 0), "islocal", true, "time", animationTime, "easetype", iTween.EaseType.easeOutQuart));
                iTween.RotateTo(bg.gameObject, iTween.Hash("z", -21f, "time", animationTime, "easetype", iTween.EaseType.easeOutQuart));
                yield return new WaitForSeconds(animationTime);
                break;
        }

        // The sprite number is idx+1, so index 0 loads CharacterSketch/b1_0_off and index 3 loads
        // b4_0_off.
        chaImg.sprite = Resources.Load<Sprite>("CharacterSketch/b" + (idx + 1) + "_0_off");
        chaImg.rectTransform.anchoredPosition = chaPos[idx];
        iTween.ValueTo(chaObjCanvasGroup.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", animationTime, "easetype", iTween.EaseType.easeOutCubic, "onupdatetarget", gameObject, "onupdate", "OnUpdateChaObj"));

        if (textCo != null)
            StopCoroutine(textCo);

        // CharacterType is cast from idx+1 to match the sprite number. The coroutine handle is
        // stored so that an arrow press can stop it.
        yield return textCo = StartCoroutine(PlayTextAnimation((CharacterType)(idx + 1)));

        yield return new WaitForSeconds(animationTime * 0.5f);
    }

    IEnumerator PlayTextAnimation(CharacterType _type)
    {
        float textAnimationTime = 0.018f;
        nameText.text = Strings.GetCharacterName(_type);
        // Each label block is offset by the character type. For type 1, age is Label_125, height
        // Label_129, joke Label_133 and info Label_137, giving four consecutive keys per field.
        ageText.text = Localization.GetString(string.Format("Label_{0}", 124 + (int)_type));
        heightText.text = Localization.GetString(string.Format("Label_{0}", 128 + (int)_type));
        kiddingText.text = Localization.GetString(string.Format("Label_{0}", 132 + (int)_type));
        centerInfoText.text = Localization.GetString(string.Format("Label_{0}", 136 + (int)_type));
        InitText();
        yield return null;
    }

    public void OnUpdateChaObj(float _dt)
    {
        chaObjCanvasGroup.alpha = _dt;
    }

    public void OnUpdateBtns(float _dt)
    {
        btnCanvas.alpha = _dt;
    }

    public void BtnsOn()
    {
        btnCanvas.blocksRaycasts = true;
    }

    public void InitText()
    {
    }

    IEnumerator ChangeMent()
	{
		int random = 0;

		while(!downloadComplete)
		{
			// Integer Random.Range excludes its upper bound, so keys run from Label_240 to
			// Label_245. A draw equal to the previous key is rejected.
			int rand = UnityEngine.Random.Range(240, 246);

			if(random == rand)
				continue;
			else
				random = rand;
			string downloadMent = Localization.GetString(string.Format("Label_{0}", random));
			downloadText.maxVisibleCharacters = 0;
			downloadText.text = downloadMent;
			// characterCount comes from the last mesh update, so the mesh is rebuilt for the new
			// line before it is read.
			downloadText.ForceMeshUpdate();
			// Reveals one more character every 0.018 seconds, then holds the finished line for 2
			// seconds before the next draw.
			for(int i =0; i <downloadText.textInfo.characterCount; i++)
			{
				downloadText.maxVisibleCharacters = i + 1;

				if(i == downloadText.textInfo.characterCount - 1)
				{
					yield return new WaitForSeconds(2);
				}
				else
				{
					yield return new WaitForSeconds(0.018f);
				}
			}
			yield return null;
		}
	}
}
