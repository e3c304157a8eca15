/*
 * Asset holding text assets for game-over and heat-warning dialogs.
 */
using UnityEngine;

public class DialogManager : ScriptableObject
{
    public TextAsset FirstGameOverDialog;
    public TextAsset LastGameOverDialog;
    public TextAsset NearHeatDialog;
    public TextAsset MaxHeatDialog;

}
