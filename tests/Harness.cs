using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game anew, as the start does: an empty save folder (set once for the run), fresh
/// PlayerPrefs, no LeanCloud store file, and the scene built by the host.
/// </summary>
public abstract class GameTest
{
    protected static readonly string save = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

    static GameTest()
    {
        Application.persistentDataPath = save;
    }

    protected GameTest()
    {
        if (Directory.Exists(save)) Directory.Delete(save, true);
        Directory.CreateDirectory(save);
        AVOSCloud.AVClient.StoreFile = null;
        Scene.Build();
    }

    /// <summary>
    /// Types the commands into the host and returns what it printed.
    /// </summary>
    protected static string Run(params string[] commands)
    {
        TextWriter old = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string c in commands) Program.Run(c);
        }
        finally
        {
            Console.SetOut(old);
        }
        return output.ToString();
    }

    /// <summary>
    /// Launches and opens the chat stories' card browser.
    /// </summary>
    protected static string OpenChat()
    {
        return Run("wait 3", "MyStoryCategoryUI.OnChatClicked", "wait 1");
    }

    /// <summary>
    /// Taps the chat reader the given number of times, past its cooldown each time.
    /// </summary>
    protected static string Tap(int times)
    {
        string printed = "";
        for (int i = 0; i < times; i++) printed += Run("MyDialogControl.OnNextClicked", "wait 0.3");
        return printed;
    }

    /// <summary>
    /// How many children of a list's parent are shown.
    /// </summary>
    protected static int Active(Transform t)
    {
        int n = 0;
        for (int i = 0; i < t.childCount; i++) if (t.GetChild(i).gameObject.activeSelf) n++;
        return n;
    }

    /// <summary>
    /// Sets the chat reader's private count of lines read, which only reading that far reaches.
    /// </summary>
    protected static void SetLinesRead(int n)
    {
        typeof(MyDialogControl).GetField("lines", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .SetValue(MyDialogControl.instance, n);
    }

    /// <summary>
    /// Starts the app again on the same save folder, as a later launch.
    /// </summary>
    protected static void Relaunch()
    {
        Scene.Build();
    }
}
