/*
 * Picks a quality level from memory size and screen height, plays two animated logos in turn,
 * shows the loading object, and loads the PrototypeFrontMenu scene. The show coroutine runs the
 * whole sequence on fixed waits: 3 s for the first animator, a 0.5 s gap, 1.7 s plus
 * SimpletonInterval for the second, and 0.4 s for its hide animation. It then waits for as many
 * seconds as ShowLoading returns, creates the sprite objects, and waits 0.25 s more before
 * loading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SplashScreenBehaviour : MonoBehaviour {
    //Object References
    public LoadingObject LoadingObj;
    public Animator Vellavio;
    public Animator Simpleton;
    public float SimpletonInterval;
    public List<Sprite> SpriteUps;

    #region Monobehavior Methods
    void Start()
    {
        setGraphicQuality();

        StartCoroutine("show");
    }
    #endregion

    #region Main Methods
    IEnumerator show()
    {
        Vellavio.gameObject.SetActive(true);
        yield return new WaitForSeconds(3f);

        Vellavio.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.5f);
        Simpleton.gameObject.SetActive(true);

        yield return new WaitForSeconds(1.7f);
        yield return new WaitForSeconds(SimpletonInterval);

        Simpleton.Play("hide");
        yield return new WaitForSeconds(0.4f);

        Simpleton.gameObject.SetActive(false);

        yield return new WaitForSeconds(LoadingObj.ShowLoading());

        loadSprites();

        yield return new WaitForSeconds(0.25f);
        Application.LoadLevel("PrototypeFrontMenu");
    }

    private void loadSprites()
    {
        foreach (Sprite s in SpriteUps)
        {
            // Each sprite in SpriteUps gets its own object named Temp with a SpriteRenderer,
            // placed at (1000, 1000, 0).
            SpriteRenderer r = new GameObject("Temp", new System.Type[] { typeof(SpriteRenderer) }).GetComponent<SpriteRenderer>();
            r.transform.position = new Vector3(1000, 1000, 0);
            r.sprite = s;
        }
    }
    
    private void setGraphicQuality()
    {
        Debug.Log("MemorySize: " + SystemInfo.systemMemorySize);
        Debug.Log("ScreenRes: " + Screen.currentResolution.height);

        // systemMemorySize is in megabytes. A reported size of 0 or less falls back to screen
        // height: below 600 pixels picks level 0, otherwise level 1. Any other size picks 0 at 600
        // MB or less and 1 above that; for example, 512 MB gives level 0.
        if (SystemInfo.systemMemorySize <= 0)
        {
            if (Screen.currentResolution.height < 600)
            {
                QualitySettings.SetQualityLevel(0);
            }
            else
            {
                QualitySettings.SetQualityLevel(1);
            }
        }
        else if (SystemInfo.systemMemorySize <= 600)
        {
            QualitySettings.SetQualityLevel(0);
        }
        else
        {
            QualitySettings.SetQualityLevel(1);
        }

        Debug.Log("Graphic set to: " + QualitySettings.names[QualitySettings.GetQualityLevel()]);
    }
    #endregion
}
