/*
 * Three flag enums for handset, conference and call events. Every member is its own single bit, so
 * any set of events of one kind fits in one value, and each event can be set, tested or cleared
 * alone.
 */
namespace Velrarix.CDS.Monitor
{
    [Flags]
    public enum HandsetEventMask
    {
        HandsetHandsfreeChanged = 1 << 0,
        HandsetMuteChanged = 1 << 1,
        HandsetTransferStarted = 1 << 2,
        HandsetTransferCompleted = 1 << 3,
        HandsetTransferCanceled = 1 << 4,
    }

    [Flags]
    public enum ConferenceEventMask
    {
        ConferenceStarted = 1 << 0,
        ConferenceAddedCall = 1 << 1,
        ConferenceKilled = 1 << 2,
        ConferenceAssignToHandset = 1 << 3,
        ConferenceAssignToSpeaker = 1 << 4,
        ConferenceOnHold = 1 << 5,
        /// <summary>
        /// The conference flags use bits 0 to 6, so all of them together make 127.
        /// </summary>
        ConferenceUnHold = 1 << 6,
    }

    [Flags]
    public enum CallEventMask
    {
        CallStarted = 1 << 0,
        CallLeg2Started = 1 << 1,
        CallAnsweredByFarEnd = 1 << 2,
        CallAnsweredByLocalEnd = 1 << 3,
        CallIncoming = 1 << 4,
        CallRingingAtFarEnd = 1 << 5,
        CallMRDIncomingRingChanged = 1 << 6,
        CallEndedByFarEnd = 1 << 7,
        CallEndedByLocalEnd = 1 << 8,
        CallMediaChanged = 1 << 9,
        CallWaitByLocalEnd = 1 << 10,
        CallWaitByFarEnd = 1 << 11,
        CallOnHoldByLocalEnd = 1 << 12,
        CallOnHoldByFarEnd = 1 << 13,
        CallUnHoldByLocalEnd = 1 << 14,
        CallUnHoldByFarEnd = 1 << 15,
        CallTalkStateChanged = 1 << 16,
        CallAssignToHandset = 1 << 17,
        CallAssignToSpeaker = 1 << 18,
        CallTransferByFarEnd = 1 << 19,
        /// <summary>
        /// Bit 20, value 1048576, is the highest; the 21 call flags together make 2097151, well
        /// within an int.
        /// </summary>
        CallHandsfreeChanged = 1 << 20,
    }
}
