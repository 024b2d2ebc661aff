/*
 * Shows a monitored server as a tree with three top-level branches: a server node holding Settings
 * and Threads, a Devices branch and a 3rd Party Devices branch. Incoming monitor messages are
 * routed to handlers that add, update or remove child nodes. Nodes keep message data in Tag and
 * their MDI form, if any, in MdiChildWindow. Device forms are built hidden when their node is
 * added and shown on double-click. Settings, threads and third-party forms are built on
 * double-click from the stored Tag and detached again through the form-closed callbacks. A
 * one-second timer refreshes the Devices count, while the third-party count is rewritten on each
 * add and remove.
 */
namespace Velrarix.CDS.Monitor
{
    using Velrarix.CDS.MonitorMessages;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;

    public class MonitorTreeView : TreeView
    {
        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(
           IntPtr hWnd, Int32 msg, IntPtr wp, IntPtr lp);

        /// <summary>
        /// Maps each device node's "ip:port" key to its node, so updates and event messages find
        /// the node without a tree search. AddDevice, RemoveDevice and RemoveAll keep it in step
        /// with the Devices branch; third-party devices have no such map.
        /// </summary>
        private readonly Dictionary<string, TreeNode> m_DeviceNodes = new Dictionary<string, TreeNode>();
        private MonitorTreeNode m_iCDSRootNode = null;
        private const string ICDS_ROOT_NODE_NAME = "iCDS Server";

        private const string ICDS_SETTINGS_NODE_NAME = "Settings";

        private const string ICDS_THREADS_NODE_NAME = "Threads";

        private readonly MonitorTreeNode m_DeviceRootNode = null;
        private const string DEVICE_ROOT_NODE_NAME = "Devices";

        private readonly MonitorTreeNode m_ThirdPartyDevicesRootNode = null;
        private const string THIRD_PARTY_DEVICES_ROOT_NODE_NAME = "3rd Party Devices";

        private readonly MonitorTreeNode m_SettingsNode = null;

        private readonly MonitorTreeNode m_ThreadsNode = null;

        /// <summary>
        /// TV_FIRST (0x1100) plus 44 is the tree-view message that sets extended styles: its wParam
        /// is a mask of the styles to change and its lParam their new values.
        /// </summary>
        private const Int32 TVM_SETEXTENDEDSTYLE = 0x1100 + 44;

        /// <summary>
        /// Extended style that makes the native tree view paint through an off-screen buffer, which
        /// reduces flicker when captions change often.
        /// </summary>
        private const Int32 TVS_EX_DOUBLEBUFFER = 0x0004;

        private FormMain m_MainWindow = null;

        /// <summary>
        /// Thread-pool timer that drives the Devices count refresh; it is null before
        /// StartDeviceNodesUpdateTimer and after StopDeviceNodesUpdateTimer.
        /// </summary>
        private System.Threading.Timer m_DeviceNodesCountTimer;

        /// <summary>
        /// Constructor
        /// </summary>
        public MonitorTreeView()
            :
            base()
        {
            InitializeComponent();

            // The server node and its two children stay for the control's lifetime: RemoveAll
            // clears their forms and Tag but never removes them from the tree.
            m_iCDSRootNode            = new MonitorTreeNode(ICDS_ROOT_NODE_NAME); m_iCDSRootNode.Name        = "icds";
            m_SettingsNode      = new MonitorTreeNode(ICDS_SETTINGS_NODE_NAME); m_SettingsNode.Name  = "icds_settings";
            m_ThreadsNode       = new MonitorTreeNode(ICDS_THREADS_NODE_NAME); m_ThreadsNode.Name  = "icds_threads";
            Nodes.Add(m_iCDSRootNode);
            m_iCDSRootNode.Nodes.Add(m_SettingsNode);
            m_iCDSRootNode.Nodes.Add(m_ThreadsNode);

            // Both branch captions start at zero, and their "(n)" suffix is rewritten as children
            // come and go.
            m_DeviceRootNode          = new MonitorTreeNode("Devices (0)");  m_DeviceRootNode.Name          = "devices";
            m_ThirdPartyDevicesRootNode = new MonitorTreeNode("3rd Party Devices (0)"); m_ThirdPartyDevicesRootNode.Name = "thirdpartydevices";

            Nodes.Add(m_DeviceRootNode);
            Nodes.Add(m_ThirdPartyDevicesRootNode);
        }

