/*
 * Holds the monitor's preferences: the server IPv4 and IPv6 addresses and port, logging and pause
 * flags, per-type message filters, and three bit masks that choose handset, conference and call
 * events. Only the two server addresses and the port round-trip through the application settings.
 * ReadSettings loads them and runs from the parameterless constructor; WriteSettings stores them.
 * Everything else exists only in memory. Below the plain properties, each bool mask property views
 * one flag of one mask field and sets or clears just that flag. Clone and the copy constructor
 * both go through Copy, which gives an independent object that can be edited without touching the
 * source.
 */
using System;
using System.Windows.Forms;

namespace Velrarix.CDS.Monitor
{
    public class MonitorPrefs : ICloneable
    {
        // Log file info
        private string m_LogFilename;
        /// <summary>
        /// The logging and pause values are never read from or written to the settings store. Each
        /// instance from the parameterless constructor therefore starts with no file name and both
        /// flags false, and only Copy carries these values between instances.
        /// </summary>
        private bool m_LogToFile;
        private bool m_Paused;

        //Server Address Info
        private string m_iCDS_Server_IP;
        /// <summary>
        /// Saved as ServerPort. No range check is made in this class, so any int assigned through
        /// iCDS_Server_Port is kept and saved as given.
        /// </summary>
        private int m_iCDS_Server_Port;

        //Message Filters
        private bool m_HeartbeatMessage;
        /// <summary>
        /// The type filters and Verbal are in-memory only. They start false and change only through
        /// their properties or through Copy.
        /// </summary>
        private bool m_HandsetMessages;
        private bool m_ConferenceMessages;
        private bool m_CallMessages;
        private bool m_Verbal;

        /// <summary>
        /// The three masks are flag sets. The *MessageMask properties replace a whole mask, while
        /// the bool properties further down each change one flag inside it, so both paths edit the
        /// same field. The masks start at the enum default of 0 and are not persisted.
        /// </summary>
        private CallEventMask m_CallEventMask;
        private ConferenceEventMask m_ConferenceEventMask;
        private HandsetEventMask m_HandsetEventMask;

        /// <summary>
        /// Kept under its own setting, ServerIpv6Address, separate from the IPv4 string. Neither
        /// string is checked for being a well-formed address.
        /// </summary>
        private string m_iCDS_ServerIpv6;

        /// <summary>
        /// Fills only the server values from the settings; the remaining fields keep their type
        /// defaults until set.
        /// </summary>
        public MonitorPrefs()
        {
            ReadSettings();
        }

        /// <summary>
        /// Overwrites the in-memory server addresses and port with the values in
        /// Properties.Settings.Default, discarding unsaved edits to those three; all other fields
        /// are left alone. Values assigned to the settings object earlier in this process are read
        /// back even if Save has not run.
        /// </summary>
        public void ReadSettings()
        {
            m_iCDS_Server_IP = Properties.Settings.Default.ServerIPAddress;
            m_iCDS_Server_Port = Properties.Settings.Default.ServerPort;
            m_iCDS_ServerIpv6 = Properties.Settings.Default.ServerIpv6Address;
        }

