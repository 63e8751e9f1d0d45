using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Daldevel.RemoteDesktopManager.Tests;

// Runs the built exe under mono as a user does, or code in a new application domain, where the
// options and Avalonia's set-up start afresh.
internal static class Run
{
    public static string NewFolder(string? optionsXml = null)
    {
        // A fresh GUID folder per call keeps tests from sharing options or logs.
        var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "rdm-tests", Guid.NewGuid().ToString())).FullName;
        if (optionsXml != null)
            File.WriteAllText(Path.Combine(folder, "Options.xml"), optionsXml);
        return folder;
    }

    public static Process Start(string home, params string[] args)
    {
        var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Daldevel.RemoteDesktopManager.exe");
        var startInfo = new ProcessStartInfo("mono", $"\"{exe}\" {string.Join(" ", args)}") { UseShellExecute = false, RedirectStandardOutput = true };
        // Mono's registry lives under HOME, so each start gets its own.
        startInfo.EnvironmentVariables["HOME"] = home;
        return Process.Start(startInfo);
    }

    public static (int ExitCode, string Output) Exe(params string[] args)
    {
        using var process = Start(NewFolder(), args);
        // A hung run is killed after 60 seconds instead of stalling the suite.
        if (!process.WaitForExit(60000))
            process.Kill();
        return (process.ExitCode, process.StandardOutput.ReadToEnd());
    }

    public static object? InDomain(CrossAppDomainDelegate callback, params string[] args)
    {
        // The same setup lets the new domain load the same test and program assemblies.
        var domain = AppDomain.CreateDomain("Run", null, AppDomain.CurrentDomain.SetupInformation);
        // The callback reads these under "args" and leaves its outcome under "result".
        domain.SetData("args", args);
        Exception? failure = null;
        // On a thread of its own, since Main names its thread.
        var thread = new Thread(() =>
        {
            try
            {
                domain.DoCallBack(callback);
            }
            catch (Exception e)
            {
                failure = e;
            }
        });
        thread.Start();
        thread.Join();
        // A failure in the callback is rethrown here, so the test fails with it.
        return failure == null ? domain.GetData("result") : throw failure;
    }
}
