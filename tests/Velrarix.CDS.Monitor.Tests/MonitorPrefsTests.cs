/*
 * Checks that MonitorPrefs clones every preference into a separate object, and that each per-event
 * boolean property maps to its own bit in the matching event mask.
 */
using Xunit;

namespace Velrarix.CDS.Monitor.Tests
{
    public class MonitorPrefsTests
    {
        [Fact]
        public void CloneCopiesEveryPreferenceAndStaysIndependent()
        {
            var prefs = new MonitorPrefs
            {
                iCDS_Server_IP = "127.0.0.1", iCDS_Server_Ipv6 = "::1", iCDS_Server_Port = 4000,
                Paused = true, LogToFile = true, LogFilename = "monitor.log", HeartbeatMessage = true,
                HandsetMessages = true, ConferenceMessages = true, CallMessages = true, Verbal = true,
                HandsetMuteChanged = true, ConferenceKilled = true, CallIncoming = true,
            };

            var clone = (MonitorPrefs)prefs.Clone();
            clone.iCDS_Server_IP = "10.0.0.1";
            clone.CallIncoming = false;

            // Compares, as one tuple, every preference the clone did not change. CallMessageMask
            // is left out because clearing CallIncoming changed it on the clone.
            Assert.Equal(
                (prefs.iCDS_Server_Ipv6, prefs.iCDS_Server_Port, prefs.Paused, prefs.LogToFile, prefs.LogFilename, prefs.HeartbeatMessage,
                    prefs.HandsetMessages, prefs.ConferenceMessages, prefs.CallMessages, prefs.Verbal, prefs.HandsetMessageMask, prefs.ConferenceMessageMask),
                (clone.iCDS_Server_Ipv6, clone.iCDS_Server_Port, clone.Paused, clone.LogToFile, clone.LogFilename, clone.HeartbeatMessage,
                    clone.HandsetMessages, clone.ConferenceMessages, clone.CallMessages, clone.Verbal, clone.HandsetMessageMask, clone.ConferenceMessageMask));
            Assert.Equal("127.0.0.1", prefs.iCDS_Server_IP);
            Assert.True(prefs.CallIncoming);
        }

        [Fact]
        public void EachFlagSetsAndClearsOnlyItsOwnBit()
        {
            // Sets two handset flags and two call flags, then clears one of each. Only
            // HandsetMuteChanged (bit 1, value 2) and CallHandsfreeChanged (bit 20) should remain,
            // and the untouched conference mask stays 0.
            var prefs = new MonitorPrefs { HandsetMuteChanged = true, HandsetHandsfreeChanged = true, CallStarted = true, CallHandsfreeChanged = true };

            prefs.HandsetHandsfreeChanged = false;
            prefs.CallStarted = false;

            Assert.Equal(HandsetEventMask.HandsetMuteChanged, prefs.HandsetMessageMask);
            Assert.Equal(CallEventMask.CallHandsfreeChanged, prefs.CallMessageMask);
            Assert.True(prefs.HandsetMuteChanged);
            Assert.False(prefs.HandsetHandsfreeChanged);
            Assert.Equal((ConferenceEventMask)0, prefs.ConferenceMessageMask);
        }
    }
}
