/*
 * Scales this bar's width to Heat/MaxHeat and shows a warning once the ratio reaches 0.9.
 */
using UnityEngine;

public class HeatBarHome : MonoBehaviour
{
	public Transform HeatWarning;

	void OnEnable()
	{
		UpdateBar();
	}

	public void UpdateBar()
	{
		Vector3 scale = transform.localScale;
		// Both values are cast to float, so 45/50 gives 0.9 and shows the warning instead of
		// integer 0.
		scale.x = (float)(PlayerData.Heat)/(float)(PlayerData.MaxHeat);
		transform.localScale = scale;

		if(scale.x >= 0.9f)
		{
			HeatWarning.gameObject.SetActive(true);
		}
		else
		{
			HeatWarning.gameObject.SetActive(false);
		}
	}
}
