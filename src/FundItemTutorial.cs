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
    /// The trigger list is cleared, so a later restore doesn't move items from an earlier run.
    /// </summary>
    void OnDisable()
    {
        StopAllCoroutines();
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
        // The scale list is not reset here, so it keeps growing across runs; entries are read by
        // index alongside the other lists.
        _trilocalpos = new List<Vector2>();
        _triparents = new List<Transform>();
        _triroots = new List<Transform>();
        _trisiblingindex = new List<int>();

        foreach (FunderListItem item in StatePlayer.MainMenuManager.FunderMenu.MenuList.Items)
        {
            // A trigger is added every time, so a step shown again adds another trigger to the
            // same item.
            item.gameObject.AddComponent<FundItemTrigger>();
            FundItemTrigger trigger = item.GetComponent<FundItemTrigger>();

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
    /// Restores each item in the same order as recorded; the indexes of all the lists must match.
    /// </summary>
    private void setTriggersToDefault()
    {
        for (int i = 0; i < _triggers.Count; i++)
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
