/*
 * Shows the shared tooltip with this object's text when the pointer enters or the object is
 * selected, and hides it on pointer exit or deselect. Pointer hover places the tooltip at the
 * pointer's screen position with z zero, while selection uses this object's transform position.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Hover tooltip trigger
/// </summary>
/// Attach this to an object that you want a tooltip item to “popup” on hover
namespace UnityEngine.UI.Extensions
{
    [AddComponentMenu("UI/Extensions/Bound Tooltip/Tooltip Trigger")]
    public class BoundTooltipTrigger : MonoBehaviour, IEventSystemHandler, IPointerExitHandler, IDeselectHandler, IPointerEnterHandler, ISelectHandler
    {
        public string text;

        public void OnPointerEnter(PointerEventData eventData)
        {
            StartHover(new Vector3(eventData.position.x, eventData.position.y, 0f));
        }

        public void OnSelect(BaseEventData eventData)
        {
            StartHover(transform.position);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            StopHover();
        }

        public void OnDeselect(BaseEventData eventData)
        {
            StopHover();
        }

        void StartHover(Vector3 position)
        {
            BoundTooltipItem.Instance.ShowTooltip(text, position);
        }

        /// <summary>
        /// Hides the shared tooltip even when another trigger showed it.
        /// </summary>
        void StopHover()
        {
            BoundTooltipItem.Instance.HideTooltip();
        }
    }
}
