using System.Diagnostics;
using System.IO;
using System.Threading;
using Daldevel.RemoteDesktopManager.Managers;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Daldevel.RemoteDesktopManager.Tests;

// Jobs run through the built exe, as a user starts it.
public class ProgramTests
{
    [Fact]
    public void Launch_BringsUpTheMainWindow_AndASecondLaunchHandsOverToIt()
    {
        var config = Run.NewFolder();
        using var first = Run.Start(config, $"/ConfigPath:{config}");
        try
        {
            // Avalonia's set-up is traced once the main window exists, just before it is shown.
            while (first.StandardOutput.ReadLine() is { } line && !line.StartsWith("Avalonia.Initialize"))
            {
            }

            // ReadLine gives null if the process ends early, and this check then fails.
            Assert.False(first.HasExited);
            // A second launch on the same config hands over to the first and exits 0.
            Assert.Equal(0, Run.Exe($"/ConfigPath:{config}").ExitCode);
        }
        finally
        {
            first.Kill();
        }
    }

    [Fact]
    public void SecondLaunch_WithNoInstanceToAnswer_Returns1()
    {
        Assert.Equal(1, ApplicationManager.OpenOtherInstance(null));
    }

    [Fact]
    public void Switches_UsageAndRestartEndWith0_AMistypedOneWith1()
    {
        var (exitCode, output) = Run.Exe("/restart", "/?");
        Assert.Equal(0, exitCode);
        Assert.Contains("/ConfigPath:<folder>", output);

        (exitCode, output) = Run.Exe("/Restrat");
        Assert.Equal(1, exitCode);
        Assert.Contains("Unknown argument: /Restrat", output);
    }

    [Fact]
    public void PendingRestartAction_IsStartedOnce_AndEndsTheProgram()
    {
        var home = Run.NewFolder();
        var trace = Path.Combine(home, "restarted");
        // Under mono the current-user registry lives in values.xml beneath HOME, so the pending
        // action is planted there.
        var values = Path.Combine(home, ".mono/registry/CurrentUser/software/daldevel/remotedesktopmanager/values.xml");
        Directory.CreateDirectory(Path.GetDirectoryName(values));
        File.WriteAllText(values, $"<values><value name=\"NeedRestartAction\" type=\"string\">touch \"{trace}\"</value></values>");

        using var process = Run.Start(home);
        // The program starts the action and exits on its own.
        Assert.True(process.WaitForExit(60000));

        Assert.Equal(0, process.ExitCode);
        // The action runs as a process of its own, so its trace file may appear after the program
        // exits.
        Assert.True(SpinWait.SpinUntil(() => File.Exists(trace), 10000));
        // The value is removed so a later start doesn't run it again.
        Assert.DoesNotContain("NeedRestartAction", File.ReadAllText(values));
    }

    [Fact]
    public void BrokenOptions_AreLoggedInTheConfigFolder_AndEndWithMinus1()
    {
        // Truncated XML, so reading Options.xml fails.
        var config = Run.NewFolder("<Options><Dpi");

        // Main's -1 reads as 255 once the process ends.
        Assert.Equal(255, Run.Exe($"/ConfigPath:{config}").ExitCode);
        Assert.Contains("There is an error in XML document", File.ReadAllText(Path.Combine(config, "RemoteDesktopManager.log")));
    }

    [Fact]
    public void FailureThatCantBeLogged_IsShownInAMessageBox_AndEndsWithMinus1()
    {
        var config = Run.NewFolder("<Options><Dpi");
        // A folder bearing the log's name makes the append fail, so the message box is the only
        // way out.
        Directory.CreateDirectory(Path.Combine(config, "RemoteDesktopManager.log"));

        using var process = Run.Start(config, $"/ConfigPath:{config}");
        // The box bears the program's name; Return presses its OK button.
        for (var tries = 0; tries < 30 && !process.WaitForExit(1000); tries++)
            Process.Start("xdotool", "search --name Daldevel.RemoteDesktopManager windowfocus --sync %1 key Return").WaitForExit();

        Assert.Equal(255, process.ExitCode);
    }
}
