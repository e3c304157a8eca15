/*
 * Each time this object is enabled, keeps it active only when PlayerData.GameMode equals Mode and
 * otherwise deactivates it.
 */
using UnityEngine;

public class TagSwitch : MonoBehaviour {
    public GameVersionMode Mode;

    #region Monobehavior Methods
    void OnEnable()
    {
        if (PlayerData.GameMode == Mode)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
    #endregion
}
