/*
 * Moves this UI element onto the tutorial canvas after StartInterval and shows Dialog. On the next
 * left mouse press or Escape, anywhere on screen, it returns the element to its old parent and
 * sibling slot. show records the root, parent and sibling index, and reads local position and
 * scale while the element sits under the root; SetToDefaultMode replays them in that order. Unlike
 * ActItemTutorial, it leaves no placeholder and touches no layout group.
 */
using UnityEngine;
using System.Collections;

public class PopItemTutorial : TutorialItem
{
    public Transform Dialog;

    private Transform _defroot;
    private Transform _defparent;
    private int _defsiblingindex;
    private Vector2 _deflocalpos = Vector2.zero;
    private Vector3 _defscale = Vector3.zero;

    #region Monobehavior Methods
    void OnDisable()
    {
        StopAllCoroutines();
        State = TutorialItemState.None;

        if (Dialog != null)
        {
            Dialog.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Input is polled each frame instead of using a pointer handler, so a press anywhere counts.
    /// The Waiting check stops presses during the start wait from restoring values that have not
    /// been recorded yet.
    /// </summary>
    void Update()
    {
        if (State == TutorialItemState.Waiting)
        {
            if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Escape))
            {
                SetToDefaultMode();
            }
        }
    }
    #endregion

    #region Main Methods
    public override void SetToTutorMode()
    {
        State = TutorialItemState.None;

        StartCoroutine("show");
    }

    public override void SetToDefaultMode()
    {
        if (Dialog != null)
        {
            Dialog.gameObject.SetActive(false);
        }

        // The element goes to the root first to apply the values measured there; SetParent then
        // keeps world position by default when it moves into the old parent.
        transform.SetParent(_defroot);
        transform.localPosition = _deflocalpos;
        transform.localScale = _defscale;
        transform.SetParent(_defparent);
        transform.SetSiblingIndex(_defsiblingindex);

        State = TutorialItemState.Finished;
    }

    IEnumerator show()
    {
        State = TutorialItemState.None;
        yield return new WaitForSeconds(StartInterval);

        _defroot = transform.root;
        _defparent = transform.parent;
        _defsiblingindex = transform.GetSiblingIndex();


        transform.SetParent(_defroot);
        _deflocalpos = transform.GetComponent<RectTransform>().localPosition;
        _defscale = transform.GetComponent<RectTransform>().localScale;

        transform.SetParent(StatePlayer.TutorialManager.TutorialCanvas);
        transform.localPosition = _deflocalpos;
        transform.localScale = _defscale;

        if (Dialog != null)
        {
            Dialog.gameObject.SetActive(true);
        }

        State = TutorialItemState.Waiting;
    }
    #endregion
}
