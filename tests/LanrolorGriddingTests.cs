/*
 * Drives the gridding tab, the grid calculator and the control points calculator on seven points
 * lying exactly on z = 1000 + x + 2y, so each gridded node can be checked against the plane.
 * GriddingSetUp writes the points into a fresh temp folder, opens a new project on them and fills
 * in the grid boxes; At reads a node's z from an XYZ output. Other tests cover reference grids
 * with decimal commas, unreadable files, uneven spacing, a missing output file and depth files
 * saved by Lanrolor.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Lanrolor;
using Xunit;

namespace Tests
{
    /// <summary>Gridding tab, grid and control points calculators on seven made-up points of the plane z = 1000 + x + 2y.</summary>
    public class LanrolorGriddingTests
    {
        static string folder;

        /// <summary>
        /// Picks the gridding type, then types the 0 to 100 grid with interval 25 and search radius
        /// 60 into each box that type shows, skipping hidden boxes.
        /// </summary>
        static FormMain GriddingSetUp(int griddingType)
        {
            folder = Path.Combine(Path.GetTempPath(), "lanrolor_grid_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(folder);
            File.WriteAllLines(folder + "points.xyz", new[] { "0 0 1000", "100 0 1100", "0 100 1200", "100 100 1300", "50 50 1150", "20 80 1180", "80 30 1140" });
            FormMain form = new FormMain();
            form.Show();
            Ui.Get<ToolStripMenuItem>(form, "newToolStripMenuItem").PerformClick();
            Dialogs.Answer(() => Ui.Click(form, "inputXYZfileSelectbutton"), folder + "points.xyz");
            Ui.Get<ComboBox>(form, "griddingTypeCB").SelectedIndex = griddingType;
            foreach (string box in new[] { "xMin:0", "xMax:100", "yMin:0", "yMax:100", "interval:25", "searchRadius:60" })
                if (Ui.Get<TextBox>(form, box.Split(':')[0] + "TextBox").Visible) Ui.Type(form, box.Split(':')[0] + "TextBox", box.Split(':')[1]);
            Ui.Get<ComboBox>(form, "griddingTypeCB").Focus();
            return form;
        }

        /// <summary>
        /// Returns the z of the single line whose x and y equal the given values; fields may be
        /// split by spaces or tabs, and a missing or repeated node throws.
        /// </summary>
        static double At(string[] xyz, double x, double y)
        {
            return xyz.Select(l => l.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries).Select(double.Parse).ToArray())
                .Single(v => v[0] == x && v[1] == y)[2];
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        public void EachGriddingTypeGridsTheScatteredPointsOnTheTypedGridAfterAView(int griddingType)
        {
            using (FormMain form = GriddingSetUp(griddingType))
            {
                // Viewing the input (a grid of its own) leaves the typed grid as it is.
                Ui.MapOpenedBy(() => Ui.Click(form, "inputXYZfileViewButton")).Close();
                // The output is chosen before the run, and the run counts as finished once the log
                // button is enabled.
                Dialogs.Answer(() => Ui.Click(form, "outputXYZbutton"), folder + "grid.xyz");
                Ui.Click(form, "runGriddingButton");
                Ui.WaitUntil(() => Ui.Get<Button>(form, "gmtlogButton").Enabled);
                string[] xyz = File.ReadAllLines(folder + "grid.xyz");
                // Interval 25 over 0 to 100 gives 4 by 4, 16 nodes, and the view of the output
                // must show the same 4 columns.
                Assert.Equal(16, xyz.Length);
                // The plane gives 1000 + 50 + 100 = 1150 at 50, 50 and 1000 + 75 + 150 = 1225 at
                // 75, 75; type 1 is held only to the range, the others to 1225.
                Assert.InRange(At(xyz, 50, 50), 1145.0, 1155.0);
                Assert.InRange(At(xyz, 75, 75), 1200.0, 1250.0);
                if (griddingType != 1) Assert.Equal(1225.0, At(xyz, 75, 75), 3);
                Assert.True(File.Exists(Path.GetTempPath() + "GMT_gr.LOG"));

                FormMap map = Ui.MapOpenedBy(() => Ui.Click(form, "outputXYZviewButton"));
                Assert.Equal(4, Ui.Get<MapWinGIS.Grid>(map, "grid").Header.NumberCols);
                map.Close();
            }
        }

        [Fact]
        public void ReferenceGridWithDecimalCommasSetsTheGridAndAnUnreadableOneSaysSo()
        {
            using (FormMain form = GriddingSetUp(0))
            {
                // X centres 100,5 to 300,5 in steps of 100 must set xMin to 100.5 and xMax to
                // 400.5, one step past the last centre.
                File.WriteAllLines(folder + "ref.xyz", from x in new[] { "100,5", "200,5", "300,5" } from y in new[] { "500,5", "600,5" } select x + " " + y + " 1");
                Dialogs.Answer(() => Ui.Click(form, "selGridRefButton"), folder + "ref.xyz");
                Assert.Equal(100.5, double.Parse(Ui.Get<TextBox>(form, "xMinTextBox").Text));
                Assert.Equal(400.5, double.Parse(Ui.Get<TextBox>(form, "xMaxTextBox").Text));
                // Lines with no numbers must raise a read error message.
                File.WriteAllLines(folder + "bad.xyz", new[] { "abc", "def" });
                Dialogs.Answer(() => Ui.Click(form, "selGridRefButton"), folder + "bad.xyz");
                Assert.Contains(Dialogs.Shown, text => text.Contains("Error reading Map file"));
            }
        }

        [Fact]
        public void ViewOfAGridOfUnevenCellSizeKeepsEveryCell()
        {
            using (FormMain form = GriddingSetUp(0))
            {
                // Sixty x values 10.1 apart on two rows; k = 52 gives x 1525.2, and the view must
                // read 7 there.
                File.WriteAllLines(folder + "uneven.xyz", from y in new[] { 5000.0, 5010.1 } from k in Enumerable.Range(0, 60)
                                                          select (1000 + k * 10.1).ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) + " " + y.ToString(System.Globalization.CultureInfo.InvariantCulture) + " 7");
                Dialogs.Answer(() => Ui.Click(form, "inputXYZfileSelectbutton"), folder + "uneven.xyz");
                FormMap map = Ui.MapOpenedBy(() => Ui.Click(form, "inputXYZfileViewButton"));
                Assert.Equal(7.0, Ui.GridValue(map, 1525.2, 5000));
                map.Close();
            }
        }

        [Fact]
        public void GriddingWithoutOutputFileIsRefused()
        {
            using (FormMain form = GriddingSetUp(0))
            {
                // No output file was chosen, so the run must stop with the incomplete-input
                // message.
                Dialogs.Answer(() => Ui.Click(form, "runGriddingButton"));
                Assert.Contains("Input for gridding incomplete", Dialogs.Shown[0]);
            }
        }

        [Fact]
        public void DepthFileSavedByLanrolorIsGriddedFromItsDepthColumn()
        {
            using (FormMain form = GriddingSetUp(0))
            {
                // Three header lines, then a row with x, y, two values and a name; the gridding
                // input keeps x, y and the second value, 2560.
                File.WriteAllLines(folder + "saved.txt", new[] { "SavedByLanrolor", "1", "Sim Layer 2 Marker depths", "100.0\t500.0\t2550.0\t2560.0\tW1" });
                Dialogs.Answer(() => Ui.Click(form, "inputXYZfileSelectbutton"), folder + "saved.txt");
                Assert.Equal(new[] { "100.0\t500.0\t2560.0" }, File.ReadAllLines(Ui.Get<SimulationEntity>(form, "se").GriddingInFile));
                // Viewing this file type must be refused.
                Dialogs.Answer(() => Ui.Click(form, "inputXYZfileViewButton"));
                Assert.Contains("Cannot View this filetype", Dialogs.Shown[0]);
            }
        }

        [Fact]
        public void GridCalculatorSubtractsAConstantOnTheGriddingTabsNodesAfterEveryView()
        {
            using (FormMain form = GriddingSetUp(0))
            {
                // The calculator takes points.xyz on the gridding tab's nodes and subtracts the
                // constant 1000 with operator index 1.
                Ui.Get<ToolStripMenuItem>(form, "gridCalculatorToolStripMenuItem").PerformClick();
                frmMapCalculator calc = Application.OpenForms.OfType<frmMapCalculator>().Single();
                Ui.Get<TextBox>(calc, "tbFile1").Text = folder + "points.xyz";
                Ui.Get<TextBox>(calc, "tbConstant").Text = "1000";
                Ui.Get<ComboBox>(calc, "cbOperator").SelectedIndex = 1;
                Ui.Get<TextBox>(calc, "tbFileOut").Text = folder + "minus.xyz";
                // Two runs, each followed by a view, must both give 16 nodes with 1225 - 1000 =
                // 225 at 75, 75 and 1175 - 1000 = 175 at 25, 75.
                for (int run = 0; run < 2; run++)
                {
                    Ui.Get<Button>(calc, "buRun").PerformClick();
                    Ui.WaitUntil(() => Ui.Get<Button>(calc, "buView").Enabled);
                    string[] xyz = File.ReadAllLines(folder + "minus.xyz");
                    Assert.Equal(16, xyz.Length);
                    Assert.Equal(225.0, At(xyz, 75, 75), 3);
                    Assert.Equal(175.0, At(xyz, 25, 75), 3);

                    // The viewed grid must have a maximum of 225.
                    FormMap map = Ui.MapOpenedBy(() => Ui.Get<Button>(calc, "buView").PerformClick());
                    Assert.Equal(225.0, Convert.ToDouble(Ui.Get<MapWinGIS.Grid>(map, "grid").Maximum), 3);
                    map.Close();
                }
                Ui.Get<TextBox>(calc, "tbConstant").Text = "0.25";
                // Operator index 2 with 0.25 multiplies: 1225 × 0.25 = 306.25 at 75, 75.
                Ui.Get<ComboBox>(calc, "cbOperator").SelectedIndex = 2;
                Ui.Get<Button>(calc, "buRun").PerformClick();
                Ui.WaitUntil(() => Ui.Get<Button>(calc, "buView").Enabled);
                Assert.Equal(306.25, At(File.ReadAllLines(folder + "minus.xyz"), 75, 75), 3);
                calc.Close();
            }
        }

        [Fact]
        public void ControlPointsCalculatorAddsAConstant()
        {
            folder = Path.Combine(Path.GetTempPath(), "lanrolor_cp_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(folder);
            File.WriteAllLines(folder + "wells.txt", new[] { "100 500 2550 W1", "300 700 2600 W2" });
            using (frmControlPointsCalculator calc = new frmControlPointsCalculator())
            {
                calc.Show();
                Dialogs.Answer(() => Ui.Click(calc, "button1"), folder + "wells.txt");
                Dialogs.Answer(() => Ui.Click(calc, "outputXYZbutton"), folder + "shifted.txt");
                // "1,000.5" must fail the numeric check before 10 is accepted.
                Ui.Get<TextBox>(calc, "constantTextBox").Text = "1,000.5";
                Dialogs.Answer(() => Ui.Click(calc, "bu_calc"));
                Assert.Contains("Constant must be Numeric", Dialogs.Shown[0]);
                Ui.Get<TextBox>(calc, "constantTextBox").Text = "10";
                Dialogs.Answer(() => Ui.Click(calc, "bu_calc"));
                Assert.Contains("Calculation completed", Dialogs.Shown[0]);
                string[] lines = File.ReadAllLines(folder + "shifted.txt");
                // Only the first three fields of each output line go to At, and W2's 2600 plus 10
                // must give 2610.
                Assert.Equal(2610.0, At(lines.Select(l => string.Join(" ", l.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries).Take(3))).ToArray(), 300, 700), 3);
            }
        }
    }
}
