// Stand-in for .NET's Windows Forms DPI mode, which .NET Framework lacks.
namespace System.Windows.Forms;

public enum HighDpiMode
{
    DpiUnaware,
    SystemAware,
    PerMonitorV2
}