        /// <summary>
        /// OnHandleCreated
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleCreated(EventArgs e)
        {
            // Passing the flag as both mask and value turns on double-buffering alone and leaves
            // the other extended styles unchanged. It is sent on every handle creation because a
            // recreated native window starts without it.
            SendMessage(this.Handle, TVM_SETEXTENDEDSTYLE,
                  (IntPtr)TVS_EX_DOUBLEBUFFER, (IntPtr)TVS_EX_DOUBLEBUFFER);

            base.OnHandleCreated(e);
        }

        /// <summary>
        /// Start timer to update device nodes count on the screen.
        /// </summary>
        public void StartDeviceNodesUpdateTimer()
        {
            // A due time of 0 runs the first refresh at once, then every 1000 ms. The callback
            // runs on a pool thread and goes through a DelegateInvoker bound to this control
            // rather than touching the tree directly.
            m_DeviceNodesCountTimer = new System.Threading.Timer(OnDeviceNodesCountTimeout, null, 0, 1000);
        }

        /// <summary>
        /// Stop timer
        /// </summary>
        public void StopDeviceNodesUpdateTimer()
        {
            // Calling this when the timer was never started or is already stopped does nothing.
            if (m_DeviceNodesCountTimer != null)
            {
                m_DeviceNodesCountTimer.Dispose();
                m_DeviceNodesCountTimer = null;
            }
        }

        /// <summary>
        /// Remove all nodes and close their mdi children
        /// </summary>
        public void RemoveAll()
        {
            // Forms are closed and detached before any node is cleared, so no node keeps a closed
            // form. Clearing Tag means a double-click on Settings or Threads opens nothing until a
            // new message arrives.
            if (m_SettingsNode.MdiChildWindow != null)
            {
                m_SettingsNode.MdiChildWindow.Close();
                m_SettingsNode.MdiChildWindow = null;
            }
            m_SettingsNode.Tag = null;

            if (m_ThreadsNode.MdiChildWindow != null)
            {
                m_ThreadsNode.MdiChildWindow.Close();
                m_ThreadsNode.MdiChildWindow = null;
            }
            m_ThreadsNode.Tag = null;

            foreach (MonitorTreeNode node in m_DeviceRootNode.Nodes)
            {
                if (node.MdiChildWindow != null)
                {
                    node.MdiChildWindow.Close();
                    node.MdiChildWindow = null;
                }
            }

            foreach (MonitorTreeNode node in m_ThirdPartyDevicesRootNode.Nodes)
            {
                if (node.MdiChildWindow != null)
                {
                    node.MdiChildWindow.Close();
                    node.MdiChildWindow = null;
                }
            }

            // The map is cleared together with the Devices branch, so a later add for the same
            // "ip:port" is not skipped by AddDevice's duplicate check.
            m_DeviceRootNode.Nodes.Clear();
            m_DeviceNodes.Clear();
            m_DeviceRootNode.Text = "Devices (0)";

            m_ThirdPartyDevicesRootNode.Nodes.Clear();
            m_ThirdPartyDevicesRootNode.Text = "3rd Party Devices (0)";
        }

        /// <summary>
        /// MainWindow
        /// </summary>
        public FormMain MainWindow
        {
            // Must be set before any form is opened, since every form created here takes it as
            // MdiParent.
            get { return m_MainWindow; }
            set { m_MainWindow = value; }
        }

