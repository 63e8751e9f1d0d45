namespace Daldevel.RemoteDesktopManager.Forms;

public class FrmMain : FrmXtra
{
}
