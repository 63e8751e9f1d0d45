namespace Daldevel.RemoteDesktopManager.Managers;

internal static class OfflineManager
{
    public static void Close()
    {
        // The offline cache is a part of the product that this program never opens.
    }
}
