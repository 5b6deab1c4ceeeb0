/*
 * End-to-end tests that run the built game as a child process, feed it scripted touch and wait
 * lines, and check the status and sound lines it prints.
 */
using System.Diagnostics;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Drags each Level1 fruit from its start onto its target, using the positions Program gives
    /// apple and pear.
    /// </summary>
    static readonly string[] FinishLevel1 = { "began -3 -2", "moved 2 2", "ended 2 2", "began 3 -2", "moved -2 2", "ended -2 2" };

    // Starts the game as a user does, types these lines into it and returns what it printed.
    static string[] Play(params string[] lines)
    {
        using var game = Process.Start(new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Game.dll"))
            { RedirectStandardInput = true, RedirectStandardOutput = true });
        game.StandardInput.Write(string.Join("\n", lines) + "\n");
        // Closing input makes the game's ReadLine return null, so its loop ends and ReadToEnd can
        // finish.
        game.StandardInput.Close();
        return game.StandardOutput.ReadToEnd().TrimEnd().Split('\n');
    }

    [Fact]
    public void MusicPlaysOnceAcrossLevelChange()
    {
        var output = Play(FinishLevel1.Append("wait 8").ToArray());

        Assert.StartsWith("Level2", output.Last());
        Assert.Single(output, "sound: music");
    }

    [Fact]
    public void DroppedNearLocksElseSpringsBack()
    {
        var output = Play("began 0 0", "moved 1 1", "began -3 -2", "moved 0 0", "moved 1.6 1.6", "ended 1.6 1.6", "began 3 -2", "moved 0 0", "ended 0 0");

        // These indices count sound lines as well as the one status line each input line gives.
        Assert.Contains("apple (-3, -2) white", output[2]);
        Assert.Contains("apple (0, 0) red", output[5]);
        Assert.Contains("apple (1.6, 1.6) yellow", output[6]);
        Assert.Equal("sound: lock", output[7]);
        Assert.Contains("apple (2, 2) white", output[8]);
        Assert.Contains("pear (3, -2) white", output[12]);
    }

    [Fact]
    public void FinishedLevelFallsPraisesAndLoadsTheOther()
    {
        // Sound lines are filtered out, so each index is the status after that input line: index 5
        // follows the last drop, and indices 6 to 8 follow the three waits.
        var output = Play(FinishLevel1.Concat(new[] { "wait 1", "wait 1", "wait 5", "began 0 -3", "moved 0 3", "ended 0 3", "wait 7" }).ToArray())
            .Where(line => !line.StartsWith("sound")).ToArray();

        Assert.EndsWith("apple (2, 2) white Dynamic, pear (-2, 2) white Dynamic", output[5]);
        Assert.StartsWith("Level1 \"\"", output[6]);
        Assert.StartsWith("Level1 \"VÝBORNĚ!\"", output[7]);
        Assert.StartsWith("Level2", output[8]);
        // After the plum is placed and seven more seconds pass, Level1 is expected again, rebuilt
        // with apple at its start.
        Assert.StartsWith("Level1 \"\" apple (-3, -2)", output[^1]);
    }
}
