using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Plays Unity's part for the game: builds the scenes, runs frames and turns a player's commands
/// into the taps, keys and contacts that Unity would deliver.
/// </summary>
public static class Host
{
    public const float FrameTime = 0.02f;

    /// <summary>Launches the game: the saved data is seeded as on a first install, then the main menu loads.</summary>
    public static void Start(string prefsPath = null)
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        PlayerPrefs.path = prefsPath;
        Scenes.Register();
        GameManager.initBasicData();
        Engine.LoadLevel("MainScene");
        Frames(1);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count && !Engine.quitRequested; i++) Engine.Step(FrameTime);
    }

    public static void Wait(float seconds) { Frames((int)Math.Ceiling(seconds / FrameTime)); }

    public static GameObject Find(string name) { return GameObject.Find(name); }

    public static void Click(string name, string method = "OnClick")
    {
        GameObject target = Find(name);
        if (target == null) Console.WriteLine("no active object named " + name);
        else target.SendMessage(method);
        Frames(1);
    }

    /// <summary>A tap on the middle of the play field: pressed for one frame, released on the next.</summary>
    public static void Touch()
    {
        Input.mousePosition = new Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f, 0);
        Input.mouseDown = Input.mouseHeld = true;
        Input.touchCount = 1;
        Frames(1);
        Input.mouseDown = Input.mouseHeld = false;
        Input.touchCount = 0;
        Input.mouseUp = true;
        Frames(1);
        Input.mouseUp = false;
    }

    /// <summary>The back key: held for one frame, released on the next.</summary>
    public static void Back()
    {
        Input.keysHeld.Add(KeyCode.Escape);
        Frames(1);
        Input.keysHeld.Remove(KeyCode.Escape);
        Frames(1);
    }

    public static void Hit(string a, string b)
    {
        GameObject first = Find(a), second = Find(b);
        if (first == null || second == null) Console.WriteLine("no active object named " + (first == null ? a : b));
        else Engine.Contact(first, second);
        Frames(1);
    }

    public static void Away()
    {
        Engine.ApplicationPause();
        Frames(1);
    }

    /// <summary>The screen: the active objects with their label texts and sprite names.</summary>
    public static string Screen()
    {
        StringBuilder text = new StringBuilder("scene " + Application.loadedLevelName + "\n");
        foreach (GameObject root in Engine.SceneObjects().Where(go => go.transform.parent == null)) Describe(root, 0, text);
        return text.ToString();
    }

    static void Describe(GameObject go, int depth, StringBuilder text)
    {
        if (!go.activeSelf) return;
        text.Append(new string(' ', depth * 2)).Append(go.name);
        UILabel label = go.GetComponent<UILabel>();
        if (label != null && label.enabled && label.text != string.Empty) text.Append(" \"").Append(label.text).Append('"');
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite != null && sprite.enabled && sprite.spriteName != string.Empty) text.Append(" [").Append(sprite.spriteName).Append(']');
        text.Append('\n');
        for (int i = 0; i < go.transform.childCount; i++) Describe(go.transform.GetChild(i).gameObject, depth + 1, text);
    }

    /// <summary>Carries out one command line; false when it is not a command.</summary>
    public static bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        switch (words[0])
        {
            case "click" when words.Length >= 2: Click(words[1], words.Length > 2 ? words[2] : "OnClick"); return true;
            case "touch": Touch(); return true;
            case "back": Back(); return true;
            case "hit" when words.Length == 3: Hit(words[1], words[2]); return true;
            case "away": Away(); return true;
            case "wait" when words.Length == 2: Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); return true;
            case "show": Console.Write(Screen()); return true;
        }
        Console.WriteLine("commands: click NAME [METHOD], touch, back, hit NAME NAME, away, wait SECONDS, show");
        return false;
    }

    public static void Main(string[] args)
    {
        int prefs = Array.IndexOf(args, "--prefs");
        Start(prefs >= 0 && prefs + 1 < args.Length ? args[prefs + 1] : null);
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Run(line);
        }
    }
}
