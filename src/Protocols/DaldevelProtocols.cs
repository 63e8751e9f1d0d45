namespace Daldevel.Protocols;

internal static class DaldevelProtocols
{
    public static void Initialize()
    {
        // The connection protocols are a part of the product that this program does not hold.
    }
}
