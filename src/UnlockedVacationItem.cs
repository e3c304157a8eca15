/*
 * Sets its Image sprite to the sprite of an unlocked vacation.
 */
using UnityEngine;

public class UnlockedVacationItem : MonoBehaviour
{
    public void SetItem(VacationData vacationData)
    {
        GetComponent<UnityEngine.UI.Image>().sprite = vacationData.Sprite;
    }
}
