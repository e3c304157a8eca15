/*
 * Fills the attached Text with the game title by mode: Demo gets a demo label, Trial gets a trial
 * label plus the app version, and any other mode gets just the version.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameVersionText : MonoBehaviour
{
    void OnEnable()
    {
        Text textcomponent = GetComponent<Text>();

        if(PlayerData.GameMode == GameVersionMode.Demo)
            textcomponent.text = "MISSION UNPOSSIBLE DEMO";
        else if (PlayerData.GameMode == GameVersionMode.Trial)
            textcomponent.text = "MISSION UNPOSSIBLE TRIAL "+Application.version;
        else
            textcomponent.text = "MISSION UNPOSSIBLE "+Application.version;
    }
}
