/*
 * Unpacks hand-built frames into each message type and checks what parsing keeps: the subtype
 * byte, and the pairs in order, split at their first '='. Trailing carriage returns are removed
 * and lines without '=' are dropped. The text message keeps its payload whole and has no pairs.
 */
using System.Collections.Generic;
using Velrarix.CDS.MonitorMessages;
using Xunit;
using static Velrarix.CDS.Monitor.Tests.TestSupport;

namespace Velrarix.CDS.Monitor.Tests
{
    public class MonitorMessageTests
    {
        [Fact]
        public void UnpackReadsSubtypePairsInOrderAndTheNamedFields()
        {
            // "Name=Desk=1" keeps "Desk=1" as its value, the \r before the next line is trimmed,
            // and "not a pair" has no '=' so it is skipped.
            var device = Unpacked(new MonitorDeviceMessage(), MonitorMessageType.DeviceMessage, MonitorMessageSubType.Remove,
                "Name=Desk=1\nIPAddress=10.0.0.5\r\nPort=5060\nnot a pair");
            var thirdParty = Unpacked(new MonitorThirdPartyDeviceMessage(), MonitorMessageType.ThirdPartyDeviceMessage, MonitorMessageSubType.Add,
                "IPAddress=10.0.0.9\nPort=80");
            var deviceEvent = Unpacked(new MonitorEventMessage(), MonitorMessageType.EventMessage, MonitorMessageSubType.None,
                "Event=CallStarted\nEndpoint=10.0.0.5:5060");

            Assert.Equal(MonitorMessageSubType.Remove, device.MessageSubType);
            Assert.Equal(
                [new KeyValuePair<string, string>("Name", "Desk=1"), new("IPAddress", "10.0.0.5"), new("Port", "5060")],
                device.Pairs);
            Assert.Equal("10.0.0.5:5060", device.IPAddress + ":" + device.Port);
            Assert.Equal("10.0.0.9:80", thirdParty.IPAddress + ":" + thirdParty.Port);
            Assert.Equal("10.0.0.5:5060", deviceEvent.Endpoint);
        }

        [Fact]
        public void TextMessageKeepsItsPayloadWhole()
        {
            // The payload holds an '=' and a newline, yet both survive in Text while Pairs stays
            // empty.
            var text = Unpacked(new MonitorTextMessage(string.Empty), MonitorMessageType.TextMessage, MonitorMessageSubType.None,
                "hello = there\nsecond line");

            Assert.Equal("hello = there\nsecond line", text.Text);
            Assert.Empty(text.Pairs);
        }
    }
}
