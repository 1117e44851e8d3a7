/*
 * Fills one heroine costume slot from its ProductTable entry and wires both btn and btnBox to the
 * same action. SetUI picks one of three states. If the costume is owned and worn, the button takes
 * it off, back to Nomal. If it is owned but not worn, the button puts it on and may open the
 * CLOTHES_SHARING layer. If it is not owned, the button opens PACKAGE2 for GIRL_COSTUME_5 or
 * BUY_PRODUCT for any other product. Equipping and unequipping both ask the parent MyPageAnimator
 * to change the costume and redraw the girl shop.
 */
using UnityEngine;
using UnityEngine.UI;

public class GirlItemBox : MonoBehaviour
{
    public ProductType productType;

    public Image itemImg;

    public Text itemName;

    public Text btnText;

    public Text loveText;

    public Button btn;

    public Button btnBox;

    /// <summary>
    /// Read on each use, so SetUI sees ownership as it is at that moment.
    /// </summary>
    private bool haveCostume
    {
        get
        {
            return UserData.HaveProduct(productType);
        }
    }

    private MyPageAnimator myPageAnimator;

    /// <summary>
    /// Found once here. The button handlers call ChangeCostume and SetGirlShopUI on it, so the box
    /// must sit under a MyPageAnimator.
    /// </summary>
    private void Awake()
    {
        myPageAnimator = this.GetComponentInParent<MyPageAnimator>();
    }

    /// <summary>
    /// Call again after ownership or the worn costume changes. Each branch removes old runtime
    /// listeners first, so repeated calls don't stack handlers on either button.
    /// </summary>
    public void SetUI()
    {
        var product = Singleton<ProductTable>.Instance.GetProduct(productType);
        
        this.loveText.text = string.Format("+{0}", product.value1);
        this.itemName.text = product.name;

        if(haveCostume)
        {
            // The costume enum value is the product value plus one, e.g. a productType of 2
            // matches costume 3. The sprite index below uses the same +1, giving "ui_item_g1_3".
            if (UserData.Heroine_Costume == (CharacterCostumeType)this.productType + 1)
            {
                this.itemImg.sprite = Resources.Load<Sprite>(string.Format("ProductImg/ui_item_g1_{0}_on", (int)productType + 1));
                this.btn.image.sprite = Resources.Load<Sprite>("UI/store_box_03");
                this.btnText.text = Localization.GetString("Label_54");
                this.btn.onClick.RemoveAllListeners();
                // Taking off the worn costume resets it to Nomal and redraws the shop.
                this.btn.onClick.AddListener(() => {
                    UserData.Heroine_Costume = CharacterCostumeType.Nomal;
                    myPageAnimator.ChangeCostume();
                    myPageAnimator.SetGirlShopUI();
                });

                this.btnBox.onClick.RemoveAllListeners();
                this.btnBox.onClick.AddListener(() => {
                    UserData.Heroine_Costume = CharacterCostumeType.Nomal;
                    myPageAnimator.ChangeCostume();
                    myPageAnimator.SetGirlShopUI();
                });
            }
            else
            {
                this.itemImg.sprite = Resources.Load<Sprite>(string.Format("ProductImg/ui_item_g1_{0}", (int)productType + 1));
                this.btn.image.sprite = Resources.Load<Sprite>("UI/store_box_02");
                this.btnText.text = Localization.GetString("Label_53");
                this.btn.onClick.RemoveAllListeners();
                this.btn.onClick.AddListener(() => {
                    // product is captured by the lambda, so the sharing check uses its id at click
                    // time, after the costume has been switched.
                    UserData.Heroine_Costume = (CharacterCostumeType)this.productType + 1;
                    myPageAnimator.ChangeCostume();
                    myPageAnimator.SetGirlShopUI();
                    if(!UserData.isSharingProduct(product.id))
                    {
                        Singleton<LayerManager>.Instance.UseLayer(LayerType.CLOTHES_SHARING, new DataStruct((int)product.id, 0, string.Empty, string.Empty));
                    }
                });

                this.btnBox.onClick.RemoveAllListeners();
                this.btnBox.onClick.AddListener(() => {
                    UserData.Heroine_Costume = (CharacterCostumeType)this.productType + 1;
                    myPageAnimator.ChangeCostume();
                    myPageAnimator.SetGirlShopUI();
                    if (!UserData.isSharingProduct(product.id))
                    {
                        Singleton<LayerManager>.Instance.UseLayer(LayerType.CLOTHES_SHARING, new DataStruct((int)product.id, 0, string.Empty, string.Empty));
                    }
                });
            }
        }
        else
        {
            this.itemImg.sprite = Resources.Load<Sprite>(string.Format("ProductImg/ui_item_g1_{0}", (int)productType + 1));
            // Only GIRL_COSTUME_5 goes through the PACKAGE2 layer. Its label comes from formatting
            // the price with the "PREMIUM" pattern rather than a number format.
            if(productType == ProductType.GIRL_COSTUME_5)
            {
                this.btn.image.sprite = Resources.Load<Sprite>("UI/store_box_02");
                this.btnText.text = product.price.ToString("PREMIUM");
                this.btn.onClick.RemoveAllListeners();
                this.btn.onClick.AddListener(() => {
                    Singleton<LayerManager>.Instance.UseLayer(LayerType.PACKAGE2, new DataStruct((int)product.id, 0, string.Empty, string.Empty));
                });

                this.btnBox.onClick.RemoveAllListeners();
                this.btnBox.onClick.AddListener(() => {
                    Singleton<LayerManager>.Instance.UseLayer(LayerType.PACKAGE2, new DataStruct((int)product.id, 0, string.Empty, string.Empty));
                });
            }
            else
            {
                this.btn.image.sprite = Resources.Load<Sprite>("UI/store_box_01");
                // Groups thousands with the current culture, e.g. 12000 gives "12,000" in en-US. A
                // price of 0 gives an empty label, since "#" shows no zero digits.
                this.btnText.text = product.price.ToString("#,###");
                this.btn.onClick.RemoveAllListeners();
                this.btn.onClick.AddListener(() => {
                    Singleton<LayerManager>.Instance.UseLayer(LayerType.BUY_PRODUCT, new DataStruct((int)product.id, 0, string.Empty, string.Empty));
                });

                this.btnBox.onClick.RemoveAllListeners();
                this.btnBox.onClick.AddListener(() => {
                    Singleton<LayerManager>.Instance.UseLayer(LayerType.BUY_PRODUCT, new DataStruct((int)product.id, 0, string.Empty, string.Empty));
                });
            }

        }
    }
}
