using System;
using System.Diagnostics;

namespace Daldevel.Utils;

// When disposed, traces its name and the milliseconds since it was created, if enabled.
internal sealed class DebugStopwatchManager(string name, bool enabled) : IDisposable
{
    private readonly Stopwatch stopwatch = Stopwatch.StartNew();

    public static IDisposable Create(string name, bool enabled) => new DebugStopwatchManager(name, enabled);

    public void Dispose()
    {
        if (enabled)
            Trace.WriteLine($"{name}: {stopwatch.ElapsedMilliseconds} ms");
    }
}
