/*
 * Declares the thirteen .NET events a caller subscribes to on the VPN API object, one for each
 * IVpnApiEvents method and each typed with the delegate of the same name. The runtime reads the
 * ComEventInterface attribute to pick the provider class that implements them. The tests and the
 * example read the same attribute to create that provider over the stub.
 */
namespace VpnApiLib
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The events a .NET caller subscribes to. ComEventInterface tells the runtime to create an
    /// IVpnApiEvents_EventProvider over the COM object on the first subscription.
    /// </summary>
    [ComEventInterface(typeof(IVpnApiEvents), typeof(IVpnApiEvents_EventProvider))]
    public interface IVpnApiEvents_Event
    {
        /// <summary>
        /// Each event name matches a sink method one to one, and the provider's explicit
        /// implementations refer to each event by this name.
        /// </summary>
        event IVpnApiEvents_VpnStatsNotificationEventHandler VpnStatsNotification;
        event IVpnApiEvents_VpnStateNotificationEventHandler VpnStateNotification;
        event IVpnApiEvents_VpnBannerNotificationEventHandler VpnBannerNotification;
        event IVpnApiEvents_VpnNoticeNotificationEventHandler VpnNoticeNotification;
        event IVpnApiEvents_VpnExitNotificationEventHandler VpnExitNotification;
        event IVpnApiEvents_VpnServiceReadyNotificationEventHandler VpnServiceReadyNotification;
        event IVpnApiEvents_VpnUserPromptNotificationEventHandler VpnUserPromptNotification;
        event IVpnApiEvents_VpnWMHintNotificationEventHandler VpnWMHintNotification;
        event IVpnApiEvents_VpnWebLaunchHostNotificationEventHandler VpnWebLaunchHostNotification;
        event IVpnApiEvents_VpnEventAvailableNotificationEventHandler VpnEventAvailableNotification;
        event IVpnApiEvents_VpnCertBlockedNotificationEventHandler VpnCertBlockedNotification;
        event IVpnApiEvents_VpnCertWarningNotificationEventHandler VpnCertWarningNotification;
        event IVpnApiEvents_VpnPreConnectReminderNotificationEventHandler VpnPreConnectReminderNotification;
    }
}
