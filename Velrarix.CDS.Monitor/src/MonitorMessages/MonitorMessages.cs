/*
 * Message kinds that add named accessors over the parsed pairs, each returning the first matching
 * pair's value or null. The text message replaces pair parsing and keeps the whole payload.
 */
namespace Velrarix.CDS.MonitorMessages
{
    public class MonitorEventMessage : MonitorMessage
    {
        /// <summary>
        /// "ip:port" of the device the event belongs to.
        /// </summary>
        public string Endpoint => Value("Endpoint");
    }

    public class MonitorDeviceMessage : MonitorMessage
    {
        public string IPAddress => Value("IPAddress");
        public string Port => Value("Port");
    }

    public class MonitorThirdPartyDeviceMessage : MonitorMessage
    {
        public string IPAddress => Value("IPAddress");
        public string Port => Value("Port");
    }

    public class MonitorSettingsMessage : MonitorMessage
    {
    }

    public class MonitorThreadsMessage : MonitorMessage
    {
    }

    /// <summary>
    /// The payload is the text, whole.
    /// </summary>
    public class MonitorTextMessage(string text) : MonitorMessage
    {
        public string Text { get; private set; } = text;

        protected override void UnpackPayload(string payload)
        {
            // The base parsing never runs here, so Pairs stays empty.
            Text = payload;
        }
    }
}
