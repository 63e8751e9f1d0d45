using System;
using System.IO;
using Avalonia.Threading;

namespace Daldevel.RemoteDesktopManager.Managers;

// The one log file, in the config location.
internal static class LogManager
{
    public static bool LogError(string message) => Write("Error", message);

    // False when the log can't be written.
    public static bool LogError(Exception exception) => LogError(exception.ToString());

    public static void InitializeAvaloniaExceptionHandling()
    {
        Dispatcher.UIThread.UnhandledException += (_, e) =>
        {
            LogError(e.Exception);
            // Marking it handled keeps the dispatcher running once the error is logged.
            e.Handled = true;
        };
    }

    internal static bool Write(string level, string message)
    {
        // Any failure, such as a folder bearing the log's name, gives false instead of throwing.
        try
        {
            Directory.CreateDirectory(ConsoleManager.ConfigPath);
            File.AppendAllText(Path.Combine(ConsoleManager.ConfigPath, "RemoteDesktopManager.log"), $"{DateTime.Now:s} {level}: {message}{Environment.NewLine}");
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }
}
