/*
 * Starts the Windows Forms application that hosts Avalonia views. Main runs its startup steps in a
 * fixed order and may leave early with a code from initialization, console handling or a hand-off
 * to an already running instance; otherwise it sets up Avalonia without starting it and runs the
 * main form's message loop. The finally block releases hooks, the instance lock and the key agent
 * on every return, including the error path. BuildAvaloniaApp adds designer styles and optional
 * logging of the detected render modes.
 */
#nullable enable
using System;
using System.Windows.Forms;
using Avalonia;
using Avalonia.Svg;
using Daldevel.Protocols;
using Daldevel.RemoteDesktopManager.AvaloniaUI;
using Daldevel.RemoteDesktopManager.Forms;
using Daldevel.RemoteDesktopManager.Managers;
using Daldevel.Utils;
using Daldevel.Utils.Windows;
using Application = System.Windows.Forms.Application;

namespace Daldevel.RemoteDesktopManager;

internal static class Program
{
    [STAThread]
    public static int Main(string[] args)
    {
        ProfileManager.StartingApplication();

        DebugUtils.SetupTraceListener();

        System.Threading.Thread.CurrentThread.Name = ThreadManager.UIThreadName;

        try
        {
            LauncherManager.IsLauncher = true;

            Daldevel.AvaloniaUI.ViewLocatorInitializer.Initialize(new AvaloniaViewPresenter());

            //must be called before change in registry ConsoleBeta value
            if (ConsoleManager.ExecuteNeedRestartAction())
            {
                // Environment.Exit ends the process at once, so the finally cleanup below does not
                // run on this path.
                Environment.Exit(0);
            }

            //Need to be called right after the ExecuteNeedRestartAction to initialize the config location
            ConsoleManager.ParseConfigPath(args);

            //Need to be called as soon as possible
            ApplyDpiAwarness();

            PreLoadDevExpressComponents();

            DevExpress.Utils.Taskbar.Core.TaskbarAssistantCore.Initialize();

            // A non-null result becomes the exit code; the finally block still runs.
            var earlyReturn = ApplicationManager.InitializePhaseOne(args);

            if (earlyReturn != null)
            {
                return earlyReturn.Value;
            }

            var consoleEarlyReturn = ConsoleManager.ProcessAndRun(args);

            // The hooks are installed before the console result is checked, so they are in place
            // on both paths.
            LockManager.Hook();
            SystemEventsManager.Hook();

            if (consoleEarlyReturn != null)
            {
                return consoleEarlyReturn.Value;
            }

            // CheckInstance returning false means another instance is running; unless a restart
            // was requested, control passes to it and its result becomes the exit code.
            var otherInstanceRunning = !InstanceManager.CheckInstance(true);

            if (!ConsoleManager.RestartSwitchFound && otherInstanceRunning)
            {
                return ApplicationManager.OpenOtherInstance(null);
            }

            ApplicationManager.InitializePhaseTwo(args);

            using (DebugStopwatchManager.Create("Avalonia.Initialize", true))
            {
                // Avalonia is set up without running its own loop, because the Windows Forms loop
                // below drives the process.
                BuildAvaloniaApp().SetupWithoutStarting();
                LogManager.InitializeAvaloniaExceptionHandling();
            }

            if (ApplicationManager.FrmMain != null)
            {
                DaldevelProtocols.Initialize();
                Application.Run(ApplicationManager.FrmMain);
            }
            else
            {
                // Without a main form the method only logs and still returns 0.
                LogManager.LogError("Unable to create the main form");
            }
        }
        catch (Exception ex)
        {
            // The message box appears only when LogError returns false; either way the exit code
            // is -1.
            if (!LogManager.LogError(ex))
            {
                BusinessManager.UIService.ShowErrorMessage(UIEngineManager.CurrentUIEngine, ex, FrmXtra.DefaultFormTitle);
            }
            return -1;
        }
        finally
        {
            OfflineManager.Close();
            ApplicationManager.Unhook();
            InstanceManager.ReleaseSingleInstanceLock();
            KeyAgentManager.StopAgent();
        }

        return 0;
    }

    private static void ApplyDpiAwarness()
    {
        // Both system options map to SystemAware, and PerMonitorV2 also sets
        // DpiManager.IsPerMonitorV2. Any other value leaves the DPI mode unchanged. SetHighDpiMode
        // only takes effect before the first window is created.
        switch (OptionManager.DpiAwarness)
        {
            case Managers.DpiAwareness.System:
                Application.SetHighDpiMode(HighDpiMode.SystemAware);
                break;
            case Managers.DpiAwareness.SystemScalingAndPerMonitor:
                Application.SetHighDpiMode(HighDpiMode.SystemAware);
                break;
            case Managers.DpiAwareness.Off:
                Application.SetHighDpiMode(HighDpiMode.DpiUnaware);
                break;
            case Managers.DpiAwareness.PerMonitorV2:
                DpiManager.IsPerMonitorV2 = true;
                Application.SetHighDpiMode(HighDpiMode.PerMonitorV2);
                break;
        }
    }

    private static Avalonia.AppBuilder BuildAvaloniaApp()
    {
        // Touching a type from each SVG assembly loads both before Avalonia setup.
        GC.KeepAlive(typeof(SvgImageExtension).Assembly);
        GC.KeepAlive(typeof(Avalonia.Svg.Svg).Assembly);

        var appBuilder = AvaloniaProgram.BuildAvaloniaApp();

        appBuilder.AfterSetup(app =>
        {
            if (Avalonia.Controls.Design.IsDesignMode)
            {
                Console.WriteLine("INJECTED GLOBAL STYLES IN DESIGNER!");
                var styles = AvaloniaHelper.LoadStyles("avares://Daldevel.AvaloniaUI/Assets/OSTheme/Styles.Global.axaml", "Daldevel.AvaloniaUI");
                app.Instance?.Styles.Add(styles);
            }

            // Detection runs only at this profiler level and after setup, when the locator
            // services exist; a failed lookup is logged as "null".
            if (ProfileManager.IsProfilerLevel(ProfilerLevel.Warning))
            {
                using (DebugStopwatchManager.Create("Avalonia.QueryRenderCompositionMode", true))
                {
                    AvaloniaProgram.TryGetActiveWin32RenderingMode(out var win32RenderingMode);
                    AvaloniaProgram.TryGetActiveWin32CompositionMode(out var win32CompositionMode);

                    ProfileManager.LogDebug($"Avalonia rendering mode: {win32RenderingMode?.ToString() ?? "null"}, composition mode: {win32CompositionMode?.ToString() ?? "null"}");
                }
            }
        }
        );

        return appBuilder;
    }

    private static void PreLoadDevExpressComponents()
    {
        // Reading Default triggers the bar controller's static initialization early.
        _ = DevExpress.XtraBars.BarAndDockingController.Default;
    }

}
