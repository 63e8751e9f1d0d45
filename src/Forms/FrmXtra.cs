using System.Windows.Forms;

namespace Daldevel.RemoteDesktopManager.Forms;

// The program's base form.
public class FrmXtra : Form
{
    public static string DefaultFormTitle => Application.ProductName;

    public FrmXtra()
    {
        // Every derived form starts titled with the product name.
        Text = DefaultFormTitle;
    }
}
