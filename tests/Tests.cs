/*
 * Each test starts the program as a dotnet process, feeds it frames on standard input and compares
 * everything it prints. The menu tests cover hover colours, clicks and quitting, and the
 * achievement tests also check the stats file the process leaves in its own temporary directory.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

// Each test runs the start in a process of its own, as the engine would load the scripts, since their
// state is static.
public static class Start
{
    /// <summary>
    /// All input is written and stdin is closed first, so ReadLine gets null after the last frame
    /// and the loop ends; reading the output to its end before WaitForExit keeps a full pipe from
    /// stalling the child.
    /// </summary>
    public static string Run(string workingDirectory, string input, params string[] args)
    {
        var info = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = workingDirectory };
        info.ArgumentList.Add(typeof(Main_Menu).Assembly.Location);
        foreach (var arg in args)
        {
            info.ArgumentList.Add(arg);
        }
        using (var process = Process.Start(info))
        {
            process.StandardInput.Write(input);
            process.StandardInput.Close();
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }
    }

    public static string EmptyDirectory()
    {
        return Directory.CreateTempSubdirectory().FullName;
    }
}

public class MenuTests
{
    [Fact]
    public void HoverTintsYellowLeavingWhiteClickStartsClipAndEscapeQuits()
    {
        // The last OnMouseEnter is never read: Escape in frame four leads to Application.Quit, and
        // the host checks QuitRequested before it reads the next line.
        var output = Start.Run(Start.EmptyDirectory(), "OnMouseEnter\nOnMouseExit\nOnMouseUp\nEscape\nOnMouseEnter\n");

        Assert.Equal("RGBA(1, 1, 0, 1)\nRGBA(1, 1, 1, 1)\nRequestStats - failed, k_EResultFail\n"
            + "startClip\nRGBA(1, 1, 1, 1)\nApplication.Quit\n", output);
    }

    [Fact]
    public void ClickQuitsOnlyAQuitItem()
    {
        // With the quit argument, the first click quits, but its colour is still printed before
        // the loop stops.
        Assert.Equal("Application.Quit\nRGBA(1, 1, 1, 1)\n", Start.Run(Start.EmptyDirectory(), "OnMouseUp\nOnMouseUp\n", "quit"));
        Assert.DoesNotContain("Application.Quit", Start.Run(Start.EmptyDirectory(), "OnMouseUp\nOnMouseUp\n"));
    }
}

public class AchievementTests
{
    [Fact]
    public void UnlocksFromTheFirstLockedAchievementOneASecondApart()
    {
        var directory = Start.EmptyDirectory();
        var statsFile = Path.Combine(directory, "achievements.txt");
        // Ach2 is not in the file, so the expected output shows its lookup failing.
        File.WriteAllText(statsFile, "Ach1 1\nAch3 0\nAch4 0\n");

        var output = Start.Run(directory, new string('\n', 10));

        Assert.Equal("Received stats and achievements from Steam\n\n"
            + "SteamUserStats.GetAchievement failed for Achievement Ach2\nIs it registered in the Steam Partner site?\n"
            + "AchievementManager init complete. Start from Ach3\n"
            + "Achievement 'Ach3' unlocked!\nStoreStats - success\n"
            + "Achievement 'Ach4' unlocked!\nStoreStats - success\n", output);
        Assert.Equal("Ach1 1\nAch3 1\nAch4 1\n", File.ReadAllText(statsFile));
    }

    [Fact]
    public void FailedStatsRequestUnlocksNothing()
    {
        var directory = Start.EmptyDirectory();

        Assert.Equal("RequestStats - failed, k_EResultFail\n", Start.Run(directory, new string('\n', 10)));
        // No file means k_EResultFail, and an empty directory shows that StoreStats never wrote
        // one.
        Assert.Empty(Directory.GetFiles(directory));
    }
}
