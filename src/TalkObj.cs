/*
 * Fills one chat row. For the four boy types it sets the name and loads the profile image by type
 * number. It substitutes the player's names into the text, fixes the Korean particles and marks
 * the row as a key when a key is given.
 */
using UnityEngine;
using UnityEngine.UI;

public class TalkObj : MonoBehaviour {

    public Text profileName;
    public Text talk;
    public Image profileImg;

    public bool isKey = false;

    public void SetType(CharacterType _type, string _name, string _talk, string _key)
    {
        switch (_type)
        {
            case CharacterType.Boy_1:
            case CharacterType.Boy_2:
            case CharacterType.Boy_3:
            case CharacterType.Boy_4:
                {
                    profileName.text = _name;
                    // For example, Boy_2 with value 2 loads "UI/profile_p8_b2". Any other type
                    // leaves the name and image unchanged.
                    profileImg.sprite =
                        Resources.Load<Sprite>(string.Format("UI/profile_p8_b{0}", (int)_type));
                }
                break;
        }

        string textValue = _talk;

        // "Full " is replaced before "Name", so "Full Name" becomes UserName_1 followed directly
        // by UserName_2.
        textValue = textValue.Replace("Full ", UserData.UserName_1);
        textValue = textValue.Replace("Name", UserData.UserName_2);
        // Particles are resolved after the substitution so they agree with the inserted names.
        textValue = Myevan.Korean.ReplaceJosa(textValue);

        talk.text = textValue;
        // isKey is only ever set to true here; a null key leaves its earlier value.
        if (_key != null) isKey = true;
    }
}
