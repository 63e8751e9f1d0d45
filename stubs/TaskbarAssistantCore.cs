// Stand-in for DevExpress's taskbar assistant (not served): there is no Windows taskbar here.
namespace DevExpress.Utils.Taskbar.Core;

public static class TaskbarAssistantCore
{
    public static void Initialize()
    {
    }
}
