/*
 * Binds one SocketCommandKey to the matching SocketHandler operation at construction, so Execute
 * later runs Connect, Disconnect, CancelConnecting or BeginReceive for that key.
 */
using System.Collections.Generic;

namespace Velrarix.CDS.Monitor
{
    sealed class SocketCommand
    {
        private readonly SocketCommandKey key;

        private readonly Dictionary<SocketCommandKey, Execute> dictionary = new Dictionary<SocketCommandKey, Execute>();

        public SocketCommand(SocketHandler socketHandler, SocketCommandKey key)
        {
            this.key = key;
            dictionary.Add(SocketCommandKey.Connect, new Execute(socketHandler.Connect));
            dictionary.Add(SocketCommandKey.Disconnect, new Execute(socketHandler.Disconnect));
            dictionary.Add(SocketCommandKey.CancelConnecting, new Execute(socketHandler.CancelConnecting));
            dictionary.Add(SocketCommandKey.BeginReceive, new Execute(socketHandler.BeginReceive));
        }

        public void Execute()
        {
            // A key outside the four registered ones makes the indexer throw KeyNotFoundException.
            dictionary[key]();
        }
    }
}
