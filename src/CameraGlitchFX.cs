/*
 * Turns a glitch effect on or off. On WP8 the separate WPGlitch object is shown and this one is
 * hidden; on other platforms it is the other way round. Enable also plays the glitch sound and
 * returns ButtonGlitchInterval as the time to wait.
 */
using UnityEngine;

public class CameraGlitchFX : MonoBehaviour
{
    public Transform WPGlitch;

    public float Enable()
    {
        StatePlayer.MusicManager.PlaySFX(SFXType.Glitch);
        if (Application.platform == RuntimePlatform.WP8Player)
        {
            gameObject.SetActive(false);
            WPGlitch.gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(true);
            WPGlitch.gameObject.SetActive(false);
        }
        return StatePlayer.ButtonGlitchInterval;
    }

    public void Disable()
    {
        gameObject.SetActive(false);
        WPGlitch.gameObject.SetActive(false);
    }
}
