/*
 * Exercises the monitor tree directly, with no connection. Device and third-party messages are fed
 * in by subtype, and the tests check the child nodes keyed "ip:port", the counts in the group node
 * texts, the message kept in each node's Tag, and the detail window each node holds. Each window's
 * rows are read through its control named listView. Updates to a window that is already open are
 * awaited with PumpUntil rather than asserted at once.
 */
using System.Linq;
using System.Windows.Forms;
using Velrarix.CDS.MonitorMessages;
using Xunit;
using static Velrarix.CDS.Monitor.Tests.TestSupport;

namespace Velrarix.CDS.Monitor.Tests
{
    public class MonitorTreeViewTests
    {
        /// <summary>
        /// Builds an unpacked device message with the given subtype and pair payload; ThirdParty
        /// below does the same for third-party devices.
        /// </summary>
        private static MonitorDeviceMessage Device(MonitorMessageSubType subType, string payload) =>
            Unpacked(new MonitorDeviceMessage(), MonitorMessageType.DeviceMessage, subType, payload);

        private static MonitorThirdPartyDeviceMessage ThirdParty(MonitorMessageSubType subType, string payload) =>
            Unpacked(new MonitorThirdPartyDeviceMessage(), MonitorMessageType.ThirdPartyDeviceMessage, subType, payload);

        /// <summary>
        /// Child node keys in tree order, so one assertion checks both which devices exist and
        /// their order.
        /// </summary>
        private static string[] Names(TreeNode node) => node.Nodes.Cast<TreeNode>().Select(child => child.Name).ToArray();

        /// <summary>
        /// Joins each row of a window's listView as name=value with ';', for example "Version=1.2",
        /// so a whole list compares as one string.
        /// </summary>
        private static string Listed(Form window) =>
            string.Join(";", ((ListView)window.Controls["listView"]).Items.Cast<ListViewItem>().Select(item => item.Text + "=" + item.SubItems[1].Text));

        [Fact]
        public void DevicesAreAddedUpdatedAndRemovedByIpAndPort()
        {
            using var tree = new MonitorTreeView();
            TreeNode devices = tree.Nodes["devices"];

            tree.ProcessDeviceMessage(Device(MonitorMessageSubType.Add, "IPAddress=10.0.0.5\nPort=5060\nName=Desk"));
            tree.ProcessDeviceMessage(Device(MonitorMessageSubType.Insert, "IPAddress=10.0.0.6\nPort=5060"));
            tree.ProcessDeviceMessage(Device(MonitorMessageSubType.Add, "IPAddress=10.0.0.6\nPort=5060"));
            MonitorDeviceMessage update = Device(MonitorMessageSubType.Update, "IPAddress=10.0.0.5\nPort=5060\nName=Desk2");
            // Update makes this very message the node's Tag and refreshes its window's list to
            // Name=Desk2.
            tree.ProcessDeviceMessage(update);

            Assert.Equal(["10.0.0.5:5060", "10.0.0.6:5060"], Names(devices));
            Assert.Same(update, devices.Nodes["10.0.0.5:5060"].Tag);
            // The list keeps payload order: IPAddress, Port, Name.
            Assert.Equal("IPAddress=10.0.0.5;Port=5060;Name=Desk2", Listed(((MonitorTreeNode)devices.Nodes["10.0.0.5:5060"]).MdiChildWindow));

            tree.ProcessDeviceMessage(Device(MonitorMessageSubType.Remove, "IPAddress=10.0.0.5\nPort=5060"));
            tree.ProcessDeviceMessage(Device(MonitorMessageSubType.None, "IPAddress=10.0.0.6\nPort=5060"));

            Assert.Equal(["10.0.0.6:5060"], Names(devices));
            Assert.Equal("Devices (1)", devices.Text);
        }

