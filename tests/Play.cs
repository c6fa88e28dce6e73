// Drives the game through the start program's scene, as the program joins it.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    /// <summary>
    /// Console output of the current game, replaced by each Start; Run fails the test if anything
    /// written here contains "Exception".
    /// </summary>
    public static StringWriter Log;
    public static string DataPath;

    /// <summary>A new game whose saved preferences are these lines ("flightTime=100").</summary>
    public static Player Start(params string[] prefs) { return StartWith(null, prefs); }

    public static Player StartWith(string advertsAddress, params string[] prefs)
    {
        // A fresh folder per game, named with a new GUID, so preferences saved by an earlier test
        // never reach the next one.
        DataPath = Path.Combine(Path.GetTempPath(), "fighterjet-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataPath);
        // The preference lines are written before the Player is built, so the new game reads them
        // from DataPath as it starts.
        File.WriteAllLines(Path.Combine(DataPath, "PlayerPrefs.txt"), prefs);
        Log = new StringWriter();
        Console.SetOut(Log);
        // A fixed seed of 7 makes random choices repeat from run to run, which lets tests expect
        // exact adverts and spawns.
        UnityEngine.Random.InitState(7);
        return new Player(DataPath, advertsAddress);
    }

    /// <summary>Runs the commands, split by ';', and returns the last screen.</summary>
    public static string Run(this Player player, string commands)
    {
        string screen = Player.Show();
        foreach (string c in commands.Split(';')) screen = player.Do(c);
        // Checked once after all commands, so an exception logged by any of them fails the test.
        Assert.DoesNotContain("Exception", Log.ToString());
        return screen;
    }

    /// <summary>
    /// Left pad held up for two seconds, then right pad up for one, then both released.
    /// </summary>
    public const string TakeOff = "pad left 0 1;wait 2;pad right 0 1;wait 1;pad right off;pad left off";
    public const string Training = "tap play;tap campaignTile;tap 1;" + TakeOff + ";tap landingGear;wait 8;tap fireMissile;wait 4";
    public const string TrainingWon = Training + ";tap skipLanding;wait 5";

    /// <summary>
    /// These properties read the game state on each access, so they follow whatever mission is
    /// active at that moment.
    /// </summary>
    public static MissionObject Mission { get { return Main.instance.activeMission; } }
    public static Aircraft Jet { get { return Main.instance.activeMission.aircraft; } }
    public static Hud HUD { get { return Main.instance.gameScreen.HUD; } }
    public static string Saved { get { return File.ReadAllText(Path.Combine(DataPath, "PlayerPrefs.txt")); } }
}
