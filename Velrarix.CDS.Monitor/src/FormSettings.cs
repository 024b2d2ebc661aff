/*
 * Lists the pairs of the latest settings message it is given, and reports its closing to the tree
 * view passed to its constructor.
 */
using Velrarix.CDS.MonitorMessages;

namespace Velrarix.CDS.Monitor
{
    public class FormSettings : MonitorMessageForm
    {
        private readonly MonitorTreeView treeView;

        public FormSettings(MonitorTreeView treeView)
        {
            this.treeView = treeView;
            InitializeComponent();
        }

        public void ProcessMonitorSettingsMessage(MonitorSettingsMessage msg)
        {
            ShowPairs(msg);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // Runs after the base handler, so the tree learns of the close only once the window
            // has closed.
            treeView.SettingsFormClosed();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // FormSettings
            // 
            Name = "FormSettings";
            Text = "iCDS Settings";
            ResumeLayout(false);
        }

        #endregion
    }
}
