// The start: does the host's part that Unity does for the game. It builds the scene, runs the frames, and turns
// each line read from standard input into input for them; after each command it prints what shows.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Arguments come as flag/value pairs: --data names the save folder ("data" by default),
    /// --screen takes WIDTHxHEIGHT, so "--screen 720x1280" gives width 720 and height 1280, and
    /// --android switches the platform; other arguments are skipped.
    /// </summary>
    public static void Main(string[] args)
    {
        string data = "data";
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--android")
                Application.platform = RuntimePlatform.Android;
            else if (args[i] == "--data")
                data = args[++i];
            else if (args[i] == "--screen")
            {
                string[] size = args[++i].Split('x');
                Screen.width = int.Parse(size[0]);
                Screen.height = int.Parse(size[1]);
            }
        }
        // The folder is made before the scene is built, so anything saved under persistentDataPath
        // has somewhere to go.
        Directory.CreateDirectory(data);
        Application.persistentDataPath = data;

        GameCtrl game = SceneBuilder.Build();
        // One frame before the first print, so every active behaviour has had Start.
        Engine.Frame();
        Print(game);
        string line;
        // Ends when the game calls Application.Quit or standard input runs out; blank lines get no
        // frame and no print.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
                continue;
            Console.WriteLine("> " + line);
            Run(game, line);
            Print(game);
        }
        Engine.Clear();
    }

    /// <summary>Runs one command line, with the frames it takes.</summary>
    public static void Run(GameCtrl game, string line)
    {
        // Only the first space splits, so "type Ann Lee" keeps "Ann Lee" whole for the name field.
        string[] command = line.Trim().Split(' ', 2);
        string rest = command.Length > 1 ? command[1] : "";
        // Words that are not numbers become 0 instead of failing, and the invariant culture makes
        // a dot the decimal point.
        float[] numbers = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries)
            .Select(n => float.TryParse(n, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0).ToArray();
        SettingsScreenCtrl settings = game.settingsScreen.GetComponent<SettingsScreenCtrl>();
        switch (command[0])
        {
            case "drag":
                // The press lands on the first world point for one frame, then the pointer moves
                // to the second point and is held 10 frames before the release and 10 more frames;
                // "drag 0 0 2 0" drags from the centre hole to its right neighbour.
                Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector2(numbers[0], numbers[1]));
                Input.SetMouseButton(true);
                Engine.Frame();
                Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector2(numbers[2], numbers[3]));
                Frames(10);
                Input.SetMouseButton(false);
                Frames(10);
                break;
            case "key":
                // The key is down for exactly one frame; a name that is not a KeyCode makes
                // Enum.Parse throw.
                KeyCode key = Enum.Parse<KeyCode>(rest);
                Input.SetKey(key, true);
                Engine.Frame();
                Input.SetKey(key, false);
                break;
            case "type":
                InputField field = Engine.FindActive<InputField>().FirstOrDefault();
                if (field != null)
                    field.text = rest;
                break;
            case "music":
                settings.musicSlider.value = numbers[0];
                break;
            case "fx":
                settings.fxSlider.value = numbers[0];
                break;
            case "background":
            case "foreground":
                Engine.Send("OnApplicationPause", command[0] == "background");
                break;
            case "wait":
                // Returns before the closing frame, so "wait 5" runs exactly 5 frames; every other
                // command gets one more.
                Frames((int)numbers[0]);
                return;
            default:
                Press(command[0]);
                break;
        }
        Engine.Frame();
    }

    // A button: a public method, such as GameCtrl.StartGame, of a component on an active object.
    static void Press(string button)
    {
        // "GameCtrl.StartGame" splits into class and method names; the first active behaviour of
        // that class is used, and only a public method with no parameters matches, so a missing
        // class or a name without a dot prints the message.
        string[] parts = button.Split('.');
        MonoBehaviour target = Engine.FindActive<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name == parts[0]);
        var method = target?.GetType().GetMethod(parts.Length > 1 ? parts[1] : "", Type.EmptyTypes);
        if (method == null)
            Console.WriteLine("no such button on the screen: " + button);
        else
            method.Invoke(target, null);
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame();
    }

    static void Print(GameCtrl game)
    {
        Console.WriteLine("screens: " + string.Join(", ", SceneBuilder.Screens(game).Where(s => s.activeInHierarchy).Select(s => s.name)));
        foreach (Text text in Engine.FindActive<Text>())
            Console.WriteLine($"  {text.transform.parent?.gameObject.name}/{text.gameObject.name}: {text.text}");
        foreach (InputField field in Engine.FindActive<InputField>())
            Console.WriteLine($"  name field: [{field.text}]");
        // The board is drawn only while the holes are in an active hierarchy.
        if (!game.diryPrefab.activeInHierarchy)
            return;
        Transform[] holes = Enumerable.Range(0, game.diryPrefab.transform.childCount).Select(game.diryPrefab.transform.GetChild).ToArray();
        // Rows run top to bottom and columns left to right in steps of 2, the spacing of
        // SceneBuilder.Cross; exact float comparison finds holes because their positions are whole
        // numbers.
        for (float y = holes.Max(h => h.position.y); y >= holes.Min(h => h.position.y); y -= 2)
        {
            string row = "  ";
            for (float x = holes.Min(h => h.position.x); x <= holes.Max(h => h.position.x); x += 2)
            {
                Transform hole = holes.FirstOrDefault(h => h.position.x == x && h.position.y == y);
                // A hole whose kolikNaDire is set prints "o", an empty one ".", a spot with no
                // hole two spaces, so the cross's top row reads as three marks after four spaces.
                row += hole == null ? "  " : hole.GetComponent<Dira>().kolikNaDire != null ? "o " : ". ";
            }
            Console.WriteLine(row.TrimEnd());
        }
    }
}
