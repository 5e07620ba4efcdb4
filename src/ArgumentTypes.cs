namespace VpnApiLib
{
    /// <summary>
    /// Argument types that notifications carry. Nothing in this library reads them; values pass
    /// through from the VPN API as they are.
    /// </summary>
    public interface IVpnStats
    {
    }

    public interface IConnectPromptInfo
    {
    }

    public interface IStringCollection
    {
    }
}
