/*
 * Dialog for choosing how much of the player's money to send to a funder. A slider picks a
 * fraction that Update turns into a whole dollar amount every frame, while Show and Close play
 * animator states and switch the object on and off. Disabling resets both the slider and the
 * amount.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BribeDialog : MonoBehaviour
{
    public int MoneyAmount;
    public Text TextMoney;
    public Text TextDescription;
    public Slider MoneySlider;
    Animator _animator;
    /// <summary>
    /// Position that Show and close put the dialog back to after close has moved it off-screen.
    /// </summary>
    Vector3 _defposition = Vector3.zero;

    void Awake()
    {
        if (_animator == null)
        {
            _animator = GetComponent<Animator>();
        }
    }

    void OnDisable()
    {
        MoneySlider.value = 0;
        MoneyAmount = 0;
    }

    /// <summary>
    /// Resets the slider; with a null funder the previous description text stays.
    /// </summary>
    public void SetFunder(FunderData funder)
    {
        MoneySlider.value = 0;
        if (funder != null)
        {
            updateDescriptionText(funder);
        }
    }

    void Update()
    {
        // Truncated toward zero: 999 money at slider value 0.5 gives 499.5, shown as $499.
        MoneyAmount = (int)(PlayerData.Money * MoneySlider.value);
        TextMoney.text = "$" + MoneyAmount;
    }

    void updateDescriptionText(FunderData funder)
    {
        TextDescription.text = "Select the amount of money you want to send to improve relation with " + funder.Name + "?";
    }

    public void Show()
    {
        gameObject.SetActive(true);
        // Stops a running close so it can't deactivate the dialog just shown, and puts back the
        // position that close may have moved off-screen.
        StopAllCoroutines();
        transform.localPosition = _defposition;
        StartCoroutine("show");
    }

    IEnumerator show()
    {
        if (_animator == null)
        {
            _animator = GetComponent<Animator>();
        }

        _animator.Play("dialog show");
        yield return new WaitForSeconds(0.75f);
    }

    public void Close()
    {
        StopAllCoroutines();
        StartCoroutine("close");
    }

    IEnumerator close()
    {
        _animator.Play("dialog close");
        yield return new WaitForSeconds(0.25f);

        // Moved far off-screen while the animator returns to "normal", then set back before
        // deactivating, so the next Show starts from the default position.
        transform.localPosition = new Vector3(3000,3000,0);
        _animator.Play("normal");
        yield return new WaitForSeconds(0.1f);
        transform.localPosition = _defposition;
        gameObject.SetActive(false);
    }
}
