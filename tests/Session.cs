using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the player, as a person would type it, with its own PlayerPrefs file.
/// </summary>
public class Session
{
    public readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
    public readonly StringWriter Output = new StringWriter();
    public readonly Player Player;

    /// <summary>Starts the player at homePage with these key=value lines in its PlayerPrefs file.</summary>
    public Session(params string[] prefs)
    {
        File.WriteAllLines(PrefsFile, prefs);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", PrefsFile);
        Player = new Player(Output);
    }

    /// <summary>A session set to start a level in a sub level and mode, with these PlayerPrefs besides.</summary>
    public static Session Level(string level, string subLevel, string mode, params string[] more) =>
        new Session(new[] { "difficultyLevel=easy", "myCurrentLevel=level" + level, "mySubLevel=" + subLevel, "myLevelNum=" + level, "mode=" + mode }.Concat(more).ToArray());

    /// <summary>A level's campaign with every monster seen already, so no overview pauses it.</summary>
    public static Session Campaign(string level, params string[] more) =>
        Level(level, "1", "Compaign", new[] { "Kobold=1", "Dragonide=1", "Vampire=1", "WereWolf=1", "Wolf=1", "Fire Demon=1" }.Concat(more).ToArray());

    /// <summary>The level's enemies on the field.</summary>
    public static walkScript[] Enemies() =>
        GameObject.Find("GameManager").GetComponent<gameManagerScript>().myEnemies.Where(e => e != null).Select(e => e.GetComponent<walkScript>()).ToArray();

    /// <summary>The towers built in the level.</summary>
    public static myTowerScript[] Towers() =>
        GameObject.Find("GameManager").GetComponent<gameManagerScript>().myTowers.Where(t => t != null).Select(t => t.GetComponent<myTowerScript>()).ToArray();

    /// <summary>The warriors on the field, from barracks and the power.</summary>
    public static warriorScript[] Warriors() => Engine.ActiveObjects.Select(o => o.GetComponent<warriorScript>()).Where(w => w != null).ToArray();

    /// <summary>Runs frames one by one until the condition holds; false if it never does within the limit.</summary>
    public bool FramesUntil(Func<bool> condition, int limit)
    {
        for (int i = 0; i < limit; i++)
        {
            if (condition()) return true;
            Player.Execute("frames 1");
        }
        return condition();
    }

    /// <summary>Carries out the commands and returns what they printed.</summary>
    public string Run(params string[] commands)
    {
        int start = Output.GetStringBuilder().Length;
        foreach (string command in commands) Player.Execute(command);
        return Output.ToString().Substring(start);
    }

    /// <summary>The PlayerPrefs file as saved, after the input ends.</summary>
    public string SavedPrefs()
    {
        Player.Run(new StringReader(""));
        return File.ReadAllText(PrefsFile);
    }
}