        public void ProcessMonitorEventMessage(MonitorEventMessage msg)
        {
            // Hands DoMonitorEventMessage to a DelegateInvoker bound to this control instead of
            // calling it directly, as the timer callback does.
            var invoker = new DelegateInvoker<MonitorEventMessage>(this);
            invoker.Invoke(DoMonitorEventMessage, msg);
        }

        public void DoMonitorEventMessage(MonitorEventMessage msg)
        {
            try
            {
                // Endpoint must equal the node's "ip:port" key. For an unknown endpoint the
                // dictionary indexer throws KeyNotFoundException, which the catch below logs, so
                // the event is dropped. The event reaches only an existing FormDeviceInfo, whether
                // that form is shown or still hidden.
                MonitorTreeNode node = m_DeviceNodes[msg.Endpoint] as MonitorTreeNode;
                if (node != null && node.MdiChildWindow != null)
                {
                    FormDeviceInfo formDeviceInfo = node.MdiChildWindow as FormDeviceInfo;
                    if (formDeviceInfo != null)
                    {
                        formDeviceInfo.ProcessMonitorEventMessage(msg);
                    }
                }
            }
            catch (Exception ex)
            {
                CdsLogger.Log(ex);
            }
        }

        /// <summary>
        /// Called by timer to update device nodes count on the screen
        /// </summary>
        private void OnDeviceNodesCountTimeout(object state)
        {
            var invoker = new DelegateInvoker(this);
            invoker.Invoke(UpdateDeviceNodesCount);
        }

        /// <summary>
        /// Update device nodes count in the tree
        /// </summary>
        private void UpdateDeviceNodesCount()
        {
            // Reads the live child count, so three device nodes give "Devices (3)". AddDevice
            // leaves the caption alone and relies on this refresh.
            m_DeviceRootNode.Text = string.Format("Devices ({0})", m_DeviceRootNode.Nodes.Count);
        }

        /// <summary>
        /// Process iCDS settings mesages
        /// </summary>
        /// <param name="msg"></param>
        public void ProcessiCDSSettingsMessage(MonitorSettingsMessage msg)
        {
            m_SettingsNode.Tag = msg; // Store latest message data in node's tag

            // Only an open settings form is refreshed here; otherwise the stored Tag supplies
            // SettingsNode_DoubleClick later.
            FormSettings formSettings = m_SettingsNode.MdiChildWindow as FormSettings;
            if (formSettings != null)
            {
                formSettings.ProcessMonitorSettingsMessage(msg);
            }
        }

        /// <summary>
        /// If user double clicks iCDS Settings Node in tree and its form does not exists on screen - show it.
        /// </summary>
        /// <param name="settingsNode"></param>
        public void SettingsNode_DoubleClick(MonitorTreeNode settingsNode)
        {
            // Opens at most one form per node, and only after a settings message has arrived. The
            // stored message is applied before Show, so the form appears already filled.
            if (settingsNode.MdiChildWindow == null && m_SettingsNode.Tag != null)
            {
                FormSettings formSettings = new FormSettings(this);
                settingsNode.MdiChildWindow = formSettings;
                formSettings.MdiParent = m_MainWindow;
                formSettings.ProcessMonitorSettingsMessage(m_SettingsNode.Tag as MonitorSettingsMessage);
                formSettings.Show();
            }
        }

        /// <summary>
        /// Callback from Settings Form - it is closed
        /// </summary>
        public void SettingsFormClosed()
        {
            if (m_SettingsNode != null)
            {
                // Clearing the reference lets the next double-click build a fresh form.
                m_SettingsNode.MdiChildWindow = null;
            }
        }

        public void ProcessiCDSThreadsMessage(MonitorThreadsMessage msg)
        {
            m_ThreadsNode.Tag = msg; // Store latest message data in node's tag

            FormThreads formThreads = m_ThreadsNode.MdiChildWindow as FormThreads;
            if (formThreads != null)
            {
                formThreads.ProcessMonitorThreadsMessage(msg);
            }
        }

