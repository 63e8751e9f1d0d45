namespace Daldevel.AvaloniaUI;

// Shows Avalonia views; the program hands one to ViewLocatorInitializer.
public interface IAvaloniaViewPresenter
{
}
