/*
 * Checks the Well data tab on the two-layer project from the simulation tests, after a full-grid
 * run. The first test compares an uncertainty map with its well-calibrated version: zero at a
 * well, reduced inside the range, unchanged at a distant point. The second follows the residual
 * workflow from a marker file, through the map's residual view and table editor, to a kriged
 * corrected depth map. The third checks two refusals: no well layer file given, and too few
 * residuals. Map windows are found with Ui.MapOpenedBy, and values are read at map positions with
 * Ui.GridValue.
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
    /// <summary>The Well data tab on the simulation tests' two-layer project, after a full-grid run.</summary>
    public class LanrolorWellTests
    {
        [Fact]
        public void WellCalibratedUncertaintyIsReducedAtTheWellAndUnchangedFarAway()
        {
            using (FormMain form = LanrolorSimulationTests.PreparedProject())
            {
                // This gives layer 1 a velocity deviation, so the uncertainty map has nonzero
                // values to reduce. The table is pushed into se again before the run.
                Ui.Get<LayerparamsDataTable>(form, "lpDt").Rows[1]["V0vintDev"] = 200;
                Ui.Set(form, "se", Ui.Get<LayerparamsDataTable>(form, "lpDt").updateSimulationEntity(Ui.Get<SimulationEntity>(form, "se")));
                LanrolorSimulationTests.RunFullGrid(form);
                Ui.InstallBesideProgram();
                Ui.Get<ComboBox>(form, "mapTypeComboBox").SelectedIndex = 5;
                Ui.Get<ComboBox>(form, "maplayCb").SelectedIndex = 1;
                FormMap sigmaZ = Ui.MapOpenedBy(() => Ui.Click(form, "showMapButton"));

                string wells = Path.Combine(LanrolorSimulationTests.folder, "wells.txt");
                File.WriteAllLines(wells, new[] { "2 100 500", "1 300 700" });
                Ui.Get<TextBox>(form, "wellLayerFileTextBox").Text = wells;
                // Ui.Type leaves the focus in the box. The button click below moves it away and
                // runs the box's validation.
                Ui.Type(form, "rangeTextBox", "150");
                Ui.Get<ComboBox>(form, "maplayerwell_ComboBox").SelectedIndex = 1;
                FormMap calibrated = Ui.MapOpenedBy(() => Ui.Click(form, "showmapfilewell_Button"));
                // The calibrated map's own entity carries map type 7.
                Assert.Equal(7, Ui.Get<SimulationEntity>(calibrated, "se").MapType);
                Assert.True(Ui.GridValue(sigmaZ, 100, 500) > 0);
                Assert.Equal(0.0, Ui.GridValue(calibrated, 100, 500), 2);
                // (200, 500) lies 100 from the well at (100, 500), inside the range of 150. Its
                // value must fall strictly between 0 and the uncalibrated value, with 0.01
                // margins.
                Assert.InRange(Ui.GridValue(calibrated, 200, 500), 0.01, Ui.GridValue(sigmaZ, 200, 500) - 0.01);
                // At (300, 700) the calibrated value must match the uncalibrated one to one
                // decimal.
                Assert.Equal(Ui.GridValue(sigmaZ, 300, 700), Ui.GridValue(calibrated, 300, 700), 1);
                sigmaZ.Close();
                calibrated.Close();
            }
        }

        [Fact]
        public void ResidualWorkflowGoesFromMarkersToTheCorrectedDepthMap()
        {
            using (FormMain form = LanrolorSimulationTests.PreparedProject())
            {
                LanrolorSimulationTests.RunFullGrid(form);
                Ui.InstallBesideProgram();
                string markers = Path.Combine(LanrolorSimulationTests.folder, "markers.txt");
                // The modelled layer 1 depth is 2500 at every point, so these markers are set to
                // give known residuals.
                File.WriteAllLines(markers, new[] { "100 500 2550 W1", "300 500 2450 W2", "200 700 2500 W3", "300 700 2600 W4" });
                Ui.Get<TextBox>(form, "wellTvdMarkerTextBox").Text = markers;
                Ui.Get<ComboBox>(form, "well_tied_layer_comboboxb").SelectedIndex = 1;
                FormMap map = Ui.MapOpenedBy(() => Ui.Click(form, "Well_residuals_workflow_button"));
                // There is one point for each of the four markers.
                Assert.Equal(4, Ui.Get<MapWinGIS.Shapefile>(map, "shpfile_depth").NumShapes);

                Dialogs.Answer(() => Ui.Menu(map, "labelerToolStripMenuItem"), "OK");
                // After the labeler dialog is answered OK, labels come from the well field.
                Assert.Equal("[well]", Ui.Get<MapWinGIS.Shapefile>(map, "shpfile_depth").Labels.Expression);

                Ui.Get<RadioButton>(map, "rbres").Checked = true;
                MapWinGIS.Shapefile residuals = Ui.Get<MapWinGIS.Shapefile>(map, "shpfile_open");
                // Each residual is the marker depth minus the modelled 2500: 50, -50, 0, 100.
                // Their mean is 100 / 4 = 25.
                Assert.Equal(new[] { 50.0, -50, 0, 100 }, Enumerable.Range(0, 4).Select(i => (double)residuals.get_CellValue(1, i)));
                Assert.Equal("Residuals Mean : 25.0", Ui.Get<Label>(map, "lbres_mean").Text);

                // The editor takes W3's residual to 20; Apply hands the shapefile back to the map.
                Ui.Click(map, "buedit_res");
                TableEditorNew.Forms.frmTableEditor editor = Application.OpenForms.OfType<TableEditorNew.Forms.frmTableEditor>().Single();
                DataGridView table = (DataGridView)editor.Controls.OfType<DataGridView>().Single();
                ((DataTable)table.DataSource).Rows[2][3] = 20.0;
                editor.Controls.OfType<Button>().Single().PerformClick();
                // The edited value shows up in column 1 of shpfile_depth.
                Assert.Equal(20.0, (double)Ui.Get<MapWinGIS.Shapefile>(map, "shpfile_depth").get_CellValue(1, 2));

                Ui.Get<RadioButton>(map, "rbvar").Checked = true;
                // Checking rbvar opens the Select form. Its C1 value ends up in the corrected
                // map's WellResVarioC1.
                Select select = Application.OpenForms.OfType<Select>().Single();
                Ui.Get<TextBox>(select, "tbC1").Text = "2500";
                Ui.Get<TextBox>(select, "tbRange").Text = "300";
                Ui.Get<ComboBox>(select, "cbKriging").SelectedIndex = 0;
                Ui.Get<ComboBox>(select, "cbMap").SelectedIndex = 0;
                FormMap corrected = Ui.MapOpenedBy(() => Ui.Get<Button>(select, "buOk").PerformClick());
                SimulationEntity se = Ui.Get<SimulationEntity>(corrected, "se");
                Assert.Equal(Constants.MAP_Z_WELL, se.MapType);
                Assert.Equal(2500.0, se.WellResVarioC1);
                // At W1 the corrected depth is 2500 + 50 = 2550. At W3 it is 2500 + the edited 20
                // = 2520. Between the wells it must stay within the markers' span of 2450 to 2600.
                Assert.Equal(2550.0, Ui.GridValue(corrected, 100, 500), 1);
                Assert.Equal(2520.0, Ui.GridValue(corrected, 200, 700), 1);
                Assert.InRange(Ui.GridValue(corrected, 200, 600), 2450.0, 2600.0);
                corrected.Close();
                map.Close();
            }
        }

        [Fact]
        public void WellChecksAnswerAsWritten()
        {
            using (FormMain form = LanrolorSimulationTests.PreparedProject())
            {
                Dialogs.Answer(() => Ui.Click(form, "showmapfilewell_Button"));
                // Before any run and with no file chosen, the well map is refused with this
                // message.
                Assert.Contains("Well Layer file not specified", Dialogs.Shown[0]);

                LanrolorSimulationTests.RunFullGrid(form);
                Ui.InstallBesideProgram();
                string markers = Path.Combine(LanrolorSimulationTests.folder, "markers.txt");
                // With W2 at 99999, the workflow is expected to count fewer than three residuals.
                File.WriteAllLines(markers, new[] { "100 500 2550 W1", "300 500 99999 W2", "200 700 2500 W3" });
                Ui.Get<TextBox>(form, "wellTvdMarkerTextBox").Text = markers;
                Ui.Get<ComboBox>(form, "well_tied_layer_comboboxb").SelectedIndex = 1;
                FormMap map = Ui.MapOpenedBy(() => Ui.Click(form, "Well_residuals_workflow_button"));
                Ui.Get<RadioButton>(map, "rbres").Checked = true;
                // Switching to rbvar is refused. The message appears, rbres stays checked and no
                // Select form opens.
                Dialogs.Answer(() => Ui.Get<RadioButton>(map, "rbvar").Checked = true);
                Assert.Contains("Number of residuals<3", Dialogs.Shown[0]);
                Assert.True(Ui.Get<RadioButton>(map, "rbres").Checked);
                Assert.Empty(Application.OpenForms.OfType<Select>());
                map.Close();
            }
        }
    }
}
