// The host: starts the first scene (Home) on the engine stand-in, runs frames and feeds typed input.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Reads commands from standard input until "quit" or end of input, one line per command.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Registration comes first so that the name "Home" from SceneEnum resolves to a scene.
        SceneList.Register();
        SceneManager.LoadScene(SceneEnum.Home.ToString());
        // Runs a tenth of a second of frames so the loaded scene is set up before the first
        // command is read.
        Engine.Run(0.1f);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A limit of 3 keeps the rest of the line in words[2], so "type Name Ann Lee" gives
            // "type", "Name", "Ann Lee". Repeated spaces are dropped.
            string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            switch (words[0])
            {
                case "click":
                    if (words.Length < 2 || !Engine.Click(words[1])) Console.WriteLine("no active object to click: " + line);
                    // One frame runs after each input, so its effect is processed before the next
                    // line.
                    Engine.Frame();
                    break;
                case "type":
                    if (words.Length < 2 || !Engine.Type(words[1], words.Length > 2 ? words[2] : "")) Console.WriteLine("no active input field: " + line);
                    Engine.Frame();
                    break;
                case "key":
                    // The key name ignores case. Any third word other than "down", or none,
                    // releases the key.
                    Input.SetKey(Enum.Parse<KeyCode>(words[1], true), words.Length > 2 && words[2] == "down");
                    Engine.Frame();
                    break;
                case "wait":
                    // The invariant culture makes "0.5" parse with a dot whatever the machine's
                    // locale.
                    Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "show":
                    Console.Write(Engine.Show());
                    break;
                case "quit":
                    return;
                default:
                    Console.WriteLine("commands: click NAME, type NAME TEXT, key KEY down|up, wait SECONDS, show, quit");
                    break;
            }
        }
    }
}
