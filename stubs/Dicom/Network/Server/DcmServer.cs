// Stand-in for the DICOM toolkit's network layer (namespace Dicom.Network.Server), written from the callers:
// a listener that runs one service object per accepted connection, each on its own thread.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Dicom.Network.Server
{
    /// <summary>The acceptor side of an association; the On... handlers of DcmNetworkBase are overridden by the service.</summary>
    public class DcmServiceBase : DcmNetworkBase
    {
    }

    public class DcmServer<T> where T : DcmServiceBase, new()
    {
        readonly List<int> ports = new List<int>();
        readonly List<TcpListener> listeners = new List<TcpListener>();

        public void AddPort(int port, DcmSocketType type) => ports.Add(port);

        /// <summary>Listens on every added port (all local addresses); a port in use throws here.</summary>
        public void Start()
        {
            foreach (int port in ports)
            {
                var listener = new TcpListener(IPAddress.Any, port);
                listener.Start();
                listeners.Add(listener);
                new Thread(() => Accept(listener)) { IsBackground = true }.Start();
            }
        }

        /// <summary>Stops listening; connections already running go on until they end.</summary>
        public void Stop()
        {
            foreach (var listener in listeners) listener.Stop();
            listeners.Clear();
        }

        static void Accept(TcpListener listener)
        {
            try
            {
                while (true)
                {
                    var socket = listener.AcceptSocket();
                    var service = new T();
                    new Thread(() => service.Run(socket, null)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { } // the listener was stopped
        }
    }
}
