// The game's start: it plays Unity's part on the engine stand-in. It loads scene 0 and reads the
// player's input from standard input, one command a line, then prints what the game logs:
//   down X Y   press button 0 at screen pixel (X, Y), origin bottom-left, and run a frame
//   move X Y   move the pointer there and run a frame
//   up X Y     release button 0 there and run a frame
//   wait N     run N frames (60 a second)
//   size W H   resize the screen and run a frame
// An optional argument is the save folder (Application.persistentDataPath).
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    static bool s_bHeld;

    public static void Main(string[] args)
    {
        if (args.Length > 0)
            Application.persistentDataPath = args[0];
        Console.WriteLine("Save folder: " + Application.persistentDataPath);
        GameScenes.Install();
        SceneManager.LoadScene(0);
        EngineHost.Step();
        Play(Console.In);
    }

    /// <summary>Runs the player's commands until the end of the input.</summary>
    public static void Play(TextReader input)
    {
        string sLine;
        while ((sLine = input.ReadLine()) != null)
        {
            string[] words = sLine.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
                continue;
            Console.WriteLine("> " + sLine.Trim());
            switch (words[0])
            {
                case "down":
                case "move":
                case "up":
                    s_bHeld = words[0] == "down" || (words[0] == "move" && s_bHeld);
                    EngineHost.SetPointer(float.Parse(words[1]), float.Parse(words[2]), s_bHeld);
                    EngineHost.Step();
                    break;
                case "wait":
                    EngineHost.Step(int.Parse(words[1]));
                    break;
                case "size":
                    EngineHost.SetScreenSize(int.Parse(words[1]), int.Parse(words[2]));
                    EngineHost.Step();
                    break;
                default:
                    Console.WriteLine("Unknown command: " + sLine);
                    break;
            }
        }
    }
}
