/*
 * Extends the affection bar with two markers that bracket the funder's current tier. PrevMarker
 * sits at the threshold just reached and NextMarker at the next one up, both placed on the same
 * min-to-max scale as the fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class FunderAffectionBar2:FunderAffectionBar {
	public RectTransform PrevMarker,NextMarker;

	public override void Set (FunderData funder) {
		base.Set (funder);
		// At the top tier there is no higher threshold, so NextMarker is pinned to the bar's right
		// end.
		if (funder.Affection >= funder.AllyPoint.AffectionValue) {
			placeMarker (PrevMarker,funder.AllyPoint);
			Vector2 anch = NextMarker.anchorMin;
			anch.x = 1f;
			NextMarker.anchorMin = anch;
			NextMarker.anchorMax = anch;
		} else if (funder.Affection >= funder.AssociatePoint.AffectionValue) {
			placeMarker (PrevMarker,funder.AssociatePoint);
			placeMarker (NextMarker,funder.AllyPoint);
		} else if (funder.Affection >= funder.AcquaintancePoint.AffectionValue) {
			placeMarker (PrevMarker,funder.AcquaintancePoint);
			placeMarker(NextMarker,funder.AssociatePoint);
		} else if (funder.Affection >= funder.NeutralPoint.AffectionValue) {
			placeMarker (PrevMarker,funder.NeutralPoint);
			placeMarker(NextMarker,funder.AcquaintancePoint);
		}else{
			// Below neutral, PrevMarker goes to the left end and NextMarker marks the neutral
			// threshold.
			Vector2 anch = PrevMarker.anchorMin;
			anch.x = 0f;
			PrevMarker.anchorMin = anch;
			PrevMarker.anchorMax = anch;
			placeMarker (NextMarker,funder.NeutralPoint);
		}
	}
	/// <summary>
	/// Sets both anchors to the same x so the marker is a point on the bar; with min -50, max 100
	/// and a threshold of 25, x is 75/150 = 0.5.
	/// </summary>
	void placeMarker (RectTransform markerObj, FunderAffectionPoint affectionPoint) {
		float dist = PlayerData.Settings.FunderMaxAffection - PlayerData.Settings.FunderMinAffection;
		float affectionpos = (affectionPoint.AffectionValue - PlayerData.Settings.FunderMinAffection) / dist;
		Vector2 anch = markerObj.anchorMin;
		anch.x = affectionpos;
		markerObj.anchorMin = anch;
		markerObj.anchorMax = anch;
	}
}
