// Plays Unity's part for Warrior Tear: loads the first scene of the build, the Menu, and runs frames from
// the lines typed on standard input. `Return` or `RightArrow 30` holds a key for that many frames (1 by
// default) and releases it; `wait 50` runs frames with no key; any other line is typed into the input
// field that has the focus. After each line it prints the scene and, in a level, the player's position,
// life, mana and the coins that the HUD shows.
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs the game's scripts without the Unity player: each input line becomes a key press, a wait or
/// typed text, and the state is printed after each line.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // Invariant culture keeps the parsing of frame counts and the printing of positions the
        // same on every machine locale.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Install(Path.GetFullPath(args.Length > 0 ? args[0] : "WarriorTearData"));
        Engine.SceneLoaded += name => Console.WriteLine("== scene " + name);
        Engine.LoadScene("Menu");
        Engine.Frame();
        Console.WriteLine(Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line.Trim());
            Console.WriteLine(Status());
        }
    }

    public static void Run(string line)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        KeyCode key;
        // A frames value of -1 marks a line that is not a command (empty, more than two words, or
        // a count that does not parse). TryParse writes 0 on failure, so -1 has to be set here.
        if (words.Length == 0 || words.Length > 2 || words.Length == 2 && !int.TryParse(words[1], out frames)) frames = -1;
        // A negative count, as in "wait -3", also fails the frames >= 0 test, so that line is
        // typed as text.
        if (frames >= 0 && words[0] == "wait") Engine.Frames(frames);
        else if (frames >= 0 && Enum.TryParse(words[0], out key) && char.IsLetter(words[0][0]))
        {
            // Enum.TryParse also accepts numeric strings, so the letter check above makes a word
            // like "12" get typed instead of pressed.
            Engine.Press(key);
            Engine.Frames(frames);
            Engine.Release(key);
            // One extra frame after the release lets scripts see GetKeyUp.
            Engine.Frame();
        }
        else
        {
            if (!Engine.Type(line)) Console.WriteLine("(no input field has the focus)");
            // One frame after typing lets the scene react to the new text.
            Engine.Frame();
        }
    }

    public static string Status()
    {
        string status = "[" + SceneManager.GetActiveScene().name + "]";
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        GameObject coins = GameObject.Find("Canvas/Coins");
        if (player && coins)
        {
            Player p = player.GetComponent<Player>();
            status += " player " + player.transform.position + " life " + p.Life + " mana " + p.ManaIndex
                + " coins " + coins.GetComponent<TextMeshProUGUI>().text;
        }
        return status;
    }
}
