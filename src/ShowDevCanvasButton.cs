/*
 * Hidden toggle for the DevCanvas object that works only in Demo mode.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ShowDevCanvasButton : MonoBehaviour, IPointerClickHandler
{
    public Transform DevCanvas;

    int _clickcount;

    void OnEnable()
    {
        _clickcount = 0;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (PlayerData.GameMode == GameVersionMode.Demo)
        {
            // The first five clicks only count up. The sixth sees a count of 5, resets it and
            // flips the canvas, so every sixth click toggles it. Enabling resets the count.
            if (_clickcount >= 5)
            {
                _clickcount = 0;

                if (DevCanvas.gameObject.activeInHierarchy)
                    DevCanvas.gameObject.SetActive(false);
                else
                    DevCanvas.gameObject.SetActive(true);
            }
            else
            {
                _clickcount++;
            }
        }
    }
}
