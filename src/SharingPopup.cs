/*
 * Shows a reward popup after a costume or accessory product is obtained. StartLayer looks up the
 * Product by ds.intData_1, dresses sharingCharacter to match, builds the caption, records the
 * product with UserData.SetSharingProduct and slides in a share button. Clicking that button posts
 * the caption with a screenshot through InstagramManager, and InstaReward pays rewardGold on
 * success. InstaReward and BackBtn read product and rewardGold, so StartLayer must run first. On
 * close, BackBtn opens a follow-up GET_DATE or GET_DIARY layer for boy products.
 */
using UnityEngine;
using UnityEngine.UI;

public class SharingPopup : Layer
{
	public Button instaBtn;
	public Text instaGoldText;
	public Character sharingCharacter;
	public Text sharingMentText;

    private Product product;
    private int rewardGold;
    private screenShot shot;
    /// <summary>
    /// The value is held in UserData.twitterFlag rather than in a field, so it is shared beyond
    /// this popup; StartLayer clears it each time the popup opens.
    /// </summary>
    private bool twitterFlag
    {
        get
        {
            return UserData.twitterFlag;
        }
        set
        {
            UserData.twitterFlag = value;
        }
    }

    public override void StartLayer(DataStruct ds)
    {
        base.StartLayer(ds);

        twitterFlag = false;
        SoundManager.Instance.PlayUISfx("Clothes_6", 0.35f);
        // The scene is searched for a screenShot component each time the popup opens. The share
        // click calls it later, so the scene must contain one.
        shot = FindObjectOfType(typeof(screenShot)) as screenShot;
        // ds.intData_1 carries the ProductType as an int.
        product = Singleton<ProductTable>.Instance.GetProduct((ProductType)ds.intData_1);

        // A product id not listed below leaves sharingMent empty, and the character and mention
        // text keep whatever they last showed.
        string sharingMent = string.Empty;
        switch (product.id)
        {
            case ProductType.GIRL_COSTUME_1:
                // Heroine products pass the same CharacterCostumeType for both costume arguments.
                sharingCharacter.ChangeCharacter(CharacterType.Heroine, CharacterCostumeType.Costume_1, CharacterCostumeType.Costume_1, 1);
                // The caption combines product.name and DevInfo.ShortPath with fixed text. The
                // click lambda below captures sharingMent, so the caption is fixed once the popup
                // opens.
                sharingMent = string.Format("{0} 룩 획득!\n#짝사랑관찰일기 #Alsavio{1}", product.name, DevInfo.ShortPath);
                sharingMentText.text = Localization.GetString("Label_203");
                break;
            case ProductType.GIRL_COSTUME_2:
                sharingCharacter.ChangeCharacter(CharacterType.Heroine, CharacterCostumeType.Costume_2, CharacterCostumeType.Costume_2, 1);
                sharingMent = string.Format("{0} 룩 획득!\n#짝사랑관찰일기 #Alsavio{1}", product.name, DevInfo.ShortPath);
                sharingMentText.text = Localization.GetString("Label_204");
                break;
            case ProductType.GIRL_COSTUME_3:
                sharingCharacter.ChangeCharacter(CharacterType.Heroine, CharacterCostumeType.Costume_3, CharacterCostumeType.Costume_3, 1);
                sharingMent = string.Format("{0} 룩 획득!\n#짝사랑관찰일기 #Alsavio{1}", product.name, DevInfo.ShortPath);
                sharingMentText.text = Localization.GetString("Label_205");
                break;
            case ProductType.GIRL_COSTUME_4:
                sharingCharacter.ChangeCharacter(CharacterType.Heroine, CharacterCostumeType.Costume_4, CharacterCostumeType.Costume_4, 1);
                sharingMent = string.Format("{0} 룩 획득!\n#짝사랑관찰일기 #Alsavio{1}", product.name, DevInfo.ShortPath);
                sharingMentText.text = Localization.GetString("Label_206");
                break;
            case ProductType.GIRL_COSTUME_5:
                sharingCharacter.ChangeCharacter(CharacterType.Heroine, CharacterCostumeType.Costume_5, CharacterCostumeType.Costume_5, 1);
                sharingMent = string.Format("{0} 룩 획득!\n#짝사랑관찰일기 #Alsavio{1}", product.name, DevInfo.ShortPath);
                sharingMentText.text = Localization.GetString("Label_207");
                break;
            case ProductType.BOY_COSTUME_1:
                // Boy costume products pass Costume_1 first and Nomal second. Accessory products
                // below instead keep the boy's current costume from UserData.BoyCostume first and
                // pass Costume_1 second.
                sharingCharacter.ChangeCharacter(CharacterType.Boy_1, CharacterCostumeType.Costume_1, CharacterCostumeType.Nomal, 9);
                // Boy captions put the character name from Strings.GetCharacterName before the
                // product name.
                sharingMent = string.Format("'{0}'의 {1} 룩 획득!\n#짝사랑관찰일기 #Alsavio{2}", Strings.GetCharacterName(CharacterType.Boy_1), product.name, DevInfo.ShortPath);
                sharingMentText.text = Localization.GetString("Label_195");
                break;
            case ProductType.BOY_COSTUME_2:
                sharingCharacter.ChangeCharacter(CharacterType.Boy_2, CharacterCostumeType.Costume_1, CharacterCostumeType.Nomal, 2);
                sharingMent = string.Format("'{0}'의 {1} 룩 획득!\n#짝사랑관찰일기 #Alsavio{2}", Strings.GetCharacterName(CharacterType.Boy_2), product.name, DevInfo.ShortPath);
                sharingMentText.text = Localization.GetString("Label_196");
                break;
            case ProductType.BOY_COSTUME_3:
                sharingCharacter.ChangeCharacter(CharacterType.Boy_3, CharacterCostumeType.Costume_1, CharacterCostumeType.Nomal, 3);
                sharingMent = string.Format("'{0}'의 {1} 룩 획득!\n#짝사랑관찰일기 #Alsavio{2}", Strings.GetCharacterName(CharacterType.Boy_3), product.name, DevInfo.ShortPath);
                sharingMentText.text = Localization.GetString("Label_197");
                break;
            case ProductType.BOY_COSTUME_4:
                sharingCharacter.ChangeCharacter(CharacterType.Boy_4, CharacterCostumeType.Costume_1, CharacterCostumeType.Nomal, 1);
                sharingMent = string.Format("'{0}'의 {1} 룩 획득!\n#짝사랑관찰일기 #Alsavio{2}", Strings.GetCharacterName(CharacterType.Boy_4), product.name, DevInfo.ShortPath);
                sharingMentText.text = Localization.GetString("Label_198");
                break;
            case ProductType.BOY_ACC_1:
                sharingCharacter.ChangeCharacter(CharacterType.Boy_1, UserData.BoyCostume(CharacterType.Boy_1), CharacterCostumeType.Costume_1, 9);
                sharingMent = string.Format("'{0}'의 {1} 획득!\n#짝사랑관찰일기 #Alsavio{2}", Strings.GetCharacterName(CharacterType.Boy_1), product.name, DevInfo.ShortPath);
                sharingMentText.text = Localization.GetString("Label_199");
                break;
            case ProductType.BOY_ACC_2:
                sharingCharacter.ChangeCharacter(CharacterType.Boy_2, UserData.BoyCostume(CharacterType.Boy_2), CharacterCostumeType.Costume_1, 2);
                sharingMent = string.Format("'{0}'의 {1} 획득!\n#짝사랑관찰일기 #Alsavio{2}", Strings.GetCharacterName(CharacterType.Boy_2), product.name, DevInfo.ShortPath);
                sharingMentText.text = Localization.GetString("Label_200");
                break;
            case ProductType.BOY_ACC_3:
                sharingCharacter.ChangeCharacter(CharacterType.Boy_3, UserData.BoyCostume(CharacterType.Boy_3), CharacterCostumeType.Costume_1, 3);
                sharingMent = string.Format("'{0}'의 {1} 획득!\n#짝사랑관찰일기 #Alsavio{2}", Strings.GetCharacterName(CharacterType.Boy_3), product.name, DevInfo.ShortPath);
                sharingMentText.text = Localization.GetString("Label_201");
                break;
            case ProductType.BOY_ACC_4:
                sharingCharacter.ChangeCharacter(CharacterType.Boy_4, UserData.BoyCostume(CharacterType.Boy_4), CharacterCostumeType.Costume_1, 1);
                sharingMent = string.Format("'{0}'의 {1} 획득!\n#짝사랑관찰일기 #Alsavio{2}", Strings.GetCharacterName(CharacterType.Boy_4), product.name, DevInfo.ShortPath);
                sharingMentText.text = Localization.GetString("Label_202");
                break;
        }
        // The product is recorded for every id, including ids that matched no case above.
        UserData.SetSharingProduct(product.id);

        instaBtn.gameObject.SetActive(true);
        // MoveFrom starts the button at local x 380 and eases it back to its placed position over
        // 0.5 seconds.
        iTween.MoveFrom(instaBtn.gameObject, iTween.Hash("x", 380, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.easeOutSine));

        // Product ids from BOY_ACC_1 up are paid at the spin-off rate; moving products across that
        // boundary changes their reward.
        if (product.id >= ProductType.BOY_ACC_1)
        {
            instaGoldText.text = Values.SpinOffCostumeShairngGold.ToString();
            // InstaReward pays rewardGold, so the label and the payout come from the same
            // constant.
            rewardGold = Values.SpinOffCostumeShairngGold;
        }
        else
        {
            instaGoldText.text = Values.CostumeSharingGold.ToString();
            rewardGold = Values.CostumeSharingGold;
        }

        // Clearing listeners first means reopening the popup leaves a single share handler on the
        // button.
        instaBtn.onClick.RemoveAllListeners();
        instaBtn.onClick.AddListener(()=>
        {
            Singleton<InstagramManager>.Instance.ResetSuccessAction();
            Singleton<InstagramManager>.Instance.OnInstagramPostSuccess += InstaReward;
            // The screenshot is taken when the button is pressed, not when the popup opens, so it
            // shows the screen at that moment.
            Singleton<InstagramManager>.Instance.InstagramPostSend(sharingMent, shot.takeScreenShotTexture(TextureFormat.RGBA32, 0f, 0f));
        });
    }

