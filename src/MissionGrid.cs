using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Contains array of mission grid item
/// </summary>
public class MissionGrid : MonoBehaviour {

    public MainMissionGridItem MainItem;
    public List<MissionGridItem> Items;
    private Animator _animator;

    private Vector3 _defpos;

    #region UNITY CALLBACK

    void Awake()
    {
        _defpos = transform.position;
    }

    #endregion
    /// <summary>
    /// Show the grid call from the MissionMenu Class
    /// </summary>
    public void Show()
    {
        // The Animator is fetched lazily, which also covers Show being called before Awake has run
        // on an inactive object.
        if (_animator == null)
            _animator = GetComponent<Animator>();

        gameObject.SetActive(true);
        // A close still running would move the grid off screen and disable it.
        StopAllCoroutines();
        transform.position = _defpos;
        StartCoroutine("show");
    }

    IEnumerator show()
    {
        _animator.Play("show");
        yield return new WaitForSeconds(0.6f);

        //start animation on each item
        MainItem.Play();
        foreach (MissionGridItem item in Items)
            item.Play();
         
    }

    /// <summary>
    /// Close the missgrid
    /// </summary>
    public void Close()
    {
        // Stops the show coroutine, so items cannot start playing after the close has begun.
        StopAllCoroutines();
        StartCoroutine("close");
    }

    IEnumerator close()
    {
        _animator.Play("close");
        yield return new WaitForSeconds(.17f);

        // Moves the grid off screen while the animator resets to "normal", so the reset pose is
        // never seen. The position is then put back before the grid is disabled.
        transform.position = new Vector3(1000, 1000, transform.position.z);
        _animator.Play("normal");

        yield return new WaitForSeconds(.1f);
        transform.position = _defpos;
        gameObject.SetActive(false);
    }
}