        public void ThreadsNode_DoubleClick(MonitorTreeNode threadsNode)
        {
            // Same rule as for settings: one form at a time, and only once a threads message is
            // stored.
            if (threadsNode.MdiChildWindow == null && m_ThreadsNode.Tag != null)
            {
                FormThreads formThreads = new FormThreads(this);

                threadsNode.MdiChildWindow = formThreads;
                formThreads.MdiParent = m_MainWindow;
                formThreads.ProcessMonitorThreadsMessage(m_ThreadsNode.Tag as MonitorThreadsMessage);
                formThreads.Show();
            }
        }

        public void ThreadsFormClosed()
        {
            if (m_ThreadsNode != null)
            {
                // Lets the next double-click on Threads open a new form.
                m_ThreadsNode.MdiChildWindow = null;
            }
        }

        /// <summary>
        /// Device messages
        /// </summary>
        /// <param name="msg"></param>
        public void ProcessDeviceMessage(MonitorDeviceMessage msg)
        {
            // MessageProcessor receives the three handlers and the invoker; which handler runs for
            // msg is decided there, not here.
            var messageProcessorParameters = new MessageProcessorParameters<MonitorDeviceMessage>();
            messageProcessorParameters.Add    = this.AddDevice;
            messageProcessorParameters.Remove = this.RemoveDevice;
            messageProcessorParameters.Update = this.UpdateDevice;

            var invoker = new DelegateInvoker<MonitorDeviceMessage>(this);
            var messageProcessor = new MessageProcessor<MonitorDeviceMessage>(messageProcessorParameters, invoker);
            messageProcessor.Process(msg);
        }

        /// <summary>
        ///  Double click on device node - show/hide it's form.
        /// </summary>
        /// <param name="deviceNode"></param>
        public void DeviceNode_DoubleClick(MonitorTreeNode deviceNode)
        {
            // The form already exists from AddDevice. This only titles it, lifts the layout
            // suspension AddDevice left on it, and shows it.
            if (deviceNode.MdiChildWindow is FormDeviceInfo formDeviceInfo)
            {
                formDeviceInfo.Text = "Device - " + deviceNode.Name;
                formDeviceInfo.ResumeLayout();
                formDeviceInfo.Show();
            }
        }

        private void UpdateDevice(MonitorDeviceMessage msg)
        {
            string ipPort = IpPort(msg);
            try
            {
                // The indexer throws for an unknown key, and the catch below logs it. A node whose
                // form is null keeps its earlier Tag, because the store happens only inside this
                // branch.
                if (m_DeviceNodes[ipPort] is MonitorTreeNode node && node.MdiChildWindow != null)
                {
                    node.Tag = msg; // Store latest message data in node's tag

                    if (node.MdiChildWindow is FormDeviceInfo formDeviceInfo)
                    {
                        formDeviceInfo.ProcessMonitorDeviceMessage(msg);
                    }
                }
            }
            catch (Exception ex)
            {
                CdsLogger.Log(ex);
            }
        }

        private void AddDevice(MonitorDeviceMessage msg)
        {
            string ipPort = IpPort(msg);
            // A second add for a listed "ip:port" is ignored, as for third-party devices.
            if (m_DeviceNodes.ContainsKey(ipPort))
            {
                return;
            }
            // Tree layout is suspended while the node is inserted and its form prepared, then
            // resumed once at the end.
            SuspendLayout();
            MonitorTreeNode node = new MonitorTreeNode(ipPort);
            node.Name = ipPort;
            node.Tag  = msg;

            m_DeviceRootNode.Nodes.Add(node);
            m_DeviceNodes.Add(ipPort, node);

            // The form is created and filled now but not shown. Its own layout stays suspended
            // until DeviceNode_DoubleClick resumes it.
            FormDeviceInfo formDeviceInfo = new FormDeviceInfo();
            node.MdiChildWindow = formDeviceInfo;
            formDeviceInfo.SuspendLayout();
            formDeviceInfo.MdiParent = m_MainWindow;
            formDeviceInfo.ProcessMonitorDeviceMessage(msg);
            ResumeLayout();
        }

