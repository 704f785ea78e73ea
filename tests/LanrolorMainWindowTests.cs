/*
 * Checks the main window's layout when it opens: how many tabs and layer-table columns it has.
 * After New, it checks that the table holds two rows, that the fourth cell of the first row is a
 * disable-button cell, and that the simulation option box offers four entries.
 */
using System.Windows.Forms;
using Lanrolor;
using Xunit;

namespace Tests
{
    public class LanrolorMainWindowTests
    {
        [Fact]
        public void MainWindowOpensWithItsTabsAndTheTwoLayerTable()
        {
            using (FormMain form = new FormMain())
            {
                TabControl tabs = Ui.Get<TabControl>(form, "tabControl1");
                Assert.Equal(5, tabs.TabPages.Count);
                DataGridView lpDgv = Ui.Get<DataGridView>(form, "lpDgv");
                Assert.Equal(17, lpDgv.Columns.Count);
                Ui.Menu(form, "newToolStripMenuItem");
                Assert.Equal(2, lpDgv.Rows.Count);
                Assert.IsType<DataGridViewDisableButtonCell>(lpDgv.Rows[0].Cells[3]);
                Assert.Equal(4, Ui.Get<ComboBox>(form, "simulOptionBox").Items.Count);
            }
        }
    }
}
