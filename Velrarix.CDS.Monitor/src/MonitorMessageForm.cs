/*
 * Base for the settings, threads, third-party and device windows. A subclass passes a message to
 * ShowPairs from any thread, and the list is refilled on the window's thread with one row per
 * pair, name then value, in payload order.
 */
using Velrarix.CDS.MonitorMessages;

namespace Velrarix.CDS.Monitor
{
    /// <summary>
    /// Child window that lists the name/value pairs of the latest message it was given.
    /// </summary>
    public class MonitorMessageForm : Form
    {
        public MonitorMessageForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Messages arrive on socket threads, so the list is filled on the form's own thread.
        /// </summary>
        protected void ShowPairs(MonitorMessage message)
        {
            new DelegateInvoker<MonitorMessage>(this).Invoke(ListPairs, message);
        }

        private void ListPairs(MonitorMessage message)
        {
            // BeginUpdate and EndUpdate stop the list repainting after each row; when there are no
            // pairs, the list is left empty.
            listView.BeginUpdate();
            listView.Items.Clear();
            foreach (KeyValuePair<string, string> pair in message.Pairs)
            {
                listView.Items.Add(new ListViewItem([pair.Key, pair.Value]));
            }
            listView.EndUpdate();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            listView = new ListView();
            nameColumnHeader = new ColumnHeader();
            valueColumnHeader = new ColumnHeader();
            SuspendLayout();
            // 
            // listView
            // 
            listView.Columns.AddRange(new ColumnHeader[] { nameColumnHeader, valueColumnHeader });
            listView.Dock = DockStyle.Fill;
            listView.FullRowSelect = true;
            listView.Name = "listView";
            listView.TabIndex = 0;
            listView.View = View.Details;
            // 
            // nameColumnHeader
            // 
            nameColumnHeader.Text = "Name";
            nameColumnHeader.Width = 140;
            // 
            // valueColumnHeader
            // 
            valueColumnHeader.Text = "Value";
            valueColumnHeader.Width = 200;
            // 
            // MonitorMessageForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(360, 240);
            Controls.Add(listView);
            Name = "MonitorMessageForm";
            ResumeLayout(false);
        }

        #endregion

        private ListView listView;
        private ColumnHeader nameColumnHeader;
        private ColumnHeader valueColumnHeader;
    }
}
