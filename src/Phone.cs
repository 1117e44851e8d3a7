/*
 * Drives a phone icon through idle, message, call and end states. SetState plays the Animator
 * trigger and enables or disables the button. SetImageText swaps the sprite, talk box text and
 * color for the current state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Phone : MonoBehaviour {

    public enum PhoneState { Idle, Message, Call, End }

    public Image phoneImg;
    public Text talkBoxText;
    public Image phoneTalkBox;

    PhoneState currentPhoneState = PhoneState.Idle;

    Action phoneAction;

    Animator anim;
    Button phoneBtn;

    Color phoneMessageColor;
    Color phoneCallColor;

    /// <summary>
    /// Colors are parsed once here, and the button starts disabled until a Message or Call state
    /// gives it a listener.
    /// </summary>
    private void Awake() {

        phoneMessageColor = CommonFunc.GetColor("D5EDA5FF");
        phoneCallColor = CommonFunc.GetColor("BFE9F3FF");


        anim = GetComponent<Animator>();
        phoneBtn = GetComponent<Button>();

        phoneBtn.interactable = false;
    }

    public void SetState(PhoneState _state, UnityEngine.Events.UnityAction call = null)
    {
        currentPhoneState = _state;

        switch (currentPhoneState) {

            // Only Idle updates the image and text right away; for Message and Call, the visuals
            // change only when SetImageText is called separately.
            case PhoneState.Idle:
  
                SetImageText();

                break;

            case PhoneState.Message:
            case PhoneState.Call:

                anim.SetTrigger("Call");
                
                phoneBtn.interactable = true;
                // Listeners are replaced, so a press runs only the call passed with the latest
                // Message or Call state.
                phoneBtn.onClick.RemoveAllListeners();
                phoneBtn.onClick.AddListener(call);
                break;

            // End leaves the talk box text and color as the last state set them; in End,
            // SetImageText resets only the sprite.
            case PhoneState.End:

                anim.SetTrigger("End");
                phoneBtn.onClick.RemoveAllListeners();

                phoneBtn.interactable = false;
                break;


        }
    }

    public void SetImageText()
    {
        switch(currentPhoneState) {

            case PhoneState.Idle:

                talkBoxText.text = string.Empty;
                phoneImg.sprite = Resources.Load<Sprite>(@"UI/talk_p8_phone1");
                break;

            case PhoneState.Message:

                talkBoxText.text = Localization.GetString("Label_1");
                phoneImg.sprite = Resources.Load<Sprite>(@"UI/talk_p8_phone2");
                phoneTalkBox.color = phoneMessageColor;
                break;

            case PhoneState.Call:

                talkBoxText.text = Localization.GetString("Label_2");
                phoneImg.sprite = Resources.Load<Sprite>(@"UI/talk_p8_phone3");
                phoneTalkBox.color = phoneCallColor;
                break;

            case PhoneState.End:

                phoneImg.sprite = Resources.Load<Sprite>(@"UI/talk_p8_phone1");

                break;

        }
    }
}
