/*
 * Shows the product whose type is in intData_1, with its image and name. On OK, a product whose
 * value3 is "1" is used at once and opens the clothes-sharing layer; otherwise the popup just
 * closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetProductPopup : Layer 
{
    public Text infoText;
    public Image itemImg;

    private Product product;

    public override void StartLayer(DataStruct ds)
    {
        base.StartLayer(ds);
        
        product = ProductTable.Instance.GetProduct((ProductType)ds.intData_1);
        itemImg.sprite = ProductTable.Instance.GetProductSprite(product.id);
        itemImg.SetNativeSize();

        // ReplaceJosa picks the particle for the name plus "(을)를". Removing the name then leaves
        // only that particle, which fills the label's second slot.
        infoText.text = string.Format(Localization.GetString("Label_34"), product.name, 
            Myevan.Korean.ReplaceJosa(string.Format("{0}{1}",product.name, "(을)를")).Replace(product.name, string.Empty));
    }

    public void OkayBtn()
    {
        if(product.value3=="1")
        {
            // The popup closes before UseLayer opens the next layer, and the scene is refreshed
            // last to show the used product.
            BackBtn();
            ProductTable.Instance.UseProduct(product.id);
            LayerManager.Instance.UseLayer(LayerType.CLOTHES_SHARING, new DataStruct((int)product.id, 0, string.Empty, string.Empty));
            BCSceneManager.Instance.CurrentScene().scene.GetComponent<BCScene>().RefreshScene();
        }
        else
        {
            BackBtn();
        }
    }
}
