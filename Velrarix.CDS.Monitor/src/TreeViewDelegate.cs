/*
 * Declares generic callback delegates and TreeViewDelegate, which holds one optional callback per
 * monitor message type; SocketManager passes it to MonitorMessageProcessor with every complete
 * received message.
 */
using Velrarix.CDS.MonitorMessages;

namespace Velrarix.CDS.Monitor
{
    internal delegate void GenericDelegate<T>(T value);

    public delegate void Process<T>(T value);

    internal delegate void GenericDelegate();

    public class TreeViewDelegate
    {
        public Process<MonitorEventMessage>? MonitorEventMessage { get; set; }
        public Process<MonitorSettingsMessage>? MonitorSettingsMessage { get; set; }
        public Process<MonitorDeviceMessage>? MonitorDeviceMessage { get; set; }
        public Process<MonitorThirdPartyDeviceMessage>? MonitorThirdPartyDeviceMessage { get; set; }
        public Process<MonitorThreadsMessage>? MonitorThreadsMessage { get; set; }
    }
}
