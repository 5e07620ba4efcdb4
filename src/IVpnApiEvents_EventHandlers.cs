/*
 * Delegate types for the thirteen events, each with the parameter list of the IVpnApiEvents method
 * of the same name, so a notification's arguments reach the handler one for one and in the same
 * order. The two delegates without parameters serve the notifications that carry no data.
 */
namespace VpnApiLib
{
    /// <summary>
    /// One delegate per IVpnApiEvents method, with the same parameters. Each sink holds at most
    /// one of them.
    /// </summary>
    public delegate void IVpnApiEvents_VpnStatsNotificationEventHandler(IVpnStats stats);
    /// <summary>
    /// Enum arguments arrive as whatever values the sender chose; the tests cast plain integers
    /// such as 3 and 1 into them and read back the same numbers.
    /// </summary>
    public delegate void IVpnApiEvents_VpnStateNotificationEventHandler(VPNState state, VPNSubState subState, string stateText);
    public delegate void IVpnApiEvents_VpnBannerNotificationEventHandler(string banner);
    public delegate void IVpnApiEvents_VpnNoticeNotificationEventHandler(string notice, MessageType messageType);
    /// <summary>
    /// exitCode is a plain int that is passed on unchanged, for example 2 in the example and 7 in
    /// the tests.
    /// </summary>
    public delegate void IVpnApiEvents_VpnExitNotificationEventHandler(string exitMessage, int exitCode);
    public delegate void IVpnApiEvents_VpnServiceReadyNotificationEventHandler();
    public delegate void IVpnApiEvents_VpnUserPromptNotificationEventHandler(IConnectPromptInfo promptInfo);
    public delegate void IVpnApiEvents_VpnWMHintNotificationEventHandler(WMHint hint, WMHintReason reason);
    public delegate void IVpnApiEvents_VpnWebLaunchHostNotificationEventHandler(string host);
    public delegate void IVpnApiEvents_VpnEventAvailableNotificationEventHandler();
    public delegate void IVpnApiEvents_VpnCertBlockedNotificationEventHandler(string message);
    public delegate void IVpnApiEvents_VpnCertWarningNotificationEventHandler(string message, IStringCollection details, bool flag);
    public delegate void IVpnApiEvents_VpnPreConnectReminderNotificationEventHandler(string reminder);
}
