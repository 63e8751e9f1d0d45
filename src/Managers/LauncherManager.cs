namespace Daldevel.RemoteDesktopManager.Managers;

internal static class LauncherManager
{
    public static bool IsLauncher { get; set; }
}
