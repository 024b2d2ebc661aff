/*
 * Creates a TCP stream socket for whichever address family the caller passes.
 */
using System.Net.Sockets;

namespace Velrarix.CDS.Monitor
{
    internal static class DualStackSocket
    {
        public static Socket Create(AddressFamily addressFamily)
        {
            return new Socket(addressFamily, SocketType.Stream, ProtocolType.Tcp);
        }
    }
}
