/*
 * Draws fame progress within the current agency level as a horizontal fill scale and a
 * "gained/needed" label. At the level cap it shows a full bar reading Max.
 */
using UnityEngine;
using UnityEngine.UI;

public class FameBarHome : MonoBehaviour
{
	public Transform FameFill;
	public Text FameText;
	public Transform NextRankObj;

	void OnEnable()
	{
		UpdateBar();
	}

	public void UpdateBar()
	{
		Vector3 scale = FameFill.localScale;
		if(PlayerData.Agency.CurrentLevel < PlayerData.Agency.AgencyLevelCap)
		{
			// n is fame earned since the current level's lower bound; fame 150, lower bound 100
			// and a fame cap of 300 give n 50, scale 50/200 = 0.25 and text "50/200".
			float n = (PlayerData.Agency.Fame - PlayerData.Agency.GetFameLowerBound(PlayerData.Agency.CurrentLevel));
			scale.x = n / (PlayerData.Agency.GetFameCap() - PlayerData.Agency.GetFameLowerBound(PlayerData.Agency.CurrentLevel));
				
			FameFill.localScale = scale;
			FameText.text = "" + n + "/" + (PlayerData.Agency.GetFameCap() - PlayerData.Agency.GetFameLowerBound(PlayerData.Agency.CurrentLevel));

			NextRankObj.gameObject.SetActive(true);
		}
		else
		{
			scale.x = 1f;
			FameFill.localScale = scale;
			FameText.text = "Max";
			// Hidden at the cap because no higher rank exists.
			NextRankObj.gameObject.SetActive(false);
		}
	}
}
