// Stand-in for the Android native dialog plug-in: the dialog is printed on standard output and
// held until the player answers (the host's "answer yes|no").
using System;

public class DialogManager
{
    public static DialogManager Instance { get; } = new DialogManager();

    string yesLabel = "Yes", noLabel = "No";
    Action<bool> callback;

    // The open dialog as the screen shows it, or null.
    public string Open { get; private set; }

    public void SetLabel(string decide, string cancel, string close)
    {
        yesLabel = decide;
        noLabel = cancel;
    }

    public void ShowSelectDialog(string title, string message, Action<bool> del)
    {
        Open = title + ": " + message + " [yes: " + yesLabel + "] [no: " + noLabel + "]";
        callback = del;
        Console.WriteLine("[dialog] " + Open);
    }

    public void Answer(bool result)
    {
        Action<bool> call = callback;
        Close();
        call?.Invoke(result);
    }

    internal void Close()
    {
        Open = null;
        callback = null;
    }
}