        private static string IpPort(MonitorDeviceMessage monitorDeviceMessage)
        {
            return IpPort(monitorDeviceMessage.IPAddress, monitorDeviceMessage.Port);
        }

        private static string IpPort(string ip, string portNumber)
        {
            return ip + ":" + portNumber;
        }

        private static string IpPort(MonitorThirdPartyDeviceMessage monitorThirdPartyDeviceMessage)
        {
            return IpPort(monitorThirdPartyDeviceMessage.IPAddress, monitorThirdPartyDeviceMessage.Port);
        }

        private void RemoveDevice(MonitorDeviceMessage msg)
        {
            string ipPort = IpPort(msg);
            // Find matches on Name, which AddDevice set to the same "ip:port" key, and only the
            // first match is removed. The caption is recounted afterwards, so removing one of four
            // devices gives "Devices (3)".
            var nodes     = m_DeviceRootNode.Nodes.Find(ipPort, true);
            if (nodes.Length > 0)
            {
                MonitorTreeNode node = nodes[0] as MonitorTreeNode;
                if (node != null && node.MdiChildWindow != null)
                {
                    node.MdiChildWindow.Close();
                }
                node.Tag = null; // cleanup
                m_DeviceRootNode.Nodes.Remove(nodes[0]);
                m_DeviceRootNode.Text = DeviceRootNodeText();
                m_DeviceNodes.Remove(ipPort);
            }
        }

        private string DeviceRootNodeText()
        {
            // For example, two remaining device nodes give "Devices (2)".
            return new StringBuilder(MonitorTreeView.DEVICE_ROOT_NODE_NAME)
                .Append(" (")
                .Append(m_DeviceRootNode.Nodes.Count)
                .Append(")")
                .ToString();
        }

        /// <summary>
        /// Third Party Device messages
        /// </summary>
        /// <param name="msg"></param>
        public void ProcessThirdPartyDeviceMessage(MonitorThirdPartyDeviceMessage msg)
        {
            // Same dispatch as ProcessDeviceMessage, using the third-party handlers.
            var messageProcessorParameters = new MessageProcessorParameters<MonitorThirdPartyDeviceMessage>();
            messageProcessorParameters.Add    = this.AddThirdPartyDevice;
            messageProcessorParameters.Remove = this.RemoveThirdPartyDevice;
            messageProcessorParameters.Update = this.UpdateThirdPartyDevice;

            var invoker = new DelegateInvoker<MonitorThirdPartyDeviceMessage>(this);
            var messageProcessor = new MessageProcessor<MonitorThirdPartyDeviceMessage>(messageProcessorParameters, invoker);
            messageProcessor.Process(msg);
        }

        public void ThirdPartyDeviceNode_DoubleClick(MonitorTreeNode thirdPartyDeviceNode)
        {
            // A third-party form is built only on double-click, from the node's latest Tag. The
            // form takes the node's "ip:port" as its Name, the same key ThirdPartyFormClosed
            // searches for.
            if (thirdPartyDeviceNode.MdiChildWindow == null)
            {
                FormThirdPartyDevices formThirdPartyDevices = new FormThirdPartyDevices(this);

                thirdPartyDeviceNode.MdiChildWindow = formThirdPartyDevices;
                formThirdPartyDevices.MdiParent = m_MainWindow;
                formThirdPartyDevices.ProcessMonitorThirdPartyDeviceMessage(thirdPartyDeviceNode.Tag as MonitorThirdPartyDeviceMessage);

                formThirdPartyDevices.Text = "3rd Party Device - " + thirdPartyDeviceNode.Name;
                formThirdPartyDevices.Name = thirdPartyDeviceNode.Name;

                formThirdPartyDevices.Show();
            }
        }

