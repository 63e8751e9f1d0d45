using Avalonia;

namespace Daldevel.AvaloniaUI;

// The Avalonia application, driven by the Windows Forms message loop.
public class AvaloniaApp : Application
{
}
