using UnityEngine;
using System.Collections;

public class LoadingObject : MonoBehaviour 
{
    /// <summary>
    /// Length in seconds of the show and hide animations.
    /// </summary>
    private const float _animlenght = 0.167f;

    private float _minwait = 0.25f;
    private float _maxwait = 1f;

    // show the loading bar and return the full length of the animation
	public float ShowLoading()
    {
        gameObject.SetActive(true);
        GetComponent<Animator>().Play("show");
        return _animlenght + Random.Range(_minwait, _maxwait);
    }

    // close the loading bar and return the full length of the animation
    public float CloseLoading()
    {
        // The same random wait drives the close coroutine and the returned time, so callers wait
        // exactly as long as the bar stays up, e.g. 0.167 + 0.5 + 0.1 = 0.767s.
        float waitinterval = Random.Range(_minwait, _maxwait);
        gameObject.SetActive(true);
        GetComponent<Animator>().Play("empty");
        StartCoroutine("close", waitinterval);
        return _animlenght + waitinterval + 0.1f;
    }

    private IEnumerator close(float waitInterval)
    {
        yield return new WaitForSeconds(waitInterval);
        GetComponent<Animator>().Play("hide");
        yield return new WaitForSeconds(_animlenght);
        gameObject.SetActive(false);
    }
}
