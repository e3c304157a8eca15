/*
 * Types a message into a Text one character at a time, pausing after each character and each line,
 * and pulls the scrollbar to 0 unless the player is touching the log. Play splits the message into
 * lines and restarts the typing coroutine. SkipPlaying makes the rest appear without waits, and
 * Finish stops typing and appends a tap prompt. _curtext is never cleared here, so each Play
 * appends to what is already shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

[RequireComponent(typeof(Text))]
public class AutoText : MonoBehaviour 
{
    private const string closetext = "\n\n[tap to continue]";

    public Scrollbar Scrollbar;
    public AutoScrollbarArea ScrollbarArea;
    public float LineInterval = 1f; // seconds before typing new line
    public float WordInterval = .1f; // seconds after each typed character

    public bool IsPlaying;
    public bool IsTouched;
    private Text _text;
    private string[] _desttext = new string[0];
    private string _curtext = string.Empty;
    private bool _skipflag;

    private void Awake()
    {
        _text = GetComponent<Text>();
    }

    public void Play(string message)
    {
        if (!string.IsNullOrEmpty(message))
        {
            // Both separators are used, so text with either line ending splits into the same
            // lines.
            _desttext = message.Split(new string[2] { Environment.NewLine, "\n" }, StringSplitOptions.None);
            _skipflag = false;
            StopCoroutine("play");
            StartCoroutine("play");
        }
    }

    public void Finish()
    {
        StopAllCoroutines();
        IsPlaying = false;
        IsTouched = false;
        StartCoroutine("finish");
    }

    private IEnumerator finish()
    {
        _text.text += closetext;
        yield return new WaitForSeconds(LineInterval);
        Scrollbar.value = 0f;
    }

    private IEnumerator play()
    {
        IsPlaying = true;
        Scrollbar.size = 1f;
        Scrollbar.value = 1f;
        if (_desttext.Length > 0)
        {
            foreach (string line in _desttext)
            {
                for (int i = 0; i < line.Length; i++)
                {
                    _curtext += line[i];
                    _text.text = _curtext;
                    UpdateScroll();
                    // Once skipped, the loops keep adding characters with no waits, so the
                    // remaining text appears within one frame.
                    if (!_skipflag)
                    {
                        yield return new WaitForSeconds(WordInterval);
                    }
                }
                _curtext += "\n";
                UpdateScroll();
                if (!_skipflag)
                {
                    yield return new WaitForSeconds(LineInterval);
                }
            }
            // An extra blank line separates this message from the next one.
            _curtext += "\n";
            UpdateScroll();
            if (!_skipflag)
            {
                yield return new WaitForSeconds(LineInterval);
            }
        }
        yield return new WaitForEndOfFrame();
        IsPlaying = false;
    }

    public void UpdateScroll()
    {
        if (!IsTouched)
        {
            Scrollbar.value = 0f;
        }
    }

    public void SkipPlaying()
    {
        if (IsPlaying && !_skipflag)
        {
            _skipflag = true;
        }
    }
}
