/*
 * A click anywhere on this area asks the intro manager to reveal its skip button.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AreaSkipIntro : MonoBehaviour, IPointerClickHandler
{
    public IntroManager Manager;

    public void OnPointerClick(PointerEventData eventData)
    {
        Manager.ShowSkipButton();
    }
}
