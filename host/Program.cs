using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: builds the first scene, runs the frames and reads a person's typed commands,
/// printing the screen after each (see README for the commands).
/// </summary>
public static class Program
{
    /// <summary>Seconds of frames after a command, and after a scene has loaded.</summary>
    public const float Settle = 1.5f, SettleAfterLoad = 2f;

    public static int Main(string[] args)
    {
        Scenes.Register();
        Engine.LoadScene(Scenes.First);
        Run(1f);
        Print();
        // The splash moves on by itself; the front menu is shown once it has loaded.
        for (float t = 0; t < 20f && Engine.SceneName == Scenes.First; t += Engine.FrameTime) Engine.Frame();
        Run(SettleAfterLoad);
        Print();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "") continue;
            string error = Execute(line);
            if (error != null) Console.WriteLine("? " + error);
            else if (!Engine.QuitRequested) Print();
        }
        return 0;
    }

    /// <summary>Carries out one command and lets the frames run; an error text when the command
    /// cannot be done.</summary>
    public static string Execute(string line)
    {
        string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        float seconds = Settle;
        switch (words[0])
        {
            case "click":
                if (!Engine.Click(rest)) return "nothing to click at " + rest;
                break;
            case "tap":
                Input.Tap();
                break;
            case "back":
                Input.Press(KeyCode.Escape);
                break;
            case "key":
                foreach (string k in rest.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                {
                    KeyCode key;
                    if (!Enum.TryParse(k, true, out key)) return "no key " + k;
                    Input.Press(key);
                }
                break;
            case "type":
            {
                string[] parts = rest.Split(' ', 2);
                UnityEngine.UI.InputField field = Engine.Find(parts[0])?.GetComponent<UnityEngine.UI.InputField>();
                if (field == null) return "no input field at " + parts[0];
                field.text = parts.Length > 1 ? parts[1] : "";
                field.onEndEdit.Invoke(field.text);
                break;
            }
            case "slide":
            {
                string[] parts = rest.Split(' ');
                UnityEngine.UI.Slider slider = Engine.Find(parts[0])?.GetComponent<UnityEngine.UI.Slider>();
                float value;
                if (slider == null || parts.Length < 2 || !float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    return "slide needs a slider path and a value";
                slider.value = value;
                break;
            }
            case "wait":
                if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return "wait needs seconds";
                break;
            case "quit":
                Application.Quit();
                return null;
            case "screen":
                seconds = 0;
                break;
            default:
                return "commands: click PATH, tap, back, key KEY.., type PATH TEXT, slide PATH VALUE, wait SECONDS, screen, quit";
        }
        Run(seconds);
        return null;
    }

    /// <summary>Runs frames for the given time, and a little longer when a scene loads meanwhile.</summary>
    public static void Run(float seconds)
    {
        string scene = Engine.SceneName;
        for (float t = 0; t < seconds && !Engine.QuitRequested; t += Engine.FrameTime)
        {
            Engine.Frame();
            if (Engine.SceneName != scene)
            {
                scene = Engine.SceneName;
                t = Math.Min(t, seconds - SettleAfterLoad);
            }
        }
    }

    private static void Print()
    {
        Console.WriteLine("== " + Engine.SceneName + " ==");
        Console.Write(Engine.Render());
        Console.WriteLine();
    }
}
