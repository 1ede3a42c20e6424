using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game from a fresh install through the scenes and commands of the start program, and
/// keeps what it printed. No script may throw.
/// </summary>
public abstract class Play : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected Play()
    {
        Console.SetOut(output);
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        AndroidPermissionsManager.granted.Clear();
        GameConstant.isHomeScreen = GameConstant.isModeScreen = false;
        GameConstant.vehicle_no = 0;
        Scenes.Register();
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    protected string Run(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (string command in commands)
            Program.Run(command);
        string printed = output.ToString();
        Assert.DoesNotContain("exception:", printed);
        return printed;
    }

    /// <summary>Starts the game at the splash and waits out the menu's loading screen.</summary>
    protected string Launch(params string[] commands)
    {
        Engine.Play("0");
        string launch = output.ToString();
        return launch + Run(new[] { "wait 3" }.Concat(commands).ToArray());
    }

    /// <summary>From the menu into a career level in the desert with the first car, engine started.</summary>
    protected string Career(int level = 1, params string[] commands)
    {
        PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, Math.Max(level, PlayerPrefs.GetInt(GameConstant.unlockLevelsPref, 1)));
        Launch("tap Menus_Script_Handler.playButton", "tap Menus_Script_Handler.SinglePlayer_Mode", "tap Menus_Script_Handler.PlayLevel " + level,
            "tap Menus_Script_Handler.DesertSelect", "tap VehicleSelection.SelectButton", "wait 3.5", "tap Gameplay_Script_Handler.StartEngine");
        return Run(commands);
    }

    /// <summary>From the menu into race mode, easy rival, the first car; control is given at once.</summary>
    protected string RaceMode(params string[] commands)
    {
        PlayerPrefs.SetInt(GameConstant.unlockLevelsPref, 2);
        Launch("tap Menus_Script_Handler.playButton", "tap Menus_Script_Handler.MultiPlayer_Mode", "tap Menus_Script_Handler.Easy_Opponent",
            "tap Menus_Script_Handler.ForestSelect", "tap VehicleSelection.SelectButton", "wait 4.2", "wait 3.5");
        return Run(commands);
    }

    protected static GameObject Obj(string name)
    {
        return Program.Find(name);
    }

    protected static bool Shown(string name)
    {
        return Obj(name).activeInHierarchy;
    }

    protected static T Get<T>(string name)
    {
        return Obj(name).GetComponent<T>();
    }

    protected static int Pref(string key)
    {
        return PlayerPrefs.GetInt(key);
    }
}
