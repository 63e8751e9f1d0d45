// Stand-in for Avalonia.Win32's platform options, off Windows.
using System.Collections.Generic;
using Avalonia.Platform;

namespace Avalonia.Win32;

public class Win32PlatformOptions
{
    /// <summary>
    /// Avalonia itself defaults to AngleEgl, Software.
    /// </summary>
    public IReadOnlyList<Win32RenderingMode> RenderingMode { get; set; } =
        [Win32RenderingMode.AngleEgl, Win32RenderingMode.Software, Win32RenderingMode.Wgl, Win32RenderingMode.Vulkan];

    public IReadOnlyList<Win32CompositionMode> CompositionMode { get; set; } =
        [Win32CompositionMode.WinUIComposition, Win32CompositionMode.DirectComposition, Win32CompositionMode.LowLatencyDxgiSwapChain, Win32CompositionMode.RedirectionSurface];

    public IPlatformGraphics? CustomPlatformGraphics { get; set; }
}
