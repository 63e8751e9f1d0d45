namespace Daldevel.RemoteDesktopManager.Managers;

internal static class KeyAgentManager
{
    public static void StopAgent()
    {
        // The key agent is a part of the product that this program never starts.
    }
}
