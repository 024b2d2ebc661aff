/*
 * Lists the pairs of the latest threads message and, after it closes, calls ThreadsFormClosed on
 * the tree view it was built with.
 */
using Velrarix.CDS.MonitorMessages;

namespace Velrarix.CDS.Monitor
{
    public class FormThreads : MonitorMessageForm
    {
        private readonly MonitorTreeView treeView;

        public FormThreads(MonitorTreeView treeView)
        {
            this.treeView = treeView;
            InitializeComponent();
        }

        public void ProcessMonitorThreadsMessage(MonitorThreadsMessage msg)
        {
            ShowPairs(msg);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // Runs after the base handler, so the window has closed before the tree hears of it.
            treeView.ThreadsFormClosed();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // FormThreads
            // 
            Name = "FormThreads";
            Text = "iCDS Threads";
            ResumeLayout(false);
        }

        #endregion
    }
}
