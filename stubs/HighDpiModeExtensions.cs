// Stand-in for .NET's Application.SetHighDpiMode, which .NET Framework lacks.
namespace System.Windows.Forms;

public static class HighDpiModeExtensions
{
    extension(Application)
    {
        // Mono has no process DPI setting to change: false, as .NET answers when it can't set the mode.
        public static bool SetHighDpiMode(HighDpiMode highDpiMode) => false;
    }
}
