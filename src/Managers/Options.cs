namespace Daldevel.RemoteDesktopManager.Managers;

// The user's options as Options.xml holds them; by default every Avalonia mode stays enabled.
public class Options
{
    /// <summary>
    /// A false flag drops its mode from the lists handed to Avalonia.
    /// </summary>
    public bool AvaloniaEnableWin32RenderingModeAngleEgl { get; set; } = true;
    public bool AvaloniaEnableWin32RenderingModeSoftware { get; set; } = true;
    public bool AvaloniaEnableWin32RenderingModeWgl { get; set; } = true;
    public bool AvaloniaEnableWin32RenderingModeVulkan { get; set; } = true;
    public bool AvaloniaEnableWinUIComposition { get; set; } = true;
    public bool AvaloniaEnableDirectComposition { get; set; } = true;
    public bool AvaloniaEnableLowLatencyDxgiSwapChain { get; set; } = true;
    public bool AvaloniaEnableRedirectionSurface { get; set; } = true;
    /// <summary>
    /// Options.xml names the element with this exact spelling, so renaming it breaks saved files.
    /// </summary>
    public DpiAwareness DpiAwarness { get; set; }
    public ProfilerLevel ProfilerLevel { get; set; }
}
