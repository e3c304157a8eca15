/*
 * Shows a mission's name and stat icon in a title bar. The icon and background are colored by the
 * mission's stat type, or with the main mission color when StatePlayer marks a main mission.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionTitle : MonoBehaviour 
{
    private Image _icon;
    private Image _bg;
    private Text _txt;

    private void Awake()
    {
        // Expects children named _icon, _bg and _text. Awake must run before SetMission.
        _icon = transform.FindChild("_icon").GetComponent<Image>();
        _bg = transform.FindChild("_bg").GetComponent<Image>();
        _txt = transform.FindChild("_text").GetComponent<Text>();
    }

    public void SetMission(FieldMission mission)
    {
        _txt.text = mission.MissionName;
        // Starts from the icon's current color, so an unlisted stat type keeps both images at that
        // color and leaves the sprite unchanged.
        Color col = _icon.color;
        switch (mission.StatType)
        {
            case MissionStatType.Lethality:
                _icon.sprite = PlayerData.ColorPreset.LethalitySprite;
                col = StatePlayer.IsMainMission ? PlayerData.ColorPreset.MainMissionColor : PlayerData.ColorPreset.LethalityColor;
                break;
            case MissionStatType.Charm:
                _icon.sprite = PlayerData.ColorPreset.CharmSprite;
                col = StatePlayer.IsMainMission ? PlayerData.ColorPreset.MainMissionColor : PlayerData.ColorPreset.CharmColor;
                break;
            case MissionStatType.Brain:
                _icon.sprite = PlayerData.ColorPreset.BrainSprite;
                col = StatePlayer.IsMainMission ? PlayerData.ColorPreset.MainMissionColor : PlayerData.ColorPreset.BrainColor;
                break;
            case MissionStatType.Stealth:
                _icon.sprite = PlayerData.ColorPreset.StealthSprite;
                col = StatePlayer.IsMainMission ? PlayerData.ColorPreset.MainMissionColor : PlayerData.ColorPreset.StealthColor;
                break;
            default:
                break;
        }

        _icon.color = col;
        _bg.color = col;
    }
}
