/*
 * Connects the subscription events of IVpnApiEvents_Event to the provider's add_ and remove_
 * methods, and tears every subscription down at once when the provider is disposed. Each of the
 * thirteen events passes its handler on as it is to the method of the matching name. The rules for
 * duplicate adds and unknown removals therefore belong to those methods. Finalize unadvises every
 * listed helper from the one connection point they were advised on, under the provider's lock.
 */
namespace VpnApiLib
{
    using System.Runtime.InteropServices;

    internal sealed partial class IVpnApiEvents_EventProvider
    {
        /// <summary>
        /// The events are implemented explicitly and hand on to the public add_ and remove_
        /// methods, whose names C# reserves for event accessors.
        /// </summary>
        event IVpnApiEvents_VpnStatsNotificationEventHandler IVpnApiEvents_Event.VpnStatsNotification
        {
            // A += on the events interface lands in this accessor and a -= lands in the one below.
            // Neither accessor checks the delegate, so a null or repeated handler reaches add_ and
            // remove_ as it is.
            add { this.add_VpnStatsNotification(value); }
            remove { this.remove_VpnStatsNotification(value); }
        }

        event IVpnApiEvents_VpnStateNotificationEventHandler IVpnApiEvents_Event.VpnStateNotification
        {
            add { this.add_VpnStateNotification(value); }
            remove { this.remove_VpnStateNotification(value); }
        }

        event IVpnApiEvents_VpnBannerNotificationEventHandler IVpnApiEvents_Event.VpnBannerNotification
        {
            // The tests add one delegate twice here and need two removes before it stops firing,
            // so copies of the same handler are counted.
            add { this.add_VpnBannerNotification(value); }
            remove { this.remove_VpnBannerNotification(value); }
        }

        event IVpnApiEvents_VpnNoticeNotificationEventHandler IVpnApiEvents_Event.VpnNoticeNotification
        {
            // A test removes a handler from this event before anything was ever added to it and
            // expects no exception and no change.
            add { this.add_VpnNoticeNotification(value); }
            remove { this.remove_VpnNoticeNotification(value); }
        }

        event IVpnApiEvents_VpnExitNotificationEventHandler IVpnApiEvents_Event.VpnExitNotification
        {
            add { this.add_VpnExitNotification(value); }
            remove { this.remove_VpnExitNotification(value); }
        }

        event IVpnApiEvents_VpnServiceReadyNotificationEventHandler IVpnApiEvents_Event.VpnServiceReadyNotification
        {
            add { this.add_VpnServiceReadyNotification(value); }
            remove { this.remove_VpnServiceReadyNotification(value); }
        }

        event IVpnApiEvents_VpnUserPromptNotificationEventHandler IVpnApiEvents_Event.VpnUserPromptNotification
        {
            add { this.add_VpnUserPromptNotification(value); }
            remove { this.remove_VpnUserPromptNotification(value); }
        }

        event IVpnApiEvents_VpnWMHintNotificationEventHandler IVpnApiEvents_Event.VpnWMHintNotification
        {
            add { this.add_VpnWMHintNotification(value); }
            remove { this.remove_VpnWMHintNotification(value); }
        }

        event IVpnApiEvents_VpnWebLaunchHostNotificationEventHandler IVpnApiEvents_Event.VpnWebLaunchHostNotification
        {
            add { this.add_VpnWebLaunchHostNotification(value); }
            remove { this.remove_VpnWebLaunchHostNotification(value); }
        }

        event IVpnApiEvents_VpnEventAvailableNotificationEventHandler IVpnApiEvents_Event.VpnEventAvailableNotification
        {
            add { this.add_VpnEventAvailableNotification(value); }
            remove { this.remove_VpnEventAvailableNotification(value); }
        }

        event IVpnApiEvents_VpnCertBlockedNotificationEventHandler IVpnApiEvents_Event.VpnCertBlockedNotification
        {
            add { this.add_VpnCertBlockedNotification(value); }
            remove { this.remove_VpnCertBlockedNotification(value); }
        }

        event IVpnApiEvents_VpnCertWarningNotificationEventHandler IVpnApiEvents_Event.VpnCertWarningNotification
        {
            add { this.add_VpnCertWarningNotification(value); }
            remove { this.remove_VpnCertWarningNotification(value); }
        }

        event IVpnApiEvents_VpnPreConnectReminderNotificationEventHandler IVpnApiEvents_Event.VpnPreConnectReminderNotification
        {
            add { this.add_VpnPreConnectReminderNotification(value); }
            remove { this.remove_VpnPreConnectReminderNotification(value); }
        }

        /// <summary>
        /// Called by Dispose. Unadvises every helper still listed and releases the connection
        /// point, as the last remove does, so a later add runs Init again.
        /// </summary>
        public void Finalize()
        {
            // The lock is held across the whole teardown, so other code that locks the provider
            // never sees the connection point released while helpers are still listed.
            lock (this)
            {
                // Null once a previous call has cleared it, so a second Dispose does nothing and
                // never reads the nulled helper list.
                if (this.m_ConnectionPoint != null)
                {
                    // In NoHandlerReceivesAfterDispose, the banner and exit handlers are both
                    // still listed here, and unadvising their cookies is why neither fires
                    // afterwards.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        IVpnApiEvents_SinkHelper helper = (IVpnApiEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        // The stub's Unadvise throws a COMException for a cookie it does not hold,
                        // which would leave this method before the release below.
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    // The connection point is a runtime-callable wrapper, so this decrements the
                    // wrapper's count at once instead of waiting for garbage collection.
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    // Both fields are cleared together, so the guard above treats the provider as
                    // unconnected from now on.
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
        }
    }
}
