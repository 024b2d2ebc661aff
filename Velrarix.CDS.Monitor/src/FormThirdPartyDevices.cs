/*
 * Lists the pairs of the latest third-party device message. Once closed, it passes its Name to the
 * tree view so the tree can find the matching device node.
 */
using Velrarix.CDS.MonitorMessages;

namespace Velrarix.CDS.Monitor
{
    public class FormThirdPartyDevices : MonitorMessageForm
    {
        private readonly MonitorTreeView treeView;

        /// <summary>
        /// Keeps the tree view so it can be called back when this window closes.
        /// </summary>
        public FormThirdPartyDevices(MonitorTreeView treeView)
        {
            this.treeView = treeView;
            InitializeComponent();
        }

        public void ProcessMonitorThirdPartyDeviceMessage(MonitorThirdPartyDeviceMessage msg)
        {
            ShowPairs(msg);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // The tree sets Name to the node's "ip:port" key.
            treeView.ThirdPartyFormClosed(Name);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // FormThirdPartyDevices
            // 
            Name = "FormThirdPartyDevices";
            Text = "3rd Party Device";
            ResumeLayout(false);
        }

        #endregion
    }
}
