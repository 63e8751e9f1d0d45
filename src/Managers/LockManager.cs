using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Daldevel.RemoteDesktopManager.Managers;

// Minimizes the main window when the session is locked.
internal static class LockManager
{
    public static void Hook() => SystemEvents.SessionSwitch += OnSessionSwitch;

    public static void Unhook() => SystemEvents.SessionSwitch -= OnSessionSwitch;

    private static void OnSessionSwitch(object sender, SessionSwitchEventArgs e)
    {
        // SystemEvents may raise this off the UI thread; BeginInvoke marshals the minimize there
        // and needs a created handle.
        if (e.Reason == SessionSwitchReason.SessionLock && ApplicationManager.FrmMain is { IsHandleCreated: true } form)
            form.BeginInvoke(new Action(() => form.WindowState = FormWindowState.Minimized));
    }
}
