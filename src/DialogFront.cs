/*
 * Runs the front-menu confirmation dialog for the new-game, exit and tutorial questions.
 * SetContent writes the title and message and activates only the matching button group. Show
 * applies that content, plays the open animation and sets State to the requested kind only once
 * the animation ends, so State reads None during transitions. Close plays the close animation,
 * hides the panel and leaves State at None. The tutorial buttons also set content and State
 * directly, without animating.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class DialogFront : MonoBehaviour
{
    private const float _showinterval = 0.75f;
    private const float _closeinterval = 0.25f;

    /// <summary>
    /// Holds the kind of dialog that is open and settled; it is None while the dialog is opening or
    /// closing.
    /// </summary>
    public DialogFrontState State;

    public Transform ContentNewGame;
    public Transform ContentExit;
    public Transform ContentTutorial;

    public Text Title;
    public Text Dialog;

    private Animator _animator;

    private Vector3 _defposition = Vector3.zero;

    public void SetContent(DialogFrontState desiredState)
    {
        // None and any unlisted value fall to default and leave the previous text and button
        // groups unchanged.
        switch (desiredState)
        {
            case DialogFrontState.NewGame:
                Title.text = "NEW GAME";
                Dialog.text = "Are you sure want to start a new game?";
                Dialog.text += "\n(previous game will be replaced)";
                ContentNewGame.gameObject.SetActive(true);
                ContentExit.gameObject.SetActive(false);
                ContentTutorial.gameObject.SetActive(false);
                break;
            case DialogFrontState.Exit:
                Title.text = "EXIT GAME";
                Dialog.text = "Are you sure want to quit Mission Unpossible?";
                ContentNewGame.gameObject.SetActive(false);
                ContentExit.gameObject.SetActive(true);
                ContentTutorial.gameObject.SetActive(false);
                break;
            case DialogFrontState.ConfirmTutorial:
                Title.text = "PLAY TUTORIAL";
                Dialog.text = "Do you want to play the tutorial?";
                ContentNewGame.gameObject.SetActive(false);
                ContentExit.gameObject.SetActive(false);
                ContentTutorial.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }

    public float Show(DialogFrontState desiredState)
    {
        State = DialogFrontState.None;
        if (_animator == null)
        {
            _animator = GetComponent<Animator>();
        }
        SetContent(desiredState);
        gameObject.SetActive(true);
        StopAllCoroutines();
        // The string form of StartCoroutine passes one argument, here the requested state, on to
        // show.
        StartCoroutine("show", desiredState);
        // 0.8 s: the 0.75 s open animation plus 0.05 s.
        return (_showinterval + 0.05f);
    }

    IEnumerator show(DialogFrontState state)
    {
        State = DialogFrontState.None;
        _animator.Play("dialog show");
        yield return new WaitForSeconds(_showinterval);
        // State is set only after the wait, so buttons that check it ignore input during the
        // animation.
        State = state;
    }

    public float Close()
    {
        State = DialogFrontState.None;
        if (_animator == null)
        {
            _animator = GetComponent<Animator>();
        }
        gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine("close");
        // 0.45 s for the 0.25 s close, the 0.1 s reset and slack.
        return (_closeinterval + 0.2f); ;
    }

    IEnumerator close()
    {
        State = DialogFrontState.None;
        _animator.Play("dialog close");
        yield return new WaitForSeconds(_closeinterval);
        // The panel is moved off-screen while "normal" resets the pose, then returned to the
        // origin and hidden.
        transform.localPosition = new Vector3(3000, 3000, 0);
        _animator.Play("normal");
        yield return new WaitForSeconds(0.1f);
        transform.localPosition = _defposition;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Picks a random exit line. There are two fixed lines, plus three that name one randomly
    /// chosen agent when PlayerData.PlayerAgent is non-empty, giving five candidates. The integer
    /// Random.Range excludes its upper bound, so the index always stays in range.
    /// </summary>
    private string getRandomExitText()
    {
        List<string> results = new List<string>();

        results.Add("(auron will missed you)");
        results.Add("(don't worry, even Lex Luthor need a full day break)");

        if (PlayerData.PlayerAgent.Count > 0)
        {
            // A single agent is chosen per call and used in all three of its lines.
            string agentName = PlayerData.PlayerAgent[Random.Range(0, PlayerData.PlayerAgent.Count)].FirstName;
            results.Add("(" + agentName + " needs a break)");
            results.Add("(" + agentName + " will missed you)");
            results.Add("(" + agentName + " deserves a full day break)");
        }

        return results[Random.Range(0, results.Count)];
    }
}
