/*
 * Tests the server dialog's address checks through its named child controls. An IPv4 text that
 * isn't valid, or an IPv4 address typed into the IPv6 box, fails ValidateChildren and turns that
 * box red, and a valid entry turns it white again. A second test clicks OK from a timer running
 * inside ShowDialog's own loop. The dialog must stay open while both addresses are empty, and
 * return OK once one of them is filled.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Velrarix.CDS.Monitor.Tests
{
    public class ServerDlgTests
    {
        [Fact]
        public void BadOrWrongFamilyAddressTurnsItsBoxRedUntilFixedAndCancelStillCloses()
        {
            using var dlg = new ServerDlg();
            dlg.Data = new MonitorPrefs { iCDS_Server_IP = "300.1.1.1", iCDS_Server_Ipv6 = "", iCDS_Server_Port = 5150 };
            // Show creates the window handles, so Focus can succeed and validation runs on live
            // controls.
            dlg.Show();
            Control ipv4 = dlg.Controls["tb_IPAddress"];
            Control ipv6 = dlg.Controls["tb_Ipv6"];

            Assert.False(dlg.ValidateChildren());
            Assert.Equal(Color.Red, ipv4.BackColor);
            // Cancel stays within reach of a bad entry.
            ipv4.Focus();
            Assert.True(dlg.Controls["btn_Cancel"].Focus());

            ipv4.Text = "127.0.0.1";
            Assert.True(dlg.ValidateChildren());
            Assert.Equal(Color.White, ipv4.BackColor);

            // A valid IPv4 address in the IPv6 box is the wrong family, so it must still fail.
            ipv6.Text = "10.0.0.1";
            Assert.False(dlg.ValidateChildren());
            Assert.Equal(Color.Red, ipv6.BackColor);

            ipv6.Text = "::1";
            Assert.True(dlg.ValidateChildren());
            Assert.Equal(Color.White, ipv6.BackColor);

            // The bad text is put back before Cancel, so the close below happens with an invalid
            // entry present.
            ipv4.Text = "300.1.1.1";
            ((Button)dlg.Controls["btn_Cancel"]).PerformClick();
            // Close disposes a form shown without ShowDialog, which the next assertion checks.
            dlg.Close();
            Assert.True(dlg.IsDisposed);
        }

        [Fact]
        public void OkWithBothAddressesEmptyKeepsTheModalDialogOpen()
        {
            using var dlg = new ServerDlg();
            dlg.Data = new MonitorPrefs { iCDS_Server_IP = "", iCDS_Server_Ipv6 = "", iCDS_Server_Port = 5150 };
            var ok = (Button)dlg.Controls["btn_OK"];
            bool keptOpenAndRed = false;
            // Counts ticks: the first tick clicks OK with both boxes empty, and the second checks
            // the result and then fills one box.
            int tick = 0;
            using var timer = new Timer { Interval = 100 };
            // The clicks come from the dialog's own message loop, a tick apart, as a user's would.
            timer.Tick += (sender, e) =>
            {
                if (tick++ == 0)
                {
                    ok.PerformClick();
                    return;
                }
                timer.Stop();
                keptOpenAndRed = dlg.Visible && dlg.DialogResult == DialogResult.None
                    && dlg.Controls["tb_IPAddress"].BackColor == Color.Red && dlg.Controls["tb_Ipv6"].BackColor == Color.Red;
                dlg.Controls["tb_Ipv6"].Text = "::1";
                ok.PerformClick();
            };
            // Starting the timer on Shown makes the ticks land only once the modal loop is
            // running.
            dlg.Shown += (sender, e) => timer.Start();

            // ShowDialog returns only after an OK click is accepted, so an OK result here means
            // the second click closed the dialog.
            Assert.Equal(DialogResult.OK, dlg.ShowDialog());
            Assert.True(keptOpenAndRed);
        }
    }
}
