/*
 * Click handler: on the first click while its SendItemTutorial is Waiting, it calls that
 * tutorial's SetToDefaultMode, and _clicked then blocks every later click on this trigger.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SendItemTrigger : MonoBehaviour, IPointerClickHandler {
    //Object Refs
    public SendItemTutorial ItemSource;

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
