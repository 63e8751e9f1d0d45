using System.Diagnostics;

namespace Daldevel.Utils;

internal static class DebugUtils
{
    // Sends Trace output to the console.
    public static void SetupTraceListener()
    {
        Trace.Listeners.Add(new ConsoleTraceListener());
    }
}
