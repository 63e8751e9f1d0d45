using System;
using Avalonia.Markup.Xaml.Styling;

namespace Daldevel.RemoteDesktopManager.AvaloniaUI;

internal static class AvaloniaHelper
{
    /// <summary>
    /// The uri must be absolute, since new Uri throws on a relative one.
    /// </summary>
    public static StyleInclude LoadStyles(string uri, string assemblyName) =>
        new(new Uri($"avares://{assemblyName}/")) { Source = new Uri(uri) };
}
