using System;
using System.Windows.Forms;

namespace Daldevel.RemoteDesktopManager.Managers;

internal class UIService
{
    // A Windows Forms error message box, the one engine there is.
    public void ShowErrorMessage(UIEngine engine, Exception exception, string title)
    {
        MessageBox.Show(exception.Message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }
}
