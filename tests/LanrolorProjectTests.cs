using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Lanrolor;
using Xunit;

namespace Tests
{
    public class LanrolorProjectTests
    {
        static FormMain NewProject()
        {
            FormMain form = new FormMain();
            form.Show();
            Ui.Call(form, "newToolStripMenuItem_Click", null, null);
            return form;
        }

        [Fact]
        public void SavedProjectOpensAgainWithTheSameTable()
        {
            string file = Path.Combine(Path.GetTempPath(), "lanrolor_project_test.vsw");
            File.Delete(file);
            using (FormMain form = NewProject())
            {
                DataGridView lpDgv = Ui.Get<DataGridView>(form, "lpDgv");
                Ui.Get<TextBox>(form, "projNameTextBox").Text = "Field1";
                lpDgv.CurrentCell = lpDgv.Rows[0].Cells[5];
                Ui.Call(form, "addLayerAboveButton_Click", null, null);
                Ui.Get<LayerparamsDataTable>(form, "lpDt").Rows[2][Constants.LPDT_COL_TWTFILE] = "/data/base.twt";
                Dialogs.Answer(() => Ui.Call(form, "saveToolStripMenuItem_Click", null, null), file);
                Assert.True(File.Exists(file));
            }
            using (FormMain form = NewProject())
            {
                Dialogs.Answer(() => Ui.Call(form, "openToolStripMenuItem_Click", null, null), "No", file);
                Assert.Equal("Field1", Ui.Get<TextBox>(form, "projNameTextBox").Text);
                LayerparamsDataTable lpDt = Ui.Get<LayerparamsDataTable>(form, "lpDt");
                Assert.Equal(3, lpDt.Rows.Count);
                Assert.Equal("/data/base.twt", lpDt.Rows[2][Constants.LPDT_COL_TWTFILE]);
                Assert.Equal(Path.GetTempPath(), Ui.Get<SimulationEntity>(form, "se").TempFolderpath);
            }
        }

        [Fact]
        public void LayerAddedAboveAndDeletedKeepsTableAndLayerListsInStep()
        {
            using (FormMain form = NewProject())
            {
                DataGridView lpDgv = Ui.Get<DataGridView>(form, "lpDgv");
                lpDgv.CurrentCell = lpDgv.Rows[1].Cells[5];
                Ui.Call(form, "addLayerAboveButton_Click", null, null);
                Assert.Equal(3, lpDgv.Rows.Count);
                Assert.Equal(3, Ui.Get<SimulationEntity>(form, "se").NrLayers);
                Assert.Equal(3, Ui.Get<ComboBox>(form, "maplayCb").Items.Count);
                Assert.Equal(3, Ui.Get<ComboBox>(form, "well_tied_layer_comboboxb").Items.Count);
                lpDgv.CurrentCell = lpDgv.Rows[0].Cells[5];
                Ui.Call(form, "deleteLayerButton_Click", null, null);
                Assert.Equal(2, lpDgv.Rows.Count);
                Assert.Equal(2, Ui.Get<ComboBox>(form, "maplayerwell_ComboBox").Items.Count);
            }
        }

        [Fact]
        public void ExitAfterNewAsksToSaveCancelKeepsTheWindowNoClosesIt()
        {
            FormMain form = new FormMain();
            form.Show();
            Ui.Get<ToolStripMenuItem>(form, "newToolStripMenuItem").PerformClick();
            ToolStripMenuItem exit = Ui.Get<ToolStripMenuItem>(form, "exitToolStripMenuItem");
            Dialogs.Answer(() => exit.PerformClick(), "Cancel");
            Assert.Contains("File not Saved", Assert.Single(Dialogs.Shown));
            Assert.True(form.Visible);
            Dialogs.Answer(() => exit.PerformClick(), "No");
            Assert.Contains("File not Saved", Assert.Single(Dialogs.Shown));
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void RealisationsOutOfRangeAreRefused()
        {
            using (FormMain form = NewProject())
            {
                Ui.Get<TextBox>(form, "simulnr_textBox").Text = "5000";
                CancelEventArgs e = new CancelEventArgs();
                Dialogs.Answer(() => Ui.Call(form, "simulnr_textBox_Validating", null, e), "OK");
                Assert.True(e.Cancel);
                Assert.Contains("between 2 and 2000", Dialogs.Shown[0]);
                Ui.Get<TextBox>(form, "simulnr_textBox").Text = "800";
                Ui.Call(form, "simulnr_textBox_Validating", null, e = new CancelEventArgs());
                Assert.Equal(800, Ui.Get<SimulationEntity>(form, "se").SimulNr);
            }
        }
    }
}
