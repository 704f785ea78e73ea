/*
 * Shows a three-item style choice for a shapefile layer; on OK it regenerates the labels from a
 * field expression, redraws the map and closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace mwSymbology.Forms
{
    /// <summary>
    /// Label style dialog for the depth layer of the map viewer: labels with the well name, or the
    /// well name and the depth.
    /// </summary>
    public class frmLabelStyle : Form
    {
        private readonly MapWinGIS.Shapefile shapefile;
        private readonly AxMapWinGIS.AxMap map;
        private readonly ComboBox styleCombo = new ComboBox();

        public frmLabelStyle(MapWinGIS.Shapefile shapefile, LegendControl.Legend legend, AxMapWinGIS.AxMap map,
            int layerHandle, Lanrolor.SimulationEntity se)
        {
            this.shapefile = shapefile;
            this.map = map;
            Text = "Labels";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new Size(260, 80);
            styleCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            styleCombo.Items.AddRange(new object[] { "Well", "Well and depth", "No labels" });
            styleCombo.SelectedIndex = 0;
            styleCombo.SetBounds(12, 12, 236, 21);
            Button okButton = new Button();
            okButton.Text = "OK";
            okButton.SetBounds(173, 45, 75, 23);
            okButton.Click += okButton_Click;
            // Enter in the dialog triggers OK.
            AcceptButton = okButton;
            Controls.Add(styleCombo);
            Controls.Add(okButton);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // The indexes follow the order of the combo items; the "well" and "depth" fields are
            // named in brackets, and the second expression joins them with a line break.
            if (styleCombo.SelectedIndex == 0)
                shapefile.Labels.Generate("[well]", MapWinGIS.tkLabelPositioning.lpNone, true);
            else if (styleCombo.SelectedIndex == 1)
                shapefile.Labels.Generate("[well]+\"\n\"+[depth]", MapWinGIS.tkLabelPositioning.lpNone, true);
            // Redraws before closing so the new labels are visible at once.
            map.Refresh();
            Close();
        }
    }
}
