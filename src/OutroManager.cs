/*
 * Waits WaitInterval seconds from Start, 41.7 unless set in the inspector, and then loads the
 * PrototypeMenu scene through Application.LoadLevel.
 */
using UnityEngine;
using System.Collections;

public class OutroManager : MonoBehaviour {
    public float WaitInterval = 41.7f;

    #region Monobehavior Methods
    private void Start()
    {
        StartCoroutine("wait");
    }
    #endregion

    #region Main Methods
    IEnumerator wait()
    {
        yield return new WaitForSeconds(WaitInterval);
        Application.LoadLevel("PrototypeMenu");
    }
    #endregion
}
