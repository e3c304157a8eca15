/*
 * Clickable column header that sorts the shared agent list by its SortingTarget and alternates
 * direction on each click. OnEnable resets it to Ascending, so the first click after the header
 * appears sorts ascending, the next descending, and so on.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class AgentListHeader : MonoBehaviour, IPointerClickHandler
{
    #region Properties
    public AgentListSortingTarget SortingTarget;
    public SortingType SortingType;
    public Transform Arrow;

    private bool _clicked;
    #endregion

    void OnEnable()
    {
        _clicked = false;
        SortingType = SortingType.Ascending;
    }

    #region MouseEvents
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!_clicked) { StartCoroutine("click"); }
    }
    #endregion

    #region Coroutines
    IEnumerator click()
    {
        _clicked = true;
        // The list is sorted with the current direction before it flips, so the value left
        // afterwards is the one the next click uses.
        StatePlayer.MainMenuManager.AgentList.ListContent.SortBy(SortingTarget, SortingType);
        // Adding one modulo two alternates between the enum's first two values.
        SortingType = (SortingType)(((int)SortingType + 1) % 2);

        yield return new WaitForEndOfFrame();

        _clicked = false;
    }
    #endregion
}
