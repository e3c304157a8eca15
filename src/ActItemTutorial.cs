/*
 * Moves this UI element out of its parent onto the tutorial canvas after StartInterval. It leaves
 * a placeholder loaded from Resources in its slot, shows Dialog, and waits for one click on the
 * element to put it back. show records the root, parent and sibling index, and reads local
 * position and scale while the element sits under the root; SetToDefaultMode replays those values
 * in the same order. A horizontal layout group on the parent is turned off while the element is
 * away and back on when it returns. OnDisable resets the state and click flag but does not move
 * the element back.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ActItemTutorial : TutorialItem, IPointerClickHandler
{
    public Transform Dialog;

    /// <summary>
    /// Set by the first accepted click so a second click cannot restore twice; SetToTutorMode and
    /// OnDisable clear it.
    /// </summary>
    private bool _clicked = false;

    private Transform _defroot;
    private Transform _defparent;
    private int _defsiblingindex;
    private Vector2 _deflocalpos = Vector2.zero;
    private Vector3 _defscale = Vector3.zero;
    private RectTransform _dummy;

    #region Monobehavior Methods
    void OnDisable()
    {
        StopAllCoroutines();
        State = TutorialItemState.None;
        _clicked = false;

        if (Dialog != null)
        {
            Dialog.gameObject.SetActive(false);
        }
    }
    #endregion

    #region Main Methods
    /// <summary>
    /// Clicks count only while Waiting, which show sets after the saved values and the placeholder
    /// exist.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!_clicked && State == TutorialItemState.Waiting)
        {
            _clicked = true;

            SetToDefaultMode();
        }
    }

    public override void SetToTutorMode()
    {
        State = TutorialItemState.None;
        _clicked = false;

        StartCoroutine("show");
    }

    public override void SetToDefaultMode()
    {
        if (Dialog != null)
        {
            Dialog.gameObject.SetActive(false);
        }

        if (_dummy != null)
        {
            Destroy(_dummy.gameObject);
        }
        
        // Values measured under the root are applied under the root again; SetParent then keeps
        // world position by default, so the element drops into its old parent without moving on
        // screen.
        transform.SetParent(_defroot);
        transform.localPosition = _deflocalpos;
        transform.localScale = _defscale;
        transform.SetParent(_defparent);
        transform.SetSiblingIndex(_defsiblingindex);


        // transform.parent is _defparent again here, so this re-enables the same group that show
        // turned off.
        LayoutGroup lg = transform.parent.GetComponent<HorizontalLayoutGroup>();
        if (lg != null)
        {
            lg.enabled = true;
        }

        State = TutorialItemState.Finished;
    }

    IEnumerator show()
    {
        State = TutorialItemState.None;
        yield return new WaitForSeconds(StartInterval);

        // The slot is read only after the wait, so it reflects the layout at that moment.
        _defroot = transform.root;
        _defparent = transform.parent;
        _defsiblingindex = transform.GetSiblingIndex();

        //Disable Layout
        LayoutGroup parentgroup = transform.parent.GetComponent<HorizontalLayoutGroup>();
        if (parentgroup != null)
        {
            parentgroup.enabled = false;
        }

        // Position and scale are read relative to the root, and the same numbers are then written
        // as local values under the tutorial canvas.
        transform.SetParent(_defroot);
        _deflocalpos = transform.GetComponent<RectTransform>().localPosition;
        _defscale = transform.GetComponent<RectTransform>().localScale;

        transform.SetParent(StatePlayer.TutorialManager.TutorialCanvas);
        transform.localPosition = _deflocalpos;
        transform.localScale = _defscale;

        //Dummy
        _dummy = Instantiate(Resources.Load<RectTransform>("_dummyitem"));
        _dummy.SetParent(_defroot);
        _dummy.localPosition = _deflocalpos;
        _dummy.localScale = _defscale;
        _dummy.SetParent(_defparent);
        _dummy.SetSiblingIndex(_defsiblingindex);

        if (Dialog != null)
        {
            Dialog.gameObject.SetActive(true);
        }

        State = TutorialItemState.Waiting;
    }
    #endregion
}
