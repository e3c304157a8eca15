/*
 * Runs the intro scene. It makes sure music and analytics managers exist, hides the loading
 * screen, and starts the intro music and first scene. After IntroLength seconds it shows loading,
 * hands the dialog asset's text to StatePlayer.MissionSpeech and loads the menu scene. EndIntro
 * lets a skip jump straight to that ending.
 */
using UnityEngine;
using System.Collections;

public class IntroManager : MonoBehaviour 
{
    public LoadingObject LoadingObj;
    public ButtonSkipIntro ButtonSkip;
    public Animator FirstScene;
    public TextAsset Dialog;

    public float IntroLength = 77f;

    private void Awake()
    {
        // Managers are created from Resources only when StatePlayer holds none.
        if (StatePlayer.MusicManager == null)
        {
            MusicManager musicmanager = Resources.Load<MusicManager>("MusicManager");
            Instantiate(musicmanager);
        }

        if (StatePlayer.Analytics == null)
        {
            AnalyticsManager analytics = Resources.Load<AnalyticsManager>("AnalyticsManager");
            Instantiate(analytics);
        }
    }

	private void Start () 
    {
        PlayIntro();
	}

    public void PlayIntro()
    {
        StartCoroutine("playintro");
    }

    private IEnumerator playintro()
    {
        // Waits for as long as CloseLoading reports the loading screen needs to hide.
        yield return new WaitForSeconds(LoadingObj.CloseLoading());
        StatePlayer.MusicManager.PlayBGM(BGMType.SpyDemise);
        FirstScene.gameObject.SetActive(true);
        yield return new WaitForSeconds(IntroLength);
        StartCoroutine("endintro");
    }

    public void EndIntro()
    {
        // Stopping everything cancels the playintro timer, so endintro does not run a second time
        // from there.
        StopAllCoroutines();
        StartCoroutine("endintro");
    }

    private IEnumerator endintro()
    {
        ButtonSkip.gameObject.SetActive(false);
        yield return new WaitForSeconds(LoadingObj.ShowLoading());
        StatePlayer.MissionSpeech = Dialog.text;
        Application.LoadLevel("PrototypeMenu");
    }

    public void ShowSkipButton()
    {
        // Ignored while the button is already visible, so a new 2-second timer is not started on
        // top of the running one.
        if (!ButtonSkip.gameObject.activeInHierarchy)
        {
            StartCoroutine("showskipbutton");
        }
    }

    private IEnumerator showskipbutton()
    {
        ButtonSkip.gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        ButtonSkip.gameObject.SetActive(false);
    }
}
