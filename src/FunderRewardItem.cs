/*
 * One reward slot on the funder details screen. Set(null) hides the slot. Otherwise Set looks up
 * the reward's item or vacation in PlayerData by ID and shows its sprite when unlocked, or the
 * lock sprite and colors when it is missing or locked. Unlocked item backgrounds are tinted by the
 * item's buff stat.
 */
using UnityEngine;
using UnityEngine.UI;

public class FunderRewardItem:MonoBehaviour {
	public Image BGIcon,Icon;
	public Sprite LockSprite;
	public Color LockColor;
	public Color LockBGColor;

	public void Set (FunderReward reward) {
		if (reward == null) {
			gameObject.SetActive (false);
		} else {
			Sprite ispr = null;
			// With these defaults, a reward type other than Item or Vacation shows no sprite and
			// uses the lock colors.
			Color icolor = LockColor;
			Color bgcolor = LockBGColor;
			switch (reward.RewardType) {
			case FunderRewardType.Item:
				ItemData idata = getItemData (reward.ID);
				if (idata != null && idata.Status == ItemStatus.Unlocked) {
					ispr = idata.Sprite;
					icolor = Color.white;
					// A buff type without a case here keeps the lock background, while the icon
					// turns white.
					switch (idata.BuffType) {
					case AgentStatType.Brain:
						bgcolor = PlayerData.ColorPreset.BrainColor;
						break;
					case AgentStatType.Charm:
						bgcolor = PlayerData.ColorPreset.CharmColor;
						break;
					case AgentStatType.Lethality:
						bgcolor = PlayerData.ColorPreset.LethalityColor;
						break;
					case AgentStatType.Stealth:
						bgcolor = PlayerData.ColorPreset.StealthColor;
						break;
					default:
						break;
					}
				} else {
					ispr = LockSprite;
					icolor = LockColor;
					bgcolor = LockBGColor;
				}
				break;
			case FunderRewardType.Vacation:
				VacationData vdata = getVacationData (reward.ID);
				// Unlocked vacations get a plain white background and icon tint.
				if (vdata != null && vdata.Status == VacationItemStatus.Unlocked) {
					ispr = vdata.Sprite;
					icolor = Color.white;
					bgcolor = Color.white;
				} else {
					ispr = LockSprite;
					icolor = LockColor;
					bgcolor = LockBGColor;
				}
				break;
			default:
				break;
			}
			Icon.sprite = ispr;
			Icon.color = icolor;
			BGIcon.color = bgcolor;
			gameObject.SetActive (true);
		}
	}
	/// <summary>
	/// Returns the first item whose ID matches, or null if none does; getVacationData does the same
	/// over VacationData.
	/// </summary>
	ItemData getItemData (int itemID) {
		ItemData res = null;
		foreach (ItemData idata in PlayerData.ItemData) {
			if (idata.ID == itemID) {
				res = idata;
				break;
			}
		}
		return res;
	}
	VacationData getVacationData (int vacationID) {
		VacationData res = null;
		foreach (VacationData vdata in PlayerData.VacationData) {
			if (vdata.ID == vacationID) {
				res = vdata;
				break;
			}
		}
		return res;
	}
}
