namespace Daldevel.RemoteDesktopManager.Managers;

// Profiling levels, from the least to the most detailed.
public enum ProfilerLevel
{
    None,
    Warning,
    Debug
}
