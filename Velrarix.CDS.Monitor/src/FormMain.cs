/*
 * Hosts a tree view beside an MDI area and keeps both in step with a FormMainViewModel that owns
 * the connection. The constructor builds the view model, binds the window title to its Title
 * property and fills the view model's TreeViewDelegate with callbacks that pass each incoming
 * message type to the matching tree-view method. Every PropertyChanged from the view model is
 * moved onto the form's thread, where it rereads the title and toggles the Connect/Disconnect menu
 * items and the tree's update timer. Double-clicking a node lets the tree open its window, then
 * brings that MDI child to the front.
 */
using Velrarix.CDS.MonitorMessages;

namespace Velrarix.CDS.Monitor
{
    public partial class FormMain : Form
    {
        private readonly FormMainViewModel formMainViewModel;

        public FormMain()
        {
            // The view model has to exist before the binding and delegate setup below use it; its
            // constructor already builds an initial set of socket handlers.
            formMainViewModel = new FormMainViewModel(new FormMainModel());
            InitializeComponent();
            // Set after InitializeComponent because the designer code assigns null to MainWindow.
            treeView1.MainWindow = this;
            DataBindFormTitle();
            // InitialiseViewModel calls NotConnected before subscribing, so the starting
            // Disconnected state does not run ViewModelPropertyChanged.
            InitialiseViewModel();
        }

        private void DataBindFormTitle()
        {
            // Clearing first keeps this callable more than once, since a second binding to "Text"
            // would otherwise clash with the first.
            DataBindings.Clear();
            DataBindings.Add("Text", formMainViewModel, "Title", true, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void InitialiseViewModel()
        {
            formMainViewModel.NotConnected();
            formMainViewModel.PropertyChanged += ViewModelPropertyChanged;
            // Each callback forwards one message type to its tree-view method, so new message
            // kinds need both a delegate slot here and a handler on the tree.
            formMainViewModel.TreeViewDelegate.MonitorEventMessage =
                (MonitorEventMessage monitorEventMessage) =>
                {
                    treeView1.ProcessMonitorEventMessage(monitorEventMessage);
                };
            formMainViewModel.TreeViewDelegate.MonitorSettingsMessage =
                (MonitorSettingsMessage monitorSettingsMessage) =>
                {
                    treeView1.ProcessiCDSSettingsMessage(monitorSettingsMessage);
                };
            formMainViewModel.TreeViewDelegate.MonitorDeviceMessage =
                (MonitorDeviceMessage monitorDeviceMessage) =>
                {
                    treeView1.ProcessDeviceMessage(monitorDeviceMessage);
                };
            formMainViewModel.TreeViewDelegate.MonitorThirdPartyDeviceMessage =
                (MonitorThirdPartyDeviceMessage monitorThirdPartyDeviceMessage) =>
                {
                    treeView1.ProcessThirdPartyDeviceMessage(monitorThirdPartyDeviceMessage);
                };
            formMainViewModel.TreeViewDelegate.MonitorThreadsMessage =
                (MonitorThreadsMessage monitorThreadsMessage) =>
                {
                    treeView1.ProcessiCDSThreadsMessage(monitorThreadsMessage);
                };
        }

        private void ViewModelPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Socket threads raise these too, and Mono's binding does not follow PropertyChanged, so
            // the handler runs on the form's thread and reads the title again.
            if (InvokeRequired)
            {
                // BeginInvoke queues the same sender and arguments on the form's thread without
                // blocking the raising thread, and the method re-enters through the branch below.
                BeginInvoke(new System.ComponentModel.PropertyChangedEventHandler(ViewModelPropertyChanged), sender, e);
                return;
            }
            // The "Text" binding exists because DataBindFormTitle added it in the constructor.
            DataBindings["Text"].ReadValue();

            // The Connecting state matches neither branch, so both menu items keep their previous
            // settings until Connected or Disconnected arrives.
            if (formMainViewModel.ConnectionState == ConnectionState.Connected)
            {
                connectToolStripMenuItem.Enabled = false;
                disconnectToolStripMenuItem.Enabled = true;

                treeView1.StartDeviceNodesUpdateTimer();
            }

            if (formMainViewModel.ConnectionState == ConnectionState.Disconnected)
            {
                // This runs on every property event while Disconnected, not just on the change;
                // NotConnected raises ConnectionState and then Title, so RemoveAll and
                // StopDeviceNodesUpdateTimer each run twice.
                treeView1.RemoveAll();
                connectToolStripMenuItem.Enabled = true;
                disconnectToolStripMenuItem.Enabled = false;

                treeView1.StopDeviceNodesUpdateTimer();
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Running after base.OnShown means the dialog opens once the main window is already on
            // screen.
            OpenConnectionDialog();
        }

        private void OpenConnectionDialog()
        {
            using ServerDlg dlg = new ServerDlg();
            // The dialog is given the model's own preferences object, and the edited data is
            // copied back only when the user presses OK.
            dlg.Data = formMainViewModel.MonitorPreferences;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Preferences are copied and written to settings before Connect, which reloads
                // them from the model.
                formMainViewModel.CopyMonitorPreferences(dlg.Data as MonitorPrefs);
                formMainViewModel.Connect();
            }
        }

        private void FileMenuExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void connectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The model's connecting flag stops a second dialog while a connection attempt is
            // still running.
            if (!formMainViewModel.IsConnecting())
            {
                OpenConnectionDialog();
            }
        }

        private void disconnectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            formMainViewModel.Disconnect();
        }

        private void treeView1_DoubleClick(object sender, System.EventArgs e)
        {
            MonitorTreeNode monitorTreeNode = (sender as MonitorTreeView).SelectedNode as MonitorTreeNode;
            if (monitorTreeNode == null)
            {
                return;
            }
            // These are separate ifs, not else-ifs, so a node that matches more than one test runs
            // every matching handler.
            if (monitorTreeNode.Name == "icds_settings")
            {
                treeView1.SettingsNode_DoubleClick(monitorTreeNode);
                BringToFront<FormSettings>(monitorTreeNode);
            }
            if (monitorTreeNode.Name == "icds_threads")
            {
                treeView1.ThreadsNode_DoubleClick(monitorTreeNode);
                BringToFront<FormThreads>(monitorTreeNode);
            }
            if (monitorTreeNode.Tag is MonitorDeviceMessage)
            {
                treeView1.DeviceNode_DoubleClick(monitorTreeNode);
                BringToFront<FormDeviceInfo>(monitorTreeNode);
            }
            if (monitorTreeNode.Tag is MonitorThirdPartyDeviceMessage)
            {
                treeView1.ThirdPartyDeviceNode_DoubleClick(monitorTreeNode);
                BringToFront<FormThirdPartyDevices>(monitorTreeNode);
            }
        }

        /// <summary>
        /// Brings the node's MDI child forward only if it is of the expected form type; a null or
        /// differently typed window is left alone.
        /// </summary>
        private static void BringToFront<T>(MonitorTreeNode monitorTreeNode) where T : Form
        {
            if (monitorTreeNode.MdiChildWindow is T monitorTreeNodeMdiChildWindow)
            {
                monitorTreeNodeMdiChildWindow.BringToFront();
            }
        }

        private void verticalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.TileVertical);
        }

        private void horizontalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.TileHorizontal);
        }

        private void cascadeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.Cascade);
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using AboutBox aboutBox = new AboutBox();
            aboutBox.ShowDialog();
        }
    }
}
