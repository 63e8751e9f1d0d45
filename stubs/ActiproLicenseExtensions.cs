// Stand-in for Actipro's licence registration (not served): it validates nothing, so no key passes.
namespace Avalonia;

public static class ActiproLicenseExtensions
{
    public static AppBuilder RegisterActiproLicense(this AppBuilder builder, string licensee, string licenseKey) => builder;
}
