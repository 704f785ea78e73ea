/*
 * Runs the simulation workflow on a made-up project built in a fresh temp folder. It covers
 * joining the layer grids, picking a point and running it alone, running the full grid, and
 * opening the depth map. PreparedProject writes one TWT grid per layer, fills the layer table and
 * copies the table into the simulation entity. RunFullGrid joins the grids and runs option 3 until
 * the completion message appears. The well tests reuse both methods and read the static folder.
 * Other cases check the refusals for running before joining and for non-numeric grid coordinates.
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
    /// <summary>Two made-up layers on a 3 x 3 grid: TWT 1000 and 2000 ms, interval velocities 2000 and 3000 m/s.</summary>
    public class LanrolorSimulationTests
    {
        /// <summary>
        /// PreparedProject and OneLayerProjectJoinsItsOwnTwtFile both set this field. Tests read it
        /// after one of them has run in the same test, and the assembly's disabled parallelization
        /// keeps another test from overwriting it in between.
        /// </summary>
        internal static string folder;

        internal static FormMain PreparedProject()
        {
            // A GUID in the name gives each preparation its own folder, so result files from
            // different tests never mix.
            folder = Path.Combine(Path.GetTempPath(), "lanrolor_sim_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            FormMain form = new FormMain();
            form.Show();
            Ui.Menu(form, "newToolStripMenuItem");
            Ui.Get<TextBox>(form, "projNameTextBox").Text = "Sim";
            // Results go to this folder, where the tests look for Sim.REP, Sim.AVZ and Sim.SDZ.
            Ui.Get<SimulationEntity>(form, "se").ResultFolderpath = folder;
            DataGridView lpDgv = Ui.Get<DataGridView>(form, "lpDgv");
            LayerparamsDataTable lpDt = Ui.Get<LayerparamsDataTable>(form, "lpDt");
            Ui.SelectCell(lpDgv, 0, 5);
            for (int layer = 0; layer < 2; layer++)
            {
                string grid = Path.Combine(folder, "layer" + layer + ".twt");
                // Each grid has nine points, with x in 100, 200, 300 and y in 500, 600, 700, all
                // at the layer's TWT: 1000 for layer 0 and 2000 for layer 1, for example "100 500
                // 1000".
                File.WriteAllLines(grid, from x in new[] { 100, 200, 300 } from y in new[] { 500, 600, 700 }
                                         select x + " " + y + " " + (1000 * (layer + 1)));
                lpDt.Rows[layer]["GridTWTfile"] = grid;
                lpDt.Rows[layer]["V0vint"] = 2000 + 1000 * layer;
                lpDgv.Rows[layer].Cells[2].Value = "Vint";
            }
            // Values typed into the table reach the entity only through updateSimulationEntity.
            // The entity it returns replaces the form's se field.
            Ui.Set(form, "se", lpDt.updateSimulationEntity(Ui.Get<SimulationEntity>(form, "se")));
            return form;
        }

        /// <summary>Prepare Simulation Grid, then RUN with the full simulation, until the report is written.</summary>
        internal static void RunFullGrid(FormMain form)
        {
            // Without this join step Run refuses, as RunBeforePrepareSaysSo checks.
            Ui.Click(form, "joinUnequalButton");
            Ui.Get<ComboBox>(form, "simulOptionBox").SelectedIndex = 3;
            Dialogs.Answer(() =>
            {
                Ui.Click(form, "runButton");
                // The run's progress monitor ends with its message once the result stops growing.
                Ui.WaitUntil(() => Dialogs.Shown.Any(text => text.Contains("Simulation completed")));
            });
        }

        [Fact]
        public void RunBeforePrepareSaysSo()
        {
            using (FormMain form = PreparedProject())
            {
                Dialogs.Answer(() => Ui.Click(form, "runButton"), "OK");
                // The prepared project has grids and velocities but no joined grid, so Run stops
                // with this message.
                Assert.Contains("First Prepare Simulation Grid", Dialogs.Shown[0]);
            }
        }

        [Fact]
        public void PreparePickPointAndRunSinglePointShowsDepthsAndTheSigmaTwtTypedLast()
        {
            using (FormMain form = PreparedProject())
            {
                // The value 10 stays in layer 1's cell editor. Moving focus to the Join button
                // commits it, and the single-point results must show this last-typed value.
                Ui.TypeInCell(Ui.Get<DataGridView>(form, "lpDgv"), 1, Constants.CELL_COL_TWTDEV, "10");
                Ui.Click(form, "joinUnequalButton");
                SimulationEntity se = Ui.Get<SimulationEntity>(form, "se");
                Assert.True(se.GridsJoined);
                // The joined file holds one line per grid point, 3 x 3 = 9.
                Assert.Equal(9, File.ReadAllLines(se.JoinInputFile).Length);

                // Each box gets the focus before its text is set, so leaving it for the next box
                // or the button runs its validation.
                Ui.Get<TextBox>(form, "xSelTextBox").Focus();
                Ui.Get<TextBox>(form, "xSelTextBox").Text = "210";
                Ui.Get<TextBox>(form, "ySelTextBox").Focus();
                Ui.Get<TextBox>(form, "ySelTextBox").Text = "590";
                Ui.Click(form, "pointSelButton");
                // The picked x of 210 is expected to become the grid x of 200. Only x is checked.
                Assert.Equal("200", Ui.Get<TextBox>(form, "xTextBox").Text);

                Ui.Get<ComboBox>(form, "simulOptionBox").SelectedIndex = 0;
                Ui.Click(form, "runButton");
                // The results window opens only after the run, so the test waits for it.
                Ui.WaitUntil(() => Application.OpenForms.OfType<FormSingleresults>().Any());
                FormSingleresults results = Application.OpenForms.OfType<FormSingleresults>().FirstOrDefault();
                Assert.NotNull(results);
                DataTable table = (DataTable)Ui.Get<DataGridView>(results, "sireDgv").DataSource;
                // Worked depths. Layer 0 is 2000 m/s × 1.000 s / 2 = 1000 m. Layer 1 adds 3000 m/s
                // × 1.000 s / 2 = 1500 m, giving 2500 m, with a 20 m tolerance because the sigma
                // TWT of 10 spreads the results.
                Assert.Equal(1000.0, Convert.ToDouble(table.Rows[0]["Avz"]), 0);
                Assert.InRange(Convert.ToDouble(table.Rows[1]["Avz"]), 2480.0, 2520.0);
                Assert.Equal(10.0, Convert.ToDouble(table.Rows[1]["σTwt"]));
                Assert.True(Convert.ToDouble(table.Rows[1]["Sdz"]) > 0);
                results.Close();
            }
        }

        [Fact]
        public void OneLayerProjectJoinsItsOwnTwtFile()
        {
            // This test writes its own one-layer project instead of calling PreparedProject, but
            // still points the shared folder at its files.
            folder = Path.Combine(Path.GetTempPath(), "lanrolor_one_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string grid = Path.Combine(folder, "layer0.twt");
            File.WriteAllLines(grid, from x in new[] { 100, 200 } from y in new[] { 500, 600 } select x + " " + y + " 1000");
            string project = Path.Combine(folder, "One.vsw");
            // The project file gives a version line, the name "One", three numeric lines, the
            // folder, an empty line, the grid path, 49 empty lines, and one layer line followed by
            // its name "Top".
            File.WriteAllLines(project, new[] { "version1.2", "One", "1", "1", "0", folder, "", grid }.Concat(Enumerable.Repeat("", 49))
                                        .Concat(new[] { "1 2000.0 0.0 0.0000 0.0000 1.0000 0 0.0000 0", "Top" }));
            using (FormMain form = new FormMain())
            {
                form.Show();
                Dialogs.Answer(() => Ui.Menu(form, "openToolStripMenuItem"), project);
                Dialogs.Answer(() => Ui.Click(form, "joinUnequalButton"));
                SimulationEntity se = Ui.Get<SimulationEntity>(form, "se");
                Assert.True(se.GridsJoined);
                // With one layer, the layer's own TWT file is expected to serve as the join input.
                Assert.Equal(grid, se.JoinInputFile);
            }
        }

        [Fact]
        public void JoinRefusesNonNumericCoordinatesAndLeavesTheGridFileFree()
        {
            using (FormMain form = PreparedProject())
            {
                string layer1 = Path.Combine(folder, "layer1.twt");
                // The first line of layer 1 gets the x value "x", and the other eight lines are
                // kept.
                File.WriteAllLines(layer1, new[] { "x 500 2000" }.Concat(File.ReadAllLines(layer1).Skip(1)));
                Dialogs.Answer(() => Ui.Click(form, "joinUnequalButton"));
                Assert.Contains(Dialogs.Shown, text => text.Contains("Non numeric characters in file"));
                Assert.False(Ui.Get<SimulationEntity>(form, "se").GridsJoined);
                // Appending nothing still opens the file for writing. That open throws if Join
                // left the file open, so it checks the "grid file free" part of the test.
                File.AppendAllText(layer1, "");
            }
        }

        [Fact]
        public void SigmaTwtGridInSecondsJoinsInMilliseconds()
        {
            using (FormMain form = PreparedProject())
            {
                string twtdev = Path.Combine(folder, "layer0.twtdev");
                // The sigma TWT is given in seconds: 0.010 s at every point.
                File.WriteAllLines(twtdev, from x in new[] { 100, 200, 300 } from y in new[] { 500, 600, 700 } select x + " " + y + " 0.010");
                LayerparamsDataTable lpDt = Ui.Get<LayerparamsDataTable>(form, "lpDt");
                lpDt.Rows[0]["GridTwtDevFile"] = twtdev;
                Ui.Set(form, "se", lpDt.updateSimulationEntity(Ui.Get<SimulationEntity>(form, "se")));
                Ui.Get<CheckBox>(form, "gridTWTdevBox").Checked = true;
                Ui.Click(form, "joinUnequalButton");
                // The last column of the first joined line holds that 0.010 s as 10.0000 ms.
                Assert.Equal("100 500 1000 2000.0000 10.0000", File.ReadAllLines(Ui.Get<SimulationEntity>(form, "se").JoinInputFile)[0]);
            }
        }

        [Fact]
        public void FullGridRunWritesDepthsForEveryPoint()
        {
            using (FormMain form = PreparedProject())
            {
                RunFullGrid(form);
                // The run writes the report and one line per grid point to both depth files.
                Assert.True(File.Exists(Path.Combine(folder, "Sim.REP")));
                string[] avz = File.ReadAllLines(Path.Combine(folder, "Sim.AVZ"));
                Assert.Equal(9, avz.Length);
                // The first point (100, 500) carries the depths 1000.00 and 2500.00, matching the
                // worked numbers of the single-point test.
                Assert.Equal(new[] { "100", "500", "1000.00", "2500.00" }, avz[0].Split(' '));
                Assert.Equal(9, File.ReadAllLines(Path.Combine(folder, "Sim.SDZ")).Length);
            }
        }

        [Fact]
        public void ShowMapOfDepthsOpensTheViewerOnTheGrid()
        {
            using (FormMain form = PreparedProject())
            {
                Ui.Get<ComboBox>(form, "mapTypeComboBox").SelectedIndex = 4;
                Ui.Get<ComboBox>(form, "maplayCb").SelectedIndex = 1;
                Dialogs.Answer(() => Ui.Click(form, "showMapButton"), "OK");
                // Before any run, the file behind this map is missing, so the map is refused.
                Assert.Contains("does not exist", Dialogs.Shown[0]);

                RunFullGrid(form);
                // The viewer and the kriging program are loaded from the program folder, so they
                // are copied there before a map opens.
                Ui.InstallBesideProgram();
                FormMap map = Ui.MapOpenedBy(() => Ui.Click(form, "showMapButton"));
                MapWinGIS.Grid grid = Ui.Get<MapWinGIS.Grid>(map, "grid");
                // The grid's maximum is layer 1's depth of 2500, and its three columns match x =
                // 100, 200, 300.
                Assert.Equal(2500.0, Convert.ToDouble(grid.Maximum), 0);
                Assert.Equal(3, grid.Header.NumberCols);
                map.Close();
            }
        }
    }
}
