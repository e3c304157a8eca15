/*
 * Holds one parsed line of speech for SpeechUtility: the speaker name, the portrait and the dialog
 * text.
 */
using UnityEngine;

public class SpeechBehaviour : MonoBehaviour {
    public string Name;
    public Sprite Potrait;
    [HideInInspector]
    public string Dialog;
}
