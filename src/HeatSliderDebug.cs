/*
 * Debug slider for heat, ranging from 0 to the player's MaxHeat. Enabling or UpdateValue loads the
 * current heat, and each frame the value is truncated to an int for SliderValue and the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeatSliderDebug : MonoBehaviour
{
    public Text SliderText;

    [HideInInspector]
    public int SliderValue;

    Slider _slider;

    void Awake()
    {
        _slider = GetComponent<Slider>();
    }

    void OnEnable()
    {
        UpdateValue();
    }

    void Update()
    {
        SliderValue = (int)_slider.value;
        SliderText.text = "" + SliderValue;
    }

    public void UpdateValue()
    {
        if (_slider == null)
            _slider = GetComponent<Slider>();

        int minheat = 0;
        int maxheat = PlayerData.MaxHeat;

        _slider.minValue = minheat;
        _slider.maxValue = maxheat;

        _slider.value = PlayerData.Heat;
    }
}
