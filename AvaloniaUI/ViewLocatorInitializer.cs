namespace Daldevel.AvaloniaUI;

public static class ViewLocatorInitializer
{
    private static IAvaloniaViewPresenter? presenter;

    // Keeps the presenter that shows Avalonia views.
    public static void Initialize(IAvaloniaViewPresenter viewPresenter) => presenter = viewPresenter;
}
