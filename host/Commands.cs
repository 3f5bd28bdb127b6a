using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's commands, one a line: wait SECONDS, tap NAME, key KEY, show, pause, resume, quit.
/// </summary>
public static class Commands
{
    private const float FRAME = 1f / 30f;

    /// <summary>Runs one command line; false after quit.</summary>
    public static bool Run(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#"))
        {
            return true;
        }
        string[] parts = line.Split(' ', 2);
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        if (parts[0] != "tap")
        {
            Console.WriteLine("> " + line);
        }
        try
        {
            switch (parts[0])
            {
                case "wait":
                    int frames = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / FRAME);
                    for (int i = 0; i < frames; i++)
                    {
                        Engine.Step(FRAME);
                    }
                    break;
                case "tap":
                    Tap(arg);
                    break;
                case "key":
                    Engine.PressKey(Enum.Parse<KeyCode>(arg, true));
                    Engine.Step(FRAME);
                    break;
                case "show":
                    Console.Write(Show());
                    break;
                case "pause":
                case "resume":
                    Engine.SendApplicationPause(parts[0] == "pause");
                    break;
                case "quit":
                    Engine.SendApplicationQuit();
                    return false;
                default:
                    Console.WriteLine("unknown command " + parts[0]);
                    break;
            }
        }
        catch (Exception e)
        {
            // As in the engine, a script's exception is printed and the session goes on.
            Console.WriteLine("[Exception] " + e);
        }
        return true;
    }

    /// <summary>
    /// Clicks the first active, interactable button, in hierarchy order, whose object is named
    /// name or whose path ends with it (e.g. "Upgrade/Back").
    /// </summary>
    public static bool Tap(string name)
    {
        foreach (GameObject root in Engine.Roots)
        {
            foreach (Button button in root.GetComponentsInChildren<Button>())
            {
                if (button.isActiveAndEnabled && button.interactable && (button.name == name || Path(button.transform).EndsWith("/" + name)))
                {
                    Console.WriteLine("> tap " + name);
                    button.onClick.Invoke();
                    return true;
                }
            }
        }
        Console.WriteLine("no button " + name);
        return false;
    }

    /// <summary>The open screens (active BaseUI objects) and every active Text as "path: text".</summary>
    public static string Show()
    {
        StringBuilder screens = new StringBuilder();
        StringBuilder texts = new StringBuilder();
        foreach (GameObject root in Engine.Roots)
        {
            foreach (BaseUI screen in root.GetComponentsInChildren<BaseUI>())
            {
                screens.AppendLine("screen " + Path(screen.transform));
            }
            foreach (Text text in root.GetComponentsInChildren<Text>())
            {
                if (text.isActiveAndEnabled)
                {
                    texts.AppendLine(Path(text.transform) + ": " + text.text);
                }
            }
        }
        return screens.Append(texts).ToString();
    }

    private static string Path(Transform t)
    {
        return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }
}
