// Stand-in for Avalonia.Win32's rendering modes, off Windows.
namespace Avalonia.Win32;

public enum Win32RenderingMode
{
    AngleEgl,
    Software,
    Wgl,
    Vulkan
}
