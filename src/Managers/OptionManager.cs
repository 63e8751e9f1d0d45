using System.IO;
using System.Xml.Serialization;

namespace Daldevel.RemoteDesktopManager.Managers;

internal static class OptionManager
{
    private static Options? options;

    // Read once from Options.xml in the config location; without the file, the defaults.
    public static Options Options => options ??= Load(Path.Combine(ConsoleManager.ConfigPath, "Options.xml"));

    public static DpiAwareness DpiAwarness => Options.DpiAwarness;

    private static Options Load(string fileName)
    {
        if (!File.Exists(fileName))
            return new Options();

        using var stream = File.OpenRead(fileName);
        return (Options)new XmlSerializer(typeof(Options)).Deserialize(stream);
    }
}
