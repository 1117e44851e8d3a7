/*
 * Character tab: a click passes chaType to leftPanel.ToggleClick, and SetUI shows or hides the on
 * object and switches which image the button tints.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleTap : MonoBehaviour
{
    public CharacterType chaType;
    public GameObject isOnObj;
    public Button btn;
    public CommonBtns leftPanel;
    public bool isOn;

    Image onImg, offImg;
    /// <summary>
    /// Both images are cached here, so SetUI relies on Awake having run; without it targetGraphic
    /// would be set to null.
    /// </summary>
    void Awake()
    {
        offImg = btn.GetComponent<Image>();
        onImg = isOnObj.GetComponent<Image>();
        btn.onClick.AddListener(delegate
        {
            leftPanel.ToggleClick(chaType);
        });
    }

    public void SetUI(bool _isOn)
    {
        isOnObj.SetActive(_isOn);
        if (_isOn)
        {
            btn.targetGraphic = onImg;
        }
        else
        {
            btn.targetGraphic = offImg;
        }
        isOn = _isOn;
    }
}
