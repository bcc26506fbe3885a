using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

// The game keeps its state in statics: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Reads what the player sees and what is saved.</summary>
static class Play
{
    public static int Int(string key) { return ObscuredPrefs.GetInt(key); }

    public static string Text(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }

    /// <summary>The sprite of the active object NAME; null when none is shown.</summary>
    public static string SpriteName(string name) { return GameObject.Find(name)?.GetComponent<UISprite>().spriteName; }

    public static T Get<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }

    /// <summary>A fresh launch, then the main menu's classic mode.</summary>
    public static void StartClassic(System.Action setup = null)
    {
        Host.Start();
        setup?.Invoke();
        Host.Click("main_menu", "StartClassicMode");
        WaitFor("DinningScene");
    }

    /// <summary>Runs the classic run to its end: enough beans for a full bar, then the bonus scene.</summary>
    public static void ReachBonus()
    {
        for (int i = 0; i < 800; i++) GameController.Instance.EarnScore();
        WaitFor("TransitionScene");
    }

    /// <summary>What the game prints while the action runs.</summary>
    public static string Printed(System.Action action)
    {
        System.IO.TextWriter console = System.Console.Out;
        System.IO.StringWriter printed = new System.IO.StringWriter();
        System.Console.SetOut(printed);
        try { action(); }
        finally { System.Console.SetOut(console); }
        return printed.ToString();
    }

    /// <summary>Runs frames until the scene is loaded and started, failing after a minute.</summary>
    public static void WaitFor(string scene)
    {
        for (int i = 0; i < 3000 && Application.loadedLevelName != scene; i++) Host.Frames(1);
        Assert.Equal(scene, Application.loadedLevelName);
        Host.Frames(1);
    }
}

static class Billing
{
    /// <summary>The billing stand-in's test switch: 1 makes every payment answer paid.</summary>
    [System.Runtime.InteropServices.DllImport("sfunityoffline")]
    public static extern void sfunityoffline_set_paid(int value);
}
