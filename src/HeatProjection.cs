/*
 * Holds the fill and reduction bar transforms of a heat display.
 */
using UnityEngine;

public class HeatProjection : MonoBehaviour {

    public RectTransform FillBar, ReductionBar;
}
