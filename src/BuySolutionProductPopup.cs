/*
 * Popup for buying a character's hint product. It shows the product's image and price and a
 * localized line naming the character.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuySolutionProductPopup : Layer
{
    public Image productImg;
    public Text infoText;
    public Text priceText;
    public Button btn;

    Product product;
    SelectPoint sp;

    public override void StartLayer(DataStruct ds)
    {
        base.StartLayer(ds);

        product = Singleton<ProductTable>.Instance.GetProduct((ProductType)ds.intData_1);

        priceText.text = product.price.ToString("#,##0");
        productImg.sprite = Singleton<ProductTable>.Instance.GetProductSprite(product.id);
        // The character type is the product id minus 4. SelectPoint.HintBuyFunc opens this layer
        // with character type plus 4, so the two offsets cancel.
        infoText.text = string.Format(Localization.GetString("Label_146"), Strings.GetCharacterName((CharacterType)((int)product.id - 4)));

        // Clearing first keeps a reopened popup from running BuyProduct more than once per click.
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            Singleton<ProductTable>.Instance.BuyProduct(product.id, true);
        });
    }
}
