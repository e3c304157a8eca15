/*
 * Starts a new game from the front menu. After the sound and the glitch interval, an existing save
 * makes it ask for confirmation through the NewGame dialog. With no save it waits for the loading
 * screen to show and goes straight to the main menu route.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class NewGameButtonFM : MonoBehaviour, IPointerClickHandler
{
	bool _clicked;
	
	void OnDisable()
	{
		_clicked = false;
		StopAllCoroutines();
	}
	
	public void OnPointerClick(PointerEventData eventData)
	{
		if(!_clicked)
		{
			_clicked = true;
			StartCoroutine("click");
		}
	}
	
	IEnumerator click()
	{
		_clicked = true;
		
		StatePlayer.MusicManager.PlaySFX(SFXType.Button);

		yield return new WaitForSeconds(StatePlayer.ButtonGlitchInterval);

        if (SaveGameManager.HasSaveGame)
        {
            StatePlayer.FrontManager.ShowDialog(DialogFrontState.NewGame);
        }
        else
        {
            yield return new WaitForSeconds(StatePlayer.FrontManager.LoadingObject.ShowLoading());
            StatePlayer.FrontManager.ToMainMenu();
        }

        _clicked = false;
    }
}
