using System;
using System.IO;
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
