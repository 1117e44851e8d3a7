/*
 * Opens a layer for buying a product as a gift. It looks up the product from the int in the
 * DataStruct and shows its sprite at native size and its price. It builds a question naming the
 * receiving character and the product, and wires the button to BuyProduct. The shared next button
 * is hidden for as long as the layer is open.
 */
using UnityEngine.UI;

public class BuyGiftProduct : Layer
{
    public Text priceText;
    public Text infoText;
    public Image itemImg;
    public Button btn;

    private Product product;

    public override void StartLayer(DataStruct ds)
    {
        base.StartLayer(ds);

        Singleton<NextBtn>.Instance.gameObject.SetActive(false);

        product = Singleton<ProductTable>.Instance.GetProduct((ProductType)ds.intData_1);
        itemImg.sprite = Singleton<ProductTable>.Instance.GetProductSprite(product.id);
        itemImg.SetNativeSize();
        priceText.text = product.price.ToString("#,##0");

        // The character type is the product id minus 12. For example, product id 13 gives
        // character type 1.
        var characterName =
            Strings.GetCharacterName((CharacterType)((int)product.id - 12));

        // ReplaceJosa resolves the particle placeholder after the product name. Removing both
        // names then leaves only the chosen particle, which is appended after the quoted name.
        var itemName =
            Myevan.Korean.ReplaceJosa(string.Format("{0}{1}", product.name, "(을)를"))
            .Replace(characterName, string.Empty)
            .Replace(product.name, string.Empty);

        infoText.text = 
            string.Format("'{0}'에게 '{1}'{2} 주시겠습니까?", characterName, product.name, itemName);

        // Clearing the old listeners keeps a reopened layer from stacking handlers, so one click
        // makes one purchase.
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            Singleton<ProductTable>.Instance.BuyProduct(product.id, false);
        });
    }
    public override void EndLayer()
    {
        base.EndLayer();

        Singleton<NextBtn>.Instance.gameObject.SetActive(true);
    }
}
