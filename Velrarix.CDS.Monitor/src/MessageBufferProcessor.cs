/*
 * Checks whether a byte buffer holds the start of a message. It scans for the first place a fixed
 * four-byte marker occurs, then returns true only if at least SocketManager.HeaderLength bytes
 * remain from that position onward.
 */
namespace Velrarix.CDS.Monitor
{
    internal class MessageBufferProcessor
    {
        private readonly byte[] messageBuffer;

        public MessageBufferProcessor( byte[] messageBuffer )
        {
            this.messageBuffer = messageBuffer;
        }

        public bool Process()
        {
            if ( messageBuffer.Length  < 4) return false;

            var indexOfMessageStart = -1;

            // The bound Length-4 keeps index+3 inside the buffer; for example, a 6-byte buffer
            // tests starts 0, 1 and 2.
            for ( var index = 0; index <= messageBuffer.Length-4; index++ )
            {
                if ( messageBuffer[index] == 0x69 && messageBuffer[index + 1] == 0x43 && messageBuffer[index + 2] == 0x44 && messageBuffer[index + 3] == 0x53 )
                {
                    indexOfMessageStart = index;
                    break;
                }
            }

            if ( indexOfMessageStart == -1 )  return false;

            // The whole 10-byte header must follow its start.
            return messageBuffer.Length - indexOfMessageStart >= SocketManager.HeaderLength;
        }
    }
}
