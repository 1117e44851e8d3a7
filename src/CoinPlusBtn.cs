/*
 * Shows the player's coin balance in a text field and opens the gold charge layer when pressed. On
 * Awake it can restyle its children before the first balance refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinPlusBtn : MonoBehaviour {
    
    public Text coinText;

    public bool useInitColor = true;

    void Awake()
    {
        if (useInitColor)
        {
            InitColor();
        }

        Refresh();
    }

    public void Refresh()
    {
        if (coinText != null)
        {
            // A balance of 1000 or more gets thousands separators, so 12345 shows as 12,345.
            // Smaller values print as they are.
            if (Singleton<CoinManager>.Instance.Coin >= 1000)
            { 
                coinText.text = Singleton<CoinManager>.Instance.Coin.ToString("#,##0");
            }

            else
            {
                coinText.text = Singleton<CoinManager>.Instance.Coin.ToString();
            }
        }
    }

    public void BtnFunc()
    {
        Singleton<LayerManager>.Instance.UseLayer(LayerType.GOLD_CHARGE, new DataStruct(1, 0, string.Empty, string.Empty));
    }

    /// <summary>
    /// GetComponentsInChildren also returns components on this object, so its own Text and Image
    /// are restyled too. Every Image ends with alpha 0.
    /// </summary>
    public void InitColor()
    {
        foreach (Text text in GetComponentsInChildren<Text>())
        {
            text.color = CommonFunc.GetColor("58300A00");
        }

        foreach (Image image in GetComponentsInChildren<Image>())
        {
            image.color = new Color(1f, 1f, 1f, 0f);
        }
    }
}
