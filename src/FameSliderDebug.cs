/*
 * Debug slider for fame, ranging from the current agency level's lower fame bound to the fame cap.
 * Each frame it truncates the slider value to an int for SliderValue and the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class FameSliderDebug : MonoBehaviour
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

        int minfame = PlayerData.Agency.GetFameLowerBound(PlayerData.Agency.CurrentLevel);
        int maxfame = PlayerData.Agency.GetFameCap();

        // The range is set before the value, so the fame value is held within the new range.
        _slider.minValue = minfame;
        _slider.maxValue = maxfame;

        _slider.value = PlayerData.Agency.Fame;
    }
}
