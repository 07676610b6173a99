using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>Runs the example host as a player would: a fresh process, its own save folder, a fixed seed.</summary>
public class GameHost
{
    public string Dir { get; } = Directory.CreateTempSubdirectory("game").FullName;

    public GameHost(string save = null)
    {
        if (save != null)
        {
            File.WriteAllText(Path.Combine(Dir, "Save.data"), save);
        }
    }

    public string SaveData => File.ReadAllText(Path.Combine(Dir, "Save.data"));

    /// <summary>Runs the commands, one a line, and returns all that the host printed.</summary>
    public string Play(string commands, int seed = 1)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            WorkingDirectory = Dir,
        };
        start.Environment["GAME_DATA_DIR"] = Dir;
        start.Environment["UNITY_RANDOM_SEED"] = seed.ToString();
        using Process process = Process.Start(start);
        process.StandardInput.Write(commands.Replace("; ", "\n") + "\nquit\n");
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        Assert.DoesNotContain("异常", output);
        return output;
    }

    /// <summary>The screens that the output holds, in order.</summary>
    public static string[] Screens(string output)
    {
        string[] parts = output.Split("--\n");
        return parts.Take(parts.Length - 1).Select(p => p.Substring(p.LastIndexOf("Main Camera"))).ToArray();
    }

    public static string Last(string output) => Screens(output).Last();

    /// <summary>Asserts that the screen shows each of the lines.</summary>
    public static void Shows(string screen, params string[] shown)
    {
        foreach (string line in shown)
        {
            Assert.Contains(line, screen);
        }
    }
}
