namespace Daldevel.RemoteDesktopManager.Managers;

public enum UIEngine
{
    WindowsForms
}
