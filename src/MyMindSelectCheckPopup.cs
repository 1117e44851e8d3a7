/*
 * Confirms the player's choice of boyfriend. StartLayer reads the character from the incoming
 * data, and SetUI fills the picture, decoration and localized message for it. SetCouple then
 * commits the choice. Both steps use the character held in chaType, so SetCouple needs StartLayer
 * to have run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyMindSelectCheckPopup : Layer
{
    public Image picture;
    public Image deco;
    public Text infoText;

    private CharacterType chaType;

    public override void StartLayer(DataStruct ds)
    {
        base.StartLayer(ds);

        // intData_1 carries the character as the integer value of CharacterType.
        chaType = (CharacterType)ds.intData_1;

        SetUI(chaType);
    }

    private void SetUI(CharacterType _type)
    {
        // Sprite paths are built from the enum's integer value, so character 2 loads
        // "UI/picture_p7_b2" and "UI/deco_p7_b2".
        picture.sprite = Resources.Load<Sprite>(string.Format("UI/picture_p7_b{0}", (int)chaType));
        deco.sprite = Resources.Load<Sprite>(string.Format("UI/deco_p7_b{0}", (int)chaType));

        // Each listed character's decoration gets its own anchored position; any other value keeps
        // the position already set on the prefab.
        switch (_type)
        {
            case CharacterType.Boy_1:
                deco.rectTransform.anchoredPosition = new Vector2(-85.5f, 143.4f);
                break;
            case CharacterType.Boy_2:
                deco.rectTransform.anchoredPosition = new Vector2(58f, 141f);
                break;
            case CharacterType.Boy_3:
                deco.rectTransform.anchoredPosition = new Vector2(58f, 141f);
                break;
            case CharacterType.Boy_4:
                deco.rectTransform.anchoredPosition = new Vector2(-83f, 124f);
                break;
        }

        // ReplaceJosa runs after the name is inserted, so the Korean particles in the label can
        // match the name.
        infoText.text = Myevan.Korean.ReplaceJosa(string.Format(Localization.GetString("Label_111"), Strings.GetCharacterName(_type)));
    }

    public void SetCouple()
    {
        // The save line and episode are reset and the scene refreshed before the solo flag and
        // boyfriend are stored.
        UserData.CurrentSaveLine = 0;
        Singleton<EpisodeManager>.Instance.NextEpisode(0);

        BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REFRESH);

        UserData.IsSolo = false;
        UserData.boyFriend = chaType;

        Singleton<AppsFlyerManager>.Instance.SendEvent(string.Format("af_{0}", chaType.ToString()), "af_boyfriend", "Boyfriend");
    }
}
