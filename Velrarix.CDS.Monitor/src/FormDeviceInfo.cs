using Velrarix.CDS.MonitorMessages;

namespace Velrarix.CDS.Monitor
{
    /// <summary>
    /// Made hidden when its device is added and shown from the tree. Closing it by hand only hides
    /// it, so the tree can show it again; a close while hidden closes it for good.
    /// </summary>
    public class FormDeviceInfo : MonitorMessageForm
    {
        public FormDeviceInfo()
        {
            InitializeComponent();
        }

        public void ProcessMonitorDeviceMessage(MonitorDeviceMessage msg)
        {
            ShowPairs(msg);
        }

        public void ProcessMonitorEventMessage(MonitorEventMessage msg)
        {
            new DelegateInvoker<MonitorEventMessage>(this).Invoke(AddEvent, msg);
        }

        private void AddEvent(MonitorEventMessage msg)
        {
            eventsListBox.Items.Add(string.Join(" ", msg.Pairs.Select(pair => pair.Key + "=" + pair.Value)));
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing && Visible)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            eventsListBox = new ListBox();
            SuspendLayout();
            // 
            // eventsListBox
            // 
            eventsListBox.Dock = DockStyle.Bottom;
            eventsListBox.HorizontalScrollbar = true;
            eventsListBox.Name = "eventsListBox";
            eventsListBox.Size = new Size(360, 95);
            eventsListBox.TabIndex = 1;
            // 
            // FormDeviceInfo
            // 
            Controls.Add(eventsListBox);
            Name = "FormDeviceInfo";
            Text = "Device";
            ResumeLayout(false);
        }

        #endregion

        private ListBox eventsListBox;
    }
}
