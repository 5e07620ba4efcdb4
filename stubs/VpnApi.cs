// Stand-in for the VPN API's COM object, which is not on these machines (the real one is a COM
// server backed by its own service). It serves the one connection point that VpnApiLib uses, the
// one for IVpnApiEvents, and sends notifications to the sinks advised on it when Notify is called,
// where the real service would. Members that nothing calls throw NotImplementedException.
namespace Stubs
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using VpnApiLib;

    public class VpnApi : IConnectionPointContainer, IConnectionPoint
    {
        /// <summary>
        /// The HRESULT a COM server answers for an unknown interface id or cookie.
        /// </summary>
        private const int CONNECT_E_NOCONNECTION = unchecked((int) 0x80040200);

        private readonly SortedDictionary<int, IVpnApiEvents> m_Sinks = new SortedDictionary<int, IVpnApiEvents>();
        private int m_LastCookie;

        /// <summary>
        /// Hands the connection point out as a runtime-callable wrapper over this object, as a COM
        /// server's reaches a .NET caller, so that Marshal.ReleaseComObject accepts it.
        /// </summary>
        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (riid != typeof(IVpnApiEvents).GUID)
            {
                throw new COMException("No connection point for " + riid, CONNECT_E_NOCONNECTION);
            }
            IntPtr unknown = Marshal.GetIUnknownForObject(this);
            try
            {
                ppCP = (IConnectionPoint) Marshal.GetTypedObjectForIUnknown(unknown, typeof(ConnectionPointObject));
            }
            finally
            {
                Marshal.Release(unknown);
            }
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            lock (this.m_Sinks)
            {
                pdwCookie = ++this.m_LastCookie;
                this.m_Sinks.Add(pdwCookie, (IVpnApiEvents) pUnkSink);
            }
        }

        public void Unadvise(int dwCookie)
        {
            lock (this.m_Sinks)
            {
                if (!this.m_Sinks.Remove(dwCookie))
                {
                    throw new COMException("No connection for cookie " + dwCookie, CONNECT_E_NOCONNECTION);
                }
            }
        }

        /// <summary>
        /// Sends one notification to every sink advised now, in the order they were advised.
        /// </summary>
        public void Notify(Action<IVpnApiEvents> notification)
        {
            List<IVpnApiEvents> sinks;
            lock (this.m_Sinks)
            {
                sinks = new List<IVpnApiEvents>(this.m_Sinks.Values);
            }
            foreach (IVpnApiEvents sink in sinks)
            {
                notification(sink);
            }
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            throw new NotImplementedException();
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            throw new NotImplementedException();
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// The wrapper class for the connection point. An interface type in its place overflows Mono's
    /// stack.
    /// </summary>
    [ComImport, Guid("DBC85EA0-50BE-4951-B1D4-08C15DD9C8E8")]
    internal class ConnectionPointObject
    {
    }
}
