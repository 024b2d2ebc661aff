/*
 * Tracks the connection state, the window title and a socket-connected flag, and raises
 * PropertyChanged from each setter so the form can refresh. Connected, NotConnected and Connecting
 * set the state, tell the model whether a connection attempt is running, and set the title last.
 * Connect, Disconnect, CancelConnecting and BeginReceive each send one SocketCommand to every
 * handler in a list built by SocketHandlerFactory. Connect rebuilds that list after reloading the
 * preferences. TreeViewDelegate is created empty, and the form fills it in.
 */
using System.ComponentModel;

namespace Velrarix.CDS.Monitor
{
    public class FormMainViewModel : INotifyPropertyChanged
    {
        private readonly IFormMainModel model;
        private bool isSocketConnected;
        private string title;
        private ConnectionState status;
        private readonly TreeViewDelegate treeViewDelegate;

        public event PropertyChangedEventHandler? PropertyChanged;

        public TreeViewDelegate TreeViewDelegate
        {
            get { return treeViewDelegate; }
        }

        public ConnectionState ConnectionState
        {
            get { return status; }
            set
            {
                // The event is raised even when the value does not change.
                status = value;
                OnPropertyChanged("ConnectionState");
            }
        }

        public MonitorPrefs MonitorPreferences
        {
            get { return model.MonitorPreferences; }
        }

        public void CopyMonitorPreferences(MonitorPrefs monitorPrefs)
        {
            // Copying into the existing object keeps references held elsewhere, such as the
            // dialog's Data, pointing at the same preferences before they are saved.
            model.MonitorPreferences.Copy(monitorPrefs);
            model.MonitorPreferences.WriteSettings();
        }

        public bool IsSocketConnected
        {
            get { return isSocketConnected; }
            set
            {
                isSocketConnected = value;
                OnPropertyChanged("IsSocketConnected");
            }
        }

        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                OnPropertyChanged("Title");
            }
        }

        public void Connected()
        {
            this.ConnectionState = ConnectionState.Connected;
            // Assigning the field directly raises no IsSocketConnected event, so the only events
            // are ConnectionState and then Title.
            this.isSocketConnected = true;
            NotAttemptingToConnect();
            // Title is set last, so a listener handling the Title event already sees the new
            // state.
            Title = "iCDS Monitor: Connected.";
        }

        public void NotConnected()
        {
            this.ConnectionState = ConnectionState.Disconnected;
            NotAttemptingToConnect();
            Title = "iCDS Monitor: Not Connected.";
        }

        public void Connecting()
        {
            this.ConnectionState = ConnectionState.Connecting;
            AttemptingToConnect();
            Title = "iCDS Monitor: Connecting...";
        }

        public FormMainViewModel(IFormMainModel model)
        {
            this.model = model;
            treeViewDelegate = new TreeViewDelegate();

            // Building the handlers here means socketHandlers is never null when a command is sent
            // before the first Connect.
            InitialiseSocketManager();
        }

        public void ExecuteSocketCommand(SocketCommandKey key)
        {
            // Commands run in list order, one new SocketCommand per handler.
            foreach (SocketHandler socketHandler in socketHandlers)
            {
                new SocketCommand(socketHandler, key).Execute();
            }
        }

        public void Connect()
        {
            // State goes to Connecting first so the UI updates at once, then the saved preferences
            // are reloaded and the handlers rebuilt from them before the Connect command goes out.
            Connecting();
            model.LoadMonitorPreferences();
            InitialiseSocketManager();
            ExecuteSocketCommand(SocketCommandKey.Connect);
        }

        public void Disconnect()
        {
            // The state and title switch to Not Connected before the Disconnect command is sent to
            // the handlers.
            IsSocketConnected = false;
            NotConnected();
            ExecuteSocketCommand(SocketCommandKey.Disconnect);
        }

        public void CancelConnecting()
        {
            NotConnected();
            ExecuteSocketCommand(SocketCommandKey.CancelConnecting);
        }

        public void BeginReceive()
        {
            ExecuteSocketCommand(SocketCommandKey.BeginReceive);
        }

        public bool IsConnecting()
        {
            return model.IsConnecting();
        }

        private void InitialiseSocketManager()
        {
            // Each call replaces the whole list, so handlers from an earlier connection no longer
            // receive commands.
            socketHandlers = new List<SocketHandler>();
            socketHandlers.AddRange(new SocketHandlerFactory(model, this).Create());
        }

        private void AttemptingToConnect()
        {
            model.AttemptingToConnect();
        }

        private void NotAttemptingToConnect()
        {
            model.NotAttemptingToConnect();
        }

        private List<SocketHandler> socketHandlers;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscribers, the null-conditional call does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
