/*
 * Holds the funder list and details panels and records in State which one is ready. Enabling it
 * refreshes funder items and vacations through FunderUtility. Opening a panel sets State to None,
 * starts that panel's show and sets List or Details after a fixed wait.
 */
using UnityEngine;
using System.Collections;

public class FunderMenu : MonoBehaviour
{
	public FunderMenuState State;
	public FunderListMenu MenuList;
	public FunderDetailsMenu MenuDetails;

	void OnEnable()
	{
		FunderUtility.RefreshFunderItem();
		FunderUtility.RefreshFunderVacation();
	}

	public void ShowListMenu()
	{
		gameObject.SetActive(true);
		StartCoroutine("showlistmenu");
	}
	private IEnumerator showlistmenu()
	{
		State = FunderMenuState.None;
		MenuList.Show();
		// This wait outlasts the list's own 0.53 second spawn delay, so State becomes List only
		// after the items exist.
		yield return new WaitForSeconds(0.55f);
		State = FunderMenuState.List;
	}

	public void CloseListMenu()
	{
		MenuList.Close();
		State = FunderMenuState.None;
	}

	public void ShowDetailsMenu()
	{
		gameObject.SetActive(true);
		StartCoroutine("showdetailsmenu");
	}
	private IEnumerator showdetailsmenu()
	{
		State = FunderMenuState.None;
		MenuDetails.Show();
		yield return new WaitForSeconds(0.8f);
		State = FunderMenuState.Details;
	}

	public void CloseDetailsMenu()
	{
		MenuDetails.Close();
	}
}
