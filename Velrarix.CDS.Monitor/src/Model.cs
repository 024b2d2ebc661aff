/*
 * Declares keys for four socket commands and the three possible connection states.
 */
namespace Velrarix.CDS.Monitor
{
    public enum SocketCommandKey
    {
        Connect,
        Disconnect,
        CancelConnecting,
        BeginReceive,
    }

    public enum ConnectionState
    {
        Connecting,
        Connected,
        Disconnected
    }
}
