/*
 * Runs the Dustin workflow on a small two-layer project that Project writes into a fresh temp
 * folder. The tests cover joining the layer grids, picking and running a single point, a full-grid
 * batch run with its Z and sigma Z maps and well calibration, and a legacy joined TWT file. They
 * also check the messages shown when a step is taken out of order. Project leaves the form shown,
 * with both layers' grid files, velocities and V type set and copied into the simulation entity.
 * ShowMap opens a map of the second layer.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Lanrolor;
using Xunit;

namespace Tests
{
    /// <summary>Dustin on two made-up layers of a 2 x 2 grid: TWT 1000 and 2000 ms, velocities 2000 and 3000 m/s.</summary>
    public class DustinRunTests
    {
        /// <summary>
        /// Each Project call sets this to a new folder under the temp path, and the tests build
        /// their file paths on it.
        /// </summary>
        static string folder;

        /// <summary>
        /// Writes per layer a TWT grid at x 100, 200 and y 500, 600, with TWT 1000 for layer 0 and
        /// 2000 for layer 1, and a Vint of 2000 or 3000. With resultFolder false the entity gets no
        /// result folder, which the checks test needs.
        /// </summary>
        static Dustin.FormMain Project(bool resultFolder)
        {
            folder = Path.Combine(Path.GetTempPath(), "dustin_run_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Dustin.FormMain form = new Dustin.FormMain();
            form.Show();
            Ui.Menu(form, "newToolStripMenuItem");
            Ui.Get<TextBox>(form, "projNameTextBox").Text = "Dus";
            SimulationEntity se = Ui.Get<SimulationEntity>(form, "se");
            if (resultFolder) se.ResultFolderpath = folder;
            DataGridView lpDgv = Ui.Get<DataGridView>(form, "lpDgv");
            Dustin.LayerparamsDataTable lpDt = Ui.Get<Dustin.LayerparamsDataTable>(form, "lpDt");
            for (int layer = 0; layer < 2; layer++)
            {
                string grid = Path.Combine(folder, "layer" + layer + ".twt");
                File.WriteAllLines(grid, from x in new[] { 100, 200 } from y in new[] { 500, 600 }
                                         select x + " " + y + " " + (1000 * (layer + 1)));
                lpDt.Rows[layer]["GridTWTfile"] = grid;
                lpDt.Rows[layer]["V0vint"] = 2000 + 1000 * layer;
                lpDgv.Rows[layer].Cells[2].Value = "Vint";
            }
            // Table edits reach the simulation entity only through updateSimulationEntity, and its
            // result is stored back into the form's se field.
            Ui.Set(form, "se", lpDt.updateSimulationEntity(se));
            return form;
        }

        /// <summary>
        /// Picks the map type by index and the second entry of the layer box, clicks Show Map and
        /// returns the map window that this opens.
        /// </summary>
        static FormMap ShowMap(Dustin.FormMain form, int mapTypeIndex)
        {
            Ui.Get<ComboBox>(form, "mapTypeComboBox").SelectedIndex = mapTypeIndex;
            Ui.Get<ComboBox>(form, "maplayCb").SelectedIndex = 1;
            return Ui.MapOpenedBy(() => Ui.Click(form, "showMapButton"));
        }

        [Fact]
        public void ChecksAnswerAsWritten()
        {
            using (Dustin.FormMain form = Project(false))
            {
                // Each refused action runs through Dialogs.Answer, and the first message shown
                // must name the missing step.
                Dialogs.Answer(() => Ui.Click(form, "joinGridsButton"));
                Assert.Contains("First specify Result Folder", Dialogs.Shown[0]);
                Dialogs.Answer(() => Ui.Click(form, "runButton"));
                Assert.Contains("First Join Grids", Dialogs.Shown[0]);
                Ui.Get<ComboBox>(form, "mapTypeComboBox").SelectedIndex = 0;
                Ui.Get<ComboBox>(form, "maplayCb").SelectedIndex = 1;
                Dialogs.Answer(() => Ui.Click(form, "showMapButton"));
                Assert.Contains("First specify Result Folder", Dialogs.Shown[0]);
                // Once a result folder is set the join goes through, so the run with option 0 is
                // refused only because no single point was picked.
                Ui.Get<SimulationEntity>(form, "se").ResultFolderpath = folder;
                Ui.Click(form, "joinGridsButton");
                Ui.Get<ComboBox>(form, "simulOptionBox").SelectedIndex = 0;
                Dialogs.Answer(() => Ui.Click(form, "runButton"));
                Assert.Contains("First Select single point", Dialogs.Shown[0]);
                // The args are built by reflection through a non-public constructor, for column 2,
                // row 0 with the value 'Select V type', and the handler is called directly.
                object selectVType = Activator.CreateInstance(typeof(DataGridViewCellValidatingEventArgs),
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new object[] { 2, 0, "Select V type" }, null);
                Dialogs.Answer(() => Ui.Call(form, "lpDgv_CellValidating", null, selectVType));
                Assert.Contains("Please Select Velocity type", Dialogs.Shown[0]);
            }
        }

        [Fact]
        public void JoinPickPointAndRunSinglePointShowsThePointDepthsAndSpreadsOfTheSigmaTwtTyped()
        {
            using (Dustin.FormMain form = Project(true))
            {
                DataGridView lpDgv = Ui.Get<DataGridView>(form, "lpDgv");
                // A TWT deviation of 10 is typed into both rows before the join, so the results
                // must show σTwt 10.
                Ui.TypeInCell(lpDgv, 0, Constants.CELL_COL_TWTDEV, "10");
                Ui.TypeInCell(lpDgv, 1, Constants.CELL_COL_TWTDEV, "10");
                Ui.Click(form, "joinGridsButton");
                Assert.True(Ui.Get<SimulationEntity>(form, "se").GridsJoined);

                // The typed point 190, 610 must be moved to node 200, 600, the nearest node of the
                // 2 x 2 grid.
                Ui.Type(form, "xSelTextBox", "190");
                Ui.Type(form, "ySelTextBox", "610");
                Ui.Click(form, "pointSelButton");
                Assert.Equal("200", Ui.Get<TextBox>(form, "xTextBox").Text);
                Ui.Click(form, "runButton");
                Ui.WaitUntil(() => Application.OpenForms.OfType<FormSingleresults>().Any());
                FormSingleresults results = Application.OpenForms.OfType<FormSingleresults>().FirstOrDefault();
                Assert.NotNull(results);
                Assert.Equal("200", Ui.Get<TextBox>(results, "singleXTextBox").Text);
                Assert.Equal("600", Ui.Get<TextBox>(results, "singleYTextBox").Text);
                DataTable table = (DataTable)Ui.Get<DataGridView>(results, "sireDgv").DataSource;
                // The range brackets 2500: a one-way 0.5 s at 2000 m/s gives 1000 m for layer 0,
                // and 0.5 s at 3000 m/s adds 1500 m for layer 1.
                Assert.InRange(Convert.ToDouble(table.Rows[1]["Avz"]), 2480.0, 2520.0);
                Assert.Equal(10.0, Convert.ToDouble(table.Rows[1]["σTwt"]));
                Assert.True(Convert.ToDouble(table.Rows[0]["Sdz"]) > 0 && Convert.ToDouble(table.Rows[1]["Sdz"]) > 0);
                results.Close();
            }
        }

        [Fact]
        public void JoinOfAShortLayerLineSaysSoAndLeavesTheFileFree()
        {
            using (Dustin.FormMain form = Project(true))
            {
                string layer1 = Path.Combine(folder, "layer1.twt");
                // Keeps the first three lines and adds a line with only one field, so the join
                // must fail with IndexOutOfRange and leave GridsJoined false.
                File.WriteAllLines(layer1, File.ReadAllLines(layer1).Take(3).Concat(new[] { "200" }));
                Dialogs.Answer(() => Ui.Click(form, "joinGridsButton"));
                Assert.Contains(Dialogs.Shown, text => text.Contains("IndexOutOfRange"));
                Assert.False(Ui.Get<SimulationEntity>(form, "se").GridsJoined);
                // This append works only if the failed join left no handle open on the file.
                File.AppendAllText(layer1, "");
            }
        }

        [Fact]
        public void MapOfATwtGridWithDecimalCommasHasItsCellSize()
        {
            using (Dustin.FormMain form = Project(true))
            {
                string layer0 = Path.Combine(folder, "layer0.twt");
                // The x values 100,5 and 200,5 are 100 apart, so the entity must get cell size 100
                // and two columns.
                File.WriteAllLines(layer0, from x in new[] { "100,5", "200,5" } from y in new[] { "500", "600" } select x + " " + y + " 1000");
                Ui.InstallBesideProgram();
                Ui.Get<ComboBox>(form, "mapTypeComboBox").SelectedIndex = 0;
                Ui.Get<ComboBox>(form, "maplayCb").SelectedIndex = 0;
                Ui.MapOpenedBy(() => Ui.Click(form, "showMapButton")).Close();
                SimulationEntity se = Ui.Get<SimulationEntity>(form, "se");
                Assert.Equal(100.0, se.MapCellsize);
                Assert.Equal(2, se.MapNcols);
            }
        }

        [Fact]
        public void FullGridBatchRunThenZAndWellCalibratedSigmaZMaps()
        {
            using (Dustin.FormMain form = Project(true))
            {
                // A V0vint deviation of 200 on layer 1 reaches the entity only after
                // updateSimulationEntity is run again.
                Ui.Get<Dustin.LayerparamsDataTable>(form, "lpDt").Rows[1]["V0vintDev"] = 200;
                Ui.Set(form, "se", Ui.Get<Dustin.LayerparamsDataTable>(form, "lpDt").updateSimulationEntity(Ui.Get<SimulationEntity>(form, "se")));
                Ui.Click(form, "joinGridsButton");
                // Option 3 runs every node; the test polls until the REP file has content, then
                // AVZ and SDZ must hold one line for each of the 4 nodes.
                Ui.Get<ComboBox>(form, "simulOptionBox").SelectedIndex = 3;
                Ui.Click(form, "runButton");
                string rep = Path.Combine(folder, "Dus.REP");
                Ui.WaitUntil(() => File.Exists(rep) && new FileInfo(rep).Length > 0);
                Assert.Equal(4, File.ReadAllLines(Path.Combine(folder, "Dus.AVZ")).Length);
                Assert.Equal(4, File.ReadAllLines(Path.Combine(folder, "Dus.SDZ")).Length);
                Assert.Equal(rep.Replace('/', '\\'), Ui.Get<SimulationEntity>(form, "se").RepFile.Replace('/', '\\'));

                Ui.InstallBesideProgram();
                FormMap z = ShowMap(form, 4);
                // Node 200, 600 must come out near the 2500 depth of the second layer.
                Assert.InRange(Ui.GridValue(z, 200, 600), 2400.0, 2600.0);
                FormMap sigmaZ = ShowMap(form, 5);
                Assert.True(Ui.GridValue(sigmaZ, 100, 500) > 0);

                string wells = Path.Combine(folder, "wells.txt");
                // With range 120 the well at 100, 500 must bring sigma Z there to 0, while node
                // 200, 600 lies about 141 away, beyond the range, and must keep its uncalibrated
                // value.
                File.WriteAllLines(wells, new[] { "2 100 500" });
                Dialogs.Answer(() => Ui.Click(form, "wellLayerFileButton"), wells);
                Ui.Type(form, "rangeTextBox", "120");
                FormMap calibrated = ShowMap(form, 5);
                Assert.Equal(0.0, Ui.GridValue(calibrated, 100, 500), 2);
                Assert.Equal(Ui.GridValue(sigmaZ, 200, 600), Ui.GridValue(calibrated, 200, 600), 1);
                foreach (FormMap map in new[] { z, sigmaZ, calibrated }) map.Close();
            }
        }

        [Fact]
        public void LegacyJoinedTwtFileAndSigmaTwtInSeconds()
        {
            using (Dustin.FormMain form = Project(true))
            {
                string joined = Path.Combine(folder, "both.twt");
                // A file holding both layers' TWT on each line is chosen in place of the per-layer
                // grids.
                File.WriteAllLines(joined, from x in new[] { 100, 200 } from y in new[] { 500, 600 } select x + " " + y + " 1000 2000");
                string twtdev = Path.Combine(folder, "layer1.twtdev");
                File.WriteAllLines(twtdev, from x in new[] { 100, 200 } from y in new[] { 500, 600 } select x + " " + y + " 0.004");
                Ui.Get<Dustin.LayerparamsDataTable>(form, "lpDt").Rows[0]["GridTwtDevFile"] = twtdev;
                Ui.Set(form, "se", Ui.Get<Dustin.LayerparamsDataTable>(form, "lpDt").updateSimulationEntity(Ui.Get<SimulationEntity>(form, "se")));
                Dialogs.Answer(() => Ui.Click(form, "selectTWTbutton"), joined);
                Ui.Get<CheckBox>(form, "gridTWTdevBox").Checked = true;
                Ui.Click(form, "joinGridsButton");
                SimulationEntity se = Ui.Get<SimulationEntity>(form, "se");
                Assert.Equal(joined, se.InputFileTWT);
                // The σTwt grid is given in seconds, so 0.004 must appear as 4.0000 in the first
                // line of the joined input.
                Assert.Equal("100 500 1000 2000 4.0000", File.ReadAllLines(se.JoinInputFile)[0]);
            }
        }
    }
}
