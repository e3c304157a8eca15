/*
 * Turns a script such as "[A]hi[B]yo" into SpeechBehaviour objects, one per bracketed speaker.
 * getSplittedSpeech cuts the text at every "[", and generateSpeech reads the name and the text
 * after it, fills in the agency placeholder and looks up the portrait. GenerateSpeechDialog then
 * parents each object to the previous one. Only the newest chain is kept, in _lastScene, and it is
 * destroyed when the next chain is built.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class SpeechUtility
{
	/// <summary>
	/// _lastScene is the root of the current chain, or null after a script with no "[".
	/// </summary>
	static SpeechBehaviour _lastScene;

	/// <summary>
	/// Builds a chain of speech objects, each a child of the one before, in place of the chain built
	/// before. Returns the root, or null when the text holds no "[".
	/// </summary>
	public static SpeechBehaviour GenerateSpeechDialog(string speechDialog)
	{
        if (_lastScene != null)
            UnityEngine.Object.Destroy(_lastScene.gameObject);
        SpeechBehaviour scene = null;
        List<string> speeches = getSplittedSpeech(speechDialog);
        if (speeches.Count > 0)
        {
            scene = generateSpeech(speeches[0]);
            Transform parent = scene.transform;
            for (int i = 1; i < speeches.Count; i++)
            {
                SpeechBehaviour speech = generateSpeech(speeches[i]);
                speech.transform.SetParent(parent);
                parent = speech.transform;
            }
        }
        _lastScene = scene;
        return scene;
	}

    private static SpeechBehaviour generateSpeech(string speech)
    {
        // IndexOf + 1 skips the "[" itself; for "[A]hi" the name is "A".
        int bracketStart = speech.IndexOf("[") + 1;
        // Each segment must contain a "]" after its "["; otherwise the index is -1 and Substring
        // throws.
        int bracketEnd = speech.IndexOf("]");
        string name = speech.Substring(bracketStart, bracketEnd - bracketStart);

        bracketEnd++;
        // The dialog is everything after the "]" up to the end of the segment, for example "hi".
        string dialog = speech.Substring(bracketEnd, speech.Length - bracketEnd);
        // Round brackets stand in for square ones inside dialog, since a "[" there would start a
        // new segment. So "(agency_name)" becomes "[agency_name]" and is then replaced by
        // PlayerData.AgencyName.
        dialog = dialog.Replace("(", "[");
        dialog = dialog.Replace(")", "]");
        dialog = dialog.Replace("[agency_name]", PlayerData.AgencyName);

        SpeechBehaviour result = new GameObject("Speech", typeof(SpeechBehaviour)).GetComponent<SpeechBehaviour>();
        result.Name = name;
        result.Dialog = dialog;

        // The portrait is null when no character has exactly this name.
        result.Potrait = getCharacterPotrait(result.Name);

        return result;
    }

    private static List<string> getSplittedSpeech(string speechDialog)
    {
        List<int> brackets = new List<int>();
        int searchedStart = 0;
        // Collects the index of every "["; for "[A]hi[B]yo" that gives 0 and 5.
        int currIndex = speechDialog.IndexOf("[", searchedStart);

        while (currIndex >= 0)
        {
            brackets.Add(currIndex);
            searchedStart = currIndex + 1;
            currIndex = speechDialog.IndexOf("[", searchedStart);
        }

        List<string> result = new List<string>();
        for (int i = 0; i < brackets.Count; i++)
        {
            string currResult = string.Empty;
            // The last bracket runs to the end of the string and the others run up to the next
            // bracket, giving "[A]hi" and "[B]yo". Text before the first "[" is dropped.
            if (i >= brackets.Count - 1)
            {
                currResult = speechDialog.Substring(brackets[i], speechDialog.Length - brackets[i]);
            }
            else
            {
                currResult = speechDialog.Substring(brackets[i], brackets[i+1] - brackets[i]);
            }
            if (currResult != null && currResult != string.Empty)
            {
                result.Add(currResult);
            }

        }
        return result;
    }

    private static Sprite getCharacterPotrait(string charaName)
    {
        Sprite result = null;

        // The first character whose Name matches exactly, case-sensitive, supplies the portrait.
        foreach (CharaBehaviour chara in PlayerData.Characters)
        {
            if (chara.Name == charaName)
            {
                result = chara.Potrait;
                break;
            }
        }

        return result;
    }
}
