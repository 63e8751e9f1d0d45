namespace Daldevel.Utils.Windows;

internal static class DpiManager
{
    public static bool IsPerMonitorV2 { get; set; }
}
