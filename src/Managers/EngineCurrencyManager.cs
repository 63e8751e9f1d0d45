namespace Daldevel.RemoteDesktopManager.Managers;

internal static class EngineCurrencyManager
{
    public static UIEngine CurrentUIEngine => UIEngine.WindowsForms;
}
