/*
 * Wraps one SocketManager so that each socket action is handed to the ProtocolSupport delegate
 * instead of being called directly, leaving that delegate to decide how the action runs. Each
 * public method does nothing when no manager was given. Disconnect and CancelConnecting both pass
 * the manager's CancelConnecting action.
 */
namespace Velrarix.CDS.Monitor
{
    internal delegate void SocketEventHandler();

    internal class SocketHandler(SocketManager socketManager, ProtocolSupport supportsProtocol)
    {
        private readonly SocketManager socketManager = socketManager;
        private readonly ProtocolSupport supportsProtocol = supportsProtocol;

        public void Connect ()
        {
            if (this.socketManager != null)
            {
                this.supportsProtocol(this.socketManager.Connect);
            }
        }

        public void Disconnect ()
        {
            if (this.socketManager != null)
            {
                this.supportsProtocol(this.socketManager.CancelConnecting);
            }
        }

        public void CancelConnecting ()
        {
            if (this.socketManager != null)
            {
                this.supportsProtocol(this.socketManager.CancelConnecting);
            }
        }

        public void BeginReceive ()
        {
            if (this.socketManager != null)
            {
                this.supportsProtocol(this.socketManager.BeginReceive);
            }
        }
    }
}
