/*
 * ProtocolSupport receives a parameterless Execute action; SocketHandler passes socket operations
 * through it.
 */
namespace Velrarix.CDS.Monitor
{
    public delegate void Execute();
    internal delegate void ProtocolSupport(Execute execute);
}
