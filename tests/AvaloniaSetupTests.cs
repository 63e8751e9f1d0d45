using System;
using System.IO;
using System.Linq;
using static System.Reflection.BindingFlags;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml.Styling;
using Avalonia.Styling;
using Avalonia.Win32;
using Daldevel.RemoteDesktopManager.Managers;
using Xunit;

namespace Daldevel.RemoteDesktopManager.Tests;

// Jobs whose result stays inside the process, each in an application domain of its own.
public class AvaloniaSetupTests
{
    [Fact]
    public void PerMonitorV2Option_TurnsOnPerMonitorScaling()
    {
        var config = Run.NewFolder("<Options><DpiAwarness>PerMonitorV2</DpiAwarness></Options>");

        // With /? Main prints usage and ends, so the DPI option must already be applied by then.
        Assert.Equal(true, Run.InDomain(RunMainThenReadPerMonitorV2, $"/ConfigPath:{config}", "/?"));
    }

    /// <summary>
    /// Disabled modes leave the rest in order, e.g. dropping Wgl leaves AngleEgl,Software,Vulkan;
    /// the empty last field means no styles outside design mode.
    /// </summary>
    [Theory]
    [InlineData("Win32RenderingModeWgl WinUIComposition DirectComposition LowLatencyDxgiSwapChain RedirectionSurface", "AngleEgl,Software,Vulkan|RedirectionSurface|")]
    [InlineData("Win32RenderingModeAngleEgl Win32RenderingModeSoftware Win32RenderingModeWgl Win32RenderingModeVulkan DirectComposition", "Software|WinUIComposition,LowLatencyDxgiSwapChain,RedirectionSurface|")]
    public void ModeFlags_FilterTheModesHandedToAvalonia(string disabled, string handedToAvalonia)
    {
        // One false element per name, e.g. Win32RenderingModeWgl gives
        // AvaloniaEnableWin32RenderingModeWgl.
        var flags = disabled.Split(' ').Select(mode => $"<AvaloniaEnable{mode}>false</AvaloniaEnable{mode}>");

        Assert.Equal(handedToAvalonia, Run.InDomain(SetUpAvalonia, Run.NewFolder($"<Options>{string.Concat(flags)}</Options>")));
    }

    [Theory]
    [InlineData("Warning", true)]
    [InlineData("None", false)]
    public void ProfilerLevel_WarningLogsTheActiveModes(string level, bool logged)
    {
        var config = Run.NewFolder($"<Options><ProfilerLevel>{level}</ProfilerLevel></Options>");
        Run.InDomain(SetUpAvalonia, config);

        var log = Path.Combine(config, "RemoteDesktopManager.log");
        // When nothing is logged the file may not exist at all, hence the Exists check.
        Assert.Equal(logged, File.Exists(log) && File.ReadAllText(log).Contains("Avalonia rendering mode: Software, composition mode: RedirectionSurface"));
    }

    [Fact]
    public void DesignMode_AddsTheGlobalStyles()
    {
        // Only design mode adds the global styles, already loaded at set-up.
        Assert.EndsWith("|avares://Daldevel.AvaloniaUI/Assets/OSTheme/Styles.Global.axaml loaded", (string?)Run.InDomain(SetUpAvalonia, Run.NewFolder(), "design"));
    }

    private static void RunMainThenReadPerMonitorV2()
    {
        Program.Main((string[])AppDomain.CurrentDomain.GetData("args"));
        AppDomain.CurrentDomain.SetData("result", Utils.Windows.DpiManager.IsPerMonitorV2);
    }

    // Sets Avalonia up through Program (in design mode, as the previewer does, when asked), then
    // reads the modes handed to Avalonia and the styles that the application got.
    private static void SetUpAvalonia()
    {
        var args = (string[])AppDomain.CurrentDomain.GetData("args");
        // The config path must be set before Program reads Options.xml.
        ConsoleManager.ParseConfigPath([$"/ConfigPath:{args[0]}"]);
        if (args.Contains("design"))
            typeof(Design).GetProperty(nameof(Design.IsDesignMode)).GetSetMethod(true).Invoke(null, [true]);

        // BuildAvaloniaApp is private and static, so it is reached by reflection.
        var builder = (AppBuilder)typeof(Program).GetMethod("BuildAvaloniaApp", NonPublic | Static).Invoke(null, null);
        builder.SetupWithoutStarting();

        // The locator and its GetService are not public API, hence reflection.
        var locator = typeof(AvaloniaLocator).GetProperty("Current").GetValue(null);
        var options = (Win32PlatformOptions)locator.GetType().GetMethod("GetService", Instance | Public | NonPublic).Invoke(locator, [typeof(Win32PlatformOptions)]);
        var styles = builder.Instance!.Styles.OfType<StyleInclude>().Select(style => $"{style.Source} {(style.Loaded is Styles ? "loaded" : "")}");
        // Result format: rendering|composition|styles, each list joined with commas.
        AppDomain.CurrentDomain.SetData("result", $"{string.Join(",", options.RenderingMode)}|{string.Join(",", options.CompositionMode)}|{string.Join(",", styles)}");
    }
}
