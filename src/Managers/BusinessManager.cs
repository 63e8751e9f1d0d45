namespace Daldevel.RemoteDesktopManager.Managers;

internal static class BusinessManager
{
    /// <summary>
    /// One UIService for the whole process, created on first use of the class.
    /// </summary>
    public static UIService UIService { get; } = new();
}
