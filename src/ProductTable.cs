using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The product rows of Resources/ProductTable (id, name, price in gold, value1 = charm points a
/// heroine costume gives, value2 unused, value3 "1" = GET_PRODUCT's OK wears it and opens
/// CLOTHES_SHARING), and buying, wearing and granting them.
/// </summary>
public class ProductTable : Singleton<ProductTable>
{
    private Dictionary<ProductType, Product> products;

    public Product GetProduct(ProductType _type)
    {
        if (products == null)
        {
            products = new Dictionary<ProductType, Product>();
            foreach (var row in CSVReader.Read("ProductTable"))
            {
                var product = new Product((string)row["id"], (string)row["name"], (string)row["price"],
                    (string)row["value1"], (string)row["value2"], (string)row["value3"]);
                products[product.id] = product;
            }
        }
        return products[_type];
    }

    /// <summary>
    /// The same art the item boxes show; hints, gifts and packages have their own.
    /// </summary>
    public Sprite GetProductSprite(ProductType _type)
    {
        int id = (int)_type;
        if (_type <= ProductType.GIRL_COSTUME_5)
            return Resources.Load<Sprite>(string.Format("ProductImg/ui_item_g1_{0}", id + 1));
        if (_type < ProductType.BOY_COSTUME_1)
            return Resources.Load<Sprite>(string.Format("ProductImg/ui_item_hint_b{0}", id - 4));
        if (_type <= ProductType.BOY_COSTUME_4)
            return Resources.Load<Sprite>(string.Format("ProductImg/ui_item_b{0}_1", id - 8));
        if (_type <= ProductType.BOY_SELECTPOINT_4)
            return Resources.Load<Sprite>(string.Format("ProductImg/ui_item_gift_b{0}", id - 12));
        if (_type <= ProductType.BOY_ACC_4)
            return Resources.Load<Sprite>(string.Format("ProductImg/ui_item_b{0}_2", id - 23));
        return Resources.Load<Sprite>(string.Format("ProductImg/{0}", _type));
    }

    /// <summary>
    /// With enough gold: pays, owns the product and closes the buy popup (the top one). _showGetPopup opens
    /// GET_PRODUCT after that; BuyGiftProduct passes false because the gift is given at once in the
    /// story (Observe's yes), the shop and hint popups pass true. Without enough gold the buy
    /// popup stays open under NOTENOUGHGOLD.
    /// </summary>
    public void BuyProduct(ProductType _type, bool _showGetPopup)
    {
        Product product = GetProduct(_type);

        if (CoinManager.Instance.Coin < product.price)
        {
            Singleton<LayerManager>.Instance.UseLayer(LayerType.NOTENOUGHGOLD, new DataStruct());
            return;
        }

        CoinManager.Instance.UseCoin(product.price);
        GetItem(product);

        Singleton<LayerManager>.Instance.ReturnLayer();
        if (_showGetPopup)
        {
            Singleton<LayerManager>.Instance.UseLayer(LayerType.GET_PRODUCT, new DataStruct((int)product.id));
        }

        // Gold and the shop boxes on screen show the purchase.
        BCSceneManager.Instance.CurrentScene().scene.GetComponent<BCScene>().RefreshScene();
    }

    /// <summary>
    /// Wears a costume or accessory; hints and gifts are used where the story asks for them.
    /// </summary>
    public void UseProduct(ProductType _type)
    {
        if (_type <= ProductType.GIRL_COSTUME_5)
            UserData.Heroine_Costume = (CharacterCostumeType)_type + 1;
        else if (_type >= ProductType.BOY_COSTUME_1 && _type <= ProductType.BOY_COSTUME_4)
            UserData.SetBoyCostume((CharacterType)(_type - ProductType.ITEM1), CharacterCostumeType.Costume_1);
        else if (_type >= ProductType.BOY_ACC_1 && _type <= ProductType.BOY_ACC_4)
            UserData.SetBoyAccCostume((CharacterType)(_type - ProductType.SPINOFF_1), CharacterCostumeType.Costume_1);
    }

    /// <summary>
    /// Owns the product and adds its charm points, once. The premium package holds heroine
    /// costume 5, which is sold nowhere else.
    /// </summary>
    public void GetItem(Product _product)
    {
        if (UserData.HaveProduct(_product.id))
            return;

        UserData.BuyProduct(_product.id);
        UserData.CharmingPoint += _product.value1;

        if (_product.id == ProductType.PREMIUM_PACKAGE)
            GetItem(GetProduct(ProductType.GIRL_COSTUME_5));
    }
}
