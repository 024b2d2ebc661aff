using System.Net;
using System.Text;

namespace Velrarix.CDS.MonitorMessages
{
    public enum MonitorMessageType : byte
    {
        HeartbeatMessage = 0,
        EventMessage = 1,
        TextMessage = 2,
        SettingsMessage = 3,
        DeviceMessage = 4,
        ThirdPartyDeviceMessage = 5,
        ThreadsMessage = 6,
    }

    public enum MonitorMessageSubType : byte
    {
        None = 0,
        Add = 1,
        Insert = 2,
        Update = 3,
        Remove = 4,
    }

    /// <summary>
    /// One frame: "iCDS", the type byte, the subtype byte and a big-endian Int32 payload length,
    /// then a UTF-8 payload of one name=value pair a line. The pairs are kept in order.
    /// </summary>
    public class MonitorMessage
    {
        private readonly List<KeyValuePair<string, string>> pairs = [];

        public MonitorMessageSubType MessageSubType { get; private set; }

        public IList<KeyValuePair<string, string>> Pairs
        {
            get { return pairs; }
        }

        public void Unpack(byte[] rawMessage)
        {
            MessageSubType = (MonitorMessageSubType)rawMessage[5];
            int payloadLength = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(rawMessage, 6));
            UnpackPayload(Encoding.UTF8.GetString(rawMessage, Velrarix.CDS.Monitor.SocketManager.HeaderLength, payloadLength));
        }

        protected virtual void UnpackPayload(string payload)
        {
            pairs.Clear();
            foreach (string line in payload.Split('\n'))
            {
                int separator = line.IndexOf('=');
                if (separator > 0)
                {
                    pairs.Add(new KeyValuePair<string, string>(line.Substring(0, separator), line.Substring(separator + 1).TrimEnd('\r')));
                }
            }
        }

        /// <summary>
        /// The value of the first pair of that name, or null when there is none.
        /// </summary>
        protected string Value(string name)
        {
            return pairs.FirstOrDefault(pair => pair.Key == name).Value;
        }
    }
}
