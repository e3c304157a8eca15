/*
 * Gathers inspector references to each dialog, the newspaper and a dimming rect in one component.
 */
using UnityEngine;


public class CanvasDialog : MonoBehaviour
{
	public DialogBox DialogBox;
    public DialogShop DialogShop;
	public DialogMissionComplete DialogMissionComplete;
	public SpeechDialog DialogSpeech;
    public BribeDialog DialogBribe;
	public DialogAgentLvUp DialogAgentLvUp;
    public DialogAgencyLvUp DialogAgencyLvUp;
    public InputNameDialog DialogInputName;
    public NewsBehaviour Newspaper;
    public RectTransform DimObj;
}
