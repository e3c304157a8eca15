using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Debug slider for heat over 0..MaxHeat.
/// </summary>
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

        int minfame = 0;
        int maxfame = PlayerData.MaxHeat;

        _slider.minValue = (float)minfame;
        _slider.maxValue = (float)maxfame;

        // The range is set first so the assigned heat is clamped to 0..MaxHeat.
        _slider.value = (float)PlayerData.Heat;
    }
}
