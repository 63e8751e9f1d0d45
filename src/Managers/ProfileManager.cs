using System.Diagnostics;

namespace Daldevel.RemoteDesktopManager.Managers;

internal static class ProfileManager
{
    private static readonly Stopwatch sinceStart = new();

    public static void StartingApplication()
    {
        sinceStart.Restart();
    }

    // True when the profiler option is the given level or a more detailed one.
    public static bool IsProfilerLevel(ProfilerLevel level) => OptionManager.Options.ProfilerLevel >= level;

    public static void LogDebug(string message)
    {
        LogManager.Write("Debug", $"{sinceStart.ElapsedMilliseconds} ms: {message}");
    }
}
