/*
 * Card in the vacation list that shows one VacationData and acts as a single-choice selector.
 * Select marks this card as chosen, stores its data as the list's SelectedData, sets every other
 * card in the list back to normal, and previews the heat change on the heat bar. _clicked holds
 * the selected state: while it is set, press, release and click no longer change the animation or
 * select again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class VacationItem : MonoBehaviour, IPointerDownHandler, IPointerClickHandler, IPointerUpHandler
{
    //Object Binding
    public Image Picture;
    public Text Title;
    public Text Duration;
    public Text Cost;
    public Text Heat;

    private Animator _animator;
    private VacationData _data;

    //State
    private bool _clicked = false;

    #region Monobehavior Methods
    void Awake()
    {
        if (_animator == null)
        {
            _animator = GetComponent<Animator>();
        }
    }
    #endregion

    #region Main Methods
    public void SetItems(VacationData data)
    {
        this._data = data;

        Picture.sprite = _data.Sprite;
        Title.text = _data.Name;
        Duration.text = string.Empty + _data.Week + " Week";
        Cost.text = string.Empty + _data.Cost;
        Heat.text = string.Empty + _data.Heat;
    }

    public void Select()
    {
        if (_animator == null)
        {
            _animator = GetComponent<Animator>();
        }

        _clicked = true;

        _animator.Play("selected");

        //Setting Up List
        StatePlayer.MainMenuManager.VacationMenu.MenuList.SelectedData = _data;
        foreach (VacationItem item in StatePlayer.MainMenuManager.VacationMenu.MenuList.Items)
        {
            // Compares instance IDs so that only this card stays selected; every other card gets
            // Unselect, even one that was not selected.
            if (item.gameObject.GetInstanceID() != this.gameObject.GetInstanceID())
            {
                //Unselect the others
                item.Unselect();
            }
        }

        //Setting Up HeatBar
        Vector3 localscale = StatePlayer.MainMenuManager.VacationMenu.HeatBar.FillBar.localScale;
        // The fill bar shows heat left after this vacation and the reduction bar shows current
        // heat, so the gap between them is the heat removed. Example: Heat 60, data.Heat 20 and
        // MaxHeat 100 give a fill of 0.4 and a reduction of 0.6. Clamp01 keeps both in 0..1, so a
        // data.Heat above Heat gives a fill of 0.
        localscale.x = ((float)PlayerData.Heat - (float)_data.Heat) / PlayerData.MaxHeat;
        localscale.x = Mathf.Clamp01(localscale.x);
        StatePlayer.MainMenuManager.VacationMenu.HeatBar.FillBar.localScale = localscale;

        localscale = StatePlayer.MainMenuManager.VacationMenu.HeatBar.ReductionBar.localScale;
        localscale.x = (float)PlayerData.Heat / (float)PlayerData.MaxHeat;
        localscale.x = Mathf.Clamp01(localscale.x);
        StatePlayer.MainMenuManager.VacationMenu.HeatBar.ReductionBar.localScale = localscale;
    }

    public void Unselect()
    {
        if (_animator == null)
        {
            _animator = GetComponent<Animator>();
        }

        _clicked = false;

        _animator.Play("normal");
    }
    #endregion

    #region IPointer Delegate Methods
    /// <summary>
    /// Press and release only change the animation; selection happens in OnPointerClick.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        if (!_clicked)
        {
            _animator.Play("normal");
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!_clicked)
        {
            _animator.Play("pressed");
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!_clicked)
        {
            StatePlayer.MusicManager.PlaySFX(SFXType.Button);

            Select();
        }
    }
    #endregion
}
