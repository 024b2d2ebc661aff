/*
 * Drives one TCP connection to a single endpoint and turns its byte stream into monitor messages.
 * Connect builds the socket and a poller on first use, then starts an asynchronous connect whose
 * callback reports the result to the view model and begins the receive loop. Each receive callback
 * appends the new bytes to messageBuffer, cuts off every complete header-plus-payload message for
 * MonitorMessageProcessor, keeps any tail and issues the next receive. The poller calls
 * CheckForDisconnect, which clears the socket so the next Connect starts fresh.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;


namespace Velrarix.CDS.Monitor
{
    internal class SocketManager(IPEndPoint ipEndPoint, IPAddress ipAddress, FormMainViewModel formMainViewModel)
    {
        private readonly IPEndPoint ipEndPoint = ipEndPoint;
        private readonly IPAddress ipAddress = ipAddress;
        /// <summary>
        /// Null until Initialise runs, and null again after CheckForDisconnect or CancelConnecting;
        /// the asynchronous callbacks check it before use.
        /// </summary>
        private Socket? socket;

        private readonly FormMainViewModel formMainViewModel = formMainViewModel;

        private const int BufferSize = 1000;
        internal const int HeaderLength = 10;
        /// <summary>
        /// Reused for every receive, so at most 1000 bytes arrive per callback and a longer message
        /// is assembled across several reads in messageBuffer.
        /// </summary>
        private readonly byte[] receiveBuffer = new byte[BufferSize];
        /// <summary>
        /// Holds received bytes not yet consumed as whole messages; it persists between receive
        /// callbacks.
        /// </summary>
        private byte[] messageBuffer = [];

        public void Connect ()
        {
            this.Initialise();

            // Set before the connect starts, so a fast connect's Connected is not overwritten.
            this.formMainViewModel.Connecting();

            this.socket!.BeginConnect(this.ipEndPoint, new AsyncCallback(this.OnConnectCallback), null);
        }

        /// <summary>
        /// A socket is built only when none exists, so a retry through Connect after a refused
        /// connection reuses the same socket and poller. Wiring the handler starts the poller's
        /// one-second timer.
        /// </summary>
        private void Initialise()
        {
            if (this.socket == null)
            {
                this.socket = DualStackSocket.Create(this.ipAddress.AddressFamily);
                var polling = new SocketPolling(this.socket);
                polling.WireEvent(this.CheckForDisconnect);
            }
        }

        public bool IsConnected ()
        {
            return this.socket != null && this.socket.Connected;
        }

        public void CheckForDisconnect()
        {
            if (this.socket == null || !this.socket.Connected)
            {
                this.formMainViewModel.IsSocketConnected = false;
                // Closing and clearing the socket makes the next Connect build a fresh socket and
                // poller.
                this.socket?.Close();
                this.socket = null;
                this.formMainViewModel.NotConnected();
            }
        }

        /// <summary>
        /// Closing the socket ends a pending BeginConnect, whose callback then meets
        /// ObjectDisposedException or a null socket and does nothing.
        /// </summary>
        public void CancelConnecting ()
        {
            if (this.socket != null)
            {
                this.socket.Close();
            }
            this.socket = null;
            this.formMainViewModel.NotConnected();
        }

        public void BeginReceive ()
        {
            try
            {
                Array.Clear(this.receiveBuffer, 0, this.receiveBuffer.Length);
                this.socket!.BeginReceive(this.receiveBuffer, 0, this.receiveBuffer.Length, SocketFlags.None, new AsyncCallback(this.OnRecvCallback), null);
            }
            catch (SocketException sketEx)
            {
                MessageBox.Show(sketEx.Message);
            }
        }

        private void OnConnectCallback (IAsyncResult result)
        {
            if (result.IsCompleted && this.socket != null)
            {
                try
                {
                    // EndConnect throws the connect's failure here, so the steps below run only on
                    // an established connection.
                    this.socket.EndConnect(result);

                    this.formMainViewModel.Connected();

                    Array.Clear(this.receiveBuffer, 0, SocketManager.BufferSize);
                    // Dropping any partial message from an earlier connection keeps its bytes from
                    // being joined to the new stream.
                    this.messageBuffer = [];
                    this.BeginReceive();

                }
                catch (SocketException ex)
                {
                    CdsLogger.Log(ex);

                    // A refused connection, such as a host that is not yet listening, is retried
                    // at once while the view model still reports connecting. Other errors are
                    // shown to the user and end in CheckForDisconnect, which closes and clears the
                    // socket because it is not connected.
                    if (ex.SocketErrorCode != SocketError.ConnectionRefused)
                    {
                        HandleSocketException(ex);
                        this.CheckForDisconnect();
                    }
                    else if (this.formMainViewModel.IsConnecting())
                    {
                        // Initialise keeps the existing socket, and Connecting is reported again
                        // before the new BeginConnect.
                        this.Connect();
                    }
                }
                catch (ObjectDisposedException)
                {
                }
                catch (Exception ex)
                {
                    CdsLogger.Log(ex);
                }
            }
        }

        private void OnRecvCallback(IAsyncResult result)
        {
            if (result.IsCompleted && this.socket != null)
            {
                try
                {
                    this.Read(result);
                }
                catch (SocketException ex)
                {
                    CdsLogger.Log(ex);
                    // No further receive is issued, so the socket is closed for the poller's
                    // CheckForDisconnect to report it.
                    this.socket?.Close();
                }
                catch (ObjectDisposedException)
                {
                }
                catch (Exception ex)
                {
                    CdsLogger.Log(ex);
                    this.socket?.Close();
                }
            }
        }

        private void Read(IAsyncResult result)
        {
            var bytesRead = this.socket!.EndReceive(result);

            if (bytesRead > 0)
            {
                // Increase messageBuffer to the size of incoming message
                byte[] tempBuffer = new byte[this.messageBuffer.Length + bytesRead];
                // For example, 4 bytes held from before plus 12 new bytes give a 16-byte buffer
                // with the old bytes first.
                Array.Copy(this.messageBuffer, 0, tempBuffer, 0, this.messageBuffer.Length);
                Array.Copy(this.receiveBuffer, 0, tempBuffer, this.messageBuffer.Length, bytesRead);
                this.messageBuffer = tempBuffer;

                var buffProcessor = new MessageBufferProcessor(this.messageBuffer);
                // The result gates the loop below and is recomputed after each message is removed.
                var proceed = buffProcessor.Process();

                // Process all message types until the messageBuffer fragment is less than the minimum message block
                // Note:  This does mean that some observers will be updated more often than they were before with one message type per update but
                // it keeps the observer in sync with the Host.
                while (proceed)
                {
                    // Bytes 6 to 9 of the header hold the payload length in network byte order, so
                    // it is read from offset 6 and converted to host order.
                    int payloadLength = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(this.messageBuffer, 6));
                    // Rejecting negatives and anything above int.MaxValue minus 10 keeps the
                    // addition below from overflowing; the exception reaches OnRecvCallback, which
                    // logs it and closes the socket.
                    if (payloadLength < 0 || payloadLength > int.MaxValue - HeaderLength)
                    {
                        throw new InvalidDataException("Invalid message payload length.");
                    }
                    // For example, a payload length of 20 gives a 30-byte message; with 45 bytes
                    // buffered, bytes 0 to 29 are processed and 15 remain.
                    int byteCount = HeaderLength + payloadLength;

                    if (this.messageBuffer.Length >= byteCount)
                    {
                        var buffer = new byte[byteCount];
                        Array.Copy(this.messageBuffer, 0, buffer, 0, byteCount);

                        // Each complete message is copied out and handed, with the view model's
                        // TreeViewDelegate, to MonitorMessageProcessor.
                        new MonitorMessageProcessor(buffer, this.formMainViewModel.TreeViewDelegate).Process();

                        // A zero-length remainder is valid and leaves messageBuffer empty for the
                        // next read.
                        byte[] remainingBuffer = new byte[this.messageBuffer.Length - byteCount];

                        if (remainingBuffer.Length != 0)
                        {
                            Array.Copy(this.messageBuffer, buffer.Length, remainingBuffer, 0, remainingBuffer.Length);
                        }

                        // Commit
                        this.messageBuffer = remainingBuffer;

                        buffProcessor = new MessageBufferProcessor(this.messageBuffer);
                        proceed = buffProcessor.Process();
                    }
                    else
                    {
                        // Less than a minimum message, move on.
                        proceed = false;
                    }
                }

                // The next receive is issued only after all complete messages are handled, so
                // receives on this socket never overlap.
                this.BeginReceive();
            }
            else
            {
                // Connected stays true after the peer's close, so the socket is closed here for
                // the poller's CheckForDisconnect to see it.
                this.socket.Close();
            }
        }

        private static void HandleSocketException(SocketException ex)
        {
            MessageBox.Show(ex.Message);
        }


    }
}
