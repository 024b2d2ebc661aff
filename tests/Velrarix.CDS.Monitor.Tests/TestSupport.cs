/*
 * Helpers for the monitor tests. Frame builds one wire frame from a type, a subtype and UTF-8
 * text, and Unpacked feeds that frame to a message's Unpack. PumpUntil keeps the WinForms loop
 * running until a condition holds. The assembly attribute makes this assembly's tests run one
 * after another.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Velrarix.CDS.MonitorMessages;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Velrarix.CDS.Monitor.Tests
{
    internal static class TestSupport
    {
        /// <summary>
        /// One frame in the monitor wire format: "iCDS", type, subtype, big-endian payload length.
        /// </summary>
        public static byte[] Frame(MonitorMessageType type, MonitorMessageSubType subType, string payload)
        {
            byte[] body = Encoding.UTF8.GetBytes(payload);
            // The header is 10 bytes: 4 for the marker, 1 for the type, 1 for the subtype and 4
            // for the length. A payload of "ab" gives a 12-byte frame.
            byte[] frame = new byte[10 + body.Length];
            Encoding.ASCII.GetBytes("iCDS").CopyTo(frame, 0);
            frame[4] = (byte)type;
            frame[5] = (byte)subType;
            // BitConverter writes in host order, so the length is swapped first. A length of 2
            // becomes the bytes 00 00 00 02.
            BitConverter.GetBytes(IPAddress.HostToNetworkOrder(body.Length)).CopyTo(frame, 6);
            body.CopyTo(frame, 10);
            return frame;
        }

        public static T Unpacked<T>(T message, MonitorMessageType type, MonitorMessageSubType subType, string payload) where T : MonitorMessage
        {
            // Unpack gets the whole frame, header included.
            message.Unpack(Frame(type, subType, payload));
            return message;
        }

        /// <summary>
        /// Runs this thread's message loop until the condition holds or the time is up.
        /// </summary>
        public static bool PumpUntil(Func<bool> condition, int milliseconds = 5000)
        {
            var watch = Stopwatch.StartNew();
            // The condition is checked before any pumping, so one that already holds returns true
            // at once.
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                {
                    // A timeout returns false rather than throwing, and the caller asserts on it.
                    return false;
                }
                Application.DoEvents();
                // The short sleep keeps the wait from spinning a core between passes.
                Thread.Sleep(10);
            }
            return true;
        }
    }
}
