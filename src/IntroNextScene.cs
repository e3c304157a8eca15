/*
 * Swaps the active intro object for the next one when Next is called.
 */
using UnityEngine;

public class IntroNextScene : MonoBehaviour
{
    public GameObject NextScene;

    private void Next() 
    {
        // The next object is shown before this one hides itself.
        NextScene.SetActive(true);
        this.gameObject.SetActive(false);
    }
}
