/*
 * Runs the real main window against a TCP listener on a loopback port the system chooses. The
 * constructor points the saved settings at that port, builds the window and reaches its private
 * view model by reflection. Each test then accepts the monitor's connection, writes frames to it
 * and waits until the device tree, the title or the connection state reflects them. Dispose
 * disconnects before it disposes the window and stops the listener.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Velrarix.CDS.MonitorMessages;
using Xunit;
using static Velrarix.CDS.Monitor.Tests.TestSupport;

namespace Velrarix.CDS.Monitor.Tests
{
    /// <summary>
    /// The main window, as the program builds it, connecting to a loopback listener that stands
    /// for the iCDS server.
    /// </summary>
    public sealed class ConnectionTests : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, which is read back from LocalEndpoint after
        /// Start.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly FormMain main;
        private readonly FormMainViewModel viewModel;
        private readonly TreeNode devices;

        public ConnectionTests()
        {
            listener.Start();
            // Points the monitor at this listener: IPv4 loopback, no IPv6 address, and the port
            // the system assigned.
            Properties.Settings.Default.ServerIPAddress = "127.0.0.1";
            Properties.Settings.Default.ServerIpv6Address = "";
            Properties.Settings.Default.ServerPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            main = new FormMain();
            // The view model is a private field, so it is read by reflection to let the tests call
            // Connect and Disconnect and read ConnectionState.
            viewModel = (FormMainViewModel)typeof(FormMain).GetField("formMainViewModel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
            var tree = (MonitorTreeView)main.Controls["treeView1"];
            // Reading Handle makes the window handles exist, which BeginInvoke needs before socket
            // threads can post work to the window.
            _ = main.Handle;
            _ = tree.Handle;
            // The group node with key "devices", whose children the tests count.
            devices = tree.Nodes["devices"];
        }

        public void Dispose()
        {
            // Disconnects first so that the connection ends while the window still exists.
            viewModel.Disconnect();
            main.Dispose();
            listener.Stop();
        }

        private Socket Connect()
        {
            // The accept is started before Connect; the wait below needs both the accepted socket
            // and the title that reports the connection.
            Task<Socket> accepted = listener.AcceptSocketAsync();
            viewModel.Connect();
            // Fails the test unless the accept has completed and the title shows the connected
            // state.
            Assert.True(PumpUntil(() => accepted.IsCompleted && main.Text == "iCDS Monitor: Connected."));
            // A five-second receive timeout keeps a blocking Receive in a test from hanging if the
            // monitor never closes its side.
            accepted.Result.ReceiveTimeout = 5000;
            return accepted.Result;
        }

        private static byte[] Device(string ipAddress) =>
            Frame(MonitorMessageType.DeviceMessage, MonitorMessageSubType.Add, "IPAddress=" + ipAddress + "\nPort=5060");

        [Fact]
        public void FramesReachTheTreeWhetherJoinedInOneWriteOrSplitOverSeveral()
        {
            using Socket server = Connect();

            // Two whole frames go out in one send, so the reader must separate them by their
            // length fields to end with two device nodes.
            server.Send(Device("10.0.0.5").Concat(Device("10.0.0.6")).ToArray());
            Assert.True(PumpUntil(() => devices.Nodes.Count == 2));

            byte[] split = Device("10.0.0.7");
            // Splits one frame at bytes 7 and 12: the first cut falls inside the length field
            // (bytes 6 to 9), the second partway into the payload. A 200 ms wait follows each send
            // so each piece arrives on its own.
            foreach (var (start, end) in new[] { (0, 7), (7, 12), (12, split.Length) })
            {
                server.Send(split, start, end - start, SocketFlags.None);
                PumpUntil(() => false, 200);
            }
            // Only when all three pieces have arrived does the third device appear.
            Assert.True(PumpUntil(() => devices.Nodes.Count == 3));
            Assert.NotNull(devices.Nodes["10.0.0.7:5060"]);
        }

        [Fact]
        public void AfterDisconnectTheServerSeesTheCloseAndNothingMoreReachesTheTree()
        {
            using Socket server = Connect();
            server.Send(Device("10.0.0.5"));
            Assert.True(PumpUntil(() => devices.Nodes.Count == 1));

            viewModel.Disconnect();

            // A zero-byte read means the monitor closed its end; the five-second timeout set in
            // Connect bounds the wait.
            Assert.Equal(0, server.Receive(new byte[1]));
            server.Send(Device("10.0.0.6"));
            // A frame sent after the disconnect must not add a node within 1.5 seconds.
            Assert.False(PumpUntil(() => devices.Nodes.Count > 0, 1500));
            Assert.Equal("iCDS Monitor: Not Connected.", main.Text);
        }

        [Fact]
        public void ServerClosingTheConnectionLeavesTheMonitorNotConnectedAndEmpty()
        {
            using Socket server = Connect();
            server.Send(Device("10.0.0.5"));
            Assert.True(PumpUntil(() => devices.Nodes.Count == 1));

            // Shutdown closes the server side; the test expects this to end in Disconnected, with
            // the device list cleared and the title back to not connected.
            server.Shutdown(SocketShutdown.Both);

            Assert.True(PumpUntil(() => viewModel.ConnectionState == ConnectionState.Disconnected));
            Assert.Empty(devices.Nodes);
            Assert.Equal("iCDS Monitor: Not Connected.", main.Text);
        }

        [Fact]
        public void AFrameWithAnInvalidLengthEndsTheConnection()
        {
            using Socket server = Connect();
            byte[] frame = Device("10.0.0.5");
            // Overwrites the length field at bytes 6 to 9 with -1 in network order; the monitor is
            // expected to close the connection rather than read a negative length.
            BitConverter.GetBytes(IPAddress.HostToNetworkOrder(-1)).CopyTo(frame, 6);

            server.Send(frame);

            // The monitor closing its side shows up here as a zero-byte read.
            Assert.Equal(0, server.Receive(new byte[1]));
            Assert.True(PumpUntil(() => viewModel.ConnectionState == ConnectionState.Disconnected));
        }

        [Fact]
        public void ConnectingWhileNothingListensEndsNotConnected()
        {
            // With the listener stopped the connect attempt fails; the state must settle at
            // Disconnected and IsConnecting must turn false.
            listener.Stop();

            viewModel.Connect();

            Assert.True(PumpUntil(() => viewModel.ConnectionState == ConnectionState.Disconnected));
            Assert.False(viewModel.IsConnecting());
        }
    }
}
