/*
 * Asset grouping per-stat sprites, colors and hex codes, funder relation colors and appearance
 * palettes, plus helpers that wrap text in rich-text color tags.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColorPreset : ScriptableObject
{
    public Sprite StealthSprite;
    public Color StealthColor;
    public string StealthHex;

    public Sprite BrainSprite;
    public Color BrainColor;
    public string BrainHex;

    public Sprite CharmSprite;
    public Color CharmColor;
    public string CharmHex;

    public Sprite LethalitySprite;
    public Color LethalityColor;
    public string LethalityHex;

    public Color MainMissionColor;
    public string MainMissionHex;
    
    public Color FunderHostileColor;
    public Color FunderNeutralColor;
    public Color FunderAcquaintanceColor;
    public Color FunderAssociateColor;
    public Color FunderAllyColor;

    public List<Color> HairColors;
    public List<Color> SkinColors;
    public List<Color> LipsColors;


    /// <summary>
    /// Picks the stat's hex string and wraps the message in a color tag; for Brain with BrainHex
    /// "3366FF", "Hi" becomes "&lt;color=#3366FF&gt;Hi&lt;/color&gt;".
    /// </summary>
    public string SurroundWithColor(string message, AgentStatType statType)
    {
        string resultMessage = string.Empty;
        // Fallback for a stat type that matches none of the four cases, giving black text.
        string statHex = "000000";
        switch (statType)
        {
            case AgentStatType.Brain:
                statHex = BrainHex;
                break;
            case AgentStatType.Charm:
                statHex = CharmHex;
                break;
            case AgentStatType.Lethality:
                statHex = LethalityHex;
                break;
            case AgentStatType.Stealth:
                statHex = StealthHex;
                break;
            default:
                break;
        }

        // The hex fields are inserted right after "#", so they are expected to be stored without a
        // leading "#".
        resultMessage = "<color=#" + statHex + ">";
        resultMessage += message;
        resultMessage += "</color>";

        return resultMessage;
    }

    /// <summary>
    /// Same wrapping as SurroundWithColor, but with a fixed hex value instead of a preset field.
    /// </summary>
    public string SurroundWithMoneyColor(string message) 
    {
        string resultMessage = "<color=#397920>";
        resultMessage += message;
        resultMessage += "</color>";
        return resultMessage;
    }
}
