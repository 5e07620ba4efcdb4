namespace Example
{
    using System;
    using System.Runtime.InteropServices;
    using Stubs;
    using VpnApiLib;

    /// <summary>
    /// Subscribes to a few notifications of the stand-in VPN API, has it send them, unsubscribes
    /// one handler and disposes.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            VpnApi vpnApi = new VpnApi();
            // The runtime's part: the events interface names its provider, which is created over
            // the COM object.
            ComEventInterfaceAttribute attribute = (ComEventInterfaceAttribute) Attribute.GetCustomAttribute(
                typeof(IVpnApiEvents_Event), typeof(ComEventInterfaceAttribute));
            IVpnApiEvents_Event events = (IVpnApiEvents_Event) Activator.CreateInstance(attribute.EventProvider, vpnApi);

            IVpnApiEvents_VpnBannerNotificationEventHandler onBanner =
                banner => Console.WriteLine("banner: " + banner);
            events.VpnStateNotification += (state, subState, stateText) =>
                Console.WriteLine("state: " + stateText + " (" + state + ", " + subState + ")");
            events.VpnBannerNotification += onBanner;
            events.VpnExitNotification += (exitMessage, exitCode) =>
                Console.WriteLine("exit: " + exitMessage + " (" + exitCode + ")");

            vpnApi.Notify(sink => sink.VpnStateNotification((VPNState) 1, (VPNSubState) 0, "Connecting"));
            vpnApi.Notify(sink => sink.VpnBannerNotification("Authorized use only"));
            // No handler for notices: this one prints nothing.
            vpnApi.Notify(sink => sink.VpnNoticeNotification("Unheard notice", (MessageType) 0));

            events.VpnBannerNotification -= onBanner;
            Console.WriteLine("banner handler removed");
            vpnApi.Notify(sink => sink.VpnBannerNotification("Not printed"));
            vpnApi.Notify(sink => sink.VpnExitNotification("Service stopped", 2));

            ((IDisposable) events).Dispose();
            Console.WriteLine("disposed");
            vpnApi.Notify(sink => sink.VpnExitNotification("Not printed", 0));
        }
    }
}
