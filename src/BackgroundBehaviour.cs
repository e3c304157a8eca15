/*
 * Swaps the background sprite between a blue and a red version and tints an optional city image
 * white or red to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackgroundBehaviour : MonoBehaviour
{
	public BackgroundState State;
	public Image CityImage;
	public Sprite BGBlue;
	public Sprite BGRed;
	Image _image;

	void Awake()
	{
        if (_image == null)
        {
            _image = GetComponent<Image>();
        }
	}

	/// <summary>
	/// Looks up the Image here too, so a call made before Awake has run still finds it; a state
	/// other than Blue or Red is stored but changes nothing on screen.
	/// </summary>
	public void SetState(BackgroundState state)
	{
        if (_image == null)
        {
            _image = GetComponent<Image>();
        }

		State = state;

		switch (State)
		{
			case BackgroundState.Blue:
				_image.sprite = BGBlue;
				if (CityImage != null)
				{
					CityImage.color = Color.white;
				}
				break;
			case BackgroundState.Red:
				_image.sprite = BGRed;
				if (CityImage != null)
				{
					CityImage.color = Color.red;
				}
				break;
		}
	}
}
