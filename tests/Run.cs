using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Runs the start (host) as a player would: a child process with its own preference folder,
/// fed typed commands on standard input.
/// </summary>
class Run
{
    public readonly string DataDir = Path.Combine(Path.GetTempPath(), "holes-test-" + Guid.NewGuid().ToString("N"));
    public string Params;
    public string Lang = "en_US.UTF-8";
    public string AdClick = "";
    public string Out = "", Log = "";

    public Run(params string[] parameters)
    {
        Directory.CreateDirectory(DataDir);
        if (parameters.Length > 0)
        {
            Params = Path.Combine(DataDir, "params.txt");
            File.WriteAllLines(Params, parameters);
        }
    }

    /// <summary>Runs the commands, one a line; returns what the screen printed.</summary>
    public string Play(string commands)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = AppContext.BaseDirectory,
        };
        start.Environment["GAME_DATA_DIR"] = DataDir;
        start.Environment["LANG"] = Lang;
        start.Environment["GAME_PARAMS_FILE"] = Params ?? "";
        start.Environment["GAME_AD_CLICK"] = AdClick;
        using (Process p = Process.Start(start))
        {
            var log = p.StandardError.ReadToEndAsync();
            p.StandardInput.Write(commands.Replace(";", "\n") + "\n");
            p.StandardInput.Close();
            Out = p.StandardOutput.ReadToEnd();
            Log = log.Result;
            Assert.True(p.WaitForExit(300000), "the start did not end");
        }
        return Out;
    }

    /// <summary>The text shown at a path in the last screen printout of a run.</summary>
    public static string Text(string screen, string path)
    {
        MatchCollection all = Regex.Matches(screen, "^text " + Regex.Escape(path) + ": \"([\\s\\S]*?)\"$", RegexOptions.Multiline);
        return all.Count == 0 ? null : all[all.Count - 1].Groups[1].Value;
    }

    /// <summary>The position of a visible object in the last screen printout of a run.</summary>
    public static float[] At(string screen, string path)
    {
        MatchCollection all = Regex.Matches(screen, "^visible " + Regex.Escape(path) + @" at \(([-\d.]+), ([-\d.]+), ([-\d.]+)\)$", RegexOptions.Multiline);
        Assert.NotEmpty(all);
        GroupCollection g = all[all.Count - 1].Groups;
        return new[] { Number(g[1].Value), Number(g[2].Value), Number(g[3].Value) };
    }

    static float Number(string s) { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }

    public static List<string> Lines(string screen, string prefix)
    {
        var lines = new List<string>();
        foreach (string line in screen.Split('\n')) if (line.StartsWith(prefix)) lines.Add(line);
        return lines;
    }
}
