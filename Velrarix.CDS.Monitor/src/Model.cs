namespace Velrarix.CDS.Monitor
{
    public enum SocketCommandKey
    {
        Connect,
        Disconnect,
        CancelConnecting,
        /// <summary>
        /// The member name stands as spelled, and code that refers to it by name must use this
        /// spelling.
        /// </summary>
        BeginReceivie,
    }

    public enum ConnectionState
    {
        Connecting,
        Connected,
        Disconnected
    }
}
