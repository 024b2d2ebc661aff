/*
 * Dialog that shows the product name and version from Application; its one OK button is both the
 * accept and the cancel button.
 */
namespace Velrarix.CDS.Monitor
{
    public class AboutBox : Form
    {
        public AboutBox()
        {
            InitializeComponent();
            labelProduct.Text = Application.ProductName + " " + Application.ProductVersion;
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            labelProduct = new Label();
            btn_OK = new Button();
            SuspendLayout();
            // 
            // labelProduct
            // 
            labelProduct.AutoSize = true;
            labelProduct.Location = new Point(12, 15);
            labelProduct.Name = "labelProduct";
            labelProduct.TabIndex = 0;
            // 
            // btn_OK
            // 
            btn_OK.DialogResult = DialogResult.OK;
            btn_OK.Location = new Point(146, 48);
            btn_OK.Name = "btn_OK";
            btn_OK.Size = new Size(75, 23);
            btn_OK.TabIndex = 1;
            btn_OK.Text = "OK";
            btn_OK.UseVisualStyleBackColor = true;
            // 
            // AboutBox
            // 
            AcceptButton = btn_OK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btn_OK;
            ClientSize = new Size(233, 83);
            Controls.Add(labelProduct);
            Controls.Add(btn_OK);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AboutBox";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "About iCDS Monitor";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private Label labelProduct;
        private Button btn_OK;
    }
}
