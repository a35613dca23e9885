using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game fresh through the host, as a player does, and reads what is shown and printed.
/// </summary>
public abstract class Play : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected Play()
    {
        Engine.Reset();
        Console.SetOut(output);
        Game.Start();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.DoesNotContain("Exception:", output.ToString());
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    protected string Do(params string[] commands)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string command in commands)
        {
            Game.Run(command);
        }
        return output.ToString().Substring(start);
    }

    protected static GameObject Active(string name)
    {
        return Engine.All().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
    }

    protected static string TextOf(string name)
    {
        return Active(name).GetComponent<Text>().text;
    }

    protected static int Count(string log, string line)
    {
        return log.Split('\n').Count(l => l.Trim() == line);
    }

    /// <summary>From the splash to the level's controls, with that car (bought) and driver.</summary>
    protected string Drive(int level, int car = 0, int driver = 0)
    {
        return Begin(level, car, driver) + Do("wait 2.1", "click Ok_dailoug_pressed", "wait 1");
    }

    /// <summary>From the splash through car selection to the level's first frame.</summary>
    protected string Begin(int level, int car = 0, int driver = 0)
    {
        PlayerPrefs.SetInt(GameConstants.unlockedPref, level);
        PlayerPrefs.SetInt(GameConstants.unlockCarPref + car, 1);
        string log = Do("wait 2.1", "click playButton", "click PlayLevel" + level);
        for (int i = 0; i < driver; i++)
        {
            log += Do("click nextDriver");
        }
        log += Do("click driverSelectClicked");
        for (int i = 0; i < car; i++)
        {
            log += Do("click nextCar");
        }
        return log + Do("click GameStart");
    }

    /// <summary>Drives into the trigger and stands still there until it fires.</summary>
    protected string Park(string trigger)
    {
        return Do("enter " + trigger, "speed 0", "wait 5");
    }
}
