using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace Daldevel.RemoteDesktopManager.Managers;

// The single-instance lock is a listener on a fixed loopback port: Mono shares no named mutex
// between processes.
internal static class InstanceManager
{
    public const int Port = 48391;

    private static TcpListener? listener;

    // True when this process took the lock; each later launch then brings the main window to the front.
    public static bool CheckInstance(bool acceptLaunches)
    {
        var lockListener = new TcpListener(IPAddress.Loopback, Port);
        try
        {
            lockListener.Start();
        }
        catch (SocketException)
        {
            return false;
        }

        listener = lockListener;
        if (acceptLaunches)
            new Thread(() => AcceptLaunches(lockListener)) { IsBackground = true }.Start();
        return true;
    }

    public static void ReleaseSingleInstanceLock()
    {
        listener?.Stop();
        listener = null;
    }

    private static void AcceptLaunches(TcpListener lockListener)
    {
        try
        {
            while (true)
            {
                lockListener.AcceptTcpClient().Close();
                if (ApplicationManager.FrmMain is { IsHandleCreated: true } form)
                    form.BeginInvoke(new Action(() =>
                    {
                        if (form.WindowState == FormWindowState.Minimized)
                            form.WindowState = FormWindowState.Normal;
                        form.Activate();
                    }));
            }
        }
        catch (Exception e) when (e is SocketException or ObjectDisposedException or InvalidOperationException)
        {
            // The lock was released.
        }
    }
}
