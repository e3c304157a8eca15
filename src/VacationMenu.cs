/*
 * Switches the vacation screen between choosing and progress. The list state opens the list, hides
 * the progress panel, and shows the heat bar and take button. The progress state runs
 * startprogress, which closes the list, waits 0.2 s, starts MenuProgress, and polls its IsPlaying
 * each frame until it clears. Once it clears, startprogress shows the back button and sets the
 * state to VacationComplete.
 */
using UnityEngine;
using System.Collections;

public class VacationMenu : MonoBehaviour {
    //State
    public VacationMenuState State;

    //Object Bindings
    public VacationListMenu MenuList;
    public VacationProgressMenu MenuProgress;
    public HeatProjection HeatBar;

    public TakeButtonVL ButtonTakeVacation;

    #region Main Methods
    public void SetState(VacationMenuState state) {
        State = state;
        switch (State){
            case VacationMenuState.VacationListMenu:
                MenuList.Show();
                MenuProgress.gameObject.SetActive(false);
                HeatBar.gameObject.SetActive(true);
                ButtonTakeVacation.gameObject.SetActive(true);
                break;
            case VacationMenuState.VacationProgress:
                StartCoroutine("startprogress");
                break;
        }
    }

    IEnumerator startprogress()
    {
        MenuList.Close();
        ButtonTakeVacation.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.2f);

        MenuProgress.Play();

        yield return new WaitForSeconds(0.1f);

        while (MenuProgress.IsPlaying)
        {
            yield return new WaitForEndOfFrame();
        }

        StatePlayer.MainMenuManager.CanvasOver.BackButton.gameObject.SetActive(true);

        State = VacationMenuState.VacationComplete;
    }
    #endregion
}
