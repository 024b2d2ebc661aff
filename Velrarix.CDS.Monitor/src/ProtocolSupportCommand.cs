/*
 * Runs a supplied Execute delegate only when constructed with protocol support enabled; otherwise
 * Execute does nothing.
 */
namespace Velrarix.CDS.Monitor
{
    class ProtocolSupportCommand
    {
        private readonly bool supportsProtocol;

        public ProtocolSupportCommand(bool supportsProtocol)
        {
            this.supportsProtocol = supportsProtocol;
        }

        public void Execute(Execute execute)
        {
            if (supportsProtocol)
            {
                execute();
            }
        }
    }
}
