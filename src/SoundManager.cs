using UnityEngine;

/// <summary>
/// Plays the BGM (looped, Resources/Sound/BGM/) and the sound effects (one-shots,
/// Resources/Sound/SFX/) at the volumes kept in UserData (0 to 1).
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
    private AudioSource bgmSource;
    private AudioSource sfxSource;

    private string bgmName;
    private float bgmScale = 1f;

    private void Awake()
    {
        bgmSource = gameObject.AddComponent<AudioSource>();
        bgmSource.loop = true;
        sfxSource = gameObject.AddComponent<AudioSource>();
        sfxSource.volume = UserData.SFX_Volume;
    }

    /// <summary>
    /// The BGM already playing keeps playing; only its volume follows the new call.
    /// </summary>
    public void PlayBGM(string name, float volume = 1f)
    {
        bgmScale = volume;
        bgmSource.volume = UserData.BGM_Volume * bgmScale;

        if (bgmName == name && bgmSource.isPlaying)
            return;

        bgmName = name;
        bgmSource.clip = Resources.Load<AudioClip>("Sound/BGM/" + name);
        bgmSource.Play();
    }

    public void StopBGM()
    {
        bgmName = null;
        bgmSource.Stop();
    }

    public void PlaySfx(string name, float volume)
    {
        sfxSource.PlayOneShot(Resources.Load<AudioClip>("Sound/SFX/" + name), volume);
    }

    public void PlayUISfx(string name, float volume = 1f)
    {
        PlaySfx(name, volume);
    }

    public void BgmVolumeChange(float _volume)
    {
        UserData.BGM_Volume = _volume;
        bgmSource.volume = _volume * bgmScale;
    }

    public void SFXVolumeChange(float _volume)
    {
        UserData.SFX_Volume = _volume;
        sfxSource.volume = _volume;
    }
}