        /// <summary>
        /// Pushes the three server values into the shared settings object and then calls Save,
        /// which persists them for later runs. Without Save the values would reach ReadSettings
        /// only until the process exits. Filters, masks, logging and pause state are not written.
        /// </summary>
        public void WriteSettings()
        {
            Properties.Settings.Default.ServerIPAddress = m_iCDS_Server_IP;
            Properties.Settings.Default.ServerPort = m_iCDS_Server_Port;
            Properties.Settings.Default.ServerIpv6Address = m_iCDS_ServerIpv6;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Does not touch the settings store, so the new instance mirrors obj's current in-memory
        /// values, unsaved edits included, rather than what was last saved.
        /// </summary>
        public MonitorPrefs(MonitorPrefs obj)
        {
            Copy(obj);
        }

        /// <summary>
        /// Overwrites every field of this instance with obj's. All fields are strings, bools, ints
        /// or enum masks, so afterwards the two objects share nothing that can change: editing a
        /// mask on one never alters the other. A null obj throws NullReferenceException at the
        /// first field read.
        /// </summary>
        public void Copy(MonitorPrefs obj)
        {
            m_iCDS_ServerIpv6 = obj.m_iCDS_ServerIpv6;

            m_iCDS_Server_IP = obj.m_iCDS_Server_IP;
            m_iCDS_Server_Port = obj.m_iCDS_Server_Port;
            m_Paused = obj.m_Paused;
            m_LogToFile = obj.m_LogToFile;
            m_LogFilename = obj.m_LogFilename;

            m_HeartbeatMessage = obj.m_HeartbeatMessage;

            m_ConferenceMessages = obj.m_ConferenceMessages;
            m_CallMessages = obj.m_CallMessages;
            m_HandsetMessages = obj.m_HandsetMessages;

            m_ConferenceEventMask = obj.m_ConferenceEventMask;
            m_CallEventMask = obj.m_CallEventMask;
            m_HandsetEventMask = obj.m_HandsetEventMask;

            // Read through the Verbal property, which returns the same field, so the result equals
            // a direct field copy.
            m_Verbal = obj.Verbal;
        }

        /// <summary>
        /// Pause state is only stored here; nothing in this class consults it.
        /// </summary>
        public bool Paused
        {
            get { return m_Paused; }
            set { m_Paused = value; }
        }

        public bool LogToFile
        {
            get { return m_LogToFile; }
            set { m_LogToFile = value; }
        }

        public string iCDS_Server_Ipv6
        {
            get { return m_iCDS_ServerIpv6; }
            set { m_iCDS_ServerIpv6 = value; }
        }

        public string iCDS_Server_IP
        {
            get { return m_iCDS_Server_IP; }
            set { m_iCDS_Server_IP = value; }
        }

        public int iCDS_Server_Port
        {
            get { return m_iCDS_Server_Port; }
            set { m_iCDS_Server_Port = value; }
        }

        public string LogFilename
        {
            get { return m_LogFilename; }
            set { m_LogFilename = value; }
        }

        public bool HeartbeatMessage
        {
            get { return m_HeartbeatMessage; }
            set { m_HeartbeatMessage = value; }
        }

        public bool HandsetMessages
        {
            get { return m_HandsetMessages; }
            set { m_HandsetMessages = value; }
        }

        public bool ConferenceMessages
        {
            get { return m_ConferenceMessages; }
            set { m_ConferenceMessages = value; }
        }

        public bool CallMessages
        {
            get { return m_CallMessages; }
            set { m_CallMessages = value; }
        }

        public bool Verbal
        {
            get { return m_Verbal; }
            set { m_Verbal = value; }
        }


        /// <summary>
        /// Assigning a whole mask replaces every handset flag at once. The Handset* bool properties
        /// below read the same field, so they see the change immediately.
        /// </summary>
        public HandsetEventMask HandsetMessageMask
        {
            get { return m_HandsetEventMask; }
            set { m_HandsetEventMask = value; }
        }
        /// <summary>
        /// Replaces all conference flags at once; ConferenceStarted through ConferenceUnHold read
        /// this same field.
        /// </summary>
        public ConferenceEventMask ConferenceMessageMask
        {
            get { return m_ConferenceEventMask; }
            set { m_ConferenceEventMask = value; }
        }
        /// <summary>
        /// Replaces all call flags at once; the Call* bool properties read and edit this same
        /// field.
        /// </summary>
        public CallEventMask CallMessageMask
        {
            get { return m_CallEventMask; }
            set { m_CallEventMask = value; }
        }

        /////////////////////////////////////////////////////////
        ///Handset Message Masks  ///
        public bool HandsetHandsfreeChanged
        {
            // ANDs the flag with the mask and compares the result with the flag. It therefore
            // reads true only when all of the flag's bits are present, and other flags set in the
            // mask do not change the answer.
            get { return ((HandsetEventMask.HandsetHandsfreeChanged & m_HandsetEventMask) == HandsetEventMask.HandsetHandsfreeChanged); }
            set
            {
                if (value)
                {
                    // OR adds the flag's bits and leaves the rest untouched, so setting true twice
                    // changes nothing.
                    m_HandsetEventMask |= HandsetEventMask.HandsetHandsfreeChanged;
                }
                else
                {
                    // AND with the complement clears only this flag's bits. For example, a mask of
                    // HandsetHandsfreeChanged | HandsetMuteChanged, when the two share no bits,
                    // becomes just HandsetMuteChanged.
                    m_HandsetEventMask &= ~HandsetEventMask.HandsetHandsfreeChanged;
                }
            }
        }
        /// <summary>
        /// Same read and set pattern as HandsetHandsfreeChanged, applied to the HandsetMuteChanged
        /// flag of m_HandsetEventMask.
        /// </summary>
        public bool HandsetMuteChanged
        {
            get { return ((HandsetEventMask.HandsetMuteChanged & m_HandsetEventMask) == HandsetEventMask.HandsetMuteChanged); }
            set
            {
                if (value)
                {
                    m_HandsetEventMask |= HandsetEventMask.HandsetMuteChanged;
                }
                else
                {
                    m_HandsetEventMask &= ~HandsetEventMask.HandsetMuteChanged;
                }
            }
        }
        /// <summary>
        /// First of three transfer flags. Like the others, it changes m_HandsetEventMask only by
        /// OR-ing in or masking out its own flag.
        /// </summary>
        public bool HandsetTransferStarted
        {
            get { return ((HandsetEventMask.HandsetTransferStarted & m_HandsetEventMask) == HandsetEventMask.HandsetTransferStarted); }
            set
            {
                if (value)
                {
                    m_HandsetEventMask |= HandsetEventMask.HandsetTransferStarted;
                }
                else
                {
                    m_HandsetEventMask &= ~HandsetEventMask.HandsetTransferStarted;
                }
            }
        }
        /// <summary>
        /// Same pattern for HandsetTransferCompleted, stored in the handset mask field that
        /// HandsetMessageMask returns.
        /// </summary>
        public bool HandsetTransferCompleted
        {
            get { return ((HandsetEventMask.HandsetTransferCompleted & m_HandsetEventMask) == HandsetEventMask.HandsetTransferCompleted); }
            set
            {
                if (value)
                {
                    m_HandsetEventMask |= HandsetEventMask.HandsetTransferCompleted;
                }
                else
                {
                    m_HandsetEventMask &= ~HandsetEventMask.HandsetTransferCompleted;
                }
            }
        }
        /// <summary>
        /// Setting HandsetTransferCanceled to false when the flag is already off leaves the mask
        /// unchanged, since AND with the complement keeps an unset bit unset.
        /// </summary>
        public bool HandsetTransferCanceled
        {
            get { return ((HandsetEventMask.HandsetTransferCanceled & m_HandsetEventMask) == HandsetEventMask.HandsetTransferCanceled); }
            set
            {
                if (value)
                {
                    m_HandsetEventMask |= HandsetEventMask.HandsetTransferCanceled;
                }
                else
                {
                    m_HandsetEventMask &= ~HandsetEventMask.HandsetTransferCanceled;
                }
            }
        }

        ////////////////////////////////////////////////////////
        ///Conference Message Masks///
        public bool ConferenceStarted
        {
            // Reads m_ConferenceEventMask, the field ConferenceMessageMask exposes, so a mask
            // assigned through that property is reflected here at once. The test passes only when
            // all of ConferenceStarted's bits are set.
            get { return ((ConferenceEventMask.ConferenceStarted & m_ConferenceEventMask) == ConferenceEventMask.ConferenceStarted); }
            set
            {
                if (value)
                {
                    m_ConferenceEventMask |= ConferenceEventMask.ConferenceStarted;
                }
                else
                {
                    m_ConferenceEventMask &= ~ConferenceEventMask.ConferenceStarted;
                }
            }
        }
        /// <summary>
        /// Adds or removes only ConferenceAddedCall in the conference mask, using the same OR and
        /// AND-NOT steps as ConferenceStarted.
        /// </summary>
        public bool ConferenceAddedCall
        {
            get { return ((ConferenceEventMask.ConferenceAddedCall & m_ConferenceEventMask) == ConferenceEventMask.ConferenceAddedCall); }
            set
            {
                if (value)
                {
                    m_ConferenceEventMask |= ConferenceEventMask.ConferenceAddedCall;
                }
                else
                {
                    m_ConferenceEventMask &= ~ConferenceEventMask.ConferenceAddedCall;
                }
            }
        }
        /// <summary>
        /// ConferenceKilled uses the same pattern. Copy and Clone carry its state by copying the
        /// whole mask, not property by property.
        /// </summary>
        public bool ConferenceKilled
        {
            get { return ((ConferenceEventMask.ConferenceKilled & m_ConferenceEventMask) == ConferenceEventMask.ConferenceKilled); }
            set
            {
                if (value)
                {
                    m_ConferenceEventMask |= ConferenceEventMask.ConferenceKilled;
                }
                else
                {
                    m_ConferenceEventMask &= ~ConferenceEventMask.ConferenceKilled;
                }
            }
        }
        /// <summary>
        /// ConferenceAssignToHandset and ConferenceAssignToSpeaker have separate flags, each with
        /// its own property.
        /// </summary>
        public bool ConferenceAssignToHandset
        {
            get { return ((ConferenceEventMask.ConferenceAssignToHandset & m_ConferenceEventMask) == ConferenceEventMask.ConferenceAssignToHandset); }
            set
            {
                if (value)
                {
                    m_ConferenceEventMask |= ConferenceEventMask.ConferenceAssignToHandset;
                }
                else
                {
                    m_ConferenceEventMask &= ~ConferenceEventMask.ConferenceAssignToHandset;
                }
            }
        }
        /// <summary>
        /// Edits only ConferenceAssignToSpeaker in the conference mask.
        /// </summary>
        public bool ConferenceAssignToSpeaker
        {
            get { return ((ConferenceEventMask.ConferenceAssignToSpeaker & m_ConferenceEventMask) == ConferenceEventMask.ConferenceAssignToSpeaker); }
            set
            {
                if (value)
                {
                    m_ConferenceEventMask |= ConferenceEventMask.ConferenceAssignToSpeaker;
                }
                else
                {
                    m_ConferenceEventMask &= ~ConferenceEventMask.ConferenceAssignToSpeaker;
                }
            }
        }
        /// <summary>
        /// ConferenceOnHold and ConferenceUnHold have separate properties and flags; setting one
        /// true sets only that flag's bits.
        /// </summary>
        public bool ConferenceOnHold
        {
            get { return ((ConferenceEventMask.ConferenceOnHold & m_ConferenceEventMask) == ConferenceEventMask.ConferenceOnHold); }
            set
            {
                if (value)
                {
                    m_ConferenceEventMask |= ConferenceEventMask.ConferenceOnHold;
                }
                else
                {
                    m_ConferenceEventMask &= ~ConferenceEventMask.ConferenceOnHold;
                }
            }
        }
        /// <summary>
        /// Edits ConferenceUnHold with the same OR and AND-NOT steps; false on an already cleared
        /// flag leaves the mask unchanged.
        /// </summary>
        public bool ConferenceUnHold
        {
            get { return ((ConferenceEventMask.ConferenceUnHold & m_ConferenceEventMask) == ConferenceEventMask.ConferenceUnHold); }
            set
            {
                if (value)
                {
                    m_ConferenceEventMask |= ConferenceEventMask.ConferenceUnHold;
                }
                else
                {
                    m_ConferenceEventMask &= ~ConferenceEventMask.ConferenceUnHold;
                }
            }
        }
        ///////////////////////////////////////////////
        ///Call Message Masks///
        public bool CallStarted
        {
            // Start of the call flags, all held in m_CallEventMask. Worked case: with the mask
            // holding only CallStarted, the getter returns true, and setting it false computes
            // CallStarted & ~CallStarted, leaving 0.
            get { return ((CallEventMask.CallStarted & m_CallEventMask) == CallEventMask.CallStarted); }
            set
            {
                if (value)
                {
                    m_CallEventMask |= CallEventMask.CallStarted;
                }
                else
                {
                    m_CallEventMask &= ~CallEventMask.CallStarted;
                }
            }
        }
        /// <summary>
        /// CallLeg2Started is a flag of its own, separate from CallStarted, with its own property.
        /// </summary>
        public bool CallLeg2Started
        {
            get { return ((CallEventMask.CallLeg2Started & m_CallEventMask) == CallEventMask.CallLeg2Started); }
            set
            {
                if (value)
                {
                    m_CallEventMask |= CallEventMask.CallLeg2Started;
                }
                else
                {
                    m_CallEventMask &= ~CallEventMask.CallLeg2Started;
                }
            }
        }

        /// <summary>
        /// The far-end and local-end answer flags have separate properties; setting one true adds
        /// only that flag's bits.
        /// </summary>
        public bool CallAnsweredByFarEnd
        {
            get { return ((CallEventMask.CallAnsweredByFarEnd & m_CallEventMask) == CallEventMask.CallAnsweredByFarEnd); }
            set
            {
                if (value)
                {
                    m_CallEventMask |= CallEventMask.CallAnsweredByFarEnd;
                }
                else
                {
                    m_CallEventMask &= ~CallEventMask.CallAnsweredByFarEnd;
                }
            }
        }
        /// <summary>
        /// Same pattern for CallAnsweredByLocalEnd in m_CallEventMask.
        /// </summary>
        public bool CallAnsweredByLocalEnd
        {
            get { return ((CallEventMask.CallAnsweredByLocalEnd & m_CallEventMask) == CallEventMask.CallAnsweredByLocalEnd); }
            set
            {
                if (value)
                {
                    m_CallEventMask |= CallEventMask.CallAnsweredByLocalEnd;
                }
                else
                {
                    m_CallEventMask &= ~CallEventMask.CallAnsweredByLocalEnd;
                }
            }
        }
        /// <summary>
        /// Edits only CallIncoming, inside the mask that CallMessageMask returns.
        /// </summary>
        public bool CallIncoming
        {
            get { return ((CallEventMask.CallIncoming & m_CallEventMask) == CallEventMask.CallIncoming); }
            set
            {
                if (value)
                {
                    m_CallEventMask |= CallEventMask.CallIncoming;
                }
                else
                {
                    m_CallEventMask &= ~CallEventMask.CallIncoming;
                }
            }
        }
        /// <summary>
        /// Same OR and AND-NOT steps for CallRingingAtFarEnd.
        /// </summary>
        public bool CallRingingAtFarEnd
        {
            get { return ((CallEventMask.CallRingingAtFarEnd & m_CallEventMask) == CallEventMask.CallRingingAtFarEnd); }
            set
            {
                if (value)
                {
                    m_CallEventMask |= CallEventMask.CallRingingAtFarEnd;
                }
                else
                {
                    m_CallEventMask &= ~CallEventMask.CallRingingAtFarEnd;
                }
            }
        }
        /// <summary>
        /// Edits the CallMRDIncomingRingChanged flag of the call mask with the same pattern.
        /// </summary>
        public bool CallMRDIncomingRingChanged
        {
            get { return ((CallEventMask.CallMRDIncomingRingChanged & m_CallEventMask) == CallEventMask.CallMRDIncomingRingChanged); }
            set
            {
                if (value)
                {
                    m_CallEventMask |= CallEventMask.CallMRDIncomingRingChanged;
                }
                else
                {
                    m_CallEventMask &= ~CallEventMask.CallMRDIncomingRingChanged;
                }
            }
        }
        /// <summary>
        /// Ending by the far end and by the local end are set through two properties,
        /// CallEndedByFarEnd and CallEndedByLocalEnd.
        /// </summary>
        public bool CallEndedByFarEnd
        {
            get { return ((CallEventMask.CallEndedByFarEnd & m_CallEventMask) == CallEventMask.CallEndedByFarEnd); }
            set
            {
                if (value)
                {
                    m_CallEventMask |= CallEventMask.CallEndedByFarEnd;
                }
                else
                {
                    m_CallEventMask &= ~CallEventMask.CallEndedByFarEnd;
                }
            }
        }
        public bool CallEndedByLocalEnd
        {
            get { return ((CallEventMask.CallEndedByLocalEnd & m_CallEventMask) == CallEventMask.CallEndedByLocalEnd); }
            set
            {
                if (value)
                {
                    m_CallEventMask |= CallEventMask.CallEndedByLocalEnd;
                }
                else
                {
                    m_CallEventMask &= ~CallEventMask.CallEndedByLocalEnd;
                }
            }
        }
        /// <summary>
        /// Edits only CallMediaChanged in the call mask.
        /// </summary>
        public bool CallMediaChanged
        {
            get { return ((CallEventMask.CallMediaChanged & m_CallEventMask) == CallEventMask.CallMediaChanged); }
            set
            {
                if (value)
                {
                    m_CallEventMask |= CallEventMask.CallMediaChanged;
                }
                else
                {
                    m_CallEventMask &= ~CallEventMask.CallMediaChanged;
                }
            }
        }
        /// <summary>
        /// The wait flags come in a local-end and far-end pair, each toggled through its own
        /// property.
        /// </summary>
        public bool CallWaitByLocalEnd
        {
            get { return ((CallEventMask.CallWaitByLocalEnd & m_CallEventMask) == CallEventMask.CallWaitByLocalEnd); }
            set
            {
                if (value)
                {
                    m_CallEventMask |= CallEventMask.CallWaitByLocalEnd;
                }
                else
                {
                    m_CallEventMask &= ~CallEventMask.CallWaitByLocalEnd;
                }
            }
        }
        public bool CallWaitByFarEnd
        {
            get { return ((CallEventMask.CallWaitByFarEnd & m_CallEventMask) == CallEventMask.CallWaitByFarEnd); }
            set
            {
                if (value)
                {
                    m_CallEventMask |= CallEventMask.CallWaitByFarEnd;
                }
                else
                {
                    m_CallEventMask &= ~CallEventMask.CallWaitByFarEnd;
                }
            }
        }
        /// <summary>
        /// The hold and unhold flags form four properties, one for the local end and one for the
        /// far end of each. Setting any one of them true adds only that flag's bits.
        /// </summary>
        public bool CallOnHoldByLocalEnd
        {
            get { return ((CallEventMask.CallOnHoldByLocalEnd & m_CallEventMask) == CallEventMask.CallOnHoldByLocalEnd); }
            set
            {
                if (value)
                {
                    m_CallEventMask |= CallEventMask.CallOnHoldByLocalEnd;
                }
                else
                {
                    m_CallEventMask &= ~CallEventMask.CallOnHoldByLocalEnd;
                }
            }
        }
        public bool CallOnHoldByFarEnd
        {
            get { return ((CallEventMask.CallOnHoldByFarEnd & m_CallEventMask) == CallEventMask.CallOnHoldByFarEnd); }
            set
            {
                if (value)
                {
                    m_CallEventMask |= CallEventMask.CallOnHoldByFarEnd;
                }
                else
                {
                    m_CallEventMask &= ~CallEventMask.CallOnHoldByFarEnd;
                }
            }
        }
        public bool CallUnHoldByLocalEnd
        {
            get { return ((CallEventMask.CallUnHoldByLocalEnd & m_CallEventMask) == CallEventMask.CallUnHoldByLocalEnd); }
            set
            {
                if (value)
                {
                    m_CallEventMask |= CallEventMask.CallUnHoldByLocalEnd;
                }
                else
                {
                    m_CallEventMask &= ~CallEventMask.CallUnHoldByLocalEnd;
                }
            }
        }
        /// <summary>
        /// Same pattern for CallUnHoldByFarEnd.
        /// </summary>
        public bool CallUnHoldByFarEnd
        {
            get { return ((CallEventMask.CallUnHoldByFarEnd & m_CallEventMask) == CallEventMask.CallUnHoldByFarEnd); }
            set
            {
                if (value)
                {
                    m_CallEventMask |= CallEventMask.CallUnHoldByFarEnd;
                }
                else
                {
                    m_CallEventMask &= ~CallEventMask.CallUnHoldByFarEnd;
                }
            }
        }
        /// <summary>
        /// Edits only CallTalkStateChanged in the call mask.
        /// </summary>
        public bool CallTalkStateChanged
        {
            get { return ((CallEventMask.CallTalkStateChanged & m_CallEventMask) == CallEventMask.CallTalkStateChanged); }
            set
            {
                if (value)
                {
                    m_CallEventMask |= CallEventMask.CallTalkStateChanged;
                }
                else
                {
                    m_CallEventMask &= ~CallEventMask.CallTalkStateChanged;
                }
            }
        }
        /// <summary>
        /// The call-level assign flags live in m_CallEventMask, so they are independent of
        /// ConferenceAssignToHandset and ConferenceAssignToSpeaker, which live in the conference
        /// mask.
        /// </summary>
        public bool CallAssignToHandset
        {
            get { return ((CallEventMask.CallAssignToHandset & m_CallEventMask) == CallEventMask.CallAssignToHandset); }
            set
            {
                if (value)
                {
                    m_CallEventMask |= CallEventMask.CallAssignToHandset;
                }
                else
                {
                    m_CallEventMask &= ~CallEventMask.CallAssignToHandset;
                }
            }
        }
        public bool CallAssignToSpeaker
        {
            get { return ((CallEventMask.CallAssignToSpeaker & m_CallEventMask) == CallEventMask.CallAssignToSpeaker); }
            set
            {
                if (value)
                {
                    m_CallEventMask |= CallEventMask.CallAssignToSpeaker;
                }
                else
                {
                    m_CallEventMask &= ~CallEventMask.CallAssignToSpeaker;
                }
            }
        }
        /// <summary>
        /// Same pattern for CallTransferByFarEnd. The call mask is a different field from the
        /// handset mask that holds the HandsetTransfer* flags.
        /// </summary>
        public bool CallTransferByFarEnd
        {
            get { return ((CallEventMask.CallTransferByFarEnd & m_CallEventMask) == CallEventMask.CallTransferByFarEnd); }
            set
            {
                if (value)
                {
                    m_CallEventMask |= CallEventMask.CallTransferByFarEnd;
                }
                else
                {
                    m_CallEventMask &= ~CallEventMask.CallTransferByFarEnd;
                }
            }
        }
        /// <summary>
        /// Stored in m_CallEventMask, not the handset mask, so CallHandsfreeChanged and
        /// HandsetHandsfreeChanged are set and read independently.
        /// </summary>
        public bool CallHandsfreeChanged
        {
            get { return ((CallEventMask.CallHandsfreeChanged & m_CallEventMask) == CallEventMask.CallHandsfreeChanged); }
            set
            {
                if (value)
                {
                    m_CallEventMask |= CallEventMask.CallHandsfreeChanged;
                }
                else
                {
                    m_CallEventMask &= ~CallEventMask.CallHandsfreeChanged;
                }
            }
        }


        /// <summary>
        /// Returns a new instance built by the copy constructor, typed as object as ICloneable
        /// requires, so callers cast it back to MonitorPrefs. Edits to the clone do not reach this
        /// instance.
        /// </summary>
        public object Clone()
        {
            return new MonitorPrefs(this);
        }
    }


}
