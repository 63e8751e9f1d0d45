namespace Daldevel.RemoteDesktopManager.Managers;

/// <summary>
/// Options.DpiAwarness defaults to System, the first value.
/// </summary>
public enum DpiAwareness
{
    System,
    SystemScalingAndPerMonitor,
    Off,
    PerMonitorV2
}
