/*
 * Settings popup for the two user names, the music and effect volumes, and vibration. StartLayer
 * copies the saved values from UserData into the controls. The controls' handlers write changes
 * back, and EndLayer saves the names when the popup closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingPopup : Layer
{
    public InputField name_1;
    public InputField name_2;
    public Slider bgmSlider;
    public Slider sfxSlider;
    public Toggle onToggle;
    public Toggle offToggle;
    public Text onText;
    public Text offText;
    public Image bgmHandleImg;
    public Image sfxHandleImg;

    private Sprite onImg;
    private Sprite offImg;

    private bool setupDone;

    public override void StartLayer(DataStruct ds)
    {
        base.StartLayer(ds);

        // setupDone stays false during setup, so restoring the vibration toggle does not make the phone
        // vibrate.
        setupDone = false;

        // The sprites are loaded before the sliders are restored, so a volume handler that runs on
        // that change already has them.
        offImg = Resources.Load<Sprite>("UI/btn_p1_sound_03");
        onImg = Resources.Load<Sprite>("UI/btn_p1_sound_02");

        name_1.text = UserData.UserName_1;
        name_2.text = UserData.UserName_2;
        bgmSlider.value = UserData.BGM_Volume;
        sfxSlider.value = UserData.SFX_Volume;

        if (UserData.UseVibrate == true)
        {
            onToggle.isOn = true;
            offToggle.isOn = false;

            // Called directly so the labels get their colors even when isOn was already true and
            // no change event fires.
            OnToggleValueChanged(true);
        }
        else
        {
            offToggle.isOn = true;
            onToggle.isOn = false;

            OffToggleValueChanged(true);
        }

        setupDone = true;
    }

    public override void EndLayer()
    {
        base.EndLayer();

        // Names are saved on close as well as when editing ends; an empty field keeps the saved
        // name.
        EndEditName_1(name_1.text);
        EndEditName_2(name_2.text);
    }

    public void EndEditName_1(string _name)
    {
        if (_name != string.Empty)
        {
            UserData.UserName_1 = _name;
        }
    }

    public void EndEditName_2(string _name)
    {
        if (_name != string.Empty)
        {
            UserData.UserName_2 = _name;
        }
    }

    public void OnValueChangeBGM(float _dt)
    {
        SoundManager.Instance.BgmVolumeChange(_dt);

        // A volume of exactly zero shows the off handle; any other value shows the on handle.
        if (_dt == 0.0f)
        {
            bgmHandleImg.sprite = offImg;
        }
        else
        {
            bgmHandleImg.sprite = onImg;
        }
    }

    public void OnValueChangeSFX(float _dt)
    {
        SoundManager.Instance.SFXVolumeChange(_dt);

        if (_dt == 0.0f)
        {
            sfxHandleImg.sprite = offImg;
        }
        else
        {
            sfxHandleImg.sprite = onImg;
        }
    }

    public void OpenPermissionURL()
    {
        Application.OpenURL(DevInfo.PermissionURL);
    }

    public void OnToggleValueChanged(bool _isOn)
    {
        // Only the toggle being switched on acts; a false value is ignored because the partner
        // toggle's handler covers that case.
        if (_isOn == true)
        {
            UserData.UseVibrate = true;
            onText.color = CommonFunc.GetColor("C94E2DFF");
            offText.color = CommonFunc.GetColor("1C1C1CFF");

            if (setupDone == true)
            {
                Handheld.Vibrate();
            }
        }
    }

    public void OffToggleValueChanged(bool _isOn)
    {
        if (_isOn == true)
        {
            // Switching vibration off swaps the label colors but never vibrates.
            UserData.UseVibrate = false;
            offText.color = CommonFunc.GetColor("C94E2DFF");
            onText.color = CommonFunc.GetColor("1C1C1CFF");
        }
    }
}
