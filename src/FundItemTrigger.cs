/*
 * Click handler placed on a funder list item: the first click while its FundItemTutorial is
 * Waiting restores that tutorial, and later clicks are ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FundItemTrigger : MonoBehaviour, IPointerClickHandler {
    //Object Refs
    public FundItemTutorial ItemSource;

    private bool _clicked = false;

    #region Main Methods
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!_clicked && ItemSource != null && ItemSource.State == TutorialItemState.Waiting)
        {
            _clicked = true;
            ItemSource.SetToDefaultMode();
        }
    }
    #endregion
}
