/*
 * Shows and hides the name-entry dialog and returns how long the caller should wait. Show returns
 * 0.40 s. Close returns 0.27 s, which is after the object is deactivated at 0.17 s.
 */
using UnityEngine;

public class InputNameDialog : MonoBehaviour
{
    private float _showinterval = 0.35f;
    private float _closeinterval = 0.17f;
    private Animator _animator;

    public float Show()
    {
        if (_animator == null)
        {
            _animator = GetComponent<Animator>();
        }

        gameObject.SetActive(true);
        return _showinterval + 0.05f;
    }

    public float Close()
    {
        StopAllCoroutines();
        StartCoroutine("close");
        return _closeinterval + 0.10f;
    }

    private System.Collections.IEnumerator close()
    {
        _animator.Play("dialog close");

        yield return new WaitForSeconds(_closeinterval);

        gameObject.SetActive(false);
    }
}
