/*
 * Fills one row of the achievement list from an AchievementData. It switches the background, icon
 * and text colours between a locked and an unlocked style, chooses the real icon or the shared
 * locked icon, and decides whether the progress bar or the check mark is visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementItem : MonoBehaviour
{
    public AchievementItemProgress Progress;
	public RectTransform Check;
	public Image BGIcon;
	public Image Icon;
    public Sprite LockedIcon;
	public Text Title;
	public Text Description;

    public Color BGLockedColor;
    public Color BGUnlockedColor;
    public Color BGIconLockedColor;
    public Color BGIconUnlockedColor;
    public Color TextLockedColor;
    public Color TextUnlockedColor;

    private Image _bg;

    public void Set(AchievementData achievement)
    {
        // unlocked is true only for AchievementStatus.Unlocked; every other status gets the locked
        // style.
        bool unlocked = (achievement.Status == AchievementStatus.Unlocked) ? true : false;

        if (_bg == null)
        {
            // The row's own background Image is fetched on the first Set and reused afterwards.
            _bg = transform.GetComponent<Image>();
        }

        // Only multi-step achievements get a bar. For example, MaxProgress 10 shows the bar, while
        // MaxProgress 1 hides it.
        if (achievement.MaxProgress > 1)
        {
            Progress.Set(achievement);
            Progress.gameObject.SetActive(true);
        }
        else
        {
            Progress.gameObject.SetActive(false);
        }

        if (unlocked)
        {
            // An unlocked row hides the bar again even if the branch above showed it, so the check
            // mark replaces the progress display.
            Progress.gameObject.SetActive(false);
            Check.gameObject.SetActive(true);
            _bg.color = BGUnlockedColor;
            BGIcon.color = BGIconUnlockedColor;
            Icon.sprite = achievement.Icon;
            // The icon is tinted with the row background colour, not the icon-background colour.
            Icon.color = BGUnlockedColor;
            Description.color = TextUnlockedColor;
        }
        else
        {
            Check.gameObject.SetActive(false);
            _bg.color = BGLockedColor;
            BGIcon.color = BGIconLockedColor;
            // Locked rows show LockedIcon instead of the achievement's own sprite.
            Icon.sprite = LockedIcon;
            Icon.color = BGLockedColor;
            Description.color = TextLockedColor;
        }
        Title.text = achievement.Name;
        Description.text = achievement.Description;
    }
}
