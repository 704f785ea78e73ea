/*
 * Tests for Dustin projects: a project saved and opened again comes back with its table, a failed
 * save on exit or a failed open keeps the state, and layer rows added and deleted stay in step
 * with the layer entities and the layer count. Each test starts from NewProject, which returns a
 * shown window after its New menu, so the two-layer table exists before anything is edited.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Lanrolor;
using Xunit;

namespace Tests
{
    public class DustinProjectTests
    {
        static Dustin.FormMain NewProject()
        {
            Dustin.FormMain form = new Dustin.FormMain();
            form.Show();
            Ui.Menu(form, "newToolStripMenuItem");
            return form;
        }

        [Theory]
        [InlineData(".duw")]
        [InlineData(".dus")]
        public void SavedProjectOpensAgainWithTheSameTable(string extension)
        {
            string file = Path.Combine(Path.GetTempPath(), "dustin_project_test" + extension);
            // Removing any earlier copy first means the File.Exists check proves that this save
            // wrote the file.
            File.Delete(file);
            using (Dustin.FormMain form = NewProject())
            {
                Ui.Get<TextBox>(form, "projNameTextBox").Text = "Field2";
                Dustin.LayerparamsDataTable lpDt = Ui.Get<Dustin.LayerparamsDataTable>(form, "lpDt");
                lpDt.Rows[1]["V0vint"] = 3100;
                // The save is given the temp path as its file; the project name and row 1's V0vint
                // must come back after the open.
                Dialogs.Answer(() => Ui.Menu(form, "saveToolStripMenuItem"), file);
                Assert.True(File.Exists(file));
            }
            using (Dustin.FormMain form = NewProject())
            {
                // Answers go in order: "No" to the first dialog the open shows, then the path to
                // the file dialog.
                Dialogs.Answer(() => Ui.Menu(form, "openToolStripMenuItem"), "No", file);
                Assert.Equal("Field2", Ui.Get<TextBox>(form, "projNameTextBox").Text);
                Dustin.LayerparamsDataTable lpDt = Ui.Get<Dustin.LayerparamsDataTable>(form, "lpDt");
                Assert.Equal(2, lpDt.Rows.Count);
                Assert.Equal(3100, lpDt.Rows[1]["V0vint"]);
            }
        }

        [Fact]
        public void FailedSaveOnExitKeepsTheWindowAndFailedOpenKeepsTheProject()
        {
            string file = Path.Combine(Path.GetTempPath(), "dustin_failed_save_test.duw");
            // The shared Lanrolor helper drives the failed save and failed open and returns the
            // entity, whose DusFilename must still be the path tried.
            using (Dustin.FormMain form = NewProject())
                Assert.Equal(file, LanrolorProjectTests.FailedSaveOnExitThenFailedOpen(form, file, "version3.0").DusFilename);
        }

        [Fact]
        public void LayersAddedAboveAndBelowAndDeletedKeepTheirTypesAndTheCount()
        {
            using (Dustin.FormMain form = NewProject())
            {
                DataGridView lpDgv = Ui.Get<DataGridView>(form, "lpDgv");
                // Row 0 is current when Add Above is clicked, so the new row goes in at the top;
                // row 2 is then the old second layer, so Add Below puts a row at the end.
                Ui.SelectCell(lpDgv, 0, 5);
                lpDgv.Rows[0].Cells[2].Value = "Vint";
                lpDgv.Rows[1].Cells[2].Value = "V0 and K";
                Ui.Click(form, "addLayerAboveButton");
                Ui.SelectCell(lpDgv, 2, 5);
                Ui.Click(form, "addLayerBelowButton");
                Assert.Equal(new[] { "Select V type", "Vint", "V0 and K", "Select V type" }, lpDgv.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[2].Value));
                SimulationEntity se = Ui.Get<SimulationEntity>(form, "se");
                // The V type text maps to V0vintOption as 'Select V type' 0, 'Vint' 1 and 'V0 and
                // K' 3, so the entity list follows the grid order.
                Assert.Equal(new[] { 0, 1, 3, 0 }, se.AlLayerParams.Cast<LayerparamsEntity>().Take(4).Select(l => l.V0vintOption));
                Assert.Equal(4, se.NrLayers);
                // Deleting row 1 removes the Vint layer, and the entity count and the layer count
                // box must both drop to 3.
                Ui.SelectCell(lpDgv, 1, 5);
                Ui.Click(form, "deleteLayerButton");
                Assert.Equal(new[] { "Select V type", "V0 and K", "Select V type" }, lpDgv.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[2].Value));
                Assert.Equal(3, Ui.Get<SimulationEntity>(form, "se").NrLayers);
                Assert.Equal("3", Ui.Get<TextBox>(form, "nrLayersTextBox").Text);
            }
        }
    }
}
