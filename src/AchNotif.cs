/*
 * Shows one achievement popup. Show fills in the icon and title, activates the object and starts a
 * coroutine that plays the show animation, holds, plays the close animation and hides the object
 * again. Show returns how long the caller should wait before showing the next popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AchNotif : MonoBehaviour
{
    private const float _showinterval = 0.5f;
    private const float _waitinterval = 2;

    public Image Icon;
    public Text Title;

    private Animator _animator;
    
    void OnDisable()
    {
        StopAllCoroutines();
    }

    public float Show(AchievementData achievement)
    {
        if (_animator == null)
        {
            // The Animator is looked up on the first Show, because the coroutine needs it as soon
            // as it starts.
            _animator = GetComponent<Animator>();
        }

        Icon.sprite = achievement.Icon;
        Title.text = achievement.Name;
        gameObject.SetActive(true);
        StartCoroutine("show");

        // Returns 3.05 seconds: 0.5 + 2 + 0.55. The coroutine itself runs 0.5 + 2 + 0.5 = 3.0
        // seconds, so the object is already hidden when a caller waiting this long moves on.
        return _showinterval + _waitinterval + 0.55f;
    }

    IEnumerator show()
    {
        _animator.Play("show");
        yield return new WaitForSeconds(_showinterval);
        yield return new WaitForSeconds(_waitinterval);
        _animator.Play("close");
        yield return new WaitForSeconds(_showinterval);
        gameObject.SetActive(false);
    }
}