    /// <summary>
    /// Hiding the share button on success means this opening offers no second share; StartLayer
    /// shows the button again each time the popup opens.
    /// </summary>
    public void InstaReward(bool _success)
    {
        if (_success)
        {
            SoundManager.Instance.PlayUISfx("BUTTON_5", 0.35f);
            instaBtn.gameObject.SetActive(false);
            Singleton<CoinManager>.Instance.GetCoin(rewardGold, true);
            // The notice shows the gold amount inside a colored rich-text tag, followed by the
            // Label_72 text.
            Singleton<NoticePopup>.Instance.PopupNotice(string.Format("<color=#FFE970FF>\"{0}골드\"</color>{1}", rewardGold, Localization.GetString("Label_72")));
        }
        else
        {
            Singleton<NoticePopup>.Instance.PopupNotice(Localization.GetString("Label_273"));
        }
    }

    public override void BackBtn()
    {
        base.BackBtn();
        // This runs after base.BackBtn closes the popup. Boy costumes open GET_DATE and boy
        // accessories open GET_DIARY, each passing the boy's number 1 to 4 as the first DataStruct
        // argument. Heroine costumes open nothing.
        switch (product.id)
        {
            case ProductType.BOY_COSTUME_1:
                Singleton<LayerManager>.Instance.UseLayer(LayerType.GET_DATE, new DataStruct(1,0,string.Empty, string.Empty));
                break;
            case ProductType.BOY_COSTUME_2:
                Singleton<LayerManager>.Instance.UseLayer(LayerType.GET_DATE, new DataStruct(2, 0, string.Empty, string.Empty));
                break;
            case ProductType.BOY_COSTUME_3:
                Singleton<LayerManager>.Instance.UseLayer(LayerType.GET_DATE, new DataStruct(3, 0, string.Empty, string.Empty));
                break;
            case ProductType.BOY_COSTUME_4:
                Singleton<LayerManager>.Instance.UseLayer(LayerType.GET_DATE, new DataStruct(4, 0, string.Empty, string.Empty));
                break;
            case ProductType.BOY_ACC_1:
                Singleton<LayerManager>.Instance.UseLayer(LayerType.GET_DIARY, new DataStruct(1, 0, string.Empty, string.Empty));
                break;
            case ProductType.BOY_ACC_2:
                Singleton<LayerManager>.Instance.UseLayer(LayerType.GET_DIARY, new DataStruct(2, 0, string.Empty, string.Empty));
                break;
            case ProductType.BOY_ACC_3:
                Singleton<LayerManager>.Instance.UseLayer(LayerType.GET_DIARY, new DataStruct(3, 0, string.Empty, string.Empty));
                break;
            case ProductType.BOY_ACC_4:
                Singleton<LayerManager>.Instance.UseLayer(LayerType.GET_DIARY, new DataStruct(4, 0, string.Empty, string.Empty));
                break;
        }
    }
}
