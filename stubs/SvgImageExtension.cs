// Stand-in for the SVG markup extension of Avalonia's SVG package (served only for Avalonia 12).
namespace Avalonia.Svg;

public class SvgImageExtension
{
}
