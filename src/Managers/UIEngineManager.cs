namespace Daldevel.RemoteDesktopManager.Managers;

internal static class UIEngineManager
{
    /// <summary>
    /// Fixed: WindowsForms is the only engine.
    /// </summary>
    public static UIEngine CurrentUIEngine => UIEngine.WindowsForms;
}
