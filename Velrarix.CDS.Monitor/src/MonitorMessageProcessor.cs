/*
 * Turns one received monitor message into a typed object and forwards it to the tree view
 * delegate. The constructor only stores the byte array and the delegate. Process reads the type
 * code, creates the matching message class, lets it fill itself from the full array through
 * Unpack, and calls the delegate method for that type. Heartbeats and unknown codes produce
 * nothing.
 */
using Velrarix.CDS.MonitorMessages;


namespace Velrarix.CDS.Monitor
{
    class MonitorMessageProcessor
    {
        private readonly byte[] rawMessage;
        private readonly TreeViewDelegate treeViewDelegate;

        public MonitorMessageProcessor(byte[] rawMessage, TreeViewDelegate treeViewDelegate)
        {
            this.rawMessage = rawMessage;
            this.treeViewDelegate = treeViewDelegate;
        }

        public void Process()
        {
            // The type code is the fifth byte, so an array shorter than five bytes throws
            // IndexOutOfRangeException here. The cast accepts any byte value, and codes without a
            // case reach default.
            MonitorMessageType msgType = (MonitorMessageType)rawMessage[4];

            switch (msgType)
            {
                case MonitorMessageType.HeartbeatMessage:
                    break;

                case MonitorMessageType.EventMessage:
                    MonitorEventMessage zMonEventMsg = new MonitorEventMessage();
                    // Unpack runs before the delegate call so the handler receives a filled
                    // object. Each call creates a new instance, so no message state is shared
                    // between calls to Process.
                    zMonEventMsg.Unpack(rawMessage);

                    treeViewDelegate.MonitorEventMessage(zMonEventMsg);
                    break;

                case MonitorMessageType.TextMessage:
                    MonitorTextMessage zMonTextMsg = new MonitorTextMessage(string.Empty);
                    zMonTextMsg.Unpack(rawMessage);
                    break;

                case MonitorMessageType.SettingsMessage:
                    MonitorSettingsMessage zMonSettingsMsg = new MonitorSettingsMessage();
                    zMonSettingsMsg.Unpack(rawMessage);

                    treeViewDelegate.MonitorSettingsMessage(zMonSettingsMsg);
                    break;

                case MonitorMessageType.DeviceMessage:

                    MonitorDeviceMessage zMonDeviceMsg = new MonitorDeviceMessage();
                    zMonDeviceMsg.Unpack(rawMessage);

                    treeViewDelegate.MonitorDeviceMessage(zMonDeviceMsg);
                    break;

                case MonitorMessageType.ThirdPartyDeviceMessage:

                    MonitorThirdPartyDeviceMessage zMonThirdPartyDeviceMsg = new MonitorThirdPartyDeviceMessage();
                    zMonThirdPartyDeviceMsg.Unpack(rawMessage);

                    treeViewDelegate.MonitorThirdPartyDeviceMessage(zMonThirdPartyDeviceMsg);
                    break;

                case MonitorMessageType.ThreadsMessage:
                    MonitorThreadsMessage zMonThreadsMsg = new MonitorThreadsMessage();
                    zMonThreadsMsg.Unpack(rawMessage);

                    treeViewDelegate.MonitorThreadsMessage(zMonThreadsMsg);
                    break;

                default:
                    break;
            }
        }

    }
}
