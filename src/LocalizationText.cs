using UnityEngine;
using UnityEngine.UI;

public class LocalizationText : MonoBehaviour
{
    Text text = null;

    public string key;
    // Start is called before the first frame update
    void Start()
    {
        // Needs a Text component on the same object. The text is set only once, here.
        text = GetComponent<Text>();
        text.text = Localization.GetString(key);
    }

    public string GetString()
    {
        return Localization.GetString(key);
    }
}
