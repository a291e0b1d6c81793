/*
 * Runs the built Game.dll as a separate dotnet process twice in one new temporary directory,
 * feeding commands on standard input. The first run types a name, plays, scores ten kills and
 * quits; the second only starts and prints. Nothing is shared in-process, so what the second run
 * shows had to pass through that working directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

// The program itself, started twice in one directory: what a game saves is there at the next start.
public class SavedPrefsTests
{
    static string Start(string directory, params string[] lines)
    {
        var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Game.dll") + "\"")
        {
            WorkingDirectory = directory,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        using (Process program = Process.Start(start))
        {
            // Closing input after the last line ends the command stream so the program can exit.
            program.StandardInput.Write(string.Join("\n", lines) + "\n");
            program.StandardInput.Close();
            // Reading all output before WaitForExit keeps a full output pipe from stalling the
            // child.
            string output = program.StandardOutput.ReadToEnd();
            program.WaitForExit();
            return output;
        }
    }

    [Fact]
    public void TheNextStartShowsTheSavedNameStatsAndAchievementSkins()
    {
        string directory = Directory.CreateTempSubdirectory().FullName;
        // Ten contacts with Bot1–Bot10 give the first game ten kills, read back later as TopKills
        // 10.
        var kills = Enumerable.Range(1, 10).Select(i => "contact player/Arrow Bot" + i);
        Start(directory, new[] { "type MenuPrincipal/NameField \"Robin Hood\"", "press Menu Play", "frames 130" }
            .Concat(kills).Concat(new[] { "press player Quit" }).ToArray());
        string output = Start(directory, "frames 1", "show MenuPrincipal/NameField", "show MenuPrincipal/TotalGames",
            "show MenuPrincipal/TopKills", "pref Skin16");
        // Deleted before the asserts, so a failing check still removes the directory.
        Directory.Delete(directory, true);
        Assert.Matches("NameField .*\n.* text=\"Robin Hood\"", output);
        Assert.Matches("TotalGames .*\n.* text=\"1\"", output);
        Assert.Matches("TopKills .*\n.* text=\"10\"", output);
        Assert.Contains("Skin16 = 1", output);
    }
}
