/*
 * Persistent audio hub that registers itself in StatePlayer.MusicManager and owns two background
 * tracks and six sound effects. PlayBGM keeps the two tracks exclusive, and SetBGMVolume fades
 * whichever track is playing. PlaySFX and StopSFX map an enum value to its AudioSource.
 */
using System.Collections;
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public const float BGMDefaultVolume = 1.0f;
    /// <summary>
    /// Preset levels below the default, available to pass to SetBGMVolume.
    /// </summary>
    public const float BGMTextVolume = 0.2f;
    public const float BGMWarningVolume = 0.1f;

    public AudioSource BGMSpyDemise, BGMSpyJazz, SFXButton, SFXEnter, SFXFire, SFXGlitch, SFXText, SFXWarning;

    private void Awake()
    {
        StatePlayer.MusicManager = this;
        DontDestroyOnLoad(gameObject);
    }

    public void PlayBGM(BGMType bgmType)
    {
        switch (bgmType) {
            case BGMType.SpyDemise:
                // A request for a track that is already playing does nothing, so it neither
                // restarts the track nor resets its volume. Otherwise the other track stops and
                // this one starts at full volume.
                if (!BGMSpyDemise.isPlaying) {
                    BGMSpyJazz.Stop();
                    BGMSpyDemise.volume = BGMDefaultVolume;
                    BGMSpyDemise.Play();
                }
                break;
            case BGMType.SpyJazz:
                if (!BGMSpyJazz.isPlaying) {
                    BGMSpyDemise.Stop();
                    BGMSpyJazz.volume = BGMDefaultVolume;
                    BGMSpyJazz.Play();
                }
                break;
            default:
                break;
        }
    }

    public void StopBGM()
    {
        BGMSpyDemise.Stop();
        BGMSpyJazz.Stop();
    }

    public void SetBGMVolume(float volume)
    {
        // Stopping by the same name first cancels a fade in progress, so only the latest target
        // applies.
        StopCoroutine("setbgmvolume");
        StartCoroutine("setbgmvolume", volume);
    }

    IEnumerator setbgmvolume(float destVolume)
    {
        // Fades SpyDemise if it is playing, otherwise SpyJazz, even when SpyJazz is silent.
        AudioSource currentaudio = BGMSpyDemise.isPlaying ? BGMSpyDemise : BGMSpyJazz;
        float startVolume = currentaudio.volume;
        float interval = 0.5f;
        float cint = 0.0f;
        // cint advances by deltaTime/0.5 each frame, so the fade lasts about half a second; at 60
        // fps each step is about 0.033, roughly 30 frames.
        while (cint < 1.0f)
        {
            currentaudio.volume = Mathf.Lerp(startVolume, destVolume, cint);
            yield return new WaitForEndOfFrame();
            cint += Time.deltaTime/interval;
        }
        // Sets the exact target, because the loop ends with cint at or past 1 and its last Lerp
        // used a smaller value.
        currentaudio.volume = destVolume;

    }

    public void PlaySFX(SFXType sfxType)
    {
        switch (sfxType) {
            case SFXType.Button:
                SFXButton.Play();
                break;
            case SFXType.Enter:
                SFXEnter.Play();
                break;
            case SFXType.Fire:
                SFXFire.Play();
                break;
            case SFXType.Glitch:
                SFXGlitch.Play();
                break;
            case SFXType.Text:
                SFXText.Play();
                break;
            case SFXType.Warning:
                SFXWarning.Play();
                break;
            default:
                break;
        }
    }

    public void StopSFX(SFXType sfxType)
    {
        switch (sfxType) {
            case SFXType.Button:
                SFXButton.Stop();
                break;
            case SFXType.Enter:
                SFXEnter.Stop();
                break;
            case SFXType.Fire:
                SFXFire.Stop();
                break;
            case SFXType.Glitch:
                SFXGlitch.Stop();
                break;
            case SFXType.Text:
                SFXText.Stop();
                break;
            case SFXType.Warning:
                SFXWarning.Stop();
                break;
            default:
                break;
        }
    }
}
