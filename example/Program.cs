// The host: starts the game on the stand-in engine and passes the player's commands in.
// dotnet run --project example [-- --data DIR] [--editor] [--test-mode]
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Printed for any unknown word, and also for a wait whose number does not parse or a tap
    /// without a name, since those cases fail their when guard and fall to default.
    /// </summary>
    private const string Usage = "commands: wait SECONDS | tap NAME | pause | resume | screen | quit";

    public static void Main(string[] args)
    {
        bool testMode = false;
        for (int i = 0; i < args.Length; i++)
        {
            // The ++i consumes the value so it is not read as a flag. A trailing --data with no
            // value, and any unknown argument, is ignored.
            if (args[i] == "--data" && i + 1 < args.Length) Host.DataPath = args[++i];
            else if (args[i] == "--editor") Host.IsEditor = true;
            else if (args[i] == "--test-mode") testMode = true;
        }

        Scenes.Register(testMode);
        Host.LoadScene(0);

        bool paused = false;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Splitting into at most two parts keeps spaces inside the argument: "tap Some Name"
            // gives ["tap", "Some Name"].
            string[] parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) continue;
            string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
            float seconds;

            switch (parts[0])
            {
                // The invariant culture makes "1.5" parse the same on any machine locale. While
                // paused, a wait is accepted but runs no time.
                case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds):
                    if (!paused) Host.Run(seconds);
                    break;
                case "tap" when arg.Length > 0:
                    if (!Host.Tap(arg)) Console.WriteLine(arg + " is not there");
                    break;
                case "pause":
                    Host.Pause();
                    paused = true;
                    break;
                case "resume":
                    Host.Resume();
                    paused = false;
                    break;
                case "screen":
                    PrintScreen();
                    break;
                case "quit":
                    Host.Quit();
                    return;
                default:
                    Console.WriteLine(Usage);
                    break;
            }
        }
        // End of input quits the same way as the quit command.
        Host.Quit();
    }

    /// <summary>The scene's name, then each Text on screen as `NAME: text`.</summary>
    private static void PrintScreen()
    {
        Console.WriteLine(Host.ActiveSceneName);
        foreach (GameObject go in Host.AllObjects)
        {
            // Inactive and parked objects are skipped, so closed pages print nothing.
            if (!OnScreen(go)) continue;
            foreach (Text text in go.GetComponents<Text>())
            {
                if (!string.IsNullOrEmpty(text.text)) Console.WriteLine(go.name + ": " + text.text);
            }
        }
    }

    /// <summary>Active and not parked 3000 up or right, as closed pages and popups are.</summary>
    public static bool OnScreen(GameObject go)
    {
        Vector3 position = go.transform.position;
        // The comparison is strict, so an object at exactly 3000 counts as off screen; negative
        // coordinates count as on screen.
        return go.activeInHierarchy && position.x < 3000f && position.y < 3000f;
    }
}
