/*
 * Tells the player that a character's gift product hasn't been bought, showing its price and the
 * character's name, and offers two exits. The red button closes this popup and opens the gift
 * purchase layer for the current boyfriend. The blue button moves on to the next episode and
 * refreshes the scene. The global next button is hidden in StartLayer and shown again in EndLayer.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotPurchaseGiftProductPopup : Layer
{
    public Text priceText;
    public Text infoText;
    public Text talkBoxText;
    public Button redBtn;
    public Button blueBtn;

    private Product product;

    public override void StartLayer(DataStruct ds)
    {
        base.StartLayer(ds);

        Singleton<NextBtn>.Instance.gameObject.SetActive(false);

        // intData_1 is the product id as an integer.
        product = Singleton<ProductTable>.Instance.GetProduct((ProductType)ds.intData_1);
        // The price is formatted with thousands separators, so 12345 shows as "12,345".
        priceText.text = product.price.ToString("#,##0");
        
        string characterName = string.Empty;

        // The names of the first three characters lose their first character before going into the
        // talk box, while Boy_4's name is used whole; any other product leaves the name empty.
        switch (product.id)
        {
            case ProductType.BOY_SELECTPOINT_1:
                characterName = Strings.GetCharacterName(CharacterType.Boy_1).Substring(1);
                break;
            case ProductType.BOY_SELECTPOINT_2:
                characterName = Strings.GetCharacterName(CharacterType.Boy_2).Substring(1);
                break;
            case ProductType.BOY_SELECTPOINT_3:
                characterName = Strings.GetCharacterName(CharacterType.Boy_3).Substring(1);
                break;
            case ProductType.BOY_SELECTPOINT_4:
                characterName = Strings.GetCharacterName(CharacterType.Boy_4);
                break;
        }

        talkBoxText.text = Myevan.Korean.ReplaceJosa(string.Format(Localization.GetString("Label_144"), characterName));
        // The info text maps the product back to a character by subtracting 12 from the product
        // id, the inverse of the 12 + boyFriend used by the red button.
        infoText.text = string.Format(Localization.GetString("Label_145"), characterName = Strings.GetCharacterName((CharacterType)((int)product.id - 12)));
        
        // Listeners are cleared first because the same buttons are rewired each time the layer
        // starts.
        redBtn.onClick.RemoveAllListeners();
        redBtn.onClick.AddListener(() => {
            Singleton<LayerManager>.Instance.BackPressed();
            Singleton<LayerManager>.Instance.UseLayer(LayerType.BUY_GIFT, new DataStruct(12 + (int)UserData.boyFriend, 0, string.Empty, string.Empty));
        });
        
        blueBtn.onClick.RemoveAllListeners();
        blueBtn.onClick.AddListener(() => {
            SoundManager.Instance.PlayUISfx("BUTTON_14", 0.35f);
            Singleton<EpisodeManager>.Instance.NextEpisode(0);

            // 씬 체인지
            BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REFRESH);
        });
    }

    public override void EndLayer()
    {
        base.EndLayer();

        Singleton<NextBtn>.Instance.gameObject.SetActive(true);
    }
}
