using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh install: its own PlayerPrefs file, the statics a new start has,
/// and what the game prints captured.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        PlayerPrefs.path = Path.GetTempFileName();
        StaticVariables.soundsEnabled = true;
        StaticVariables.PonyId = StaticVariables.HorseId = 1;
        StaticVariables.isTouch = StaticVariables.isTouchScreen = StaticVariables.game_Pause = false;
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(PlayerPrefs.path);
    }

    protected string Output => output.ToString();

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands) Host.Command(command);
    }

    protected static GameObject Obj(string name) => Host.Find(name);

    protected static MainScript Main => Obj("MainScript").GetComponent<MainScript>();

    /// <summary>Plays from the main menu into the level, unlocked if it was not, and closes the objective.</summary>
    protected static void StartLevel(int level, params string[] args)
    {
        if (PlayerPrefs.GetInt("UnlockedLevels") < level) PlayerPrefs.SetInt("UnlockedLevels", level);
        Host.Start(args);
        Run("tap Play", "tap Select", "tap Select", "tap Level" + level, "tap NotNowButton");
    }
}
