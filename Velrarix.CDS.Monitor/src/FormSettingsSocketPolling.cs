/*
 * Parses the stored address string and port into an endpoint, creates a socket for that address
 * family, wraps it in a SocketPolling wired to the disconnect handler, then starts an asynchronous
 * connect that reports to the supplied callback. IsConnected reads the polling object, so Connect
 * must run first.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace Velrarix.CDS.Monitor
{
    sealed class FormSettingsSocketPolling
    {
        private readonly string ipAddressToConvert;
        private readonly int port;
        private readonly AsyncCallback onConnectCallback;
        private readonly SocketEventHandler disconnect;

        private IPEndPoint ipEndPoint;
        private Socket socket;
        private SocketPolling socketPolling;

        public FormSettingsSocketPolling(
            string ipAddressToConvert, int port, AsyncCallback onConnectCallback, SocketEventHandler disconnect)
        {
            this.ipAddressToConvert = ipAddressToConvert;
            this.port = port;
            this.onConnectCallback = onConnectCallback;
            this.disconnect = disconnect;
        }

        public bool Connect()
        {
            // Any exception, such as an unparsable address, becomes false; true only means the
            // connect was started.
            try
            {
                IPAddress ipAddress = IPAddress.Parse(ipAddressToConvert);
                ipEndPoint = new IPEndPoint(ipAddress, port);

                socket = DualStackSocket.Create(ipAddress.AddressFamily);
                socketPolling = new SocketPolling(socket);
                socketPolling.WireEvent(disconnect);

                socket.BeginConnect(ipEndPoint, onConnectCallback, null);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool IsConnected()
        {
            // Precondition: socketPolling is set only once Connect gets past its creation.
            return socketPolling.IsConnected;
        }
    }
}
