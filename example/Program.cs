// The engine host's part on the console: loads scene "1", passes the player's commands on, one a
// line, and prints the screen after each.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Start();
        Console.WriteLine(Screen());
        BlockingCollection<string> lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string read;
            while ((read = Console.ReadLine()) != null)
                lines.Add(read);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();
        // Between commands the game runs on in real time, as on the phone.
        while (!lines.IsCompleted)
        {
            if (!lines.TryTake(out string line, (int)(Engine.FrameTime * 1000)))
                Engine.Frame();
            else if (line.Trim() == "quit")
                break;
            else
                Console.WriteLine(Run(line));
        }
        // Unity's quit, so a game in progress is saved.
        Engine.Quit();
    }

    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene("1");
        Engine.Frame();
    }

    // Runs one command, then a frame, and returns the screen.
    public static string Run(string command)
    {
        string[] words = command.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1] : string.Empty;
        switch (words.Length > 0 ? words[0] : string.Empty)
        {
            case "click":
                Button button = Find<Button>(arg);
                if (button == null || !button.interactable)
                    return "no button to click: " + arg;
                button.onClick.Invoke();
                break;
            case "type":
                InputField field = Find<InputField>(arg);
                if (field == null)
                    return "no field: " + arg;
                field.text = words.Length > 2 ? words[2] : string.Empty;
                field.onEndEdit.Invoke(field.text);
                break;
            case "slide":
                Slider slider = Find<Slider>(arg);
                if (slider == null || words.Length < 3)
                    return "no slider or value: " + command;
                slider.value = float.Parse(words[2], CultureInfo.InvariantCulture);
                break;
            case "answer":
                DialogManager.Instance.Answer(arg == "yes");
                break;
            case "wait":
                Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                break;
            case "pause":
                Engine.Pause(true);
                break;
            case "resume":
                Engine.Pause(false);
                break;
            case "show":
                break;
            default:
                return "commands: click NAME, type NAME TEXT, slide NAME VALUE, answer yes|no, wait SECONDS, pause, resume, show, quit";
        }
        Engine.Frame();
        return Screen();
    }

    // The first active object of that name with that component enabled.
    public static T Find<T>(string name) where T : Component
    {
        foreach (GameObject root in Engine.Roots)
        {
            T found = Find<T>(root.transform, name);
            if (found != null)
                return found;
        }
        return null;
    }

    static T Find<T>(Transform t, string name) where T : Component
    {
        if (!t.gameObject.activeInHierarchy)
            return null;
        T own = t.GetComponent<T>();
        if (t.name == name && own != null && (!(own is Behaviour b) || b.enabled))
            return own;
        for (int i = 0; i < t.childCount; i++)
        {
            T found = Find<T>(t.GetChild(i), name);
            if (found != null)
                return found;
        }
        return null;
    }

    // One line per visible element, in hierarchy order, indented under the element above it.
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder("----\n");
        foreach (GameObject root in Engine.Roots)
            Print(screen, root.transform, 0);
        if (DialogManager.Instance.Open != null)
            screen.Append("DIALOG ").Append(DialogManager.Instance.Open).Append('\n');
        return screen.ToString();
    }

    static void Print(StringBuilder screen, Transform t, int depth)
    {
        if (!t.gameObject.activeInHierarchy)
            return;
        int length = screen.Length;
        string indent = new string(' ', 2 * depth);
        Text text = t.GetComponent<Text>();
        if (text != null && text.enabled && text.alpha > 0f && text.text != string.Empty)
            foreach (string line in text.text.Split('\n'))
                screen.Append(indent).Append(line).Append('\n');
        Button button = t.GetComponent<Button>();
        if (button != null && button.enabled)
            screen.Append(indent).Append(button.interactable ? "[" + t.name + "]" : "(" + t.name + ", off)").Append('\n');
        Image image = t.GetComponent<Image>();
        if (image != null && image.enabled && image.sprite != null)
            screen.Append(indent).Append(image.sprite.name).Append('\n');
        Slider slider = t.GetComponent<Slider>();
        if (slider != null)
            screen.Append(indent).Append(t.name).Append(": ").Append(slider.value.ToString(CultureInfo.InvariantCulture)).Append('\n');
        InputField input = t.GetComponent<InputField>();
        if (input != null)
            screen.Append(indent).Append(t.name).Append(": ").Append(input.text).Append('\n');
        int inner = screen.Length > length ? depth + 1 : depth;
        for (int i = 0; i < t.childCount; i++)
            Print(screen, t.GetChild(i), inner);
    }
}
