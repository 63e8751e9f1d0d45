// Stand-in for Avalonia.Win32's composition modes, off Windows.
namespace Avalonia.Win32;

public enum Win32CompositionMode
{
    WinUIComposition,
    DirectComposition,
    LowLatencyDxgiSwapChain,
    RedirectionSurface
}
