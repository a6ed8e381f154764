// The start: does the Unity player's part. It builds the scenes, runs frames and takes typed commands in place of clicks.
using System;
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// Wait divides seconds by this, so "wait 1" runs 60 frames and "wait 0.5" runs 30.
    /// </summary>
    const float FrameStep = 1f / 60;

    public static void Main()
    {
        Run(Console.In, Console.Out);
    }

    public static void Run(TextReader input, TextWriter output)
    {
        Begin(output);
        string line;
        // Stops at the end of input, or once a command has made the game call Application.Quit.
        while (!Application.hasQuit && (line = input.ReadLine()) != null)
        {
            Command(line, output);
        }
    }

    public static void Begin(TextWriter output)
    {
        Application.hasQuit = false;
        SceneManager.buildScenes = new List<(string, Action)> { ("Menu", Scenes.Menu), ("Quiz", Scenes.Quiz), ("Results", Scenes.Results) };
        // LoadScene only marks the Menu as pending; the first frame of Wait(1) builds it, and the
        // remaining frames give its behaviours Start and Update before the first screen prints.
        SceneManager.LoadScene(0);
        Wait(1);
        Print(output);
    }

    // click NAME, type NAME TEXT or wait SECONDS; then the screen.
    public static void Command(string line, TextWriter output)
    {
        // At most three parts, so "type IT 4 5" keeps the text "4 5" whole.
        string[] words = line.Trim().Split(' ', 3);
        string verb = words[0];
        // Objects with the same name are told apart by verb: the Settings canvas has no Button, so
        // "click Settings" reaches the Menu's button.
        GameObject target = words.Length > 1 ? Engine.ActiveObjects().Find(go => go.name == words[1] && Shown(go.transform) && Usable(go, verb)) : null;
        if (verb == "wait" && words.Length == 2 && float.TryParse(words[1], out float seconds))
        {
            Wait(seconds);
        }
        else if (verb != "click" && verb != "type" || words.Length < 2)
        {
            output.WriteLine("Commands: click NAME, type NAME TEXT, wait SECONDS");
            return;
        }
        else if (target == null)
        {
            output.WriteLine("No " + words[1] + " to " + verb + " on the screen.");
            return;
        }
        else if (verb == "type")
        {
            TMP_InputField field = target.GetComponent<TMP_InputField>();
            // The select event sees the old text and the end-edit event sees the new one; whatever
            // a handler throws goes to standard error. With no TEXT, the field is emptied.
            Engine.Catch(() => field.onSelect?.Invoke(field.text));
            field.text = words.Length > 2 ? words[2] : "";
            Engine.Catch(() => field.onEndEdit?.Invoke(field.text));
            Wait(1);
        }
        else if (target.GetComponent<Toggle>() != null)
        {
            target.GetComponent<Toggle>().isOn = !target.GetComponent<Toggle>().isOn;
            Wait(1);
        }
        else
        {
            Engine.Catch(target.GetComponent<Button>().onClick);
            Wait(1);
        }
        // A command that made the game quit leaves no screen to print.
        if (!Application.hasQuit)
        {
            Print(output);
        }
    }

    static bool Usable(GameObject go, string verb)
    {
        if (verb == "type")
        {
            return go.GetComponent<TMP_InputField>() != null;
        }
        // A button that isn't interactable is not found, so clicking it prints "No ... on the
        // screen".
        return go.GetComponent<Button>()?.interactable == true || go.GetComponent<Toggle>() != null;
    }

    static void Wait(float seconds)
    {
        // Round drops very short waits: "wait 0.001" runs no frame.
        for (int i = 0; i < Math.Round(seconds / FrameStep) && !Application.hasQuit; i++)
        {
            Engine.RunFrame(FrameStep);
        }
    }

    static void Print(TextWriter output)
    {
        output.WriteLine("== " + SceneManager.GetActiveScene().name + " ==");
        foreach (GameObject go in Engine.ActiveObjects())
        {
            if (!Shown(go.transform))
            {
                continue;
            }
            // Line breaks become spaces, so each object stays on one output line.
            string text = go.GetComponent<TMP_Text>()?.text ?? go.GetComponent<TMP_InputField>()?.text;
            if (text != null)
            {
                output.WriteLine(go.name + ": " + text.Replace("\r", "").Replace('\n', ' '));
            }
            if (go.GetComponent<Button>()?.interactable == true)
            {
                output.WriteLine("[" + go.name + "]");
            }
            if (go.GetComponent<Toggle>() != null)
            {
                output.WriteLine((go.GetComponent<Toggle>().isOn ? "[x] " : "[ ] ") + go.name);
            }
        }
    }

    // Shown: an active object under no CanvasGroup whose alpha is 0.
    static bool Shown(Transform transform)
    {
        // Climbs to the root. The object's own group counts too, and a missing group gives null,
        // which differs from 0 and so counts as shown.
        return transform == null || transform.GetComponent<CanvasGroup>()?.alpha != 0 && Shown(transform.parent);
    }
}
