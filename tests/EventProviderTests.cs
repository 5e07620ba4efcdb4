/*
 * Tests the event provider end to end against the stub VPN API. Each test creates a provider the
 * way the runtime does, subscribes through the events interface, has the stub send notifications,
 * and compares the strings the handlers recorded. xUnit builds a new instance for every test, so
 * the stub and the received list start empty each time.
 */
namespace VpnApiLib.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using Stubs;
    using Xunit;

    public class EventProviderTests
    {
        /// <summary>
        /// Every provider created in a test advises on this stub, so Notify reaches exactly the
        /// handlers subscribed at that moment.
        /// </summary>
        private readonly VpnApi vpnApi = new VpnApi();
        /// <summary>
        /// Handlers append here in call order, and the assertions compare whole sequences, so both
        /// order and content are checked.
        /// </summary>
        private readonly List<string> received = new List<string>();

        /// <summary>
        /// Creates the provider as the runtime does for a COM object: through the events
        /// interface's ComEventInterface attribute.
        /// </summary>
        private IVpnApiEvents_Event CreateEvents()
        {
            ComEventInterfaceAttribute attribute = (ComEventInterfaceAttribute) Attribute.GetCustomAttribute(
                typeof(IVpnApiEvents_Event), typeof(ComEventInterfaceAttribute));
            // The provider's constructor takes the COM object, and passing the stub makes it the
            // source of the connection point.
            return (IVpnApiEvents_Event) Activator.CreateInstance(attribute.EventProvider, this.vpnApi);
        }

        private void SendBanner(string banner)
        {
            this.vpnApi.Notify(sink => sink.VpnBannerNotification(banner));
        }

        [Fact]
        public void EachHandlerReceivesOnlyItsOwnKindWithItsArguments()
        {
            IVpnApiEvents_Event events = this.CreateEvents();
            events.VpnStateNotification += (state, subState, text) => this.received.Add("state " + (int) state + " " + (int) subState + " " + text);
            events.VpnExitNotification += (message, code) => this.received.Add("exit " + message + " " + code);

            // 3 and 1 are arbitrary values cast into the enums; the handler casts them back to
            // int, which gives "state 3 1 Connected".
            this.vpnApi.Notify(sink => sink.VpnStateNotification((VPNState) 3, (VPNSubState) 1, "Connected"));
            this.vpnApi.Notify(sink => sink.VpnExitNotification("Bye", 7));
            // No banner handler exists, so this must record nothing, and the expected list holds
            // only the two subscribed kinds.
            this.SendBanner("nobody listens");

            Assert.Equal(new[] { "state 3 1 Connected", "exit Bye 7" }, this.received);
        }

        [Fact]
        public void RemovingOneOfTwoHandlersLeavesTheOther()
        {
            IVpnApiEvents_Event events = this.CreateEvents();
            IVpnApiEvents_VpnBannerNotificationEventHandler first = banner => this.received.Add("first " + banner);
            events.VpnBannerNotification += first;
            events.VpnBannerNotification += banner => this.received.Add("second " + banner);

            // Removal matches the delegate instance that was added, which is why first is kept in
            // a variable; the second lambda stays subscribed.
            events.VpnBannerNotification -= first;
            this.SendBanner("hello");

            Assert.Equal(new[] { "second hello" }, this.received);
        }

        [Fact]
        public void RemovingAHandlerNeverAddedChangesNothing()
        {
            IVpnApiEvents_Event events = this.CreateEvents();
            // A lambda written again is a new delegate that equals no added one, so this remove
            // and the two below must be ignored, even on events with nothing added.
            events.VpnBannerNotification -= banner => this.received.Add("never added");
            events.VpnBannerNotification += banner => this.received.Add("added " + banner);
            events.VpnBannerNotification -= banner => this.received.Add("never added");
            events.VpnNoticeNotification -= (notice, type) => this.received.Add("never added");
            this.SendBanner("hello");

            Assert.Equal(new[] { "added hello" }, this.received);
        }

        [Fact]
        public void HandlerAddedTwiceStopsOnlyAfterTwoRemoves()
        {
            IVpnApiEvents_Event events = this.CreateEvents();
            IVpnApiEvents_VpnBannerNotificationEventHandler handler = banner => this.received.Add(banner);
            events.VpnBannerNotification += handler;
            events.VpnBannerNotification += handler;

            // One of the two copies is left after this remove, so "once" is recorded once and not
            // twice.
            events.VpnBannerNotification -= handler;
            this.SendBanner("once");
            // This second remove takes away the last copy, so "never" reaches no handler.
            events.VpnBannerNotification -= handler;
            this.SendBanner("never");

            Assert.Equal(new[] { "once" }, this.received);
        }

        [Fact]
        public void AddAfterTheLastRemoveReceivesAgain()
        {
            IVpnApiEvents_Event events = this.CreateEvents();
            IVpnApiEvents_VpnBannerNotificationEventHandler handler = banner => this.received.Add(banner);
            events.VpnBannerNotification += handler;
            // Removing the only handler is the last remove; the next add must connect again, which
            // only the second message proves.
            events.VpnBannerNotification -= handler;
            this.SendBanner("after last remove");

            events.VpnBannerNotification += handler;
            this.SendBanner("after new add");

            Assert.Equal(new[] { "after new add" }, this.received);
        }

        [Fact]
        public void NoHandlerReceivesAfterDispose()
        {
            IVpnApiEvents_Event events = this.CreateEvents();
            events.VpnBannerNotification += banner => this.received.Add(banner);
            events.VpnExitNotification += (message, code) => this.received.Add(message);

            ((IDisposable) events).Dispose();
            // The two handlers were on different events, and neither fires once the provider is
            // disposed.
            this.SendBanner("banner");
            this.vpnApi.Notify(sink => sink.VpnExitNotification("exit", 0));

            Assert.Empty(this.received);
        }

        [Fact]
        public void EnumsKeepTheirDeclaredValues()
        {
            // Pins each member's value in declaration order starting from zero, so reordering or
            // inserting members fails this test.
            Assert.Equal(new[] { 0, 1, 2, 3 }, new[] { (int) ClientType.ClientType_GUI, (int) ClientType.ClientType_GUI_SBL,
                (int) ClientType.ClientType_CLI, (int) ClientType.ClientType_MGMT });
            Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 7 }, new[] { (int) ConnectPromptType.CERTIFICATE,
                (int) ConnectPromptType.CREDENTIALS, (int) ConnectPromptType.PROXY, (int) ConnectPromptType.MANUAL_PKCS12_IMPORT,
                (int) ConnectPromptType.STATUS, (int) ConnectPromptType.SINGLESIGNON, (int) ConnectPromptType.SINGLELOGOUT,
                (int) ConnectPromptType.LEGACY_SINGLESIGNON });
        }
    }
}
