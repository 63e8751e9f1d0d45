using System;
using Microsoft.Win32;

namespace Daldevel.RemoteDesktopManager.Managers;

// Closes the main window when the session ends, so that Main's cleanup runs.
internal static class SystemEventsManager
{
    public static void Hook() => SystemEvents.SessionEnding += OnSessionEnding;

    public static void Unhook() => SystemEvents.SessionEnding -= OnSessionEnding;

    private static void OnSessionEnding(object sender, SessionEndingEventArgs e)
    {
        if (ApplicationManager.FrmMain is { IsHandleCreated: true } form)
            form.BeginInvoke(new Action(form.Close));
    }
}
