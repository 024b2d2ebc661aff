using System;
using System.Net.Sockets;
using System.Windows.Forms;

namespace Velrarix.CDS.Monitor
{
    // https://stackoverflow.com/questions/2661764/how-to-check-if-a-socket-is-connected-disconnected-in-c

    /// <summary>
    /// Manipulates the 'socket.Poll()' command using SelectMode.SelectRead to determine when the other side has closed the connection.
    /// Object instantiation include instantiation of a timer to manage the polling duty cycle.
    /// </summary>
    internal sealed class SocketPolling
    {
        private SocketEventHandler? socketEventHandler;
        private readonly Socket socket;
        private readonly Timer timer;
        private const int Interval = 1000;

        public SocketPolling(Socket socket)
        {
            this.socket = socket;
            this.timer = new Timer();
            this.timer.Interval = Interval;
            this.timer.Tick += this.TimerTick;
        }

        public void WireEvent(SocketEventHandler handler)
        {
            this.socketEventHandler += handler;
            // Starting the timer here means polling begins only once a handler is attached.
            this.timer.Start();
        }

        public bool IsConnected
        {
            get 
            { 
                return this.Connected(); 
            }
        }

        private bool Connected()
        {
            try
            {
                return this.SocketIsAvailable();
            }
            catch
            {
                // Any exception from Poll or Available, such as on a closed socket, counts as
                // disconnected.
                return false;
            }
        }

        private void TimerTick(object? sender, EventArgs e)
        {
            // Determine if the host has closed its connection.
            if (!this.IsConnected)
            {
                // The handler fires once, then the timer stops, so a closed connection is reported
                // a single time.
                this.socketEventHandler!();
                this.timer.Stop();
            }
        }

        /// <summary>
        /// When data is available in the receiving buffer for a Read operation to access, Poll returns true and Available returns a non-zero value.
        /// When a Listen operation is pending on the Socket, it will also cause Poll to return true but Available will still return 0.
        /// When a connection has been closed, reset or terminated, the same parameters will be true, but this time Available will return 0.
        /// </summary>
        private bool SocketIsAvailable()
        {
            // This is how you can determine whether a socket is still connected.
            bool readable = this.socket.Poll(SocketPolling.Interval, SelectMode.SelectRead);
            bool noneAvailable = this.socket.Available == 0;

            // Fast result with no error conditions
            return !(readable & noneAvailable); 
        }

    }
}
