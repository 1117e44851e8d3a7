/*
 * Shows a product's image and price, plus a bonus badge taken from value1. The button calls
 * BuyProduct with true.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyPopup : Layer
{
    public Text priceText;
    public Text iconText;
    public Image iconImg;
    public Image itemImg;

    public Button btn;

    public Product product;

    public override void StartLayer(DataStruct ds)
    {
        base.StartLayer(ds);

        product = Singleton<ProductTable>.Instance.GetProduct((ProductType)ds.intData_1);
        priceText.text = product.price.ToString("#,##0");

        // The icon and its text are shown only when value1 converts to a nonzero number. For
        // example, 0 hides both, and 50 shows "+50".
        var bonus = System.Convert.ToInt32(product.value1);

        iconImg.enabled = (bonus != 0);
        iconText.enabled = (bonus != 0);

        if (bonus != 0) iconText.text = string.Format("+{0}", product.value1);

        itemImg.sprite = Singleton<ProductTable>.Instance.GetProductSprite(product.id);

        // Listeners are cleared first so reopening the popup adds just one buy handler.
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            Singleton<ProductTable>.Instance.BuyProduct(product.id, true);
        });
    }
}
