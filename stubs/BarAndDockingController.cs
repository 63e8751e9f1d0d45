// Stand-in for DevExpress's bar and docking controller (not served): a shared instance only.
namespace DevExpress.XtraBars;

public class BarAndDockingController
{
    public static BarAndDockingController Default { get; } = new();
}
