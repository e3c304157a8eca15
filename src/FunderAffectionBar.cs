/*
 * Draws a funder's affection on a bar. The fill is anchored where zero lies between the configured
 * minimum and maximum affection and is scaled horizontally by affection over the maximum. It is
 * then tinted by the highest threshold the funder has reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class FunderAffectionBar:MonoBehaviour {
	public RectTransform Fill;
	
	public virtual void Set (FunderData funder) {
		float fullvalue = PlayerData.Settings.FunderMaxAffection - PlayerData.Settings.FunderMinAffection;
		// With min -50 and max 100, fullvalue is 150 and the fill's anchor sits at 50/150 ≈ 0.33
		// of the bar width.
		float minprop = Mathf.Abs (PlayerData.Settings.FunderMinAffection) / fullvalue;
		Fill.anchorMin = new Vector2 (minprop,0f);
		Fill.anchoredPosition = Vector2.zero;
		Vector3 fillscale = Fill.localScale;
		// Affection 50 with a maximum of 100 gives an x scale of 0.5.
		fillscale.x = funder.Affection / PlayerData.Settings.FunderMaxAffection;
		Fill.localScale = fillscale;

		// Below the neutral threshold no branch matches, so the fill keeps whatever color it
		// already had.
		if (funder.Affection >= funder.AllyPoint.AffectionValue) {
			Fill.GetComponent<Image> ().color = PlayerData.ColorPreset.FunderAllyColor;
		} else if (funder.Affection >= funder.AssociatePoint.AffectionValue) {
			Fill.GetComponent<Image> ().color = PlayerData.ColorPreset.FunderAssociateColor;
		} else if (funder.Affection >= funder.AcquaintancePoint.AffectionValue) {
			Fill.GetComponent<Image> ().color = PlayerData.ColorPreset.FunderAcquaintanceColor;
		} else if (funder.Affection >= funder.NeutralPoint.AffectionValue) {
			Fill.GetComponent<Image> ().color = PlayerData.ColorPreset.FunderNeutralColor;
		}
	}
}
