/*
 * Sets its Image sprite to the picture of an unlocked funder.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockedFunderItem : MonoBehaviour
{
	public void SetItem(FunderData funderData)
	{
        GetComponent<Image>().sprite = funderData.Picture;
	}
}
