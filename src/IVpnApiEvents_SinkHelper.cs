/*
 * Receives VPN event callbacks through the IVpnApiEvents interface and forwards each one to a
 * matching delegate held in a public field. Each callback method tests its own delegate field for
 * null and, when a handler is set, passes its arguments on unchanged. With no handler set, the
 * event is dropped without error. The delegate fields and the cookie are the only state. Because
 * they are public, code outside the class decides which events reach a handler, and a handler only
 * sees events that arrive after it is assigned.
 */
namespace VpnApiLib
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// ClassInterfaceType.None stops COM interop from generating a class interface, so COM callers
    /// reach this object only through the interfaces it implements, such as IVpnApiEvents. FHidden
    /// marks the type as hidden in type library browsers.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class IVpnApiEvents_SinkHelper : IVpnApiEvents
    {
        /// <summary>
        /// Integer cookie that is zero after construction; no method in this class reads or changes
        /// it.
        /// </summary>
        public int m_dwCookie;
        /// <summary>
        /// There is one delegate field per event, and a null field means that event has no
        /// listener. A field can hold a multicast delegate, so several handlers may run for one
        /// event, in the order they were combined.
        /// </summary>
        public IVpnApiEvents_VpnStatsNotificationEventHandler m_VpnStatsNotificationDelegate;
        public IVpnApiEvents_VpnStateNotificationEventHandler m_VpnStateNotificationDelegate;
        public IVpnApiEvents_VpnBannerNotificationEventHandler m_VpnBannerNotificationDelegate;
        public IVpnApiEvents_VpnNoticeNotificationEventHandler m_VpnNoticeNotificationDelegate;
        public IVpnApiEvents_VpnExitNotificationEventHandler m_VpnExitNotificationDelegate;
        public IVpnApiEvents_VpnServiceReadyNotificationEventHandler m_VpnServiceReadyNotificationDelegate;
        public IVpnApiEvents_VpnUserPromptNotificationEventHandler m_VpnUserPromptNotificationDelegate;
        public IVpnApiEvents_VpnWMHintNotificationEventHandler m_VpnWMHintNotificationDelegate;
        public IVpnApiEvents_VpnWebLaunchHostNotificationEventHandler m_VpnWebLaunchHostNotificationDelegate;
        public IVpnApiEvents_VpnEventAvailableNotificationEventHandler m_VpnEventAvailableNotificationDelegate;
        public IVpnApiEvents_VpnCertBlockedNotificationEventHandler m_VpnCertBlockedNotificationDelegate;
        public IVpnApiEvents_VpnCertWarningNotificationEventHandler m_VpnCertWarningNotificationDelegate;
        public IVpnApiEvents_VpnPreConnectReminderNotificationEventHandler m_VpnPreConnectReminderNotificationDelegate;

        public void VpnStatsNotification(IVpnStats stats)
        {
            // The null test is what makes unsubscribed events harmless; invoking a null delegate
            // would throw NullReferenceException out of this callback.
            if (m_VpnStatsNotificationDelegate != null)
            {
                m_VpnStatsNotificationDelegate(stats);
            }
        }

        public void VpnStateNotification(VPNState state, VPNSubState subState, string stateText)
        {
            if (m_VpnStateNotificationDelegate != null)
            {
                m_VpnStateNotificationDelegate(state, subState, stateText);
            }
        }

        public void VpnBannerNotification(string banner)
        {
            if (m_VpnBannerNotificationDelegate != null)
            {
                m_VpnBannerNotificationDelegate(banner);
            }
        }

        public void VpnNoticeNotification(string notice, MessageType messageType)
        {
            if (m_VpnNoticeNotificationDelegate != null)
            {
                m_VpnNoticeNotificationDelegate(notice, messageType);
            }
        }

        /// <summary>
        /// The exit message and numeric exit code are forwarded exactly as received, with no range
        /// check on exitCode.
        /// </summary>
        public void VpnExitNotification(string exitMessage, int exitCode)
        {
            if (m_VpnExitNotificationDelegate != null)
            {
                m_VpnExitNotificationDelegate(exitMessage, exitCode);
            }
        }

        /// <summary>
        /// Argument-less events like this one and VpnEventAvailableNotification carry no data; the
        /// handler learns only that the event fired.
        /// </summary>
        public void VpnServiceReadyNotification()
        {
            if (m_VpnServiceReadyNotificationDelegate != null)
            {
                m_VpnServiceReadyNotificationDelegate();
            }
        }

        public void VpnUserPromptNotification(IConnectPromptInfo promptInfo)
        {
            if (m_VpnUserPromptNotificationDelegate != null)
            {
                m_VpnUserPromptNotificationDelegate(promptInfo);
            }
        }

        public void VpnWMHintNotification(WMHint hint, WMHintReason reason)
        {
            if (m_VpnWMHintNotificationDelegate != null)
            {
                m_VpnWMHintNotificationDelegate(hint, reason);
            }
        }

        public void VpnWebLaunchHostNotification(string host)
        {
            if (m_VpnWebLaunchHostNotificationDelegate != null)
            {
                m_VpnWebLaunchHostNotificationDelegate(host);
            }
        }

        public void VpnEventAvailableNotification()
        {
            if (m_VpnEventAvailableNotificationDelegate != null)
            {
                m_VpnEventAvailableNotificationDelegate();
            }
        }

        public void VpnCertBlockedNotification(string message)
        {
            if (m_VpnCertBlockedNotificationDelegate != null)
            {
                m_VpnCertBlockedNotificationDelegate(message);
            }
        }

        /// <summary>
        /// The details collection and flag are passed on without inspection, so a null details
        /// collection reaches the handler as null.
        /// </summary>
        public void VpnCertWarningNotification(string message, IStringCollection details, bool flag)
        {
            if (m_VpnCertWarningNotificationDelegate != null)
            {
                m_VpnCertWarningNotificationDelegate(message, details, flag);
            }
        }

        public void VpnPreConnectReminderNotification(string reminder)
        {
            if (m_VpnPreConnectReminderNotificationDelegate != null)
            {
                m_VpnPreConnectReminderNotificationDelegate(reminder);
            }
        }

        /// <summary>
        /// Only code in this assembly can create a sink, and each new sink starts with no handlers
        /// attached.
        /// </summary>
        internal IVpnApiEvents_SinkHelper()
        {
            // These assignments repeat the defaults the fields already get, so every event is
            // ignored until its delegate field is set.
            this.m_dwCookie = 0;
            this.m_VpnStatsNotificationDelegate = null;
            this.m_VpnStateNotificationDelegate = null;
            this.m_VpnBannerNotificationDelegate = null;
            this.m_VpnNoticeNotificationDelegate = null;
            this.m_VpnExitNotificationDelegate = null;
            this.m_VpnServiceReadyNotificationDelegate = null;
            this.m_VpnUserPromptNotificationDelegate = null;
            this.m_VpnWMHintNotificationDelegate = null;
            this.m_VpnWebLaunchHostNotificationDelegate = null;
            this.m_VpnEventAvailableNotificationDelegate = null;
            this.m_VpnCertBlockedNotificationDelegate = null;
            this.m_VpnCertWarningNotificationDelegate = null;
            this.m_VpnPreConnectReminderNotificationDelegate = null;
        }
    }
}
