/*
 * Continue button on the front menu, shown only when a save exists; otherwise it deactivates
 * itself and shows BlackImage in its place. A click plays the sound and waits the glitch interval
 * and the loading screen's show time. It then leaves for the main menu.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class ContinueButtonFM : MonoBehaviour, IPointerClickHandler
{
    public Transform BlackImage;

	bool _clicked;

    void OnEnable()
    {
        if (!SaveGameManager.HasSaveGame)
        {
            gameObject.SetActive(false);
            BlackImage.gameObject.SetActive(true);
        }
        else
        {
            BlackImage.gameObject.SetActive(false);
        }
    }
	
	void OnDisable()
	{
		_clicked = false;

        StopAllCoroutines();

        // Deactivating the button in OnEnable also runs this, so BlackImage is shown whenever the
        // button is hidden.
        if (BlackImage != null)
            BlackImage.gameObject.SetActive(true);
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
		yield return new WaitForSeconds(StatePlayer.FrontManager.LoadingObject.ShowLoading());
		StatePlayer.FrontManager.ToMainMenu();
	}
}
