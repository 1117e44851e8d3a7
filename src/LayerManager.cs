/*
 * Manages stacked popup layers on the popup canvas. Initialize fills a type-to-name map over
 * several frames, and until it finishes the guarded entry points do nothing. UseLayer shows a
 * layer, reusing a hidden instance from waitLayer or instantiating a prefab under parent.
 * ReturnLayer and BackPressed hide the top layer and park it in waitLayer. The fadeBG dimmer is
 * kept one sibling below the top layer, fading in when the first layer opens and out when the last
 * closes. A separate queue of callbacks is drained one per back press while DiaryScene is loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class LayerManager : Singleton<LayerManager>
{
	/// <summary>
	/// Maps each LayerType to its enum name, which UseLayer uses as the prefab name under the
	/// Resources path "POPUP/".
	/// </summary>
	private Dictionary<LayerType, string> layerDictionary = new Dictionary<LayerType, string>();
	public RectTransform parent;
	public Image fadeBG;
	public Color fadeColor;
	public Canvas popupCanvas;
	/// <summary>
	/// Hidden layer instances kept for reuse; UseLayer moves a matching one back to activeLayer
	/// instead of instantiating again.
	/// </summary>
	public List<Layer> waitLayer = new List<Layer>();
	/// <summary>
	/// Shown layers in opening order; the last element is the top layer that ReturnLayer and
	/// BackPressed close.
	/// </summary>
	public List<Layer> activeLayer = new List<Layer>();
	/// <summary>
	/// PushOrderAction inserts at the front and ExecuteOrderAction reads the end, so callbacks run
	/// in the order they were pushed.
	/// </summary>
	private List<Action> orderAction = new List<Action>();
	private bool _initialize = false;

	public bool initialize => _initialize;

	private void Awake()
	{
		fadeBG.color = Color.clear;
		fadeBG.enabled = false;
		Init();
	}

	public void Init()
	{
		StartCoroutine(Initialize());

	}
	public void ChangeOrderLayer(int _order)
	{
		popupCanvas.sortingOrder = _order;
	}

	/// <summary>
	/// Registers enum values 0 through 38 one per frame, so _initialize becomes true only after
	/// that many frames.
	/// </summary>
	IEnumerator Initialize()
	{
		if (!_initialize)
		{
			StringBuilder log = new StringBuilder();
			for (int i = 0; i < 39; i++)
			{
				layerDictionary.Add((LayerType)i, ((LayerType)i).ToString());
				log.Append((LayerType)i);
				log.Append(",");
				log.Append(((LayerType)i).ToString());
				log.Append("\n");

				yield return null;
			}
			_initialize = true;
		}
	}

	public void UseLayer(LayerType _type, DataStruct _dataStruct)
	{
		if (_initialize == false)
			return;

		// Each type can be active only once; a repeat request is dropped before any sound or tween
		// work.
		if (IsContainActiveLayer(_type))
		{
			return;
		}
		iTween.Stop(this.gameObject);
		PlayLayerSound(_type);

		if (IsContainWaitLayer(_type))
		{
			Layer findLayer = GetContainWaitLayer(_type);

			activeLayer.Add(findLayer);
			waitLayer.Remove(findLayer);
			activeLayer[activeLayer.Count - 1].StartLayer(_dataStruct);
			// The dimmer goes just under the new layer: a layer at sibling index 4 puts it at 3,
			// while an index of 1 or less gives 0.
			if ((findLayer.rectTrans.GetSiblingIndex() - 1) <= 0)
			{
				OnFadeBG(0);
			}
			else
			{
				OnFadeBG(findLayer.rectTrans.GetSiblingIndex() - 1);
			}
		}
		else
		{

			// A type missing from the map does nothing here, though its sound has already played.
			if (layerDictionary.TryGetValue(_type, out var prefabName))
			{
				GameObject tempObj = Instantiate(Resources.Load<GameObject>(string.Format("POPUP/{0}", prefabName)), parent);
				Layer tempLayer = tempObj.GetComponent<Layer>();

				activeLayer.Add(tempLayer);
				activeLayer[activeLayer.Count - 1].StartLayer(_dataStruct);
				if ((tempLayer.rectTrans.GetSiblingIndex() - 1) <= 0)
				{
					OnFadeBG(0);
				}
				else
				{
					OnFadeBG(tempLayer.rectTrans.GetSiblingIndex() - 1);
				}
			}
			else
			{
				return;
			}
		}
	}

	public void ReturnLayer()
	{
		if (_initialize == false)
			return;

		if (activeLayer.Count > 0)
		{
			activeLayer[activeLayer.Count - 1].EndLayer();
			waitLayer.Add(activeLayer[activeLayer.Count - 1]);
			activeLayer.Remove(activeLayer[activeLayer.Count - 1]);
			OffFadeBG();
		}
	}

	public void BackPressed()
	{
		if (_initialize == false)
			return;

		// Puts the popup canvas back to sorting order 7 if ChangeOrderLayer moved it.
		if (popupCanvas.sortingOrder != 7)
		{
			ChangeOrderLayer(7);
		}

		// The click sound plays even when no layer is open or the top layer refuses the back key.
		SoundManager.Instance.PlayUISfx("BUTTON_19", 0.35f);
		if (activeLayer.Count > 0)
		{
			if (activeLayer[activeLayer.Count - 1].backKeyEnable == false)
			{
				return;
			}
			activeLayer[activeLayer.Count - 1].EndLayer();
			waitLayer.Add(activeLayer[activeLayer.Count - 1]);
			activeLayer.Remove(activeLayer[activeLayer.Count - 1]);

			OffFadeBG();

			// The last waitLayer entry is the layer just closed, so closing the gold charge page
			// can chain into FREECHARGE.
			if (waitLayer[waitLayer.Count - 1].layerType == LayerType.GOLD_CHARGE && UserData.PressGoldChargePageEvents == false)
			{
				DataStruct data = new DataStruct(0, 0, string.Empty, string.Empty);
				Singleton<LayerManager>.Instance.UseLayer(LayerType.FREECHARGE, data);
			}

			if (BCSceneManager.Instance.CurrentScene().name == "DiaryScene")
			{
				ExecuteOrderAction();
			}
		}
	}

	/// <summary>
	/// Runs the next queued callback in DiaryScene without closing any layer.
	/// </summary>
	public void BackPressdMidAd()
	{
		if (BCSceneManager.Instance.CurrentScene().name == "DiaryScene")
		{
			ExecuteOrderAction();
		}
	}


	public bool IsContainWaitLayer(LayerType _layerType)
	{
		bool findFlag = false;

		for (int i = 0; i < waitLayer.Count; i++)
		{
			if (waitLayer[i].layerType == _layerType)
			{
				findFlag = true;
			}
		}

		return findFlag;
	}
	/// <summary>
	/// Returns the first hidden instance of the type, or null when none is parked.
	/// </summary>
	public Layer GetContainWaitLayer(LayerType _layerType)
	{
		for (int i = 0; i < waitLayer.Count; i++)
		{
			if (waitLayer[i].layerType == _layerType)
			{
				return waitLayer[i];
			}
		}

		return null;
	}

	public bool IsContainActiveLayer(LayerType _layerType)
	{
		bool findFlag = false;

		for (int i = 0; i < activeLayer.Count; i++)
		{
			if (activeLayer[i].layerType == _layerType)
			{
				findFlag = true;
			}
		}

		return findFlag;

	}

	/// <summary>
	/// Destroys both shown and hidden instances, so later UseLayer calls instantiate fresh prefabs;
	/// the dimmer then fades out since no layer is active.
	/// </summary>
	public void ClearAllLayer()
	{
		for (int i = 0; i < activeLayer.Count; i++)
		{
			activeLayer[i].gameObject.SetActive(false);
			Destroy(activeLayer[i].gameObject);
		}

		for (int i = 0; i < waitLayer.Count; i++)
		{
			Destroy(waitLayer[i].gameObject);
		}

		activeLayer.Clear();
		waitLayer.Clear();

		OffFadeBG();
	}

	public void OnFadeBG(int _siblingIdx)
	{
		// Fades in only when the layer just added is the sole active one; with more layers the
		// dimmer is merely moved.
		if (activeLayer.Count == 1)
		{
			fadeBG.enabled = true;
			iTween.ColorTo(fadeBG.gameObject, iTween.Hash("color", fadeColor, "time", 0.25f));
		}

		fadeBG.rectTransform.SetSiblingIndex(_siblingIdx);
	}

	public void OffFadeBG()
	{
		if (activeLayer.Count == 0)
		{
			// OnComplete disables the image once the fade to clear finishes.
			iTween.ColorTo(fadeBG.gameObject, iTween.Hash("color", Color.clear, "time", 0.25f, "oncomplete", "OnComplete", "oncompletetarget", gameObject));
		}
		else
		{
			// Moves the dimmer to the sibling index the remaining top layer holds.
			fadeBG.rectTransform.SetSiblingIndex(activeLayer[activeLayer.Count - 1].rectTrans.GetSiblingIndex());
		}
	}

	public void OnComplete()
	{
		fadeBG.enabled = false;
	}

	public int ActiveLayerCount()
	{
		return activeLayer.Count;
	}

	private void PlayLayerSound(LayerType _type)
	{
		switch (_type)
		{
			case LayerType.NONE: break;
			case LayerType.PACKAGE: SoundManager.Instance.PlayUISfx("Up_1", 0.35f); break;
			case LayerType.DATE_1: break;
			case LayerType.DATE_2: break;
			case LayerType.DATE_3: break;
			case LayerType.DATE_4: break;
			case LayerType.DAILYEVENT: break;
			case LayerType.GOLD_CHARGE:
			case LayerType.COUPON:
			case LayerType.SETTING: SoundManager.Instance.PlayUISfx("BUTTON_12", 0.35f); break;
			case LayerType.REVIEW: break;
			case LayerType.FREECHARGE: break;
			case LayerType.NOTENOUGHGOLD: break;
			case LayerType.SPINOFF: break;
			case LayerType.BUY_PRODUCT: break;
			case LayerType.GET_PRODUCT: SoundManager.Instance.PlayUISfx("Up_3", 0.35f); break;
			case LayerType.CLOTHES_SHARING: break;
			case LayerType.TODO_LIST: SoundManager.Instance.PlayUISfx("BUTTON_6", 0.15f); break;
			case LayerType.HIS_MIND: SoundManager.Instance.PlayUISfx("BUTTON_8", 0.35f); break;
			case LayerType.MY_MIND_SELECT_CHECK: break;
			case LayerType.MY_MIND: break;
			case LayerType.READ_FUTURE: break;
			case LayerType.GET_DATE: break;
			case LayerType.GET_DIARY: break;
			case LayerType.ILLUST_SHARING: SoundManager.Instance.PlayUISfx("BUTTON_6", 0.25f); break;
			case LayerType.BUY_GIFT:
			case LayerType.NOT_PURCHASE_GIFT:
				SoundManager.Instance.PlayUISfx("BUTTON_37", 0.35f);
				break;
			case LayerType.BUY_SOLUTION_PRODUCT: break;
			case LayerType.STICKER_TUTORIAL: break;
			case LayerType.DIARY_ZOOMIN: break;
			case LayerType.CHEAT_POPUP: break;
			case LayerType.SNS_CHECK: break;
		}
	}

	public void RefreshLayers()
	{
		for (int i = 0; i < activeLayer.Count; i++)
		{
			activeLayer[i].RefreshLayer();
		}
	}

	public void PushOrderAction(Action _action)
	{
		// Example: pushing A then B gives the list [B, A], and ExecuteOrderAction runs A first.
		orderAction.Insert(0, _action);
	}

	public void ExecuteOrderAction()
	{
		if (orderAction.Count > 0)
		{
			orderAction[orderAction.Count - 1].Invoke();
			orderAction.Remove(orderAction[orderAction.Count - 1]);
		}
	}

	public void ClearOderAction()
	{
		orderAction.Clear();
	}

	public bool IsInOrder()
	{
		return orderAction.Count > 0 ? true : false;
	}

	public void DelayOfferwall()
	{
		// Calls ShowOfferWall1 by name after 0.2 seconds, so renaming that method breaks this
		// call.
		Invoke("ShowOfferWall1", 0.2f);
	}

	public void ShowOfferWall1()
	{
		Day7OfferwallAds.Instance.ShowOfferwallTnk();
	}
}