        /// <summary>
        /// Callback from Third Party Devices Form - it is closed
        /// </summary>
        /// <param name="key"></param>
        public void ThirdPartyFormClosed(string key)
        {
            // Detaches the form so a later double-click opens a new one; an unknown key does
            // nothing.
            TreeNode[] nodes = m_ThirdPartyDevicesRootNode.Nodes.Find(key, true);
            if (nodes.Length > 0)
            {
                MonitorTreeNode node = nodes[0] as MonitorTreeNode;
                if (node != null)
                {
                    node.MdiChildWindow = null;
                }
            }
        }

        private void UpdateThirdPartyDevice(MonitorThirdPartyDeviceMessage msg)
        {
            string ipPort = IpPort(msg);
            // Updates for an "ip:port" not in the branch are dropped.
            TreeNode[] nodes = m_ThirdPartyDevicesRootNode.Nodes.Find(ipPort, true);
            if (nodes.Length > 0)
            {
                MonitorTreeNode node = nodes[0] as MonitorTreeNode;
                // Tag is kept current while no form is open, so a form opened later shows it.
                if (node != null)
                {
                    node.Tag = msg; // Store latest message data in node's tag

                    FormThirdPartyDevices formThirdPartyDevices = node.MdiChildWindow as FormThirdPartyDevices;
                    if (formThirdPartyDevices != null)
                    {
                        formThirdPartyDevices.ProcessMonitorThirdPartyDeviceMessage(msg);
                    }
                }
            }
        }

        ///<summary>
        ///Returns whether the specified TreeNodeCollection contains a node with the specified name.
        ///</summary>
        private static bool ContainsName(TreeNodeCollection collection, TreeNode node)
        {
            // Linear scan by Name; this is the only duplicate check for third-party devices, since
            // they have no dictionary.
            foreach (TreeNode value in collection)
            {
                if (value.Name == node.Name)
                {
                    return true;
                }
            }
            return false;
        }

        private void AddThirdPartyDevice(MonitorThirdPartyDeviceMessage msg)
        {
            string ipPort = IpPort(msg);
            MonitorTreeNode node = new MonitorTreeNode(ipPort);
            node.Name = ipPort;
            node.Tag  = msg;

            // The node is built before this check and is discarded if its name is already listed.
            // The caption changes only when a node is really added, so a second device gives "3rd
            // Party Devices (2)".
            if (!ContainsName(m_ThirdPartyDevicesRootNode.Nodes, node))
            {
                m_ThirdPartyDevicesRootNode.Nodes.Add(node);
                m_ThirdPartyDevicesRootNode.Text = "3rd Party Devices (" + 
                    m_ThirdPartyDevicesRootNode.Nodes.Count.ToString() + ")";
            }
        }

        private void RemoveThirdPartyDevice(MonitorThirdPartyDeviceMessage msg)
        {
            string ipPort = IpPort(msg);
            // Works like RemoveDevice but has no dictionary to update. Only the first Find match
            // is removed, and the caption is recounted afterwards.
            var nodes     = m_ThirdPartyDevicesRootNode.Nodes.Find(ipPort, true);
            if (nodes.Length > 0)
            {
                if (nodes[0] is MonitorTreeNode node)
                {
                    if (node.MdiChildWindow != null)
                    {
                        node.MdiChildWindow.Close();
                    }
                    node.Tag = null; // cleanup
                    m_ThirdPartyDevicesRootNode.Nodes.Remove(nodes[0]);
                    m_ThirdPartyDevicesRootNode.Text = ThirdPartyDevicesRootNodeText();
                }
            }
        }

        private string ThirdPartyDevicesRootNodeText()
        {
            // With no nodes left this gives "3rd Party Devices (0)", the same text the constructor
            // sets.
            return new StringBuilder(THIRD_PARTY_DEVICES_ROOT_NODE_NAME)
                .Append(" (")
                .Append(m_ThirdPartyDevicesRootNode.Nodes.Count)
                .Append(")")
                .ToString();
        }

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MonitorTreeView
            // 
            this.LineColor = System.Drawing.Color.Black;
            this.ResumeLayout(false);

        }
        #endregion
    }
}
