/*
 * Opens the Dustin main window, runs its New menu and checks that the layer grid starts with two
 * rows holding the expected cells.
 */
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class DustinMainWindowTests
    {
        [Fact]
        public void MainWindowOpensAndNewGivesTheTwoLayerTable()
        {
            using (Dustin.FormMain form = new Dustin.FormMain())
            {
                DataGridView lpDgv = Ui.Get<DataGridView>(form, "lpDgv");
                Ui.Menu(form, "newToolStripMenuItem");
                Assert.Equal(2, lpDgv.Rows.Count);
                Assert.Equal("Get Grid TWT", lpDgv.Rows[0].Cells[0].Value);
                // Column 3 of the second row must be the custom button cell type.
                Assert.IsType<DataGridViewDisableButtonCell>(lpDgv.Rows[1].Cells[3]);
            }
        }
    }
}
