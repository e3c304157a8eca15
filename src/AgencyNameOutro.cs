/*
 * Each time this object is enabled, writes PlayerData.AgencyName into the Text on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class AgencyNameOutro : MonoBehaviour {
    private Text _name;

    #region Monobehavior Methods
    void Awake()
    {
        _name = GetComponent<Text>();
    }

    void OnEnable()
    {
        _name.text = PlayerData.AgencyName;
    }
    #endregion
}