        [Fact]
        public void ThirdPartyDevicesIgnoreDuplicatesAndTheirWindowFollowsUpdatesUntilRemoved()
        {
            using var tree = new MonitorTreeView();
            TreeNode thirdParty = tree.Nodes["thirdpartydevices"];

            // A second Add with the same key is ignored, leaving one node and a count of 1.
            tree.ProcessThirdPartyDeviceMessage(ThirdParty(MonitorMessageSubType.Add, "IPAddress=10.0.0.9\nPort=80\nKind=Pager"));
            tree.ProcessThirdPartyDeviceMessage(ThirdParty(MonitorMessageSubType.Add, "IPAddress=10.0.0.9\nPort=80\nKind=Other"));
            Assert.Equal(["10.0.0.9:80"], Names(thirdParty));
            Assert.Equal("3rd Party Devices (1)", thirdParty.Text);

            var node = (MonitorTreeNode)thirdParty.Nodes[0];
            tree.ProcessThirdPartyDeviceMessage(ThirdParty(MonitorMessageSubType.Update, "IPAddress=10.0.0.9\nPort=80\nKind=Beeper"));
            // The window is opened only now, after the Update, yet it must already list
            // Kind=Beeper from that Update.
            tree.ThirdPartyDeviceNode_DoubleClick(node);
            var window = Assert.IsType<FormThirdPartyDevices>(node.MdiChildWindow);
            Assert.Equal("IPAddress=10.0.0.9;Port=80;Kind=Beeper", Listed(window));
            tree.ProcessThirdPartyDeviceMessage(ThirdParty(MonitorMessageSubType.Update, "IPAddress=10.0.0.9\nPort=80\nKind=Buzzer"));
            // Once the window is open, a further Update must reach it; the test pumps until the
            // list changes.
            Assert.True(PumpUntil(() => Listed(window) == "IPAddress=10.0.0.9;Port=80;Kind=Buzzer"));

            // Remove must dispose the open window as well as delete the node and bring the count
            // to 0.
            tree.ProcessThirdPartyDeviceMessage(ThirdParty(MonitorMessageSubType.Remove, "IPAddress=10.0.0.9\nPort=80"));
            Assert.True(window.IsDisposed);
            Assert.Empty(Names(thirdParty));
            Assert.Equal("3rd Party Devices (0)", thirdParty.Text);
        }

        [Fact]
        public void SettingsWindowFollowsMessagesAndOpensAgainAfterItIsClosed()
        {
            using var tree = new MonitorTreeView();
            var settingsNode = (MonitorTreeNode)tree.Nodes["icds"].Nodes["icds_settings"];

            // Before any settings message arrives, a double-click opens no window.
            tree.SettingsNode_DoubleClick(settingsNode);
            Assert.Null(settingsNode.MdiChildWindow);

            tree.ProcessiCDSSettingsMessage(Unpacked(new MonitorSettingsMessage(), MonitorMessageType.SettingsMessage, MonitorMessageSubType.None, "Version=1.2"));
            tree.SettingsNode_DoubleClick(settingsNode);
            var window = Assert.IsType<FormSettings>(settingsNode.MdiChildWindow);
            Assert.Equal("Version=1.2", Listed(window));

            tree.ProcessiCDSSettingsMessage(Unpacked(new MonitorSettingsMessage(), MonitorMessageType.SettingsMessage, MonitorMessageSubType.None, "Version=1.3"));
            Assert.True(PumpUntil(() => Listed(window) == "Version=1.3"));

            // Closing clears the node's reference, so the next double-click builds a new
            // FormSettings instead of reusing the closed one.
            window.Close();
            Assert.Null(settingsNode.MdiChildWindow);
            tree.SettingsNode_DoubleClick(settingsNode);
            Assert.IsType<FormSettings>(settingsNode.MdiChildWindow);
            Assert.NotSame(window, settingsNode.MdiChildWindow);
        }

        [Fact]
        public void DeviceWindowListsItsEventsAndOnlyHidesWhenClosedByHand()
        {
            using var tree = new MonitorTreeView();
            // Adding a device creates its FormDeviceInfo at once, but hidden.
            tree.ProcessDeviceMessage(Device(MonitorMessageSubType.Add, "IPAddress=10.0.0.5\nPort=5060"));
            var node = (MonitorTreeNode)tree.Nodes["devices"].Nodes["10.0.0.5:5060"];
            var window = Assert.IsType<FormDeviceInfo>(node.MdiChildWindow);
            Assert.False(window.Visible);

            tree.DeviceNode_DoubleClick(node);
            // The event is routed by its Endpoint pair to the device with that key and listed as
            // all its pairs joined by spaces.
            tree.ProcessMonitorEventMessage(Unpacked(new MonitorEventMessage(), MonitorMessageType.EventMessage, MonitorMessageSubType.None, "Endpoint=10.0.0.5:5060\nEvent=CallStarted"));
            var events = (ListBox)window.Controls["eventsListBox"];
            Assert.True(PumpUntil(() => events.Items.Count == 1));
            Assert.Equal("Endpoint=10.0.0.5:5060 Event=CallStarted", events.Items[0]);
            // The window title joins "Device" and the node key.
            Assert.Equal("Device - 10.0.0.5:5060", window.Text);

            // A close while the window is visible becomes a Hide, so the next double-click shows
            // the same instance again.
            window.Close();
            Assert.False(window.Visible);
            tree.DeviceNode_DoubleClick(node);
            Assert.True(window.Visible);
        }
    }
}
