/*
 * Defines small holders that pass a MapWinGIS point shapefile and its map window to an attribute
 * editor, plus the editor form itself. The constructor only lays out the form, and InitForm must
 * be called afterwards to fill it: it copies each shape's first-point coordinates and fields 0 to
 * 2 into a DataTable bound to the grid. The user can change only the value column. Apply writes
 * that column back into field 1 of the same shapefile and passes the shapefile to the map window's
 * Done delegate.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace TableEditorNew.BO
{
    /// <summary>The editor hands the edited shapefile back to the map viewer.</summary>
    public delegate void BOMapWindowDelegate(MapWinGIS.Shapefile sf);

    /// <summary>The attribute data of a shapefile.</summary>
    public class BOShapeData
    {
        public MapWinGIS.Shapefile ShapeFile;
        public BOShapeData(MapWinGIS.Shapefile sf) { ShapeFile = sf; }
    }

    /// <summary>The shapefile the editor works on.</summary>
    public class BOShapeFile
    {
        public MapWinGIS.Shapefile ShapeFile { get; set; }
        public string ShapefileName { get; set; }
    }

    /// <summary>The map window the edited shapefile goes back to.</summary>
    public class BOMapWindow
    {
        /// <summary>
        /// Called by Apply with the edited shapefile, just before the editor closes.
        /// </summary>
        public BOMapWindowDelegate Done;
        public AxMapWinGIS.AxMap Map;
        public LegendControl.Legend Legend;
        public string ShapefileName;
        public int LayerHandle;
        public Lanrolor.SimulationEntity Se;

        public BOMapWindow(BOMapWindowDelegate done, AxMapWinGIS.AxMap map, LegendControl.Legend legend,
            string shapefileName, int layerHandle, Lanrolor.SimulationEntity se)
        {
            Done = done; Map = map; Legend = legend; ShapefileName = shapefileName; LayerHandle = layerHandle; Se = se;
        }
    }
}

namespace TableEditorNew.Forms
{
    using TableEditorNew.BO;

    /// <summary>
    /// Attribute table editor for the depth shapefile of the well residual workflow: the marker depths in
    /// phase 1, the residuals in phase 2 (field 1, "depth"). Apply writes the edits into the shapefile and
    /// hands it back to the map window.
    /// </summary>
    public class frmTableEditor : Form
    {
        private readonly int phase;
        private readonly BOShapeFile shapefile;
        private readonly BOMapWindow mapWindow;
        private readonly DataGridView grid = new DataGridView();
        private readonly DataTable table = new DataTable();

        public frmTableEditor(int phase, BOShapeFile shapefile, BOMapWindow mapWindow)
        {
            this.phase = phase;
            this.shapefile = shapefile;
            this.mapWindow = mapWindow;
            Text = phase == 1 ? "Edit marker depths" : "Edit residuals";
            ClientSize = new Size(460, 360);
            Button apply = new Button();
            apply.Text = "Apply";
            apply.Dock = DockStyle.Bottom;
            apply.Click += applyButton_Click;
            grid.Dock = DockStyle.Fill;
            // With adding and deleting rows both off, the table keeps exactly one row per shape,
            // so row i always matches shape i when Apply writes back.
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            Controls.Add(grid);
            Controls.Add(apply);
        }

        public void InitForm()
        {
            MapWinGIS.Shapefile sf = shapefile.ShapeFile;
            table.Columns.Add("x", typeof(double));
            table.Columns.Add("y", typeof(double));
            table.Columns.Add("depth_org", typeof(double));
            // Phase 1 names the editable column depth and any other phase names it residual; both
            // come from and go back to shapefile field 1.
            table.Columns.Add(phase == 1 ? "depth" : "residual", typeof(double));
            table.Columns.Add("well", typeof(string));
            for (int i = 0; i < sf.NumShapes; i++)
            {
                double x = 0, y = 0;
                // Only the first point (index 0) of each shape supplies the x and y shown.
                sf.get_Shape(i).get_XY(0, ref x, ref y);
                table.Rows.Add(x, y, sf.get_CellValue(0, i), sf.get_CellValue(1, i), sf.get_CellValue(2, i));
            }
            grid.DataSource = table;
            // Only the fourth column (index 3, depth or residual) stays editable; x, y, depth_org
            // and well are read-only.
            foreach (DataGridViewColumn c in grid.Columns) c.ReadOnly = c.Index != 3;
        }

        private void applyButton_Click(object sender, EventArgs e)
        {
            // EndEdit commits a cell that is still being typed in, so its value reaches the table
            // before the loop reads it.
            grid.EndEdit();
            MapWinGIS.Shapefile sf = shapefile.ShapeFile;
            sf.StartEditingTable();
            for (int i = 0; i < table.Rows.Count; i++)
            {
                // Reads table.Rows rather than the grid's display order, so a sorted grid still
                // writes row i to shape i. A cleared cell holds DBNull, not a double, and is
                // written as 99999.0, which saveKb2dWellLayerFile leaves out as no data.
                sf.EditCellValue(1, i, table.Rows[i][3] is double ? (double)table.Rows[i][3] : 99999.0);
            }
            mapWindow.Done(sf);
            Close();
        }
    }
}
