/*
 * Drives the main window through the project life cycle: saving and reopening a .vsw file, adding
 * and deleting layers, the unsaved-changes prompt on Exit and Open, a save that fails on exit, an
 * open that fails to read, and the range check on the number of realisations. Most tests start
 * from NewProject, then reach private controls and handlers by name through Ui. They script
 * prompts with Dialogs.Answer and read the texts shown from Dialogs.Shown.
 * FailedSaveOnExitThenFailedOpen takes the file and the version line as arguments and returns the
 * entity it checked.
 */
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Lanrolor;
using Xunit;

namespace Tests
{
    public class LanrolorProjectTests
    {
        /// <summary>
        /// The form is shown before New because WinForms gives focus only to visible controls, and
        /// the clicks in Ui move focus to run validation. New builds the two-layer table the tests
        /// edit.
        /// </summary>
        static FormMain NewProject()
        {
            FormMain form = new FormMain();
            form.Show();
            Ui.Menu(form, "newToolStripMenuItem");
            return form;
        }

        [Fact]
        public void SavedProjectOpensAgainWithTheSameTable()
        {
            string file = Path.Combine(Path.GetTempPath(), "lanrolor_project_test.vsw");
            // Deleting the file first means the File.Exists check below can only pass if this
            // run's save wrote it.
            File.Delete(file);
            using (FormMain form = NewProject())
            {
                DataGridView lpDgv = Ui.Get<DataGridView>(form, "lpDgv");
                Ui.Get<TextBox>(form, "projNameTextBox").Text = "Field1";
                // With row 0 current, adding a layer above gives three rows. The TWT file is then
                // set on the last one, index 2, which the reopened project must still show.
                lpDgv.CurrentCell = lpDgv.Rows[0].Cells[5];
                Ui.Click(form, "addLayerAboveButton");
                Ui.Get<LayerparamsDataTable>(form, "lpDt").Rows[2][Constants.LPDT_COL_TWTFILE] = "/data/base.twt";
                // The new project has no file name yet, so the save is given the path as its
                // dialog answer.
                Dialogs.Answer(() => Ui.Menu(form, "saveToolStripMenuItem"), file);
                Assert.True(File.Exists(file));
            }
            using (FormMain form = NewProject())
            {
                // The second form holds a fresh New project. "No" declines saving it before the
                // saved file is chosen.
                Dialogs.Answer(() => Ui.Menu(form, "openToolStripMenuItem"), "No", file);
                Assert.Equal("Field1", Ui.Get<TextBox>(form, "projNameTextBox").Text);
                LayerparamsDataTable lpDt = Ui.Get<LayerparamsDataTable>(form, "lpDt");
                Assert.Equal(3, lpDt.Rows.Count);
                Assert.Equal("/data/base.twt", lpDt.Rows[2][Constants.LPDT_COL_TWTFILE]);
                Assert.Equal(Path.GetTempPath(), Ui.Get<SimulationEntity>(form, "se").TempFolderpath);
            }
        }

