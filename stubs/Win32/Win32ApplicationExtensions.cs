// Stand-in for Avalonia.Win32's UseWin32, off Windows: it hands on to Avalonia's X11 platform.
namespace Avalonia;

public static class Win32ApplicationExtensions
{
    public static AppBuilder UseWin32(this AppBuilder builder) => builder.UseX11();
}
