namespace Daldevel.Utils;

internal static class ThreadManager
{
    public const string UIThreadName = "UI";
}
