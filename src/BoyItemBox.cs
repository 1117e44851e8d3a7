/*
 * Drives one store cell for a boy character's outfit (SetUI) or accessory (SetAccUI). The two
 * methods follow the same flow with a different sprite suffix and a different pair of UserData
 * costume methods. Each call looks up the product and picks one of three states. If the product is
 * not owned, the cell shows the price and opens the purchase layer. If it is owned but not worn,
 * the cell offers to wear it, and if it is worn, the cell offers to take it off. The wear and
 * take-off handlers save the choice to UserData and call the same method again, so the cell
 * redraws itself from saved state.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoyItemBox : MonoBehaviour {

    /// <summary>
    /// Both fields are set at the start of each SetUI/SetAccUI call. The click handlers read them
    /// when they run, not when they are attached.
    /// </summary>
    private ProductType productType;
    private CharacterType characterType;

    public Image itemImg;
    public Text itemName;
    public Text btnText;

    /// <summary>
    /// btn and btnBox are always given identical handlers, so clicking the button or the cell
    /// itself does the same thing.
    /// </summary>
    public Button btn;
    public Button btnBox;

    /// <summary>
    /// Asks UserData on every read and caches nothing, so the redraw after a click sees current
    /// ownership.
    /// </summary>
    private bool haveCostume
    {
        get
        {
            return UserData.HaveProduct(productType);
        }

    }
    
    public void SetUI(ProductType _type, CharacterType _characterType)
    {
        productType = _type;
        characterType = _characterType;
        
        // The handlers below capture this product and use its id for the sharing and purchase
        // layers.
        Product product = Singleton<ProductTable>.Instance.GetProduct(productType);
        
        itemName.text = product.name;

        if (haveCostume)
        {
            if (UserData.BoyCostume(_characterType) == CharacterCostumeType.Costume_1)
            {
                // The sprite path uses the enum's integer value: a character whose value is 2
                // loads ProductImg/ui_item_b2_1_on while worn and ProductImg/ui_item_b2_1
                // otherwise.
                itemImg.sprite = Resources.Load<Sprite>(string.Format("ProductImg/ui_item_b{0}_1_on", (int)characterType));
                btn.image.sprite = Resources.Load<Sprite>("UI/store_box_03");
                btnText.text = Localization.GetString("Label_54");
                // Listeners are cleared before each add because the handlers call SetUI again.
                // Without this, every redraw would stack another handler and one click would
                // toggle several times.
                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(() =>
                {
                    // Taking off saves Nomal and redraws, which lands in the not-worn branch
                    // below.
                    UserData.SetBoyCostume(characterType, CharacterCostumeType.Nomal);
                    SetUI(productType, characterType);
                });
                btnBox.onClick.RemoveAllListeners();
                btnBox.onClick.AddListener(() =>
                {
                    UserData.SetBoyCostume(characterType, CharacterCostumeType.Nomal);
                    SetUI(productType, characterType);
                });
            }
            else
            {
                itemImg.sprite = Resources.Load<Sprite>(string.Format("ProductImg/ui_item_b{0}_1", (int)characterType));
                btn.image.sprite = Resources.Load<Sprite>("UI/store_box_02");
                btnText.text = Localization.GetString("Label_53");

                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(() =>
                {
                    UserData.SetBoyCostume(characterType, CharacterCostumeType.Costume_1);
                    SetUI(productType, characterType);

                    // The sharing layer opens only after wearing, and only while UserData has no
                    // sharing record for this product id.
                    if (!UserData.isSharingProduct(product.id))
                    {
                        Singleton<LayerManager>.Instance.UseLayer(LayerType.CLOTHES_SHARING, new DataStruct((int)product.id, 0, string.Empty, string.Empty));
                    }
                });
                btnBox.onClick.RemoveAllListeners();
                btnBox.onClick.AddListener(() =>
                {
                    UserData.SetBoyCostume(characterType, CharacterCostumeType.Costume_1);
                    SetUI(productType, characterType);

                    if (!UserData.isSharingProduct(product.id))
                    {
                        Singleton<LayerManager>.Instance.UseLayer(LayerType.CLOTHES_SHARING, new DataStruct((int)product.id, 0, string.Empty, string.Empty));
                    }
                });
            }
        }
        else
        {
            itemImg.sprite = Resources.Load<Sprite>(string.Format("ProductImg/ui_item_b{0}_1", (int)characterType));
            btn.image.sprite = Resources.Load<Sprite>("UI/store_box_01");
            // The #,### pattern groups thousands, so 15000 becomes 15,000. A price of 0 formats to
            // an empty string under this pattern.
            btnText.text = product.price.ToString("#,###");
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(() =>
            {
                Singleton<LayerManager>.Instance.UseLayer(LayerType.BUY_PRODUCT, new DataStruct((int)product.id, 0, string.Empty, string.Empty));
            });
            btnBox.onClick.RemoveAllListeners();
            btnBox.onClick.AddListener(() =>
            {
                Singleton<LayerManager>.Instance.UseLayer(LayerType.BUY_PRODUCT, new DataStruct((int)product.id, 0, string.Empty, string.Empty));
            });
        }
    }

    /// <summary>
    /// Mirrors SetUI for the accessory slot. It reads and writes BoyAccCostume and loads the _2
    /// item sprites, with the same three states and the same redraw on click.
    /// </summary>
    public void SetAccUI(ProductType _type, CharacterType _characterType)
    {
        productType = _type;
        characterType = _characterType;

        Product product = Singleton<ProductTable>.Instance.GetProduct(productType);

        itemName.text = product.name;

        if (haveCostume)
        {
            if (UserData.BoyAccCostume(_characterType) == CharacterCostumeType.Costume_1)
            {
                itemImg.sprite = Resources.Load<Sprite>(string.Format("ProductImg/ui_item_b{0}_2_on", (int)characterType));
                btn.image.sprite = Resources.Load<Sprite>("UI/store_box_03");
                btnText.text = Localization.GetString("Label_54");
                // As in SetUI, clearing first keeps one added handler per button across the
                // repeated redraws.
                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(() =>
                {
                    UserData.SetBoyAccCostume(characterType, CharacterCostumeType.Nomal);
                    SetAccUI(productType, characterType);
                });
                btnBox.onClick.RemoveAllListeners();
                btnBox.onClick.AddListener(() =>
                {
                    UserData.SetBoyAccCostume(characterType, CharacterCostumeType.Nomal);
                    SetAccUI(productType, characterType);
                });
            }
            else
            {
                itemImg.sprite = Resources.Load<Sprite>(string.Format("ProductImg/ui_item_b{0}_2", (int)characterType));
                btn.image.sprite = Resources.Load<Sprite>("UI/store_box_02");
                btnText.text = Localization.GetString("Label_53");

                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(() =>
                {
                    UserData.SetBoyAccCostume(characterType, CharacterCostumeType.Costume_1);
                    SetAccUI(productType, characterType);

                    if (!UserData.isSharingProduct(product.id))
                    {
                        Singleton<LayerManager>.Instance.UseLayer(LayerType.CLOTHES_SHARING, new DataStruct((int)product.id, 0, string.Empty, string.Empty));
                    }
                });
                btnBox.onClick.RemoveAllListeners();
                btnBox.onClick.AddListener(() =>
                {
                    UserData.SetBoyAccCostume(characterType, CharacterCostumeType.Costume_1);
                    SetAccUI(productType, characterType);

                    if (!UserData.isSharingProduct(product.id))
                    {
                        Singleton<LayerManager>.Instance.UseLayer(LayerType.CLOTHES_SHARING, new DataStruct((int)product.id, 0, string.Empty, string.Empty));
                    }
                });
            }
        }
        else
        {
            itemImg.sprite = Resources.Load<Sprite>(string.Format("ProductImg/ui_item_b{0}_2", (int)characterType));
            btn.image.sprite = Resources.Load<Sprite>("UI/store_box_01");
            btnText.text = product.price.ToString("#,###");
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(() =>
            {
                Singleton<LayerManager>.Instance.UseLayer(LayerType.BUY_PRODUCT, new DataStruct((int)product.id, 0, string.Empty, string.Empty));
            });
            btnBox.onClick.RemoveAllListeners();
            btnBox.onClick.AddListener(() =>
            {
                Singleton<LayerManager>.Instance.UseLayer(LayerType.BUY_PRODUCT, new DataStruct((int)product.id, 0, string.Empty, string.Empty));
            });
        }
    }
}
