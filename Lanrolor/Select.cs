/*
 * Fills three drop-down lists and three text boxes from the SimulationEntity's current settings; a
 * stored code the lists cannot show falls back to the first or last entry. On OK the nugget, sill
 * and range are parsed and checked, the choices are written back into se as codes, the form
 * closes, and only then is the delegate called. Cancel only closes the form.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Lanrolor
{
    /// <summary>
    /// Variogram and kriging choice of the well residual workflow: the variogram model (from the
    /// IKrigingModel classes), nugget, sill and range, the kriging type and the map to make. OK hands the
    /// residual shapefile and the settings back through the SelectDelegate.
    /// </summary>
    public class Select : Form
    {
        private SelectDelegate sd;
        private MapWinGIS.Shapefile sf;
        private SimulationEntity se;
        // The list position + 1 is the model code kb2d takes (Constants.VAR_MODEL_*).
        private IKrigingModel[] models = { new ModelSpherical(), new ModelExponential(), new ModelGaussian() };
        /// <summary>
        /// Keeps the same order as the texts added to cbMap below; the chosen index picks the
        /// MapType code, so both lists must change together.
        /// </summary>
        private int[] mapTypes = { Constants.MAP_Z_WELL, Constants.MAP_RES_KRIG, Constants.MAP_ZDEV_WELL2, Constants.MAP_WELL_BULL };
        private ComboBox cbModel = new ComboBox();
        private ComboBox cbKriging = new ComboBox();
        private ComboBox cbMap = new ComboBox();
        private TextBox tbC0 = new TextBox();
        private TextBox tbC1 = new TextBox();
        private TextBox tbRange = new TextBox();
        private Button buOk = new Button();
        private Button buCancel = new Button();

        public Select(SelectDelegate sd1, MapWinGIS.Shapefile sf1, ref SimulationEntity se1)
        {
            sd = sd1;
            sf = sf1;
            se = se1;
            Text = "Variogram and Kriging";
            ClientSize = new Size(380, 250);
            foreach (IKrigingModel m in models)
            {
                cbModel.Items.Add(m.Name);
            }
            // Turns the stored model code into a list index and clamps it: code 2 gives index 1, 0
            // or less gives 0, and 5 gives Min(3, 5) - 1 = 2.
            cbModel.SelectedIndex = Math.Max(0, Math.Min(models.Length, se.WellResVarioModel) - 1);
            cbKriging.Items.AddRange(new object[] { "Simple kriging", "Ordinary kriging" });
            // Only the ordinary code selects entry 1; any other stored value shows simple kriging.
            cbKriging.SelectedIndex = se.WellResKrigingType == Constants.KRIGINGTYPE_ORDINARY ? 1 : 0;
            cbMap.Items.AddRange(new object[] { "Corrected depth (depth + kriged residual)", "Kriged residuals", "Sigma Z scaled near the wells", "Kriging variance" });
            // A MapType missing from mapTypes gives an IndexOf of -1, clamped to entry 0.
            cbMap.SelectedIndex = Math.Max(0, Array.IndexOf(mapTypes, se.MapType));
            // The sill starts at the variance of the residuals when none was chosen before.
            tbC0.Text = se.WellResVarioC0.ToString(CultureInfo.InvariantCulture);
            // Shown with one decimal: a residual standard deviation of 12.34 gives 152.2756, shown
            // as "152.3".
            tbC1.Text = (se.WellResVarioC1 > 0 ? se.WellResVarioC1 : se.Res_stdev * se.Res_stdev).ToString("0.0", CultureInfo.InvariantCulture);
            tbRange.Text = se.WellResVarioRange.ToString(CultureInfo.InvariantCulture);
            string[] labels = { "Variogram model", "Nugget C0", "Sill C1", "Range", "Kriging type", "Map" };
            Control[] inputs = { cbModel, tbC0, tbC1, tbRange, cbKriging, cbMap };
            // Row i puts its label at y = 13 + 30i and its input at 10 + 30i, so the six rows end
            // above the buttons at y 200. DropDownList limits the lists to their own items.
            for (int i = 0; i < inputs.Length; i++)
            {
                Label lb = new Label();
                lb.Text = labels[i];
                lb.Location = new Point(10, 13 + 30 * i);
                lb.Size = new Size(110, 20);
                inputs[i].Location = new Point(125, 10 + 30 * i);
                inputs[i].Size = new Size(245, 20);
                ComboBox cb = inputs[i] as ComboBox;
                if (cb != null)
                {
                    cb.DropDownStyle = ComboBoxStyle.DropDownList;
                }
                Controls.Add(lb);
                Controls.Add(inputs[i]);
            }
            buOk.Text = "OK";
            buOk.Location = new Point(205, 200);
            buOk.Click += new EventHandler(buOk_Click);
            buCancel.Text = "Cancel";
            buCancel.Location = new Point(290, 200);
            buCancel.Click += new EventHandler(buCancel_Click);
            Controls.Add(buOk);
            Controls.Add(buCancel);
        }

        private void buOk_Click(object sender, EventArgs e)
        {
            double c0, c1, range;
            NumberStyles ns = NumberStyles.Float;
            // Commas become dots before invariant parsing, so "0,5" reads as 0.5. The checks stop
            // at the first failure; the nugget may be 0, while sill and range must be above 0.
            if (!Double.TryParse(tbC0.Text.Replace(",", "."), ns, CultureInfo.InvariantCulture, out c0) || c0 < 0 ||
                !Double.TryParse(tbC1.Text.Replace(",", "."), ns, CultureInfo.InvariantCulture, out c1) || c1 <= 0 ||
                !Double.TryParse(tbRange.Text.Replace(",", "."), ns, CultureInfo.InvariantCulture, out range) || range <= 0)
            {
                MessageBox.Show("Nugget must be a number >= 0, sill and range numbers > 0");
                return;
            }
            // List index + 1 gives the codes: the model as in the models field, simple kriging 1
            // and ordinary 2.
            se.WellResVarioModel = cbModel.SelectedIndex + 1;
            se.WellResVarioC0 = c0;
            se.WellResVarioC1 = c1;
            se.WellResVarioRange = range;
            se.WellResKrigingType = cbKriging.SelectedIndex + 1;
            se.MapType = mapTypes[cbMap.SelectedIndex];
            // The form closes before the delegate runs, and se already holds the new values when
            // it does.
            Close();
            sd(sf, se);
        }

        private void buCancel_Click(object sender, EventArgs e)
        {
            // Closes without writing to se or calling the delegate.
            Close();
        }
    }
}
