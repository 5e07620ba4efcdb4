namespace VpnApiLib
{
    /// <summary>
    /// Members take implicit values 0 to 3 in declaration order, so reordering changes them.
    /// </summary>
    public enum ClientType
    {
        ClientType_GUI,
        ClientType_GUI_SBL,
        ClientType_CLI,
        ClientType_MGMT
    }

    /// <summary>
    /// Members take implicit values 0 to 7 in declaration order.
    /// </summary>
    public enum ConnectPromptType
    {
        CERTIFICATE,
        CREDENTIALS,
        PROXY,
        MANUAL_PKCS12_IMPORT,
        STATUS,
        SINGLESIGNON,
        SINGLELOGOUT,
        LEGACY_SINGLESIGNON
    }

    /// <summary>
    /// Values pass through from the VPN API as they are; nothing in this library names them.
    /// </summary>
    public enum VPNState
    {
    }

    public enum VPNSubState
    {
    }

    public enum MessageType
    {
    }

    public enum WMHint
    {
    }

    public enum WMHintReason
    {
    }
}
