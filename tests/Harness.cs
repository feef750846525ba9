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
        // LeanCloud answers on the thread pool, which grows slowly on a machine with few cores.
        System.Threading.ThreadPool.SetMinThreads(8, 8);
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
    /// Starts the app again on the same save folder, as a later launch.
    /// </summary>
    protected static void Relaunch()
    {
        Scene.Build();
    }
}
