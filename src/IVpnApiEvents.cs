namespace VpnApiLib
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The outgoing interface whose connection point the provider advises. The Guid must equal
    /// the interface id that IVpnApiEvents_EventProvider.Init hands to FindConnectionPoint.
    /// </summary>
    [Guid("5D446DC1-A494-4D3D-B5AD-0ADACB3B3EE3")]
    public interface IVpnApiEvents
    {
        void VpnStatsNotification(IVpnStats stats);
        void VpnStateNotification(VPNState state, VPNSubState subState, string stateText);
        void VpnBannerNotification(string banner);
        void VpnNoticeNotification(string notice, MessageType messageType);
        void VpnExitNotification(string exitMessage, int exitCode);
        void VpnServiceReadyNotification();
        void VpnUserPromptNotification(IConnectPromptInfo promptInfo);
        void VpnWMHintNotification(WMHint hint, WMHintReason reason);
        void VpnWebLaunchHostNotification(string host);
        void VpnEventAvailableNotification();
        void VpnCertBlockedNotification(string message);
        void VpnCertWarningNotification(string message, IStringCollection details, bool flag);
        void VpnPreConnectReminderNotification(string reminder);
    }
}
