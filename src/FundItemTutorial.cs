using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Tutorial step that lifts every backer list item onto the tutorial canvas and puts them back when
/// one is clicked.
/// </summary>
public class FundItemTutorial : TutorialItem
{
    public Transform Dialog;

    private Transform _defroot;
    private Transform _defparent;
    private int _defsiblingindex;
    private Vector2 _deflocalpos = Vector2.zero;
    private Vector3 _defscale = Vector3.zero;

    private List<FundItemTrigger> _triggers = new List<FundItemTrigger>();
    private List<Transform> _triroots = new List<Transform>();
    private List<Transform> _triparents = new List<Transform>();
    private List<int> _trisiblingindex = new List<int>();
    private List<Vector2> _trilocalpos = new List<Vector2>();
    private List<Vector3> _trilocalscale = new List<Vector3>();

    #region Monobehavior Methods
    /// <summary>
    /// Items still lifted while the step waits go back to their list, and the trigger list is
    /// cleared, so a later restore doesn't move items from an earlier run.
    /// </summary>
    void OnDisable()
    {
        StopAllCoroutines();
        if (State == TutorialItemState.Waiting)
        {
            setTriggersToDefault();
        }
        State = TutorialItemState.None;

        _triggers = new List<FundItemTrigger>();

        if (Dialog != null)
        {
            Dialog.gameObject.SetActive(false);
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

        setTriggersToDefault();

        State = TutorialItemState.Finished;
    }

    IEnumerator show()
    {
        State = TutorialItemState.None;
        yield return new WaitForSeconds(StartInterval);

        setTriggersToTutor();

        if (Dialog != null)
        {
            Dialog.gameObject.SetActive(true);
        }
        
        State = TutorialItemState.Waiting;
    }

    /// <summary>
    /// Records each item's root-space position, scale, parent and slot before moving it, so it can
    /// go back to the same place.
    /// </summary>
    private void setTriggersToTutor()
    {
        _triggers = new List<FundItemTrigger>();
        _trilocalscale = new List<Vector3>();
        _trilocalpos = new List<Vector2>();
        _triparents = new List<Transform>();
        _triroots = new List<Transform>();
        _trisiblingindex = new List<int>();

        foreach (FunderListItem item in StatePlayer.MainMenuManager.FunderMenu.MenuList.Items)
        {
            // A trigger is added every time, so a step shown again adds another trigger to the
            // same item; the new one is used, since an earlier one may have been clicked.
            FundItemTrigger trigger = item.gameObject.AddComponent<FundItemTrigger>();

            trigger.ItemSource = this;

            //Items
            Transform root = trigger.transform.root;
            Transform parent = trigger.transform.parent;
            int siblingindex = trigger.transform.GetSiblingIndex();

            trigger.transform.SetParent(root);
            Vector2 localpos = trigger.GetComponent<RectTransform>().localPosition;
            Vector3 localscale = trigger.GetComponent<RectTransform>().localScale;

            trigger.transform.SetParent(StatePlayer.TutorialManager.TutorialCanvas);
            trigger.transform.localPosition = localpos;
            trigger.transform.localScale = localscale;

            //for setting to default
            _triggers.Add(trigger);
            _trilocalpos.Add(localpos);
            _trilocalscale.Add(localscale);
            _triparents.Add(parent);
            _triroots.Add(root);
            _trisiblingindex.Add(siblingindex);
        }
    }

    /// <summary>
    /// Restores the items in the reverse of the recorded order, since each slot was recorded after
    /// the items before it had left; the indexes of all the lists must match.
    /// </summary>
    private void setTriggersToDefault()
    {
        for (int i = _triggers.Count - 1; i >= 0; i--)
        {
            _triggers[i].transform.SetParent(_triroots[i]);
            _triggers[i].transform.localPosition = _trilocalpos[i];
            _triggers[i].transform.localScale = _trilocalscale[i];

            _triggers[i].transform.SetParent(_triparents[i]);
            _triggers[i].transform.SetSiblingIndex(_trisiblingindex[i]);
        }
    }

    private void setThisToTutor()
    {
        _defroot = transform.root;
        _defparent = transform.parent;
        _defsiblingindex = transform.GetSiblingIndex();

        transform.SetParent(_defroot);
        _deflocalpos = transform.GetComponent<RectTransform>().localPosition;
        _defscale = transform.GetComponent<RectTransform>().localScale;

        transform.SetParent(StatePlayer.TutorialManager.TutorialCanvas);
        transform.localPosition = _deflocalpos;
        transform.localScale = _defscale;
    }

    private void setThisToDefault()
    {
        transform.SetParent(_defroot);
        transform.localPosition = _deflocalpos;
        transform.localScale = _defscale;
        transform.SetParent(_defparent);
        transform.SetSiblingIndex(_defsiblingindex);
    }
    #endregion
}
