/*
 * Animates the credits panel open and closed. Show and Close both stop any running coroutine
 * first, so closing during the open animation cancels it. Each returns the time the caller should
 * wait. State is None while either animation runs and becomes Shown only when the open animation
 * ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class CreditFront : MonoBehaviour
{
    private const float _showinterval = 0.75f;
    private const float _closeinterval = 0.25f;

    public CreditFrontState State;

    private Animator _animator;

    /// <summary>
    /// This is zero, so after each close the panel returns to its parent's origin.
    /// </summary>
    private Vector3 _defposition = Vector3.zero;

    public float Show()
    {
        State = CreditFrontState.None;
        if (_animator == null)
        {
            _animator = GetComponent<Animator>();
        }
        gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine("show");
        // 0.8 s: the 0.75 s open animation plus 0.05 s slack.
        return (_showinterval + 0.05f);
    }

    IEnumerator show()
    {
        State = CreditFrontState.None;
        _animator.Play("dialog show");
        yield return new WaitForSeconds(_showinterval);
        State = CreditFrontState.Shown;
    }

    public float Close()
    {
        State = CreditFrontState.None;
        if (_animator == null)
        {
            _animator = GetComponent<Animator>();
        }
        // The object is activated first because a coroutine cannot start on an inactive
        // GameObject.
        gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine("close");
        // 0.45 s covers the 0.25 s close animation, the 0.1 s reset step and some slack.
        return (_closeinterval + 0.2f); ;
    }

    IEnumerator close()
    {
        State = CreditFrontState.None;
        _animator.Play("dialog close");
        yield return new WaitForSeconds(_closeinterval);
        // The panel is moved far away while the "normal" state resets the animated pose, so the
        // reset is never seen, and then it is put back and hidden.
        transform.localPosition = new Vector3(3000, 3000, 0);
        _animator.Play("normal");
        yield return new WaitForSeconds(0.1f);
        transform.localPosition = _defposition;
        gameObject.SetActive(false);
    }
}
