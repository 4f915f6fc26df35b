using System.IO;
using UnityEngine;

/// <summary>Starts the game on the stand-in as the example does, in a fresh data folder.</summary>
public static class Game
{
    public static string Start(string scene = "Menu")
    {
        // Each call gets its own random temp folder, so one test's save files never reach
        // another's.
        string folder = Path.Combine(Path.GetTempPath(), "wt-tests-" + Path.GetRandomFileName());
        Scenes.Install(folder);
        Engine.Output = null;
        Engine.LoadScene(scene);
        Engine.Frame();
        return folder;
    }

    public static void Keys(params string[] lines)
    {
        foreach (string line in lines) Program.Run(line);
    }
}