        [Fact]
        public void LayerAddedAboveAndDeletedKeepsTypesTableAndLayerListsInStep()
        {
            using (FormMain form = NewProject())
            {
                DataGridView lpDgv = Ui.Get<DataGridView>(form, "lpDgv");
                // Clicking a cell of row 0 makes that layer current, so the new layer is inserted
                // before it.
                Ui.SelectCell(lpDgv, 0, 5);
                lpDgv.Rows[0].Cells[2].Value = "Vint";
                lpDgv.Rows[1].Cells[2].Value = "V0 and K";
                Ui.Click(form, "addLayerAboveButton");
                // The new row shows the placeholder type, and the two typed types each move down
                // one row.
                Assert.Equal(new[] { "Select V type", "Vint", "V0 and K" }, lpDgv.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[2].Value));
                SimulationEntity se = Ui.Get<SimulationEntity>(form, "se");
                // The entity's layer list must shift the same way: 0 for the placeholder, 1 for
                // Vint, 3 for "V0 and K". Only the first three entries are compared.
                Assert.Equal(new[] { 0, 1, 3 }, se.AlLayerParams.Cast<LayerparamsEntity>().Take(3).Select(l => l.V0vintOption));
                Assert.Equal(3, se.NrLayers);
                // Both layer combo boxes must grow to three entries together with the table.
                Assert.Equal(3, Ui.Get<ComboBox>(form, "maplayCb").Items.Count);
                Assert.Equal(3, Ui.Get<ComboBox>(form, "well_tied_layer_comboboxb").Items.Count);
                Ui.SelectCell(lpDgv, 1, 5);
                // After the insert, column 0 numbers the layers 1, 2, 3 again rather than keeping
                // the old numbers.
                Assert.Equal(new object[] { 1, 2, 3 }, Ui.Get<LayerparamsDataTable>(form, "lpDt").Rows.Cast<System.Data.DataRow>().Select(r => r[0]));
                // Row 1, the Vint layer, is current, so that layer is the one deleted.
                Ui.Click(form, "deleteLayerButton");
                Assert.Equal(new[] { "Select V type", "V0 and K" }, lpDgv.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[2].Value));
                Assert.Equal(new[] { 0, 3 }, Ui.Get<SimulationEntity>(form, "se").AlLayerParams.Cast<LayerparamsEntity>().Take(2).Select(l => l.V0vintOption));
                Assert.Equal(2, Ui.Get<ComboBox>(form, "maplayerwell_ComboBox").Items.Count);
            }
        }

        [Fact]
        public void ExitAfterNewAsksToSaveCancelKeepsTheWindowNoClosesIt()
        {
            // This form is not in a using block because answering No closes and disposes it, which
            // the last assertion checks.
            FormMain form = new FormMain();
            form.Show();
            Ui.Get<ToolStripMenuItem>(form, "newToolStripMenuItem").PerformClick();
            ToolStripMenuItem exit = Ui.Get<ToolStripMenuItem>(form, "exitToolStripMenuItem");
            // Assert.Single also requires that exactly one message was shown, the save prompt.
            // After Cancel the window must stay open.
            Dialogs.Answer(() => exit.PerformClick(), "Cancel");
            Assert.Contains("File not Saved", Assert.Single(Dialogs.Shown));
            Assert.True(form.Visible);
            // No discards the changes and closes the window. A shown form that closes is disposed.
            Dialogs.Answer(() => exit.PerformClick(), "No");
            Assert.Contains("File not Saved", Assert.Single(Dialogs.Shown));
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void CancelInTheSavePromptOfOpenKeepsTheProjectUnsaved()
        {
            using (FormMain form = NewProject())
            {
                Ui.Get<TextBox>(form, "projNameTextBox").Text = "Edited";
                // Only the save prompt is expected to be shown. The Exit prompt that follows
                // proves that, after Cancel, the project still counts as unsaved.
                Dialogs.Answer(() => Ui.Menu(form, "openToolStripMenuItem"), "Cancel", "Cancel");
                Assert.Contains("File not Saved", Assert.Single(Dialogs.Shown));
                Dialogs.Answer(() => Ui.Menu(form, "exitToolStripMenuItem"), "Cancel");
                Assert.Contains("File not Saved", Assert.Single(Dialogs.Shown));
                Assert.True(form.Visible);
            }
        }

        [Fact]
        public void FailedSaveOnExitKeepsTheWindowAndFailedOpenKeepsTheProject()
        {
            string file = Path.Combine(Path.GetTempPath(), "lanrolor_failed_save_test.vsw");
            using (FormMain form = NewProject())
                Assert.Equal(file, FailedSaveOnExitThenFailedOpen(form, file, "version1.2").VswFilename);
        }

        /// <summary>
        /// Saves the new project as file, renames it, exits while another program holds the file, then opens a file that
        /// does not read: the window and the renamed project stay. Returns the project entity.
        /// </summary>
        internal static SimulationEntity FailedSaveOnExitThenFailedOpen(Form form, string file, string version)
        {
            // The broken file has the same extension as file and starts with the given version
            // line. Opening it is expected to fail with a FormatException.
            string broken = Path.Combine(Path.GetTempPath(), "broken_test" + Path.GetExtension(file));
            File.Delete(file);
            File.WriteAllLines(broken, new[] { version, "Broken", "x" });
            Ui.Get<TextBox>(form, "projNameTextBox").Text = "Field3";
            // This first save is given the path through its dialog. The save on exit then goes to
            // that same file without asking.
            Dialogs.Answer(() => Ui.Menu(form, "saveToolStripMenuItem"), file);
            Ui.Get<TextBox>(form, "projNameTextBox").Text = "Field4";
            // Holding the file with FileShare.None makes the save on exit fail with a sharing
            // violation. The window must then stay visible instead of closing unsaved.
            using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                Dialogs.Answer(() => Ui.Menu(form, "exitToolStripMenuItem"), "Yes");
            Assert.Contains(Dialogs.Shown, text => text.Contains("Sharing violation"));
            Assert.True(form.Visible);

            // "No" declines saving the Field4 project before the broken file is chosen.
            Dialogs.Answer(() => Ui.Menu(form, "openToolStripMenuItem"), "No", broken);
            Assert.Contains(Dialogs.Shown, text => text.Contains("FormatException"));
            SimulationEntity se = Ui.Get<SimulationEntity>(form, "se");
            // The failed open leaves the project in memory untouched: still Field4, not the saved
            // Field3.
            Assert.Equal("Field4", se.ProjectName);
            return se;
        }

        [Fact]
        public void RealisationsOutOfRangeAreRefused()
        {
            using (FormMain form = NewProject())
            {
                // 5000 lies outside 2 to 2000, so the handler must cancel the event and show the
                // range message.
                Ui.Get<TextBox>(form, "simulnr_textBox").Text = "5000";
                CancelEventArgs e = new CancelEventArgs();
                Dialogs.Answer(() => Ui.Call(form, "simulnr_textBox_Validating", null, e), "OK");
                Assert.True(e.Cancel);
                Assert.Contains("between 2 and 2000", Dialogs.Shown[0]);
                Ui.Get<TextBox>(form, "simulnr_textBox").Text = "800";
                // A fresh CancelEventArgs keeps the Cancel set by the first call from carrying
                // over. 800 is accepted and stored in SimulNr.
                Ui.Call(form, "simulnr_textBox_Validating", null, e = new CancelEventArgs());
                Assert.Equal(800, Ui.Get<SimulationEntity>(form, "se").SimulNr);
            }
        }
    }
}
