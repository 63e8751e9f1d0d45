using Daldevel.AvaloniaUI;

namespace Daldevel.RemoteDesktopManager.AvaloniaUI;

internal class AvaloniaViewPresenter : IAvaloniaViewPresenter
{
}
