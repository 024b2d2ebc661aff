using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Velrarix.CDS.Monitor.Tests
{
    public class ServerDlgTests
    {
        private static ServerDlg OpenDialog(string ipv4, string ipv6)
        {
            var dlg = new ServerDlg();
            dlg.Data = new MonitorPrefs { iCDS_Server_IP = ipv4, iCDS_Server_Ipv6 = ipv6, iCDS_Server_Port = 5150 };
            dlg.Show();
            return dlg;
        }

        [Fact]
        public void BadOrWrongFamilyAddressTurnsItsBoxRedUntilFixed()
        {
            using ServerDlg dlg = OpenDialog("300.1.1.1", "");
            Control ipv4 = dlg.Controls["tb_IPAddress"];
            Control ipv6 = dlg.Controls["tb_Ipv6"];

            Assert.False(dlg.ValidateChildren());
            Assert.Equal(Color.Red, ipv4.BackColor);

            ipv4.Text = "127.0.0.1";
            Assert.True(dlg.ValidateChildren());
            Assert.Equal(Color.White, ipv4.BackColor);

            ipv6.Text = "10.0.0.1";
            Assert.False(dlg.ValidateChildren());
            Assert.Equal(Color.Red, ipv6.BackColor);

            ipv6.Text = "::1";
            Assert.True(dlg.ValidateChildren());
            Assert.Equal(Color.White, ipv6.BackColor);
        }

        [Fact]
        public void OkWithBothAddressesEmptyKeepsTheDialogOpen()
        {
            using ServerDlg dlg = OpenDialog("", "");
            var ok = (Button)dlg.Controls["btn_OK"];

            ok.PerformClick();
            Assert.Equal(DialogResult.None, dlg.DialogResult);
            Assert.Equal(Color.Red, dlg.Controls["tb_IPAddress"].BackColor);
            Assert.Equal(Color.Red, dlg.Controls["tb_Ipv6"].BackColor);

            dlg.Controls["tb_Ipv6"].Text = "::1";
            ok.PerformClick();
            Assert.Equal(DialogResult.OK, dlg.DialogResult);
        }
    }
}
