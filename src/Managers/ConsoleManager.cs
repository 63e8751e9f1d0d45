using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace Daldevel.RemoteDesktopManager.Managers;

// Switches are /Name or /Name:value, in any case.
internal static class ConsoleManager
{
    private const string ConfigPathSwitch = "/ConfigPath:";
    private const string Usage = """
        /ConfigPath:<folder>  The folder of Options.xml and the log.
        /Restart              Opens a window even when an instance runs.
        /?                    Shows these switches.
        """;

    public static string ConfigPath { get; private set; } =
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Daldevel", "RemoteDesktopManager");

    public static bool RestartSwitchFound { get; private set; }

    // Removes and starts the command line left pending in the registry; true when there was one.
    public static bool ExecuteNeedRestartAction()
    {
        using var key = Registry.CurrentUser.OpenSubKey(@"Software\Daldevel\RemoteDesktopManager", true);
        if (key?.GetValue("NeedRestartAction") is not string commandLine)
            return false;

        key.DeleteValue("NeedRestartAction");
        // The program, quoted when it holds spaces, then its arguments.
        commandLine = commandLine.Trim();
        var programEnd = commandLine.StartsWith("\"") ? commandLine.IndexOf('"', 1) + 1 : commandLine.IndexOf(' ');
        if (programEnd <= 0)
            programEnd = commandLine.Length;
        Process.Start(new ProcessStartInfo(commandLine.Substring(0, programEnd).Trim('"'), commandLine.Substring(programEnd)) { UseShellExecute = false });
        return true;
    }

    public static void ParseConfigPath(string[] args)
    {
        foreach (var arg in args)
            if (arg.StartsWith(ConfigPathSwitch, StringComparison.OrdinalIgnoreCase))
                ConfigPath = arg.Substring(ConfigPathSwitch.Length);
    }

    // The exit code when the command line ends the program; null when startup goes on.
    public static int? ProcessAndRun(string[] args)
    {
        foreach (var arg in args)
        {
            if (arg == "/?")
            {
                Console.WriteLine(Usage);
                return 0;
            }

            if (arg.Equals("/Restart", StringComparison.OrdinalIgnoreCase))
                RestartSwitchFound = true;
            else if (!arg.StartsWith(ConfigPathSwitch, StringComparison.OrdinalIgnoreCase))
            {
                Console.WriteLine($"Unknown argument: {arg}{Environment.NewLine}{Usage}");
                return 1;
            }
        }

        return null;
    }
}
