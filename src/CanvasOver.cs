/*
 * Holds inspector references to the overlay's back, share, money and time widgets.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasOver:MonoBehaviour {
	public BackButton BackButton;
	public ShareButton ShareButton;
	public StatMoney Money;
	public StatTime Time;
}
