// Runs the host program as a user would: the commands on its standard input, what it prints as the result.
using System;
using System.Diagnostics;
using System.IO;

public static class HostRun
{
    public static string Run(string commands, string server = null)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "host.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
        };
        start.Environment["GAME_SERVER"] = server ?? "";
        using (Process p = Process.Start(start))
        {
            p.StandardInput.Write(commands.Replace(";", "\n") + "\nquit\n");
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }
    }

    /// <summary>The lines that the command at the given line printed, up to the next command.</summary>
    public static string After(string output, string command)
    {
        int i = output.LastIndexOf("> " + command, StringComparison.Ordinal);
        if (i < 0) return "";
        int end = output.IndexOf("\n> ", i + 2, StringComparison.Ordinal);
        return end < 0 ? output.Substring(i) : output.Substring(i, end - i);
    }
}
