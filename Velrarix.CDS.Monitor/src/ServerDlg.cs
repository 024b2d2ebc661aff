using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Velrarix.CDS.Monitor.Code.Logic;
using Velrarix.CDS.Monitor.Data;

namespace Velrarix.CDS.Monitor
{
    /// <summary>
    /// Dialog for the server IPv4 address, IPv6 address and port, bound through a BindingSource to
    /// a copy of MonitorPrefs.
    /// </summary>
    public class ServerDlg : Form
    {
        /// <summary>
        /// Delegate method to specify what validation to use for a control. 
        /// Common validation constraints extracted to allow individual validations 
        /// to specify just the constraint specific to the control, i.e. validate IPv4, validate port number.
        /// </summary>
        /// <param name="textBox">Control to validate.</param>
        /// <param name="e">Arguments for cancellation of control validation.</param>
        delegate void ValidateControl(Control textBox, CancelEventArgs e);
        public ServerDlg()
        {
            // Until Data is assigned, the binding source holds only the MonitorPrefs type from the
            // designer, so the boxes are not bound to values yet.
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets data backing this dialogue.
        /// </summary>
        /// <value>The preferences to interact with for the dialogue.</value>
        /// <remarks>
        /// The dialogue edits a copy of the preferences passed in.
        /// </remarks>
        public object Data
        {
            // Returns the edited clone rather than the object assigned, so callers must read Data
            // back after OK to pick up changes.
            get => iCDSMonitorPrefsBindingSource.DataSource;
            // Only a MonitorPrefs may be assigned. The binding source holds a clone, so edits in
            // the dialog never reach the caller's object, and Cancel leaves it unchanged.
            set => iCDSMonitorPrefsBindingSource.DataSource = (value as MonitorPrefs)!.Clone();
        }

        /// <summary>
        /// Validate that the value in tb_IPAddress is a valid Ipv4 address.
        /// Sets <see cref="SetError"/> if the value in <see cref="tb_IPAddress"/> is incorrect otherwise <see cref="Reset"/>.
        /// </summary>
        void tb_IPAddress_Validating(object sender, CancelEventArgs e)
        {
            OnValidating(sender, e, ValidateIp4Address);
        }

        /// <summary>
        /// Validate that the value in tb_Ipv6 is a valid Ipv6 address.
        /// Sets <see cref="SetError"/> if the value in <see cref="tb_Ipv6"/> is incorrect otherwise <see cref="Reset"/>.
        /// </summary>
        void tb_Ipv6Address_Validating(object sender, CancelEventArgs e)
        {
            OnValidating(sender, e, ValidateIp6Address);
        }
        
        /// <summary>
        /// Try and determine if a string represents an IPv6 address. 
        /// If the value cannot be converted into an IPv6 address set invalid state on <paramref name="textbox"/>, otherwise clear invalid state.
        /// </summary>
        /// <param name="textbox">Control holding the string to try and convert to an Ipv6Address.</param>
        /// <param name="e">Arguments for cancellation of control validation.</param>
        private void ValidateIp6Address(Control textbox, CancelEventArgs e)
        {
            // This is an instance method while its IPv4 counterpart is static. Both fit the
            // ValidateControl delegate.
            SetTextBox(IsValidIpv6(textbox.Text), textbox, e);
        }

        /// <summary>
        /// Try and determine if a string represents an IPv4 address. 
        /// If the value cannot be converted into an IPv4 address set invalid state on <paramref name="textBox"/>, otherwise clear invalid state.
        /// </summary>
        /// <param name="textBox">Control holding the string to try and convert to a IPv4Address.</param>
        /// <param name="e">Arguments for cancellation of control validation.</param>
        private static void ValidateIp4Address(Control textBox, CancelEventArgs e)
        {
            // Empty text counts as valid here. The rule that at least one address is given is
            // applied only when OK is clicked.
            SetTextBox(IsValidIpv4(textBox.Text), textBox, e);
        }

        /// <summary>
        /// Method to determine if a string containing a port number can be converted to an Int32 from 0 to 65535. 
        /// If value cannot be converted set the invalid state on <paramref name="textBox"/> otherwise clear invalid state.
        /// </summary>
        /// <param name="textBox">Control holding the port to try convert to Int32.</param>
        /// <param name="e">CancelEventsArgs to use to cancel validation.</param>
        private static void ValidatePortNumber(Control textBox, CancelEventArgs e)
        {
            // int.TryParse fails on empty text, so unlike the address boxes the port cannot be
            // left blank.
            SetTextBox(int.TryParse(textBox.Text, out int port) && port >= IPEndPoint.MinPort && port <= IPEndPoint.MaxPort, textBox, e);
        }

        /// <summary>
        /// Determine if string represents an IPv4 address.
        /// </summary>
        /// <param name="ipAddress">String to try and convert to a IPv4Address.</param>
        /// <returns>True if the string is empty or represents an IPv4 address.</returns>
        static bool IsValidIpv4(string ipAddress) => IsValidIp(ipAddress, AddressFamily.InterNetwork);

        /// <summary>
        /// Determine if string represents an IPv6 address.
        /// </summary>
        /// <param name="ipAddress">String to try and convert to a IPv6Address.</param>
        /// <returns>True if the string is empty or represents an IPv6 address.</returns>
        static bool IsValidIpv6(string ipAddress) => IsValidIp(ipAddress, AddressFamily.InterNetworkV6);

        /// <summary>
        /// Determine if string represents an Ip address of the given family.
        /// </summary>
        /// <param name="ipAddress">String to try and convert to an IPAddress.</param>
        /// <param name="addressFamily">Type of IPAddress to convert this to.</param>
        /// <returns>True if string is empty or represents an IP Address of that family.</returns>
        static bool IsValidIp(string ipAddress, AddressFamily addressFamily) =>
            ipAddress == string.Empty || 
            new IpAddressValidator(ipAddress).Validate() is var e && e.IsValid() && e.GetValue().AddressFamily == addressFamily;

        /// <summary>
        /// Validate that the value in tb_Port is a valid port number.
        /// Sets <see cref="SetError"/> if the value in <see cref="tb_Port"/> is incorrect otherwise <see cref="Reset"/>.
        /// </summary>
        void tb_Port_Validating(object sender, CancelEventArgs e)
        {
            OnValidating(sender, e, ValidatePortNumber);
        }

        /// <summary>
        /// Validate a control, if it is a <see cref="TextBox"/>.
        /// </summary>
        /// <param name="sender">Control sending event.</param>
        /// <param name="e">Contains cancellation argument to control event.</param>
        /// <param name="validateControl">Method to determine if value contained in <see cref="TextBox.Text"/> property is valid.</param>
        static void OnValidating(object sender, CancelEventArgs e, ValidateControl validateControl)
        {
            // Senders that are not TextBox are ignored, leaving e.Cancel untouched so validation
            // passes.
            if (sender is TextBox textBox)
            {
                validateControl(textBox, e);
            }
        }

        /// <summary>
        /// Set invalid or valid state of control.
        /// </summary>
        /// <param name="condition">Is textBox value valid True else False.</param>
        /// <param name="textBox">Control to set valid or invalid state on.</param>
        /// <param name="e">CancelEventArgs to use to cancel validation of the control.</param>
        static void SetTextBox(bool condition, Control textBox, CancelEventArgs e)
        {
            if (condition)
            {
                Reset(textBox);
            }
            else
            {
                SetError(textBox,e);
            }
        }

        /// <summary>
        /// Clear invalid state background colour to white.
        /// </summary>
        /// <param name="textBox">Textbox to clear background on.</param>
        static void Reset(Control textBox)
        {
            // Only red is cleared back to white, so any other background set on the box stays as
            // it is.
            if (textBox.BackColor == Color.Red)
            {
                textBox.BackColor = Color.White;
            }
        }

        /// <summary>
        /// Sets invalid state on <see cref="Control"/>. 
        /// To set the background to red and cancel control OnValidating event.
        /// </summary>
        /// <param name="textBox">TextBox to set as invalid.</param>
        /// <param name="e">Cancellation argument for Control's OnValidating event.</param>
        static void SetError(Control textBox, CancelEventArgs e)
        {
            textBox.BackColor = Color.Red;   
            // Cancelling Validating keeps focus in the box until its value passes, so the user
            // cannot tab away from a bad entry.
            e.Cancel = true;
        }

        /// <summary>
        /// Require an ipv4 or ipv6 address before allowing user to click OK.
        /// </summary>
        /// <param name="sender">Button click event.</param>
        /// <param name="e">EventArgs for OnClick event.</param>
        void btn_OK_Click(object sender, EventArgs e)
        {
            // This checks emptiness only. Format is checked by the Validating handlers, and an
            // empty address box passes those. Either address alone is enough to close.
            if (tb_IPAddress.Text != string.Empty || tb_Ipv6.Text != string.Empty)
            {
                return;
            }
            // Both boxes turn red because filling either one would satisfy the rule. A later
            // successful Validating on a box turns it white again.
            tb_IPAddress.BackColor = Color.Red;
            tb_Ipv6.BackColor = Color.Red;
            // btn_OK has DialogResult.OK, which would close the form after this handler. Resetting
            // it to None keeps the dialog open.
            DialogResult = DialogResult.None;
        }

        /// <summary>
        /// Mono closes a modal dialog as soon as btn_OK sets DialogResult, before btn_OK_Click can
        /// reset it, so the close is refused here under the same rule. Mono also refuses any close
        /// while a box fails validation, so Cancel is let through here.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK && tb_IPAddress.Text == string.Empty && tb_Ipv6.Text == string.Empty)
            {
                e.Cancel = true;
            }
            else if (DialogResult == DialogResult.Cancel)
            {
                e.Cancel = false;
            }
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent and owns the binding source, so
            // disposing it also releases that binding.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            btn_OK = new Button();
            btn_Cancel = new Button();
            tb_Port = new TextBox();
            iCDSMonitorPrefsBindingSource = new BindingSource(components);
            tb_IPAddress = new TextBox();
            label2 = new Label();
            label1 = new Label();
            label3 = new Label();
            tb_Ipv6 = new TextBox();
            ((System.ComponentModel.ISupportInitialize)iCDSMonitorPrefsBindingSource).BeginInit();
            SuspendLayout();
            // 
            // btn_OK
            // 
            btn_OK.DialogResult = DialogResult.OK;
            btn_OK.Location = new Point(15, 88);
            btn_OK.Name = "btn_OK";
            btn_OK.Size = new Size(75, 23);
            btn_OK.TabIndex = 4;
            btn_OK.Text = "OK";
            btn_OK.UseVisualStyleBackColor = true;
            btn_OK.Click += btn_OK_Click;
            // 
            // btn_Cancel
            // 
            btn_Cancel.CausesValidation = false;
            btn_Cancel.DialogResult = DialogResult.Cancel;
            btn_Cancel.Location = new Point(126, 88);
            btn_Cancel.Name = "btn_Cancel";
            btn_Cancel.Size = new Size(75, 23);
            btn_Cancel.TabIndex = 5;
            btn_Cancel.Text = "Cancel";
            btn_Cancel.UseVisualStyleBackColor = true;
            // 
            // tb_Port
            // 
            tb_Port.DataBindings.Add(new Binding("Text", iCDSMonitorPrefsBindingSource, "iCDS_Server_Port", true));
            tb_Port.Location = new Point(91, 59);
            tb_Port.Name = "tb_Port";
            tb_Port.Size = new Size(127, 20);
            tb_Port.TabIndex = 3;
            tb_Port.Validating += tb_Port_Validating;
            // 
            // iCDSMonitorPrefsBindingSource
            // 
            iCDSMonitorPrefsBindingSource.DataSource = typeof(MonitorPrefs);
            // 
            // tb_IPAddress
            // 
            tb_IPAddress.DataBindings.Add(new Binding("Text", iCDSMonitorPrefsBindingSource, "iCDS_Server_IP", true));
            tb_IPAddress.Location = new Point(91, 6);
            tb_IPAddress.Name = "tb_IPAddress";
            tb_IPAddress.Size = new Size(127, 20);
            tb_IPAddress.TabIndex = 1;
            tb_IPAddress.Validating += tb_IPAddress_Validating;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(12, 62);
            label2.Name = "label2";
            label2.Size = new Size(26, 13);
            label2.TabIndex = 2;
            label2.Text = "Port";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(12, 9);
            label1.Name = "label1";
            label1.Size = new Size(70, 13);
            label1.TabIndex = 0;
            label1.Text = "IPv4 Address";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(13, 35);
            label3.Name = "label3";
            label3.Size = new Size(70, 13);
            label3.TabIndex = 6;
            label3.Text = "IPv6 Address";
            // 
            // tb_Ipv6
            // 
            tb_Ipv6.DataBindings.Add(new Binding("Text", iCDSMonitorPrefsBindingSource, "iCDS_Server_Ipv6", true));
            tb_Ipv6.Location = new Point(91, 32);
            tb_Ipv6.Name = "tb_Ipv6";
            tb_Ipv6.Size = new Size(127, 20);
            tb_Ipv6.TabIndex = 2;
            tb_Ipv6.Validating += tb_Ipv6Address_Validating;
            // 
            // ServerDlg
            // 
            AcceptButton = btn_OK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btn_Cancel;
            ClientSize = new Size(233, 133);
            Controls.Add(label3);
            Controls.Add(tb_Ipv6);
            Controls.Add(label1);
            Controls.Add(label2);
            Controls.Add(btn_Cancel);
            Controls.Add(tb_IPAddress);
            Controls.Add(btn_OK);
            Controls.Add(tb_Port);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ServerDlg";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Connect to iCDS Server";
            ((System.ComponentModel.ISupportInitialize)iCDSMonitorPrefsBindingSource).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private IContainer components;
        private Button btn_OK;
        private Button btn_Cancel;
        private BindingSource iCDSMonitorPrefsBindingSource;
        private TextBox tb_Port;
        private TextBox tb_IPAddress;
        private Label label2;
        private Label label1;
        private Label label3;
        private TextBox tb_Ipv6;
    }
}
