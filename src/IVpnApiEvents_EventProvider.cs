/*
 * Turns COM connection-point events from a VPN API object into .NET delegate subscriptions, with
 * one add/remove pair for each notification kind. The constructor only stores the container. The
 * first add calls Init, which looks up the connection point and creates the helper list. Every add
 * then advises a new sink helper that carries the delegate and its cookie. Every remove finds the
 * first helper of its kind whose delegate equals the handler and unadvises it by cookie; if that
 * was the last helper of any kind, it releases the connection point and clears the list, so a
 * later add starts again from Init. All adds and removes lock the provider instance, because the
 * connection point and the list are shared by every event kind.
 */
namespace VpnApiLib
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed partial class IVpnApiEvents_EventProvider : IVpnApiEvents_Event, IDisposable
    {
        /// <summary>
        /// Set once by the constructor and never cleared here. Init queries it again each time the
        /// connection point has been released.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds every advised sink helper of every event kind in one list. It is null before the
        /// first add and after the last remove, so it is non-null exactly while m_ConnectionPoint
        /// is held.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Lazily fetched by Init and released by whichever remove takes out the last helper. Add
        /// methods test it for null to decide whether Init must run.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Only called under the lock from an add method, and only while m_ConnectionPoint is null.
        /// It must run before any Advise, because every add uses both the connection point and the
        /// list.
        /// </summary>
        private void Init()
        {
            // These bytes form the interface id of the outgoing event interface that
            // FindConnectionPoint looks up. Any change makes the lookup ask the container for a
            // different interface.
            Guid riid = new Guid(new byte[] { 0xc1, 0x6d, 0x44, 0x5d, 0x94, 0xa4, 0x3d, 0x4d, 0xb5, 0xad, 
                0x0a, 0xda, 0xcb, 0x3b, 0x3e, 0xe3 });
            // The ComTypes interface surfaces a failing HRESULT as an exception. In that case
            // m_ConnectionPoint stays null and the list is not created, so the calling add fails
            // before advising anything.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref riid, out this.m_ConnectionPoint);
            // A fresh list is made on every Init, because the last remove sets the field to null.
            this.m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Each call advises one new helper, even for a handler already added. Adding the same
        /// handler twice gives two helpers and two callbacks per event, and each needs its own
        /// remove.
        /// </summary>
        public void add_VpnStatsNotification(IVpnApiEvents_VpnStatsNotificationEventHandler handler)
        {
            // The instance itself is the lock. Adds and removes of all kinds exclude one another,
            // so Init never runs twice and the list is never changed mid-scan.
            lock (this)
            {
                // A null connection point means nothing is advised yet or everything has been
                // removed. In both cases the list is also null, and Init restores both.
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                // One helper per handler keeps each delegate tied to its own cookie, so one
                // subscription can be unadvised without touching the others.
                IVpnApiEvents_SinkHelper helper = new IVpnApiEvents_SinkHelper();
                // Advise must succeed before the helper is listed. If it throws, the list is
                // unchanged, but a connection point fetched by Init stays held.
                // The cookie is the only handle Unadvise accepts, so it is kept with the helper
                // for the matching remove.
                this.m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                // The delegate is assigned only after Advise returns, and the helper's other
                // delegate fields stay null. A remove of another kind therefore skips this helper.
                helper.m_VpnStatsNotificationDelegate = handler;
                // Listing comes last, so a helper is in the list only if its Advise succeeded.
                this.m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes at most one helper: the first in list order whose delegate of this kind equals
        /// the handler. A handler that is not found, or a call made before any add, leaves
        /// everything unchanged.
        /// </summary>
        public void remove_VpnStatsNotification(IVpnApiEvents_VpnStatsNotificationEventHandler handler)
        {
            lock (this)
            {
                // A null list means no subscription is active, so there is nothing to unadvise and
                // m_ConnectionPoint is not touched.
                if (this.m_aEventSinkHelpers != null)
                {
                    // count is taken before removal. The loop returns right after RemoveAt, so
                    // indexes never shift under it.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        // Every list entry was added by an add method, so the cast always finds a
                        // sink helper.
                        IVpnApiEvents_SinkHelper helper = (IVpnApiEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        // The null check skips helpers created for other event kinds. Delegate
                        // Equals matches on the same target and method, so a new delegate built
                        // over the same method still removes the earlier subscription.
                        if ((helper.m_VpnStatsNotificationDelegate != null) && 
                            helper.m_VpnStatsNotificationDelegate.Equals(handler))
                        {
                            // The helper leaves the list before Unadvise runs. If Unadvise throws,
                            // the helper is already gone from the list, and the connection point
                            // is neither released nor cleared.
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // The cookie stored by the matching add is the one value that
                            // identifies this advise to the connection point.
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // count > 1 means helpers of some event kind are still advised, so the
                            // connection point must stay.
                            if (count > 1)
                            {
                                // Example: one State and one Banner helper give count 2. Removing
                                // the State one returns here and leaves one helper advised on the
                                // connection point.
                                return;
                            }
                            // Reached only when count was 1, so the list is now empty and no sink
                            // remains advised. The runtime callable wrapper can be released.
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            // Resetting to null is what makes the next add run Init again instead
                            // of calling Advise on a released object.
                            this.m_ConnectionPoint = null;
                            // Nulling the list keeps it in step with the connection point. A later
                            // remove then sees null and returns at once.
                            this.m_aEventSinkHelpers = null;
                            // Returning right after the match is also what limits each call to one
                            // helper when duplicates exist.
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same sequence as the other add methods: Init on first use, Advise, then set the state
        /// delegate and list the helper.
        /// </summary>
        public void add_VpnStateNotification(IVpnApiEvents_VpnStateNotificationEventHandler handler)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                IVpnApiEvents_SinkHelper helper = new IVpnApiEvents_SinkHelper();
                // The out cookie is written into the helper before the helper enters the list, so
                // any remove that finds it can unadvise it.
                this.m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_VpnStateNotificationDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Matches only on the state delegate field. A helper added for another kind is never
        /// removed here, even if it wraps the same method.
        /// </summary>
        public void remove_VpnStateNotification(IVpnApiEvents_VpnStateNotificationEventHandler handler)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        IVpnApiEvents_SinkHelper helper = (IVpnApiEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_VpnStateNotificationDelegate != null) && 
                            helper.m_VpnStateNotificationDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // Example: with a single State helper listed, count is 1, so this
                            // removal also releases the connection point.
                            if (count > 1)
                            {
                                return;
                            }
                            // From here the provider is back in its constructed state, apart from
                            // m_ConnectionPointContainer, which is kept for the next Init.
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Banner subscriptions share the connection point and list with every other kind. Adding
        /// one while others exist does not call Init.
        /// </summary>
        public void add_VpnBannerNotification(IVpnApiEvents_VpnBannerNotificationEventHandler handler)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                IVpnApiEvents_SinkHelper helper = new IVpnApiEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_VpnBannerNotificationDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// If the handler was added twice, each call removes only the earliest of its Banner
        /// helpers.
        /// </summary>
        public void remove_VpnBannerNotification(IVpnApiEvents_VpnBannerNotificationEventHandler handler)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        IVpnApiEvents_SinkHelper helper = (IVpnApiEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_VpnBannerNotificationDelegate != null) && 
                            helper.m_VpnBannerNotificationDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count > 1)
                            {
                                return;
                            }
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Notice handlers are advised in the same way. The helper's other delegate fields remain
        /// null.
        /// </summary>
        public void add_VpnNoticeNotification(IVpnApiEvents_VpnNoticeNotificationEventHandler handler)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                IVpnApiEvents_SinkHelper helper = new IVpnApiEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_VpnNoticeNotificationDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// The scan covers all helpers, but only those whose Notice delegate is set can match.
        /// </summary>
        public void remove_VpnNoticeNotification(IVpnApiEvents_VpnNoticeNotificationEventHandler handler)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        IVpnApiEvents_SinkHelper helper = (IVpnApiEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_VpnNoticeNotificationDelegate != null) && 
                            helper.m_VpnNoticeNotificationDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count > 1)
                            {
                                return;
                            }
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Exit subscriptions follow the same add sequence. A failed Advise leaves the list and the
        /// other subscriptions as they were.
        /// </summary>
        public void add_VpnExitNotification(IVpnApiEvents_VpnExitNotificationEventHandler handler)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                IVpnApiEvents_SinkHelper helper = new IVpnApiEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_VpnExitNotificationDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// When an Exit helper is the last one listed, removing it releases the connection point
        /// that every other kind would also need.
        /// </summary>
        public void remove_VpnExitNotification(IVpnApiEvents_VpnExitNotificationEventHandler handler)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        IVpnApiEvents_SinkHelper helper = (IVpnApiEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_VpnExitNotificationDelegate != null) && 
                            helper.m_VpnExitNotificationDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count > 1)
                            {
                                return;
                            }
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Service-ready handlers reuse the shared connection point once it exists.
        /// </summary>
        public void add_VpnServiceReadyNotification(IVpnApiEvents_VpnServiceReadyNotificationEventHandler handler)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                IVpnApiEvents_SinkHelper helper = new IVpnApiEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_VpnServiceReadyNotificationDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// A handler that was never added as a service-ready handler leaves the list unchanged.
        /// </summary>
        public void remove_VpnServiceReadyNotification(IVpnApiEvents_VpnServiceReadyNotificationEventHandler handler)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        IVpnApiEvents_SinkHelper helper = (IVpnApiEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_VpnServiceReadyNotificationDelegate != null) && 
                            helper.m_VpnServiceReadyNotificationDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count > 1)
                            {
                                return;
                            }
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// User-prompt handlers get their own helper and cookie, like every other kind.
        /// </summary>
        public void add_VpnUserPromptNotification(IVpnApiEvents_VpnUserPromptNotificationEventHandler handler)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                IVpnApiEvents_SinkHelper helper = new IVpnApiEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_VpnUserPromptNotificationDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Only the first matching user-prompt helper is unadvised per call.
        /// </summary>
        public void remove_VpnUserPromptNotification(IVpnApiEvents_VpnUserPromptNotificationEventHandler handler)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        IVpnApiEvents_SinkHelper helper = (IVpnApiEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_VpnUserPromptNotificationDelegate != null) && 
                            helper.m_VpnUserPromptNotificationDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count > 1)
                            {
                                return;
                            }
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// WM-hint handlers are advised the same way, inside the shared lock.
        /// </summary>
        public void add_VpnWMHintNotification(IVpnApiEvents_VpnWMHintNotificationEventHandler handler)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                IVpnApiEvents_SinkHelper helper = new IVpnApiEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_VpnWMHintNotificationDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Release happens only when the helper removed here was the sole entry across all kinds.
        /// </summary>
        public void remove_VpnWMHintNotification(IVpnApiEvents_VpnWMHintNotificationEventHandler handler)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        IVpnApiEvents_SinkHelper helper = (IVpnApiEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_VpnWMHintNotificationDelegate != null) && 
                            helper.m_VpnWMHintNotificationDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count > 1)
                            {
                                return;
                            }
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Web-launch-host handlers use the same lazy Init and per-handler helper.
        /// </summary>
        public void add_VpnWebLaunchHostNotification(IVpnApiEvents_VpnWebLaunchHostNotificationEventHandler handler)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                IVpnApiEvents_SinkHelper helper = new IVpnApiEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_VpnWebLaunchHostNotificationDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// The delegate comparison uses Equals, so a matching handler removes the subscription, not
        /// just the exact delegate object that was added.
        /// </summary>
        public void remove_VpnWebLaunchHostNotification(IVpnApiEvents_VpnWebLaunchHostNotificationEventHandler handler)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        IVpnApiEvents_SinkHelper helper = (IVpnApiEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_VpnWebLaunchHostNotificationDelegate != null) && 
                            helper.m_VpnWebLaunchHostNotificationDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count > 1)
                            {
                                return;
                            }
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Event-available handlers are advised under the same lock as every other kind.
        /// </summary>
        public void add_VpnEventAvailableNotification(IVpnApiEvents_VpnEventAvailableNotificationEventHandler handler)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                IVpnApiEvents_SinkHelper helper = new IVpnApiEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_VpnEventAvailableNotificationDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removal order is unadvise first, then release if nothing else remains.
        /// </summary>
        public void remove_VpnEventAvailableNotification(IVpnApiEvents_VpnEventAvailableNotificationEventHandler handler)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        IVpnApiEvents_SinkHelper helper = (IVpnApiEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_VpnEventAvailableNotificationDelegate != null) && 
                            helper.m_VpnEventAvailableNotificationDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count > 1)
                            {
                                return;
                            }
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cert-blocked handlers share the single connection point found by Init.
        /// </summary>
        public void add_VpnCertBlockedNotification(IVpnApiEvents_VpnCertBlockedNotificationEventHandler handler)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                IVpnApiEvents_SinkHelper helper = new IVpnApiEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_VpnCertBlockedNotificationDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// A call made after the last helper is gone finds the list null and returns without
        /// effect.
        /// </summary>
        public void remove_VpnCertBlockedNotification(IVpnApiEvents_VpnCertBlockedNotificationEventHandler handler)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        IVpnApiEvents_SinkHelper helper = (IVpnApiEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_VpnCertBlockedNotificationDelegate != null) && 
                            helper.m_VpnCertBlockedNotificationDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count > 1)
                            {
                                return;
                            }
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cert-warning handlers are advised like the others. Advise must succeed before the helper
        /// is listed.
        /// </summary>
        public void add_VpnCertWarningNotification(IVpnApiEvents_VpnCertWarningNotificationEventHandler handler)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                IVpnApiEvents_SinkHelper helper = new IVpnApiEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_VpnCertWarningNotificationDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Only the cert-warning delegate field is checked when matching the handler.
        /// </summary>
        public void remove_VpnCertWarningNotification(IVpnApiEvents_VpnCertWarningNotificationEventHandler handler)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        IVpnApiEvents_SinkHelper helper = (IVpnApiEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_VpnCertWarningNotificationDelegate != null) && 
                            helper.m_VpnCertWarningNotificationDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count > 1)
                            {
                                return;
                            }
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pre-connect-reminder handlers complete the set of add methods, and all use the same
        /// steps.
        /// </summary>
        public void add_VpnPreConnectReminderNotification(IVpnApiEvents_VpnPreConnectReminderNotificationEventHandler handler)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                IVpnApiEvents_SinkHelper helper = new IVpnApiEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out helper.m_dwCookie);
                helper.m_VpnPreConnectReminderNotificationDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Like every remove here, it releases the connection point only if this helper was the
        /// last one listed.
        /// </summary>
        public void remove_VpnPreConnectReminderNotification(IVpnApiEvents_VpnPreConnectReminderNotificationEventHandler handler)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        IVpnApiEvents_SinkHelper helper = (IVpnApiEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_VpnPreConnectReminderNotificationDelegate != null) && 
                            helper.m_VpnPreConnectReminderNotificationDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count > 1)
                            {
                                return;
                            }
                            Marshal.ReleaseComObject(this.m_ConnectionPoint);
                            this.m_ConnectionPoint = null;
                            this.m_aEventSinkHelpers = null;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Construction does no COM calls. The connection point is not looked up until the first
        /// add.
        /// </summary>
        public IVpnApiEvents_EventProvider(object container)
        {
            // For a COM object this cast queries for the container interface and throws
            // InvalidCastException if the object lacks it.
            this.m_ConnectionPointContainer = (IConnectionPointContainer) container;
        }

        public void Dispose()
        {
            // The cleanup in Finalize runs now, on the calling thread, without taking the lock.
            this.Finalize();
            // Stops the garbage collector from calling the finalizer a second time after Finalize
            // has already run.
            GC.SuppressFinalize(this);
        }
    }
}
