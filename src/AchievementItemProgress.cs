/*
 * Drives an achievement progress bar: a Slider on the same object holds the value and a Text shows
 * "current/max". The text is shown and hidden together with the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementItemProgress : MonoBehaviour
{
    public Text Amount;
    private Slider _fill;

    void OnEnable()
    {
        Amount.gameObject.SetActive(true);
    }

    void OnDisable()
    {
        Amount.gameObject.SetActive(false);
    }

    public void Set(AchievementData achievement)
    {
        if (_fill == null)
        {
            _fill = GetComponent<Slider>();
        }

        _fill.maxValue = achievement.MaxProgress;
        _fill.value = achievement.CurrentProgress;
        // Starting from string.Empty makes the integers concatenate as text; for example, 3 and 10
        // give "3/10".
        Amount.text = string.Empty + achievement.CurrentProgress + "/" + achievement.MaxProgress;
    }
}
