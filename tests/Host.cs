// Runs the console host (example/) as the player would: a scene, commands on standard input, a data
// folder of its own; returns what it printed.
using System.Diagnostics;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh temporary folder for each Host, passed to the game as GAME_DATA_DIR. Runs never share
/// saved files unless a test reuses the same Host.
/// </summary>
public sealed class Host : IDisposable
{
    public readonly string DataDir = Directory.CreateTempSubdirectory("game-data-").FullName;

    public string Run(string scene, string commands, string lang = "en_US.UTF-8")
    {
        // Starts Example.dll from the test output folder. The scene name is its only argument.
        var info = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "Example.dll")}\" {scene}")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = AppContext.BaseDirectory,
        };
        info.Environment["GAME_DATA_DIR"] = DataDir;
        info.Environment["LANG"] = lang;
        // LANG and LC_ALL both carry the same locale, so the game's text follows it.
        info.Environment["LC_ALL"] = lang;
        using var process = Process.Start(info);
        // Each ';' becomes a newline, so each command is one input line. Closing standard input
        // then ends the session.
        process.StandardInput.Write(commands.Replace(";", "\n") + "\n");
        process.StandardInput.Close();
        // Standard error is appended after standard output, not interleaved with it.
        string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
        process.WaitForExit();
        return output;
    }

    public string Prefs => File.ReadAllText(Path.Combine(DataDir, "PlayerPrefs.txt"));

    /// <summary>
    /// Removes the data folder with everything the runs saved in it.
    /// </summary>
    public void Dispose() => Directory.Delete(DataDir, true);
}
