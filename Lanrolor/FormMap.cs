/*
 * Shows a grid as a shaded, colour-schemed MapWinGIS image with a legend, plus point and contour
 * shapefile layers, and runs a three-phase residual workflow on well depth points. The constructor
 * first loads se.MapFile through AddLayer, which sets grid, and then a depth layer. The phase
 * handlers subtract the grid value at each point in shpfile_open, or add it back, save the result
 * to a GUID-named temp shapefile and reload it through AddLayer; rwf_phase is mirrored into
 * se.Rwf_phase, and the Select form takes over for kriging. Changing the colour scheme, the light
 * sliders or the histogram window rebuilds the grid layer by removing handle_grid and calling
 * AddLayer again. The histogram code (getHist, CreateGraph and the pb1 mouse handlers) turns two
 * draggable lines into the depths leftReal and rightReal, which AddLayer passes to the colour
 * scheme, and 99999 in the depth column means no data throughout.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;
using TableEditorNew.BO;
using TableEditorNew.Forms;
using mwSymbology.Forms;
namespace Lanrolor
{
    /// <summary>
    /// Implements MapWinGIS.ICallback so the form itself can be passed as the callback to
    /// Grid.Open, Grid.Save, GridToImage, Shapefile.Open and GenerateContour; Progress then drives
    /// the status bar and progress bar.
    /// </summary>
    public class FormMap : Form, MapWinGIS.ICallback
    {
        
        /// <summary>
        /// Delegate handed unchanged to the Select form when the workflow moves to kriging.
        /// </summary>
        private SelectDelegate sd;
        /// <summary>
        /// Path of the marker backup made by rbres_CheckedChanged, also stored in
        /// se.Shpfilename_mar.
        /// </summary>
        private string shpfilename_mar = "";
        private string filename_mar = "";
        private string shpfilename_res = "";
        private string filename_res = "";
        /// <summary>
        /// Legend handle of the current depth point layer. It stays -1 until AddLayer adds a
        /// non-contour shapefile, and it is checked before removal or editing.
        /// </summary>
        private int  handle_depth = -1 ;
        /// <summary>
        /// Legend handle of the contour layer, -1 until the first contour run; contourCreate uses
        /// it to remove the old layer.
        /// </summary>
        private int handle_contour = -1;
        private int rwf_phase = 1; // 1=markers,2= residuals,3=results
        /// <summary>
        /// Group targeted by the legend context menu and by toolBar2. It is set by
        /// legend1_GroupMouseDown, or to the group of the layer picked in legend1_LayerSelected.
        /// </summary>
        private int m_GroupHandle;
        /// <summary>
        /// Working SimulationEntity shared with the file readers and writers, the table editor, the
        /// label form, the grid calculator and the Select form, which report errors through its
        /// ErrorMessage.
        /// </summary>
        private SimulationEntity se;
        private string formText="";
        /// <summary>
        /// When true, InitializeComponent adds the Grid Calculator button to the bottom panel; it
        /// is read there, so it must be set before that call.
        /// </summary>
        private bool bgridcalc;
        private System.Windows.Forms.ToolTip tt2;
        private LegendControl.Legend legend1;
        private AxMapWinGIS.AxMap axMap1;
        /// <summary>
        /// Grid of the most recent grid or image load; AddLayer replaces it with a new object each
        /// time, and the residual conversions, mouse readout, contouring, xyz export and histogram
        /// all read cell values from it.
        /// </summary>
        private MapWinGIS.Grid grid;
        private MapWinGIS.Image image;
        private MapWinGIS.Shapefile shpfile_cont;
        /// <summary>
        /// Depth layer shapefile that AddLayer opened from disk; its labels and column 1 statistics
        /// feed the legend labels, the labeler and the kriging check.
        /// </summary>
        private MapWinGIS.Shapefile shpfile_depth;
        private GraphicHistogram graphicHistogram;
        /// <summary>
        /// Histogram bin start values and counts from getHist, kept so that redraws after a drag
        /// skip the grid scan.
        /// </summary>
        private ArrayList arx1;
        private ArrayList ary1;
        /// <summary>
        /// Pixel positions of the two window lines inside the plot area, not counting the XSlice
        /// margin; CreateGraph resets them to 80 and 300.
        /// </summary>
        private float xLeft;
        private float xRight;
        /// <summary>
        /// Depths under the right and left lines, passed to the colour schemes of both the map grid
        /// and the histogram bars.
        /// </summary>
        private float rightReal;
        private float leftReal;
        /// <summary>
        /// Set while the pointer hovers within reach of a line; pb1_MouseDown turns them into the
        /// drag flags below.
        /// </summary>
        private bool mouseOverLeft;
        private bool mouseOverRight;
        private bool mouseDownLeft;
        private bool mouseDownRight;
        /// <summary>
        /// True once a histogram exists; AddLayer applies the leftReal/rightReal window only when
        /// this is set.
        /// </summary>
        private bool graphCreated;
        /// <summary>
        /// Depth range across the histogram's x axis and the largest bin count; after a drag, minD
        /// and maxD no longer match the grid range.
        /// </summary>
        private float minD;
        private float maxD;
        private float maxS;
        /// <summary>
        /// Working depth point shapefile for the residual workflow; its values are rewritten in
        /// place when switching between markers and residuals, and it is saved to shpfilename_open.
        /// </summary>
        private MapWinGIS.Shapefile shpfile_open;
        /// <summary>
        /// Holds the file2Shape result until the read is known to have succeeded.
        /// </summary>
        private MapWinGIS.Shapefile shpfile_open2;
        /// <summary>
        /// GUID-named temporary .shp path that backs shpfile_open and that AddLayer loads as the
        /// depth layer.
        /// </summary>
        private string shpfilename_open;
        /// <summary>
        /// Text depth file that Save writes to; it is set by the constructor, by Open and by a
        /// successful Save As.
        /// </summary>
        private string filename_open;
        /// <summary>
        /// Set once any non-contour shapefile is loaded; the marker/residual conversions do nothing
        /// without it.
        /// </summary>
        private bool shpfile_opened;
        /// <summary>
        /// Copy of the marker values, taken before they are converted to residuals.
        /// </summary>
        private MapWinGIS.Shapefile shpfile_mar;
        private MapWinGIS.Shapefile shpfile_res;
        /// <summary>
        /// Legend handle of the grid image layer, removed and re-added whenever the colour scheme,
        /// the lighting or the histogram window changes.
        /// </summary>
        private int handle_grid;
        /// <summary>
        /// Enables the residual workflow menus and legend controls, and selects Desert as the
        /// initial colour scheme.
        /// </summary>
        private bool resWorkflow;
        /// <summary>
        /// Mean and population standard deviation of the column 1 values below 99999 in the last
        /// depth layer, also copied to se.Res_mean and se.Res_stdev.
        /// </summary>
        private double meanz;
        private double stdevz;
        /// <summary>
        /// Open table editor, if any; phase changes and Open close it first so it does not keep
        /// editing a shapefile that is being rewritten.
        /// </summary>
        private TableEditorNew.Forms.frmTableEditor te1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem labelsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem labelerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helperToolStripMenuItem;
        private System.Windows.Forms.ToolBar toolBar1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolBarButton tbAdd;
        private System.Windows.Forms.ToolBarButton tbRemove;
        private System.Windows.Forms.ToolBarButton tbClear;
        private System.Windows.Forms.StatusBar statusBar1;
        private System.Windows.Forms.StatusBarPanel pMessage;
        private System.Windows.Forms.StatusBarPanel pProgressBar;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.ToolBarButton tbZoomIn;
        private System.Windows.Forms.ToolBarButton tbZoomOut;
        private System.Windows.Forms.ToolBarButton tbFullExtents;
        private System.Windows.Forms.ToolBarButton tbPan;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem menuAddGroup;
        private System.Windows.Forms.MenuItem menuRemoveGroup;
        private System.Windows.Forms.MenuItem menuExpandGroup;
        private System.Windows.Forms.MenuItem menuExpandAll;
        private System.Windows.Forms.MenuItem menuCollapseAll;
        private System.Windows.Forms.MenuItem menuCollapseGroup;
        private System.Windows.Forms.MenuItem menuRenameGroup;
        private System.Windows.Forms.MenuItem menuRenameLayer;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.ToolBar toolBar2;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.ToolBarButton tbMoveGroupDown;
        private System.Windows.Forms.ToolBarButton tbMoveGroupUp;
        private System.Windows.Forms.ToolBarButton tbSetGroupIcon;
        private System.Windows.Forms.ToolBarButton tbSetLayerIcon;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Light intensity (0..100), azimuth (0..100) and elevation (0..90) sliders; all three
        /// share trb1_ValueChanged.
        /// </summary>
        private System.Windows.Forms.TrackBar trb1;
        private System.Windows.Forms.TrackBar trb2;
        private System.Windows.Forms.TrackBar trb3;
        private System.Windows.Forms.Label lb1;
        private System.Windows.Forms.Label lb2;
        private System.Windows.Forms.Label lb3;
        private System.Windows.Forms.Label lb4;
        private System.Windows.Forms.Label lbgrid;
        private System.Windows.Forms.Panel panel3;
        /// <summary>
        /// Colour scheme list; its index plus one is the scheme number given to
        /// ColorSchemes_lanrolor.
        /// </summary>
        private System.Windows.Forms.ComboBox cb1;
        private System.Windows.Forms.Button bu1;
        private System.Windows.Forms.Button bu2;
        private System.Windows.Forms.Button bu3;
        private System.Windows.Forms.Button bu4;
        private System.Windows.Forms.Button buedit_mar;
        private System.Windows.Forms.Button buedit_res;
        private System.Windows.Forms.PictureBox pb1;
        /// <summary>
        /// Workflow phase selectors for markers (1), residuals (2) and variogram with kriging (3);
        /// rbvar starts disabled.
        /// </summary>
        private System.Windows.Forms.RadioButton rbmar;
        private System.Windows.Forms.RadioButton rbres;
        private System.Windows.Forms.RadioButton rbvar;
        private System.Windows.Forms.Label lbres_mean;
        private System.Windows.Forms.Label lbres_stdev;
        private System.Windows.Forms.Label lbres;
      
        /// <summary>
        /// Builds the form without a SimulationEntity or workflow flags and loads no layers.
        /// </summary>
        public FormMap()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // legend1 is created inside InitializeComponent, so it can only be bound to the map
            // control afterwards; AddLayer relies on legend1.Map to name layers.
            legend1.Map = (MapWinGIS.Map)axMap1.GetOcx();
        }

        /// <summary>
        /// Sets every field that InitializeComponent reads (bgridcalc, resWorkflow, se) before
        /// calling it, then loads the map file and, depending on se.MapType or the workflow flag, a
        /// depth point layer.
        /// </summary>
        public FormMap(bool bgridcalc2, bool rwf, SelectDelegate sd1, SimulationEntity se2, string formText2)
        {
            bgridcalc = bgridcalc2;
            resWorkflow = rwf;
            sd = sd1;
            // The form works on its own copy of the SimulationEntity made by its constructor, and
            // later changes go into that copy.
            se = new SimulationEntity(se2);
            formText = formText2;
            InitializeComponent();
            this.Text = formText;
            legend1.Map = (MapWinGIS.Map)axMap1.GetOcx();
            // The map file is added first. AddLayer for a shapefile calls
            // grid.AssignNewProjection, so the grid must already exist.
            AddLayer(se.MapFile, false, true);
            // MapType decides the second layer: a marker shapefile, an already saved depth
            // shapefile or, in the residual workflow, a text marker file converted here; otherwise
            // only the map is shown.
            if (se.MapType == Constants.MAP_Z_WELL)
            { // showing a marker file , not results of phase1 workflow
                AddLayer(se.Shpfilename_mar, false, true);
            }
            else if (se.MapType == Constants.MAP_RES_KRIG)
            {
                // A saved depth shapefile is shown directly. In AddLayer, MAP_RES_KRIG makes the
                // residual mean and stdev visible, and MAP_ZDEV_WELL2 labels the points by well
                // name only.
                AddLayer(se.Shpfilename_open, false, true);
            }
            else if (se.MapType == Constants.MAP_ZDEV_WELL2)
            {
                AddLayer(se.Shpfilename_open, false, true);
            }
            else if (resWorkflow && se.WellTvdMarkerFile != "")
            {
                // Temporary shapefiles for this form are created under the user's temp folder.
                se.TempFolderpath = System.IO.Path.GetTempPath();
                rwf_phase = 1;
                se.Rwf_phase = rwf_phase;
                shpfile_open = new MapWinGIS.Shapefile();
                XYPointFile xypointfile = new XYPointFile();
                shpfile_open = xypointfile.file2Shape(se.WellTvdMarkerFile, ref se);
                if (se.ErrorMessage != null)
                {
                    // After a read error the form stays open showing only the map, with
                    // handle_depth at -1 and Save disabled.
                    MessageBox.Show(this, se.ErrorMessage, "**Error**", MessageBoxButtons.OK);
                    return;
                }
                filename_open = se.WellTvdMarkerFile;
                this.Text = formText + " depthfile=" + filename_open;
                // The text depth file is converted into a temporary shapefile with a unique name.
                // filename_open keeps the text file path for Save.
                shpfilename_open = se.TempFolderpath + System.Guid.NewGuid().ToString() + ".shp";
                se.Shpfilename_open = shpfilename_open;
                // The shapefile is written to disk first because AddLayer loads layers by path.
                shpfile_open.SaveAs(shpfilename_open, null);
                AddLayer(shpfilename_open, false, false);
                // Marks a depth file as present so that the phase radio buttons will convert it.
                shpfile_opened = true;
                saveToolStripMenuItem.Enabled = true;
                saveAsToolStripMenuItem.Enabled = true;
            }
            // Every path leaves the form in the marker phase.
            rwf_phase = 1;
            se.Rwf_phase = rwf_phase;
            
        }

       

        /// <summary>
        /// Attaches tooltips to the histogram button and to both edit buttons; tt2 is kept in a
        /// field for the File menu hover text.
        /// </summary>
        private void FormMap_Load(object sender, System.EventArgs e)
        {
            ToolTip toolTipGcal = new ToolTip();
            toolTipGcal.SetToolTip(this.bu3, "Histogram of grid values with windowed colorscheme. Depth window maybe changed by moving vertical lines.\nColorscheme is between depths of vertical lines, to the left and right are the min and max colors");
            toolTipGcal.AutomaticDelay = 2000;
            tt2 = new ToolTip();
            // tt2 is shown by hand with an explicit duration in tSMenuItemMouseHover.
            tt2.AutoPopDelay = 0;
            tt2.InitialDelay = 10;
            tt2.AutomaticDelay = 2000;
            tt2.UseAnimation = true;
            ToolTip toolTipEditMarker = new ToolTip();
            toolTipEditMarker.SetToolTip(this.buedit_mar, "Edit depths (99999 is nodata value)");
            toolTipEditMarker.InitialDelay = 1;
            toolTipEditMarker.AutomaticDelay = 2000;
            ToolTip toolTipEditRes = new ToolTip();
            toolTipEditRes.SetToolTip(this.buedit_res, "Edit depths (99999 is nodata value)");
            toolTipEditRes.InitialDelay = 1;
            toolTipEditRes.AutomaticDelay = 2000;
            
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }
         #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormMap));
            this.legend1 = new LegendControl.Legend();
            this.axMap1 = new AxMapWinGIS.AxMap();
            this.toolBar1 = new System.Windows.Forms.ToolBar();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem.Enabled = false;
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem.Enabled = false;
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.labelsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.labelerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helperToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tbAdd = new System.Windows.Forms.ToolBarButton();
            this.tbRemove = new System.Windows.Forms.ToolBarButton();
            this.tbClear = new System.Windows.Forms.ToolBarButton();
            this.tbZoomIn = new System.Windows.Forms.ToolBarButton();
            this.tbZoomOut = new System.Windows.Forms.ToolBarButton();
            this.tbFullExtents = new System.Windows.Forms.ToolBarButton();
            this.tbPan = new System.Windows.Forms.ToolBarButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.statusBar1 = new System.Windows.Forms.StatusBar();
            this.pMessage = new System.Windows.Forms.StatusBarPanel();
            this.pProgressBar = new System.Windows.Forms.StatusBarPanel();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.menuAddGroup = new System.Windows.Forms.MenuItem();
            this.menuRemoveGroup = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuExpandGroup = new System.Windows.Forms.MenuItem();
            this.menuExpandAll = new System.Windows.Forms.MenuItem();
            this.menuCollapseGroup = new System.Windows.Forms.MenuItem();
            this.menuCollapseAll = new System.Windows.Forms.MenuItem();
            this.menuRenameGroup = new System.Windows.Forms.MenuItem();
            this.menuRenameLayer = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.toolBar2 = new System.Windows.Forms.ToolBar();
            this.tbMoveGroupDown = new System.Windows.Forms.ToolBarButton();
            this.tbMoveGroupUp = new System.Windows.Forms.ToolBarButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();

            this.splitter1 = new System.Windows.Forms.Splitter();
          
            this.tbSetGroupIcon = new System.Windows.Forms.ToolBarButton();
            this.tbSetLayerIcon = new System.Windows.Forms.ToolBarButton();
            this.lb1 = new System.Windows.Forms.Label();
            this.lb2 = new System.Windows.Forms.Label();
            this.lb3 = new System.Windows.Forms.Label();
            this.lb4 = new System.Windows.Forms.Label();
            this.lbgrid = new System.Windows.Forms.Label();
            this.trb1 = new System.Windows.Forms.TrackBar();
            this.trb2 = new System.Windows.Forms.TrackBar();
            this.trb3 = new System.Windows.Forms.TrackBar();
            this.cb1 = new System.Windows.Forms.ComboBox();
            this.bu1 = new System.Windows.Forms.Button();
            this.bu2 = new System.Windows.Forms.Button();
            this.bu3 = new System.Windows.Forms.Button();
            this.bu4 = new System.Windows.Forms.Button();
            this.buedit_mar = new System.Windows.Forms.Button();
            this.buedit_res = new System.Windows.Forms.Button();
            this.pb1 = new System.Windows.Forms.PictureBox();
            this.rbmar = new System.Windows.Forms.RadioButton();
            this.rbmar.Checked = true;
            this.buedit_mar.Enabled = true;
            this.buedit_res.Enabled = false;


            this.rbres = new System.Windows.Forms.RadioButton();
            this.rbvar = new System.Windows.Forms.RadioButton();
            this.rbvar.Enabled = false;
            this.lbres_mean = new System.Windows.Forms.Label();
            this.lbres_stdev = new System.Windows.Forms.Label();
          
            this.lbres = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.axMap1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pMessage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pProgressBar)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            //
            // menuStrip1
            //
            this.menuStrip1.Items.AddRange(new ToolStripItem[] { this.toolStripMenuItem1, this.labelsToolStripMenuItem, this.helpToolStripMenuItem });
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new Padding(8, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(1381, 28);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.menuStrip1.Text = "menuStrip1";
            if (resWorkflow) {
                this.toolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] { this.openToolStripMenuItem, this.saveToolStripMenuItem, this.saveAsToolStripMenuItem, this.exitToolStripMenuItem });
                this.toolStripMenuItem1.Name = "toolStripMenuItem1";
                this.toolStripMenuItem1.Size = new System.Drawing.Size(44, 24);
                this.toolStripMenuItem1.Text = "File";
                this.toolStripMenuItem1.AutoToolTip = false;
                this.toolStripMenuItem1.MouseHover += new System.EventHandler(this.tSMenuItemMouseHover);
                this.openToolStripMenuItem.Name = "openToolStripMenuItem";
                this.openToolStripMenuItem.Size = new System.Drawing.Size(129, 24);
                this.openToolStripMenuItem.Text = "Open";
                this.openToolStripMenuItem.Click += new System.EventHandler(openToolStripMenuItem_Click);
                this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
                this.saveToolStripMenuItem.Size = new System.Drawing.Size(129, 24);
                this.saveToolStripMenuItem.Text = "Save";
                this.saveToolStripMenuItem.Click += new System.EventHandler(saveToolStripMenuItem_Click);
                this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
                this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(129, 24);
                this.saveAsToolStripMenuItem.Text = "Save As";
                this.saveAsToolStripMenuItem.Click += new System.EventHandler(saveAsToolStripMenuItem_Click);
                this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
                this.exitToolStripMenuItem.Size = new System.Drawing.Size(129, 24);
                this.exitToolStripMenuItem.Text = "Exit";
                this.exitToolStripMenuItem.Click += new System.EventHandler(exitToolStripMenuItem_Click);
            }
            if (resWorkflow || se.MapType == Constants.MAP_RES_KRIG || se.MapType == Constants.MAP_Z_WELL) { // show always for markers of residual workflow
                this.labelsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.labelerToolStripMenuItem });
                this.labelsToolStripMenuItem.Name = "labelsToolStripMenuItem";
                this.labelsToolStripMenuItem.Size = new System.Drawing.Size(67, 24);
                this.labelsToolStripMenuItem.Text = "Labels";
                this.labelerToolStripMenuItem.Name = "labelerToolStripMenuItem";
                this.labelerToolStripMenuItem.Size = new System.Drawing.Size(173, 24);
                this.labelerToolStripMenuItem.Text = "Labeler";
                this.labelerToolStripMenuItem.Click += new System.EventHandler(labelerToolStripMenuItem_Click);
            }
            if (resWorkflow)
            {
                this.helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.helperToolStripMenuItem });
                this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
                this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 24);
                this.helpToolStripMenuItem.Text = "Help";
                
                
                this.helperToolStripMenuItem.Name = "helperToolStripMenuItem";
                this.helperToolStripMenuItem.Size = new System.Drawing.Size(129, 24);
                this.helperToolStripMenuItem.Text = "Online Documentation";
                this.helperToolStripMenuItem.Click += new System.EventHandler(this.onLineDocumentationToolStripMenuItem1_Click);
            }
            //
            // legend1
            //
            this.legend1.BackColor = System.Drawing.Color.White;
            this.legend1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.legend1.Location = new System.Drawing.Point(24, 0);
            this.legend1.Map = null;
            this.legend1.Name = "legend1";
            this.legend1.SelectedColor = System.Drawing.Color.FromArgb(((System.Byte)(240)), ((System.Byte)(240)), ((System.Byte)(240)));
            this.legend1.SelectedLayer = -1;
            this.legend1.Size = new System.Drawing.Size(192, 276);
            this.legend1.TabIndex = 0;
            this.legend1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.legend1_MouseDown);
            this.legend1.LayerSelected += new LegendControl.LayerSelected(this.legend1_LayerSelected);
            this.legend1.GroupMouseDown += new LegendControl.GroupMouseDown(this.legend1_GroupMouseDown);
            //
            // axMap1
            //
            this.axMap1.ContainingControl = this;
            this.axMap1.Dock = System.Windows.Forms.DockStyle.Fill;

            this.axMap1.Enabled = true;
            this.axMap1.Location = new System.Drawing.Point(219, 0);
            this.axMap1.Name = "axMap1";
            this.axMap1.Size = new System.Drawing.Size(555, 450);
            this.axMap1.TabIndex = 1;
            this.axMap1.MouseMoveEvent += new AxMapWinGIS._DMapEvents_MouseMoveEventHandler(this.axMap1_MouseMove);
            //
            // toolBar1
            //
            this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                                                                                        this.tbZoomIn,
                                                                                        this.tbZoomOut,
                                                                                        this.tbFullExtents,
                                                                                        this.tbPan});
            this.toolBar1.DropDownArrows = true;
            this.toolBar1.ImageList = this.imageList1;
            this.toolBar1.Location = new System.Drawing.Point(0, 0);
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.ShowToolTips = true;
            this.toolBar1.Size = new System.Drawing.Size(752, 28);
            this.toolBar1.TabIndex = 2;
            this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
            //
            // tbAdd
            //
            this.tbAdd.ImageIndex = 0;
            this.tbAdd.Tag = "Add";
            this.tbAdd.ToolTipText = "Add Layer";
            //
            // tbRemove
            //
            this.tbRemove.ImageIndex = 7;
            this.tbRemove.Tag = "Remove";
            this.tbRemove.ToolTipText = "Remove Layer";
            //
            // tbClear
            //
            this.tbClear.ImageIndex = 1;
            this.tbClear.Tag = "Clear";
            this.tbClear.ToolTipText = "Clear Layers";
            //
            // tbZoomIn
            //
            this.tbZoomIn.ImageIndex = 9;
            this.tbZoomIn.Tag = "ZoomIn";
            this.tbZoomIn.ToolTipText = "Zoom In";
            //
            // tbZoomOut
            //
            this.tbZoomOut.ImageIndex = 10;
            this.tbZoomOut.Tag = "ZoomOut";
            this.tbZoomOut.ToolTipText = "Zoom Out";
            //
            // tbFullExtents
            //
            this.tbFullExtents.ImageIndex = 8;
            this.tbFullExtents.Tag = "FullExtents";
            this.tbFullExtents.ToolTipText = "Zoom to Fullextents";
            //
            // tbPan
            //
            this.tbPan.ImageIndex = 2;
            this.tbPan.Tag = "Pan";
            this.tbPan.ToolTipText = "Pan";
            //
            // imageList1
            //
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
           
            string[] iconfiles = Directory.GetFiles(System.Windows.Forms.Application.StartupPath + @"\Icons", "*.ico");
            SortedList<string, string> orderedList = new SortedList<string, string>();
            foreach (string kvp in iconfiles)
            {
                orderedList.Add(kvp, kvp);
            }
            foreach (string fileicon in orderedList.Keys)
            {
                Icon icon = new Icon(fileicon);
                imageList1.Images.Add(icon);
            }
            //
            // statusBar1
            //
            this.statusBar1.Location = new System.Drawing.Point(0, 610);
            this.statusBar1.Name = "statusBar1";
            this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
                                                                                           this.pMessage,
                                                                                           this.pProgressBar});
            this.statusBar1.ShowPanels = true;
            this.statusBar1.Size = new System.Drawing.Size(752, 22);
            this.statusBar1.TabIndex = 3;
            this.statusBar1.Text = "statusBar1";
            //
            // pMessage
            //
            this.pMessage.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.pMessage.Width = 368;
            //
            // pProgressBar
            //
            this.pProgressBar.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.pProgressBar.Width = 375;
            //
            // progressBar1
            //
            this.progressBar1.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.progressBar1.Location = new System.Drawing.Point(375, 610);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(368, 24);
            this.progressBar1.TabIndex = 4;
            //
            // panel1
            //
            this.panel1.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) 
                | AnchorStyles.Left) 
                | AnchorStyles.Right);
            this.panel1.Controls.Add(this.axMap1);
            this.panel1.Controls.Add(this.splitter1);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Location = new System.Drawing.Point(0, 56);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(748, 450);
            this.panel1.TabIndex = 5;
            //
            // contextMenu1
            //
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                         this.menuAddGroup,
                                                                                         this.menuRemoveGroup,
                                                                                         this.menuItem1,
                                                                                         this.menuRenameGroup,
                                                                                         this.menuRenameLayer,
                                                                                         this.menuItem3,
                                                                                         this.menuExpandGroup,
                                                                                         this.menuCollapseGroup,
                                                                                         this.menuExpandAll,
                                                                                         this.menuCollapseAll});
            //
            // menuAddGroup
            //
            this.menuAddGroup.Index = 0;
            this.menuAddGroup.Text = "Add Group";
            this.menuAddGroup.Click += new System.EventHandler(this.menuAddGroup_Click);
            //
            // menuRemoveGroup
            //
            this.menuRemoveGroup.Index = 1;
            this.menuRemoveGroup.Text = "Remove Group";
            this.menuRemoveGroup.Click += new System.EventHandler(this.menuRemoveGroup_Click);
            //
            // menuItem3
            //
            this.menuItem3.Index = 5;
            this.menuItem3.Text = "-";
            //
            // menuExpandGroup
            //
            this.menuExpandGroup.Index = 6;
            this.menuExpandGroup.Text = "Expand Group";
            this.menuExpandGroup.Click += new System.EventHandler(this.menuExpandGroup_Click);
            //
            // menuExpandAll
            //
            this.menuExpandAll.Index = 8;
            this.menuExpandAll.Text = "Expand All";
            this.menuExpandAll.Click += new System.EventHandler(this.menuExpandAll_Click);
            //
            // menuCollapseGroup
            //
            this.menuCollapseGroup.Index = 7;
            this.menuCollapseGroup.Text = "Collapse Group";
            this.menuCollapseGroup.Click += new System.EventHandler(this.menuCollapseGroups_Click);
            //
            // menuCollapseAll
            //
            this.menuCollapseAll.Index = 9;
            this.menuCollapseAll.Text = "Collapse All";
            this.menuCollapseAll.Click += new System.EventHandler(this.menuCollapseAll_Click);
            //
            // menuRenameGroup
            //
            this.menuRenameGroup.Index = 3;
            this.menuRenameGroup.Text = "Rename Group";
            this.menuRenameGroup.Click += new System.EventHandler(this.menuRenameGroup_Click);
            //
            // menuRenameLayer
            //
            this.menuRenameLayer.Index = 4;
            this.menuRenameLayer.Text = "Rename Layer";
            this.menuRenameLayer.Click += new System.EventHandler(this.menuRenameLayer_Click);
            //
            // menuItem1
            //
            this.menuItem1.Index = 2;
            this.menuItem1.Text = "-";
            //
            // toolBar2
            //
            this.toolBar2.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.toolBar2.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                                                                                        this.tbMoveGroupDown,
                                                                                        this.tbMoveGroupUp,
                                                                                        this.tbSetGroupIcon,
                                                                                        this.tbSetLayerIcon});
            this.toolBar2.Divider = false;
            this.toolBar2.Dock = System.Windows.Forms.DockStyle.Left;
            this.toolBar2.DropDownArrows = true;
            this.toolBar2.ImageList = this.imageList1;
            this.toolBar2.Location = new System.Drawing.Point(0, 0);
            this.toolBar2.Name = "toolBar2";
            this.toolBar2.ShowToolTips = true;
            this.toolBar2.Size = new System.Drawing.Size(24, 476);
            this.toolBar2.TabIndex = 3;
            this.toolBar2.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar2_ButtonClick);
            //
            // tbMoveGroupDown
            //
            this.tbMoveGroupDown.ImageIndex = 5;
            this.tbMoveGroupDown.Tag = "MoveGroupDown";
            this.tbMoveGroupDown.ToolTipText = "Move Group Down";
            //
            // tbMoveGroupUp
            //
            this.tbMoveGroupUp.ImageIndex = 6;
            this.tbMoveGroupUp.Tag = "MoveGroupUp";
            this.tbMoveGroupUp.ToolTipText = "Move Group Up";
            //
            // panel2
            //
            this.panel2.Controls.Add(this.legend1);
            this.panel2.Controls.Add(this.toolBar2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(216, 476);
            this.panel2.TabIndex = 4;


            //
            // splitter1
            //
            this.splitter1.Location = new System.Drawing.Point(216, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 476);
            this.splitter1.TabIndex = 5;
            this.splitter1.TabStop = false;
            //
            // tbSetGroupIcon
            //
            this.tbSetGroupIcon.ImageIndex = 4;
            this.tbSetGroupIcon.Tag = "SetGroupIcon";
            this.tbSetGroupIcon.ToolTipText = "Set Group Icon";
            //
            // tbSetLayerIcon
            //
            this.tbSetLayerIcon.ImageIndex = 3;
            this.tbSetLayerIcon.Tag = "SetLayerIcon";
            this.tbSetLayerIcon.ToolTipText = "Set Layer Icon";
            //
            // bu1,bu2,bu3
            //
            this.bu1.Location = new System.Drawing.Point(10, 20);
            this.bu1.Size = new System.Drawing.Size(80, 35);
            this.bu1.Text = "Create\nContourlines";
            this.bu1.Click += new System.EventHandler(this.bu1_Click);
            this.bu2.Location = new System.Drawing.Point(100, 20);
            this.bu2.Size = new System.Drawing.Size(80, 35);
            this.bu2.Text = "Save as\nxyz file";
            this.bu2.Click += new System.EventHandler(this.bu2_Click);
            this.bu3.Location = new System.Drawing.Point(100, 65);
            this.bu3.Size = new System.Drawing.Size(80, 35);
            this.bu3.Text = "Histogram\nColor scheme";
            this.bu3.Click += new System.EventHandler(this.bu3_Click);
            this.bu4.Location = new System.Drawing.Point(10, 65);
            this.bu4.Size = new System.Drawing.Size(80, 35);
            this.bu4.Text = "Grid\nCalculator";
            this.bu4.Click += new System.EventHandler(this.bu4_Click);


            this.lbres.Location = new System.Drawing.Point(0,330);
            this.lbres.Size = new System.Drawing.Size(200, 15);
            this.lbres.Text = "----------- Residual Workflow -------------";
            this.lbres.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.buedit_mar.Location = new System.Drawing.Point(160, 345);
            this.buedit_mar.Size = new System.Drawing.Size(30, 18);
            this.buedit_mar.Text = "Edit";
            Font tinyFont = new System.Drawing.Font(FontFamily.GenericSerif, 7);
            
            this.buedit_mar.Font = tinyFont;
            this.buedit_mar.Click += new System.EventHandler(this.buedit_mar_Click);

            this.buedit_res.Location = new System.Drawing.Point(160, 368);
            this.buedit_res.Size = new System.Drawing.Size(30, 18);
            this.buedit_res.Text = "Edit";
            Font tinyFont2 = new System.Drawing.Font(FontFamily.GenericSerif, 7);

            this.buedit_res.Font = tinyFont2;
            this.buedit_res.Click += new System.EventHandler(this.buedit_res_Click);

            this.rbmar.Location = new System.Drawing.Point(20, 345);
            this.rbmar.Size = new System.Drawing.Size(140, 20);
            this.rbmar.Text = "Depths Markers";
            this.rbmar.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.rbmar.CheckedChanged += new System.EventHandler(this.rbmar_CheckedChanged);

            this.rbres.Location = new System.Drawing.Point(20, 365);
            this.rbres.Size = new System.Drawing.Size(140, 20);
            this.rbres.Text = "Depths Residuals";
            this.rbres.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.rbres.CheckedChanged += new System.EventHandler(this.rbres_CheckedChanged);

            this.rbvar.Location = new System.Drawing.Point(20, 385);
            this.rbvar.Size = new System.Drawing.Size(140, 20);
            this.rbvar.Text = "Variogram and Kriging";
            this.rbvar.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.rbvar.CheckedChanged += new System.EventHandler(this.rbvar_CheckedChanged);

            this.lbres_mean.Location = new System.Drawing.Point(0, 420);
            this.lbres_mean.Size = new System.Drawing.Size(200, 15);
            this.lbres_mean.Text = "DUMMY MEAN";
            this.lbres_mean.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            Font tinyFont3 = new System.Drawing.Font(FontFamily.GenericSerif, 10);
            
            this.lbres_mean.Font = tinyFont3;
            this.lbres_mean.Visible = false;
            
            this.lbres_stdev.Location = new System.Drawing.Point(0, 435);
            this.lbres_stdev.Size = new System.Drawing.Size(200, 15);
            this.lbres_stdev.Text = "DUMMY STDEV";
            this.lbres_stdev.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbres_stdev.Font = tinyFont3;
            this.lbres_stdev.Visible = false;
            
            this.lb1.Location = new System.Drawing.Point(610, 0);
            this.lb1.Size = new System.Drawing.Size(30, 15);
            this.lb1.Text = "Int";
            this.lb1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lb2.Location = new System.Drawing.Point(660, 0);
            this.lb2.Size = new System.Drawing.Size(30, 15);
            this.lb2.Text = "Azi";
            this.lb2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lb3.Location = new System.Drawing.Point(710, 0);
            this.lb3.Size = new System.Drawing.Size(30, 15);
            this.lb3.Text = "Elev";
            this.lb3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.trb1.Location = new System.Drawing.Point(610, 15);
            this.trb1.Size = new System.Drawing.Size(15, 60);
            this.trb1.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trb1.SetRange(0, 100);
            this.trb1.Value = 50;
            this.trb1.TickFrequency = 10; 
            this.trb1.Name = "LightIntensity";
            this.trb1.ValueChanged += new System.EventHandler(this.trb1_ValueChanged);
            System.Windows.Forms.ToolTip toolTiptrb1 = new System.Windows.Forms.ToolTip();
            toolTiptrb1.SetToolTip(this.trb1, "Light source intensity");
            this.trb2.Location = new System.Drawing.Point(660, 15);
            this.trb2.Size = new System.Drawing.Size(15, 60);
            this.trb2.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trb2.SetRange(0, 100);
            this.trb2.Value = 50;
            this.trb2.TickFrequency = 10;
            this.trb2.Name = "LightAzimuth";
            this.trb2.ValueChanged += new System.EventHandler(this.trb1_ValueChanged);
            
            System.Windows.Forms.ToolTip toolTiptrb2 = new System.Windows.Forms.ToolTip();
            toolTiptrb2.SetToolTip(this.trb2, "Light source azimuth range -180->180 degrees");
            this.trb3.Location = new System.Drawing.Point(710, 15);
            this.trb3.Size = new System.Drawing.Size(15, 60);
            this.trb3.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trb3.SetRange(0, 90);
            this.trb3.Value = 50;
            this.trb3.TickFrequency = 10;
            this.trb3.Name = "LightElevation";
            this.trb3.ValueChanged += new System.EventHandler(this.trb1_ValueChanged);
            System.Windows.Forms.ToolTip toolTiptrb3 = new System.Windows.Forms.ToolTip();
            toolTiptrb3.SetToolTip(this.trb3, "Light Source elevation range 0-90 degrees");
            this.lb4.Location = new System.Drawing.Point(600, 80);
            this.lb4.Size = new System.Drawing.Size(40, 15);
            this.lb4.Text = "Colors";
            this.lb4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cb1.Location = new System.Drawing.Point(650, 80);
            this.cb1.Size = new System.Drawing.Size(100, 20);
            this.cb1.Text = "Colour Scheme";
            this.cb1.Items.Add("Rainbow");
            this.cb1.Items.Add("SummerMountains");
            this.cb1.Items.Add("DeadSea");
            this.cb1.Items.Add("Desert");
            this.cb1.Items.Add("FallLeaves");
            this.cb1.Items.Add("Glaciers");
            this.cb1.Items.Add("ValleyFires");
            if (resWorkflow)
            {
                this.cb1.SelectedIndex = 3;
            }
            else {
                this.cb1.SelectedIndex = 0;
            }
            this.cb1.SelectedIndexChanged += new System.EventHandler(this.cb1_ValueChanged);
            this.pb1.Location = new System.Drawing.Point(200, 20);
            this.pb1.Size = new System.Drawing.Size(400, 110);
            this.pb1.BorderStyle = System.Windows.Forms.BorderStyle.None;

            this.pb1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pb1.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.pb1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pb1_MouseMove);
            this.pb1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pb1_MouseDown);
            this.pb1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pb1_MouseUp);
            this.lbgrid.Location = new System.Drawing.Point(0,0);
            this.lbgrid.Size = new System.Drawing.Size(600, 20);
            this.lbgrid.Text = "---------------------------------------------------------------------- Grid functions ----------------------------------------------------------->";
            this.lbgrid.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 506);
            this.panel3.Name = "panel3";
            this.panel3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel3_MouseMove);
            this.panel3.Size = new System.Drawing.Size(752, 130);
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.panel3.TabIndex = 4;
            this.panel3.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.panel3.Controls.Add(this.lb1);
            this.panel3.Controls.Add(this.lb2);
            this.panel3.Controls.Add(this.lb3);
            this.panel3.Controls.Add(this.trb1);
            this.panel3.Controls.Add(this.trb2);
            this.panel3.Controls.Add(this.trb3);
            this.panel3.Controls.Add(this.lb4);
            this.panel3.Controls.Add(this.cb1);
            this.panel3.Controls.Add(this.bu1);
            this.panel3.Controls.Add(this.bu2);
            this.panel3.Controls.Add(this.bu3);
            if (bgridcalc)
            {
                this.panel3.Controls.Add(this.bu4);
            }
            this.panel3.Controls.Add(this.pb1);
            this.panel3.Controls.Add(this.lbgrid);
            
            if (resWorkflow)
            {
                this.legend1.Controls.Add(this.lbres);
                this.legend1.Controls.Add(this.buedit_mar);
                this.legend1.Controls.Add(this.buedit_res);
                this.legend1.Controls.Add(this.rbmar);
                this.legend1.Controls.Add(this.rbres);
                this.legend1.Controls.Add(this.rbvar);
                this.legend1.Controls.Add(this.lbres_mean);
                this.legend1.Controls.Add(this.lbres_stdev);
            }
            else
            {
                this.legend1.Controls.Add(this.lbres_mean);
                this.legend1.Controls.Add(this.lbres_stdev);
            }
           
            //
            // FormMap
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(752, 632);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolBar1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.statusBar1);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.menuStrip1);
            this.Name = "Form1";
            this.Load += new System.EventHandler(this.FormMap_Load);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.axMap1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pMessage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pProgressBar)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Runs when the marker radio button is checked or unchecked, and acts only when it is
        /// checked, converting residuals back to markers when a depth file is loaded in phase 2 or
        /// 3.
        /// </summary>
        [STAThread]
        private void rbmar_CheckedChanged(object sender, EventArgs e)
        {

            
            // The table editor works on shpfile_open, so it is closed before the values are
            // rewritten.
            if (te1 != null)
            {
                te1.Close();
            }
            if (rbmar.Checked)
            {   //to markers
                // Going back to markers adds the grid value to each residual. Example: a residual
                // of 50 on a grid cell of 2450 gives a marker of 2500. Column 1 keeps 99999 as
                // nodata.
                if (rwf_phase == 2 || rwf_phase == 3)
                { // only residuals can ba mapped into markers file
                    if (shpfile_opened)
                    {
                        try
                        {
                            Cursor.Current = Cursors.WaitCursor;
                            double x = 0;
                            double y = 0;
                            double d1 = 0;
                            double d2 = 0;
                            double t1 = 0;
                            shpfile_open.StartEditingTable();
                            // Each shape is a point, and its first vertex locates the grid cell
                            // whose value is added back.
                            for (int i = 0; i < shpfile_open.NumShapes; i++)
                            {
                                shpfile_open.get_Shape(i).get_XY(0, ref x, ref y);
                                d1 = (double)shpfile_open.get_CellValue(0, i);
                                d2 = (double)shpfile_open.get_CellValue(1, i);
                                // ProjToCell maps the point's map coordinates to the grid column
                                // and row used by get_Value.
                                grid.ProjToCell(x, y, out int info1, out int info2);
                                t1 = Convert.ToDouble(grid.get_Value(info1, info2));
                                // Column 0 is shifted without any nodata test; only column 1
                                // treats 99999 as nodata.
                                shpfile_open.EditCellValue(0, i, d1 + t1);
                                if (d2 < 99999)
                                {
                                    shpfile_open.EditCellValue(1, i, d2 + t1);
                                }
                                else
                                {
                                    shpfile_open.EditCellValue(1, i, 99999.0);
                                }
                            }
                            legend1.Refresh();

                            shpfile_open.StartEditingTable();
                            shpfile_open.Save(); //save
                            // Phase 1 is set before AddLayer so that the residual mean and stdev
                            // labels are hidden for marker values.
                            rwf_phase = 1;
                            se.Rwf_phase = rwf_phase;

                            // AddLayer assigns a new handle_depth to the reloaded layer.
                            legend1.Layers.Remove(handle_depth);
                            AddLayer(shpfilename_open, false, false);
                            openToolStripMenuItem.Enabled = true;
                            // Save to the same file is offered only when the file was written in
                            // the current phase, so markers and residuals do not overwrite each
                            // other.
                            if (se.File_rwf_phase == se.Rwf_phase)
                            {
                                saveToolStripMenuItem.Enabled = true;
                            }
                            else {
                                saveToolStripMenuItem.Enabled = false;
                            }
                            saveAsToolStripMenuItem.Enabled = true;
                            // Kriging needs residuals, so it is unavailable from the marker phase.
                            rbvar.Enabled = false;
                            Cursor.Current = Cursors.Default;
                        }
                        catch (Exception e1) {
                            // If an exception is thrown, rwf_phase and the menus stay as they
                            // were, but any cells already rewritten keep their new values.
                            MessageBox.Show("**ERROR Creating Residual file from Marker file**\n"+e1.Message);
                        }
                    }
                }
                // The edit button states follow the selected radio button even when no conversion
                // ran.
                buedit_mar.Enabled = true;
                buedit_res.Enabled = false;
            }
        }

        /// <summary>
        /// Converts markers to residuals by subtracting the grid value at each point; coming back
        /// from phase 3 only restores the phase and the menus. Example: a marker of 2500 on a grid
        /// cell of 2450 gives a residual of 50.
        /// </summary>
        private void rbres_CheckedChanged(object sender, EventArgs e) {
            if (te1 != null)
            {
                te1.Close();
            }
            if (rbres.Checked) {
                //from markers to residuals
                if (rwf_phase == 1 && shpfile_opened)
                { // results phase necessarily derived from marker phase
                    try
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        // Each conversion makes a new backup path, recorded in se.Shpfilename_mar.
                        shpfilename_mar = se.TempFolderpath+ System.Guid.NewGuid().ToString() + ".shp"; 
                        se.Shpfilename_mar = shpfilename_mar;
                        shpfile_mar = new MapWinGIS.Shapefile();
                        // Opened from shpfilename_open, which holds the saved marker values, so
                        // the backup has the values before subtraction.
                        shpfile_mar.Open(shpfilename_open);
                        // A copy of the marker shapefile is saved before its values are
                        // overwritten with residuals.
                        shpfile_mar.SaveAs(shpfilename_mar); //do backup
                        double x = 0;
                        double y = 0;
                        double d1 = 0;
                        double d2 = 0;
                        double t1 = 0;
                        shpfile_open.StartEditingTable();
                        for (int i = 0; i < shpfile_open.NumShapes; i++)
                        {
                            shpfile_open.get_Shape(i).get_XY(0, ref x, ref y);
                            d1 = (double)shpfile_open.get_CellValue(0, i);
                            d2 = (double)shpfile_open.get_CellValue(1, i);
                            grid.ProjToCell(x, y, out int info1, out int info2);
                            t1 = Convert.ToDouble(grid.get_Value(info1, info2));
                            shpfile_open.EditCellValue(0, i, d1 - t1);
                            // 99999 marks nodata in column 1 and is never shifted by the grid
                            // value.
                            if (d2 < 99999)
                            {
                                shpfile_open.EditCellValue(1, i, d2 - t1);
                            }
                            else
                            {
                                shpfile_open.EditCellValue(1, i, 99999.0);
                            }
                        }
                        legend1.Refresh();

                        shpfile_open.StartEditingShapes();
                        shpfile_open.Save(); //save
                        // Phase 2 is set before AddLayer so that the residual mean and stdev
                        // labels are shown for the reloaded layer.
                        rwf_phase = 2;
                        se.Rwf_phase = rwf_phase;

                        // The depth layer is rebuilt from the saved shapefile so its labels and
                        // the mean/stdev labels match the new values.
                        legend1.Layers.Remove(handle_depth);
                        AddLayer(shpfilename_open, false, false);
                        openToolStripMenuItem.Enabled = true;
                        if (se.File_rwf_phase == se.Rwf_phase)
                        {
                            saveToolStripMenuItem.Enabled = true;
                        }
                        else
                        {
                            saveToolStripMenuItem.Enabled = false;
                        }
                        saveAsToolStripMenuItem.Enabled = true;
                        // Residuals now exist, so kriging can be chosen.
                        rbvar.Enabled = true;
                        Cursor.Current = Cursors.Default;
                    }
                    catch (Exception e1)
                    {
                        // An exception leaves rwf_phase at 1, but the backup file and any cells
                        // already rewritten remain.
                        MessageBox.Show("**ERROR Creating Residual file from Marker file**\n" + e1.Message);
                    }
                }
                else if (rwf_phase == 3 && shpfile_opened)
                { // set back to residuals , discarding the results of the third phase 
                    // Leaving phase 3 does not recompute anything, because the file still holds
                    // residuals from phase 2.
                    rwf_phase = 2;
                    se.Rwf_phase = rwf_phase;
                    if (se.File_rwf_phase == 2)
                    {
                        saveToolStripMenuItem.Enabled = true;
                    }
                    else
                    {
                        saveToolStripMenuItem.Enabled = false;
                    }
                    saveAsToolStripMenuItem.Enabled = true;
                    rbvar.Enabled = true;    
                }
                else
                { // from any phase we can go to second phase
                    // With no file loaded, or when already in phase 2, only the phase number
                    // changes; no values are converted and rbvar keeps its state.
                    rwf_phase = 2;
                    se.Rwf_phase = rwf_phase;
                }
                //can go into edit mode of this file
                buedit_res.Enabled = true;
                buedit_mar.Enabled = false;
            }
        }

        /// <summary>
        /// Moves to phase 3 and opens the kriging Select form when enough residuals exist;
        /// unchecking does nothing.
        /// </summary>
        private void rbvar_CheckedChanged(object sender, EventArgs e)
        {
            if (rbvar.Checked) {//move to kriging
                //check for valid parameters
                
                double z = 0;
                int n = 0;
                // The loop counts shpfile_open's shapes but reads the values from shpfile_depth,
                // the layer AddLayer opened from the saved shpfilename_open.
                for (int i = 0; i < shpfile_open.NumShapes; i++)
                {
                    z = (double)shpfile_depth.get_CellValue(1, i);
                    if (z < 99999)
                    {
                        n = n + 1;
                    }
                    
                }
                // Kriging needs at least three residuals that are not 99999. Otherwise the form
                // falls back to the residual phase, which runs rbres_CheckedChanged.
                if (n < 3)
                {
                    MessageBox.Show("Number of residuals<3, kriging not possible");
                    // rbvar is enabled only in phase 2, so the rbres_CheckedChanged call triggered
                    // here keeps phase 2 and converts nothing again.
                    rbres.Checked = true;
                    return;
                }
                // Neither table can be edited while kriging is selected.
                buedit_res.Enabled = false;
                buedit_mar.Enabled = false;

                // Phase 3 disables saving. The depth file can only be saved again after returning
                // to phase 1 or 2.
                rwf_phase = 3; //go to last stage
                saveToolStripMenuItem.Enabled = false;
                saveAsToolStripMenuItem.Enabled = false;
                
                se.Rwf_phase = rwf_phase;

                // The selection form gets the residual shapefile and this form's SimulationEntity.
                Select f = new Select(sd, shpfile_open, ref se);
                // The Select form is shown modeless, so the map form stays usable while it is
                // open.
                f.Show();
            }
        }
        /// <summary>
        /// Loads a text depth file into a new temporary shapefile and replaces the depth layer. The
        /// workflow phase is not changed, so the file is taken as markers in phase 1 and as
        /// residuals in phase 2.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (te1 != null)
            {
                te1.Close();
            }
            OpenFileDialog openDialog1 = new OpenFileDialog();
            // Cleared first because success is judged only by ErrorMessage still being null after
            // file2Shape.
            se.ErrorMessage = null;
            openDialog1.Filter = "Tab/Space delimited depth files|*.*";
            openDialog1.FilterIndex = 1;
            DialogResult dialogResult;
            dialogResult = openDialog1.ShowDialog();
            DialogResult drppm = dialogResult;
            XYPointFile xypointfile;
            if (drppm != DialogResult.Cancel)
            {
                se.TempFolderpath = System.IO.Path.GetTempPath();
                shpfile_open2 = new MapWinGIS.Shapefile();
                xypointfile = new XYPointFile();
                // If the read fails, the previous shapefile, file name and layer stay in place.
                shpfile_open2 = xypointfile.file2Shape(openDialog1.FileName, ref se);
                if (se.ErrorMessage != null)
                {
                    MessageBox.Show(this, se.ErrorMessage, "**Error**", MessageBoxButtons.OK);
                    return;
                }
                shpfile_open = new MapWinGIS.Shapefile();
                shpfile_open = shpfile_open2;
                filename_open = openDialog1.FileName;
                this.Text = formText + " depthfile=" + filename_open;
                // Every Open gets a new GUID-named temp file, so earlier temp shapefiles are not
                // overwritten.
                shpfilename_open = se.TempFolderpath + System.Guid.NewGuid().ToString() + ".shp"; 
                se.Shpfilename_open = shpfilename_open;
                shpfile_open.SaveAs(shpfilename_open);
                // The previous depth layer is removed only when one was added, since -1 means
                // none.
                if (handle_depth > -1)
                {
                    legend1.Layers.Remove(handle_depth);
                }
                AddLayer(shpfilename_open, false, false);
                shpfile_opened = true;
                saveToolStripMenuItem.Enabled = true;
                saveAsToolStripMenuItem.Enabled = true;
                // In the residual phase a newly opened file is taken as residuals, so kriging
                // becomes available.
                if (rwf_phase == 2)
                {
                    rbvar.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Writes shpfile_open back to the current text file; a non-null se.ErrorMessage after the
        /// call is shown as an error.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            XYPointFile shape2shpfile1 = new XYPointFile();
            // Save writes the shapefile values back to the text depth file last opened or saved.
            shape2shpfile1.shape2File(shpfile_open, filename_open, ref se);
            if (se.ErrorMessage != null)
            {
                MessageBox.Show(this, se.ErrorMessage, "Error Occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Writes shpfile_open to a text file chosen by the user and, on success, makes it the file
        /// that Save and the title bar refer to.
        /// </summary>
        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveDialog1 = new SaveFileDialog();
            saveDialog1.Filter = "Depth files|*.*";
            saveDialog1.FilterIndex = 1;
            DialogResult dialogResult;
            dialogResult = saveDialog1.ShowDialog();
            DialogResult drppm = dialogResult;
            XYPointFile shape2shpfile1;
            if (drppm != DialogResult.Cancel)
            {
                shape2shpfile1 = new XYPointFile();
                shape2shpfile1.shape2File(shpfile_open, saveDialog1.FileName, ref se);
                if (se.ErrorMessage != null)
                {
                    // After a write error the old file name is kept for Save.
                    MessageBox.Show(this, se.ErrorMessage, "Error Occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // After a successful Save As, later Save calls write to this new file.
                filename_open = saveDialog1.FileName;
                this.Text = formText + " depthfile=" + filename_open;
                saveToolStripMenuItem.Enabled = true;
                saveAsToolStripMenuItem.Enabled = true;
                
            }
        }
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Shows the File menu's format hint at the menu strip for six seconds while the mouse
        /// rests on it.
        /// </summary>
        private void tSMenuItemMouseHover(object sender, EventArgs e)
        {
            ToolStripMenuItem sMenuItem = (ToolStripMenuItem)sender;
            tt2.InitialDelay = 1;
            tt2.Show("Open,Save depthfile , format (x y depth wellname(no spaces)) or\ndepth(marker or residual) file saved previously in workflow", (IWin32Window)sMenuItem.Owner, 6000);
        }
        
        /// <summary>
        /// Opens the label style dialog modally for the current depth layer, giving it the layer
        /// handle, the legend and the map so it can apply the labels.
        /// </summary>
        private void labelerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Existing labels are cleared before the label style form regenerates them.
            shpfile_depth.Labels.Clear();
            frmLabelStyle form = new frmLabelStyle(shpfile_depth, legend1,axMap1, handle_depth, se);
            form.ShowDialog();
            
        }
        
        /// <summary>
        /// Tries to open the user documentation in Chrome, then in Internet Explorer; Process.Start
        /// throws when an executable cannot be started, which moves on to the next fallback and
        /// finally to a message.
        /// </summary>
        private void onLineDocumentationToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("chrome.exe", "www.mapdocs.example/downloads/Lanrolor_User_Instructions_121.pdf"); 
            }
            catch (Exception)
            {
                try
                {
                    System.Diagnostics.Process.Start("iexplore.exe", "www.mapdocs.example/downloads/Lanrolor_User_Instructions_121.pdf");
                }
                catch (Exception)
                {
                    MessageBox.Show("Need Chrome or Internet Explorer to view documentation this way \navailable as www.mapdocs.example/downloads/Lanrolor_User_Instructions_121.pdf or in C:\\data\\Lanrolor\\docs");
                }
            }
        }
        /// <summary>
        /// Redraws the grid layer and the histogram in the newly selected colour scheme.
        /// </summary>
        private void cb1_ValueChanged(Object sender, EventArgs e)
        {
            // The grid layer is rebuilt with the new colour scheme and then re-added. Contour and
            // depth layers are moved within the group afterwards.
            legend1.Layers.Remove(handle_grid);
            // Reloads se.MapFile, so grid and handle_grid are replaced; if that path no longer
            // exists, AddLayer asks for a file instead.
            AddLayer(se.MapFile, false, false);
            if (handle_contour > -1)
            {
                legend1.Layers.MoveLayerWithinGroup(handle_contour, 2);
            }
            if (handle_depth > -1)
            {
                legend1.Layers.MoveLayerWithinGroup(handle_depth, 2);
            }
            legend1.Refresh();
            // The histogram colours follow the same scheme, so an existing histogram is redrawn
            // without rescanning.
            if (graphCreated)
            {
                CreateGraph(true, 0f);
            }
        }

        /// <summary>
        /// Shared by all three light sliders and also called directly with null arguments by
        /// CreateGraph and pb1_MouseUp. sender is never read, so every caller gets a grid layer
        /// rebuilt with the current sliders, colour scheme and histogram window.
        /// </summary>
        private void trb1_ValueChanged(Object sender, EventArgs e)
        {

            // Light settings are applied only when the grid image is generated, so the layer is
            // rebuilt.
            legend1.Layers.Remove(handle_grid);
            AddLayer(se.MapFile, false, false);
            if (handle_contour > -1)
            {
                legend1.Layers.MoveLayerWithinGroup(handle_contour, 2);
            }
            if (handle_depth > -1)
            {
                legend1.Layers.MoveLayerWithinGroup(handle_depth, 2);
            }
            legend1.Refresh();
        }
        /// <summary>
        /// Proposes contour settings from the grid's value range and opens FormContour, which calls
        /// back into contourCreate with the chosen count, minimum and maximum.
        /// </summary>
        private void bu1_Click(object sender, EventArgs e)
        {
            // Eight intervals are requested only to propose default limits to the contour form.
            int numberIntervals = 8;
            List<double> intervals;
            XYPointFile xypointfileTemp = new XYPointFile();
            intervals = xypointfileTemp.getContourIntervals(numberIntervals, Convert.ToDouble(grid.Minimum), Convert.ToDouble(grid.Maximum));
            // Only the interval count and the first and last values are passed on, so at least one
            // interval is needed.
            FormContour f2 = new FormContour(new ContourDelegate(contourCreate), intervals.Count, intervals[0], intervals[intervals.Count - 1]);
            f2.Show();


        }
        /// <summary>
        /// Writes the grid to a GeoTiff, builds contour lines at the requested levels with
        /// Utils.GenerateContour, and shows them as the single contour layer.
        /// </summary>
        private void contourCreate(int contNrInt, double contMin, double contMax) {
           
            Cursor.Current = Cursors.WaitCursor;
            bool bSuccess;

            MapWinGIS.Utils util1;
            // The file name is fixed, so each run overwrites the previous GeoTiff in
            // se.TempFolderpath.
            string gridBmpFilepath = se.TempFolderpath + "\\gridBmp.tif";

            // The contour generator reads from a file, so the grid is first written as a GeoTiff
            // in the temp folder.
            bSuccess = grid.Save(gridBmpFilepath, MapWinGIS.GridFileType.GeoTiff, this);
            if (!bSuccess)
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Could not save grid file for contouring");
                return;
            }
            List<double> dvals;
            // The contour generator is given 40 levels. Extra levels are dropped, and unused slots
            // repeat the last level. Example: 25 levels fill slots 0..24, and slots 25..39 repeat
            // level 24.
            double[] dv = new double[2 * 20];
            XYPointFile xypointfile = new XYPointFile();
            dvals = xypointfile.getContourIntervals(contNrInt, contMin, contMax);

            //contourlines
            int actualNrLines = 0;
            if (dvals.Count == 0) {
                MessageBox.Show("Unable to create contours for parameters\nChange parameters");
                return;
            }
            // More than 40 levels are cut down to the first 40.
            if (dvals.Count > dv.Length)
            {
                actualNrLines = dv.Length;
            }
            else
            {
                actualNrLines = dvals.Count;
            }
            int j;
            for (j = 0; j < actualNrLines; j++)
            {
                dv[j] = dvals[j];
            }
            for (int i = actualNrLines; i < dv.Length; i++)
            {
                dv[i] = dvals[dvals.Count - 1];
            }
            // Each run writes a new GUID-named contour shapefile in the system temp folder.
            string contfile = System.IO.Path.GetTempPath() + System.Guid.NewGuid().ToString() + ".shp";
            util1 = new MapWinGIS.Utils();
            // 99999 is passed as the nodata value for contouring.
            bSuccess = util1.GenerateContour(gridBmpFilepath, contfile, 0.0, 99999.0, false, dv, this);
            if (!bSuccess)
            {
                MessageBox.Show("Create contour shape file failed");
                Cursor.Current = Cursors.Default;
                return;
            }
            // Only one contour layer is kept, so the previous one is replaced.
            if (handle_contour > -1)
            {
                legend1.Layers.Remove(handle_contour);
            }
            // Passing bContour as true makes AddLayer label the lines by Grid_value and store the
            // handle in handle_contour.
            AddLayer(contfile, true, false);
            Cursor.Current = Cursors.Default;
 
        }
        /// <summary>
        /// Exports every grid cell except nodata as an "x y value" text line with one decimal,
        /// going through the grid column by column.
        /// </summary>
        private void bu2_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveDialog1 = new SaveFileDialog();
            saveDialog1.Filter = "All files|*.*";
            saveDialog1.FilterIndex = 1;
            DialogResult dialogResult;
            dialogResult = saveDialog1.ShowDialog();
            DialogResult sdOpen = dialogResult;
            if (sdOpen != DialogResult.Cancel)
            {
                // Coordinates and values are written with a decimal point regardless of the system
                // culture.
                TextWriter tw = new StreamWriter(saveDialog1.FileName);
                Dictionary<Point, double> dict1 = new Dictionary<Point, double>();
                this.bu2.Enabled = false;
                Cursor.Current = Cursors.WaitCursor;
                double x = 0;
                double y = 0;
                // The loop bounds come from se.MapNcols and se.MapNrows rather than from the grid
                // header; i is the column and j the row, as in ProjToCell.
                for (int i = 0; i < se.MapNcols; i++)
                {
                    for (int j = 0; j < se.MapNrows; j++)
                    {
                        grid.CellToProj(i, j, out x, out y);
                        double t1 = Convert.ToDouble(grid.get_Value(i, j));
                        // Cells whose value prints as 99999 in the current culture are treated as
                        // nodata and skipped.
                        if (!t1.ToString().Equals("99999"))
                        {
                            // Example: a cell at 1234.56, 789.01 holding 2450.26 is written as
                            // "1234.6 789.0 2450.3".
                            tw.WriteLine(x.ToString("0.0", CultureInfo.InvariantCulture) + " " + y.ToString("0.0", CultureInfo.InvariantCulture) + " " + t1.ToString("0.0", CultureInfo.InvariantCulture));
                        }

                    }
                }
                tw.Close();
                Cursor.Current = Cursors.Default;
                this.bu2.Enabled = true;
            }
        }
        private void bu3_Click(object sender, EventArgs e)
        {
            // Clearing graphCreated forces a fresh histogram scan and resets the window to the
            // full range.
            graphCreated = false;
            CreateGraph(false, 0f);
        }
        /// <summary>
        /// Opens the grid calculator modeless with this form's SimulationEntity; the button exists
        /// only when bgridcalc was true.
        /// </summary>
        private void bu4_Click(object sender, EventArgs e) {
            frmMapCalculator f1 = new frmMapCalculator(true, se);
            f1.Show();
        }
        /// <summary>
        /// Opens the table editor on the marker values, reloaded from the temp shapefile and put in
        /// edit mode; edits come back through set_handle_depth.
        /// </summary>
        private void buedit_mar_Click(object sender, EventArgs e)
        {
         
            // Marker editing is allowed only in phase 1; residual editing is allowed only in phase
            // 2.
            if (rwf_phase != 1)
            {
                MessageBox.Show("This Editing function not valid for the current workflow phase.");
                return;
            }
            // handle_depth stays -1 until AddLayer has added a depth layer.
            if (handle_depth < 0)
            {
                MessageBox.Show("** ERROR ** No depths available\nFirst open depth file with File->Open");
                return;
            }
            else {
                // Reopens shpfile_open from shpfilename_open so the editor starts from the last
                // saved values.
                shpfile_open.Open(shpfilename_open);
            }
            
            BOShapeData boshapedata = new BOShapeData(shpfile_open);
            BOShapeFile boshapefile1 = new BOShapeFile();
            shpfile_open.StartEditingShapes(true, null);
            boshapefile1.ShapeFile = shpfile_open;
            boshapefile1.ShapefileName = "";
            // The editor calls set_handle_depth with the edited shapefile so the map layer is
            // rebuilt from it.
            te1 = new TableEditorNew.Forms.frmTableEditor(rwf_phase, boshapefile1, new BOMapWindow(new BOMapWindowDelegate(set_handle_depth),this.axMap1, this.legend1, shpfilename_open,handle_depth,se));
            te1.Show();
            te1.InitForm();
        }
        /// <summary>
        /// Does the same as buedit_mar_Click for residuals, and is allowed only in phase 2.
        /// </summary>
        private void buedit_res_Click(object sender, EventArgs e)
        {


            if (rwf_phase != 2)
            {
                MessageBox.Show("This Editing function not valid for the current workflow phase.");
                return;
            }
            if (handle_depth < 0)
            {
                MessageBox.Show("** ERROR ** No depths available\nFirst open depth file with File->Open");
                return;
            }
            else
            {
                shpfile_open.Open(shpfilename_open);
            }
            BOShapeData boshapedata = new BOShapeData(shpfile_open);

            BOShapeFile boshapefile1 = new BOShapeFile();
             shpfile_open.StartEditingShapes(true,null);
             boshapefile1.ShapeFile = shpfile_open;
             boshapefile1.ShapefileName = "";


            te1 = new TableEditorNew.Forms.frmTableEditor(rwf_phase, boshapefile1, new BOMapWindow(new BOMapWindowDelegate(set_handle_depth), this.axMap1, this.legend1, shpfilename_open, handle_depth, se));
            te1.Show();
            te1.InitForm();
        }
        /// <summary>
        /// This stores the edited shapefile as the current one, saves it to the temporary path and
        /// re-adds the depth layer.
        /// </summary>
        private void set_handle_depth(MapWinGIS.Shapefile s1)
        {

            // The editor's shapefile replaces the form's working copy, so later conversions and
            // saves use the edited values.
            shpfile_open = s1;

            shpfile_open.StartEditingShapes(true);
            shpfile_open.Save();

            // AddLayer reloads the layer from the saved file, gives it a new handle_depth and
            // recomputes the mean and stdev labels.
            legend1.Layers.Remove(handle_depth);
            AddLayer(shpfilename_open, false, false);

        }
        /// <summary>
        /// Runs the action named by the clicked button's Tag; the zoom and pan modes set CursorMode
        /// and stay active until another mode is chosen.
        /// </summary>
        private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            string tmp;
            tmp = (string)e.Button.Tag;
            switch (tmp)
            {
                case "Add":
                    AddLayer("", false, true);
                    break;
                case "Remove":
                    legend1.Layers.Remove(legend1.SelectedLayer);
                    legend1.Refresh();
                    break;
                case "Clear":
                    legend1.Layers.Clear();
                    break;
                case "ZoomIn":
                    axMap1.CursorMode = MapWinGIS.tkCursorMode.cmZoomIn;
                    break;
                case "ZoomOut":
                    axMap1.CursorMode = MapWinGIS.tkCursorMode.cmZoomOut;
                    break;
                case "Pan":
                    axMap1.CursorMode = MapWinGIS.tkCursorMode.cmPan;
                    break;
                case "FullExtents":
                    axMap1.ZoomToMaxExtents();
                    break;
            }
        }

        /// <summary>
        /// Moves the selected group or sets group and layer icons; the group actions do nothing
        /// unless m_GroupHandle is a valid group.
        /// </summary>
        private void toolBar2_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            string tmp;
            tmp = (string)e.Button.Tag;
            int nPos;
            switch (tmp)
            {
                case "MoveGroupDown":
                    if (legend1.Groups.IsValidHandle(m_GroupHandle))
                    {
                        nPos = legend1.Groups.PositionOf(m_GroupHandle);
                        // MoveGroupDown lowers the group's position by one and MoveGroupUp raises
                        // it.
                        legend1.Groups.MoveGroup(m_GroupHandle, nPos - 1);
                    }
                    break;
                case "MoveGroupUp":
                    if (legend1.Groups.IsValidHandle(m_GroupHandle))
                    {
                        nPos = legend1.Groups.PositionOf(m_GroupHandle);
                        legend1.Groups.MoveGroup(m_GroupHandle, nPos + 1);
                    }
                    break;
                case "SetGroupIcon":
                    OpenFileDialog fdialog1 = new OpenFileDialog();
                    fdialog1.Filter = "Icon (*.ico)|*.ico";
                    if (fdialog1.ShowDialog(this) == DialogResult.OK)
                    {
                        if (legend1.Groups.IsValidHandle(m_GroupHandle))
                        {
                            legend1.Groups.ItemByHandle(m_GroupHandle).Icon = new Icon(fdialog1.FileName);
                        }
                    }
                    break;
                case "SetLayerIcon":
                    OpenFileDialog fdialog = new OpenFileDialog();
                    fdialog.Filter = "Icon (*.ico)|*.ico";
                    if (fdialog.ShowDialog(this) == DialogResult.OK)
                    {
                        legend1.Layers.ItemByHandle(legend1.SelectedLayer).Icon = new Icon(fdialog.FileName);
                        legend1.Refresh();
                    }
                    break;
            }
        }

        private void Form1_Resize(object sender, System.EventArgs e)
        {
            // The progress bar is laid over the second status bar panel, so it is realigned
            // whenever the panel widths change.
            progressBar1.Location = new Point(statusBar1.Panels[0].Width + 1, progressBar1.Location.Y);
            progressBar1.Width = statusBar1.Panels[1].Width;
        }

        /// <summary>
        /// On a right click, enables the group-specific menu items only for a valid m_GroupHandle,
        /// then shows the context menu at the click point.
        /// </summary>
        private void legend1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (legend1.Groups.IsValidHandle(m_GroupHandle))
                {
                    menuRemoveGroup.Enabled = true;
                    menuExpandGroup.Enabled = true;
                    menuCollapseGroup.Enabled = true;
                }
                else
                {
                    menuRemoveGroup.Enabled = false;
                    menuExpandGroup.Enabled = false;
                    menuCollapseGroup.Enabled = false;
                }
                contextMenu1.Show(legend1, new Point(e.X, e.Y));
            }
        }
        private void menuAddGroup_Click(object sender, System.EventArgs e)
        {
            legend1.Groups.Add("New Group");
        }
        private void menuRemoveGroup_Click(object sender, System.EventArgs e)
        {
            if (legend1.Groups.IsValidHandle(m_GroupHandle))
            {
                legend1.Groups.Remove(m_GroupHandle);
            }
        }

        private void menuExpandGroup_Click(object sender, System.EventArgs e)
        {
            if (legend1.Groups.IsValidHandle(m_GroupHandle))
            {
                legend1.Groups.ItemByHandle(m_GroupHandle).Expanded = true;
            }
        }
        private void menuExpandAll_Click(object sender, System.EventArgs e)
        {
            legend1.Groups.ExpandAll();
        }
        private void menuCollapseGroups_Click(object sender, System.EventArgs e)
        {
            if (legend1.Groups.IsValidHandle(m_GroupHandle))
            {
                legend1.Groups.ItemByHandle(m_GroupHandle).Expanded = false;
            }
        }

        private void menuCollapseAll_Click(object sender, System.EventArgs e)
        {
            legend1.Groups.CollapseAll();
        }

        /// <summary>
        /// Records the group under the mouse for the context menu and the toolBar2 actions.
        /// </summary>
        private void legend1_GroupMouseDown(int Handle, MouseButtons button)
        {
            m_GroupHandle = Handle;
        }

        private void legend1_LayerSelected(int Handle)
        {
            // Selecting a layer makes its group the target of the group menu and toolbar actions.
            m_GroupHandle = legend1.Layers.GroupOf(Handle);
        }

        /// <summary>
        /// Renames the selected group through an input dialog filled with its current name; only OK
        /// applies the change.
        /// </summary>
        private void menuRenameGroup_Click(object sender, System.EventArgs e)
        {
            if (legend1.Groups.IsValidHandle(m_GroupHandle))
            {
                InputForm frm = new InputForm("Rename Group", legend1.Groups.ItemByHandle(m_GroupHandle).Text);
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    legend1.Groups.ItemByHandle(m_GroupHandle).Text = frm.InputName;
                }
            }
        }

        /// <summary>
        /// Renames the selected legend layer in the map control, using the legend's selected handle
        /// as the map layer handle.
        /// </summary>
        private void menuRenameLayer_Click(object sender, System.EventArgs e)
        {
            InputForm frm = new InputForm("Rename Layer", axMap1.get_LayerName(legend1.SelectedLayer));
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                axMap1.set_LayerName(legend1.SelectedLayer, frm.InputName);
                legend1.Refresh();
            }
        }
        /// <summary>
        /// Shows the mouse position in pixels of the bottom panel, not in map coordinates.
        /// </summary>
        private void panel3_MouseMove(object sender, MouseEventArgs e)
        {
             
            
            statusBar1.Panels[0].Text = "X = " + e.X.ToString() + " Y = " + e.Y.ToString();
        }
        /// <summary>
        /// Tracks the mouse over the histogram: shows the depth under the pointer, redraws while a
        /// line is dragged, and otherwise flags when the pointer is near a line.
        /// </summary>
        private void pb1_MouseMove(object sender, MouseEventArgs e)
        {

            if (graphCreated)
            {
                mouseOverLeft = false;
                mouseOverRight = false;
                // This maps the mouse pixel back to a depth. XSlice is the left margin of the plot
                // area, so it is subtracted first.
                float tx = (e.X - graphicHistogram.XSlice) / graphicHistogram.GraphXprop+minD;
                // Example: XSlice=20, GraphXprop=0.5, minD=900 and e.X=100 give
                // tx=(100-20)/0.5+900=1060, shown with one decimal as 1060.0.
                if (tx > 100 || tx < -100)
                { 
                    statusBar1.Panels[0].Text = "Hist X = " + tx.ToString("0.0");
                } 
                else 
                { 
                    statusBar1.Panels[0].Text = "Hist X = " + tx.ToString();
                } 
                if (mouseDownLeft || mouseDownRight)
                {
                    // While a line is being dragged, each move redraws the histogram with an extra
                    // line at the pointer.
                    Cursor.Current = Cursors.VSplit;
                    // Example: with xRight=300 and XSlice=20, the left line follows the pointer up
                    // to pixel 300 of pb1 and is held there beyond it.
                    if (mouseDownLeft)
                    {
                        // Each line is kept at least 20 px from the other while dragging, so the
                        // window never collapses or inverts.
                        if (e.X < xRight + graphicHistogram.XSlice - 20)
                        {
                            CreateGraph(true, e.X);
                        }
                        else
                        {
                            CreateGraph(true, xRight + graphicHistogram.XSlice - 20);
                        }
                    }
                    else if (mouseDownRight)
                    {
                        if (e.X > xLeft + graphicHistogram.XSlice + 20)
                        {
                            CreateGraph(true, e.X);
                        }
                        else
                        {
                            CreateGraph(true, xLeft + graphicHistogram.XSlice + 20);
                        }
                    }
                }
                else
                {
                    // A line can be grabbed within 10 px on either side of it.
                    if (e.X > xLeft + graphicHistogram.XSlice - 10 && e.X < xLeft + graphicHistogram.XSlice + 10)
                    {
                        // With xLeft=80 and XSlice=20, pointer pixels 91 to 109 count as over the
                        // left line.
                        mouseOverLeft = true;
                        Cursor.Current = Cursors.VSplit;
                    }
                    else if (e.X > xRight + graphicHistogram.XSlice - 10 && e.X < xRight + graphicHistogram.XSlice + 10)
                    {
                        mouseOverRight = true;
                        Cursor.Current = Cursors.VSplit;
                    }
                }
            }

        }
        /// <summary>
        /// A press starts dragging whichever line the pointer was over at the last move; otherwise
        /// both drag flags are cleared.
        /// </summary>
        private void pb1_MouseDown(object sender, MouseEventArgs e)
        {
            if (graphCreated)
            {
                Cursor.Current = Cursors.VSplit;
                mouseDownLeft = false;
                if (mouseOverLeft)
                {
                    mouseDownLeft = true;
                }
                mouseDownRight = false;
                if (mouseOverRight)
                {
                    mouseDownRight = true;
                }
            }
        }
        /// <summary>
        /// Ends a drag: converts the released line position to a depth, clamps the window to the
        /// grid range, rescales minD and maxD so the lines stay at fixed pixels, redraws the
        /// histogram and rebuilds the map colours.
        /// </summary>
        private void pb1_MouseUp(object sender, MouseEventArgs e)
        {
            float leftP = 0;
            float rightP = 0;
            float gp = 1;
            float xr = 1;
            if (graphCreated)
            {
                if (mouseDownLeft || mouseDownRight)
                {
                    if (mouseDownLeft)
                    {
                        if (e.X < xRight + graphicHistogram.XSlice - 20)
                        {
                            // The same 20 px minimum gap is applied when the drag ends, before
                            // converting pixels to depths.
                            leftP = (e.X - graphicHistogram.XSlice) / graphicHistogram.GraphXprop + minD;
                        }
                        else
                        {
                            // xRight is already in plot coordinates, so the 20 px gap is applied
                            // here without XSlice.
                            leftP = (xRight - 20) / graphicHistogram.GraphXprop + minD;
                        }
                        // The line that is not dragged keeps its depth, computed from its
                        // unchanged pixel position.
                        rightP = xRight / graphicHistogram.GraphXprop + minD;
                    }
                    else if (mouseDownRight)
                    {
                        leftP = xLeft / graphicHistogram.GraphXprop + minD;
                        if (e.X > xLeft + graphicHistogram.XSlice + 20)
                        {
                            rightP = (e.X - graphicHistogram.XSlice) / graphicHistogram.GraphXprop + minD;

                        }
                        else
                        {
                            rightP = (xLeft + 20) / graphicHistogram.GraphXprop + minD;
                        }
                    }
                    // The window is clamped to the grid's value range.
                    if (leftP < Convert.ToDouble(grid.Minimum))
                    {
                        leftP = (float)Convert.ToDouble(grid.Minimum);
                    }
                    if (rightP > Convert.ToDouble(grid.Maximum))
                    {
                        rightP = (float)Convert.ToDouble(grid.Maximum);
                    }
                    // gp is the depth span covered by 50 pixels between the two lines, and xr is
                    // pixels per depth unit. Example: leftP=1000, rightP=1500, xLeft=80,
                    // xRight=300 gives gp=500*50/220≈113.6 and xr≈0.44.
                    gp = (rightP - leftP) * 50 / (xRight - xLeft);
                    xr = 50 / gp;

                    // minD and maxD are widened so the new window sits at pixels xLeft and xRight.
                    // The plot area is Width-2*XSlice=460 px wide. Continuing the example,
                    // minD=1000-80/0.44≈818 and maxD=1500+(460-300)/0.44≈1864.
                    minD = leftP - (xLeft / xr);
                    maxD = rightP + ((graphicHistogram.Width - 2 * graphicHistogram.XSlice - xRight) / xr);
                    mouseDownLeft = false;
                    mouseDownRight = false;
                    Cursor.Current = Cursors.Default;
                    // With the new minD and maxD, CreateGraph's GraphXprop comes out equal to xr,
                    // so leftReal and rightReal equal leftP and rightP; the drag flags are already
                    // cleared, so no extra line is drawn.
                    CreateGraph(true, 0);
                    // This rebuilds the map layer so the new colour window takes effect.
                    trb1_ValueChanged(null, null);
                }
            }
        }
        /// <summary>
        /// Shows the map coordinates and the grid value under the mouse in the status bar, so a
        /// grid must be loaded.
        /// </summary>
        private void axMap1_MouseMove(object sender, AxMapWinGIS._DMapEvents_MouseMoveEvent e)
        {
            double projX = 0;
            double projY = 0;
            axMap1.PixelToProj(e.x, e.y, ref projX, ref projY);
            grid.ProjToCell(projX, projY, out int info1, out int info2);

            double t1 = Convert.ToDouble(grid.get_Value(info1, info2));
            // Large values are shown with one decimal. Values within ±99.9, such as residuals, are
            // shown with four.
            if (t1 > 99.9 || t1 < -99.9)
            {
                statusBar1.Panels[0].Text = "X = " + projX.ToString("0.0") + " Y = " + projY.ToString("0.0") + " Value = " + t1.ToString("0.0");
            }
            else
            { 
                statusBar1.Panels[0].Text = "X = " + projX.ToString("0.0") + " Y = " + projY.ToString("0.0") + " Value = " + t1.ToString("0.0000");
            } 
        }
        /// <summary>
        /// Loads a file as a legend layer. Grids and TIFF images become a shaded, colour-schemed
        /// image layer, contour shapefiles become a labelled line layer, and any other shapefile
        /// becomes the depth layer with residual statistics.
        /// </summary>
        private void AddLayer(string mapFile, bool bContour, bool firstTime)
        {
            image = new MapWinGIS.Image();
            MapWinGIS.GridColorScheme gridColorScheme;
            OpenFileDialog open = new OpenFileDialog();
            int layerHandle = 0;
            open.Filter = "Supported Formats|*.shp;*.bgd;*asc|Shapefile (*.shp)|*.shp|Binary Grids (*.bgd)|*.bgd|ASCII Grids (*.asc)|*.asc|TIFF (*.tif)|*.tif";
            open.CheckFileExists = true;
            string ext;
            // An empty or missing path falls through to the file dialog; cancelling it returns
            // with no change.
            if (System.IO.File.Exists(mapFile))
            {
                // The extension checks below are case-sensitive, so .TIF or .SHP matches neither
                // branch and no layer is added.
                ext = System.IO.Path.GetExtension(mapFile);
            }
            else
            {
                if (open.ShowDialog(this) == DialogResult.OK)
                {
                    ext = System.IO.Path.GetExtension(open.FileName);
                    mapFile = open.FileName;
                }
                else
                {
                    return;
                }
            }
            // Grids and TIFF images take this branch, and shapefiles take the next one.
            if (ext == ".bgd" || ext == ".asc" || ext == ".tif")
            {
                MapWinGIS.Utils util = new MapWinGIS.Utils();
                gridColorScheme = new MapWinGIS.GridColorScheme();
                // A new Grid object replaces the previous one on every grid or image load.
                grid = new MapWinGIS.Grid(); 
                
                if (ext == ".tif")
                {
                    image.Open(mapFile, MapWinGIS.ImageType.TIFF_FILE, true, null);

                }
                else {
                    // The .tif branch opens only the image, and the grid object stays empty.
                    grid.Open(mapFile, MapWinGIS.GridDataType.ByteDataType, true, MapWinGIS.GridFileType.UseExtension, this);
                }


                ColorSchemes_lanrolor cs = new ColorSchemes_lanrolor();
                // Colour scheme numbers start at 1, while combo box indexes start at 0. The
                // windowed range applies only once a histogram exists.
                gridColorScheme = cs.setColorScheme(cb1.SelectedIndex+1, gridColorScheme, graphCreated, leftReal, rightReal, Convert.ToDouble(grid.Minimum), Convert.ToDouble(grid.Maximum));

                // Intensity is scaled to 0..1, so a slider value of 50 on the range 0..100 gives
                // 0.5. Azimuth and elevation are passed as raw slider values.
                double inte = ((double)trb1.Value) / (trb1.Maximum - trb1.Minimum);
                // Azimuth is the raw slider value from 0 to 100, and elevation the raw value from
                // 0 to 90.
                double az = ((double)trb2.Value);
                double ev = ((double)trb3.Value);

                gridColorScheme.LightSourceIntensity = inte;
                gridColorScheme.SetLightSource(az, ev);
                if (ext != ".tif")
                {
                    // For .bgd and .asc files, the shaded image is built from the grid and the
                    // colour scheme.
                    image = util.GridToImage(grid, gridColorScheme, this);
                }
                
                // Nodata cells are drawn transparent.
                image.TransparencyColor = gridColorScheme.NoDataColor;
                image.UseTransparencyColor = true;
               

                // Layers.Add returns the new layer's handle; an invalid handle skips the naming,
                // typing and colouring.
                layerHandle = legend1.Layers.Add(image, true);
                if (legend1.Layers.IsValidHandle(layerHandle) == true)
                {
                    legend1.Map.set_LayerName(layerHandle, "Grid");
                    if (ext == ".tif")
                    {
                        legend1.Layers.ItemByHandle(layerHandle).Type = MapWindow.Interfaces.eLayerType.Image;
                        axMap1.AddLabel(layerHandle, "Dit is een Image", 0u, 0.0, 0.0, MapWinGIS.tkHJustification.hjCenter);
                    }
                    else
                    {
                        legend1.Layers.ItemByHandle(layerHandle).Type = MapWindow.Interfaces.eLayerType.Grid;
                    }
                    axMap1.SetImageLayerColorScheme(legend1.SelectedLayer, gridColorScheme);
                    legend1.Layers.ItemByHandle(legend1.SelectedLayer).Refresh();
                    // Stored so that colour, lighting and histogram changes can remove this layer
                    // before reloading it.
                    handle_grid = layerHandle;
                }
            }
            else if (ext == ".shp")
            {
                
                // Every shapefile is first opened here to read its projection, then opened again
                // as a contour or depth layer.
                shpfile_cont = new MapWinGIS.Shapefile();
                shpfile_cont.Open(mapFile, this);
                // Every added shapefile assigns its projection to the current grid, so a grid must
                // have been loaded first.
                grid.AssignNewProjection(shpfile_cont.Projection);
                if (bContour)
                {
                    shpfile_cont = new MapWinGIS.Shapefile();
                    shpfile_cont.Open(mapFile, this);
                    grid.AssignNewProjection(shpfile_cont.Projection);
                    // Contour lines are labelled with their Grid_value attribute.
                    shpfile_cont.Labels.Generate("[Grid_value]", MapWinGIS.tkLabelPositioning.lpNone, true);
                    layerHandle = legend1.Layers.Add(shpfile_cont, true);
                }
                
                else
                {
                    
                    shpfile_depth = new MapWinGIS.Shapefile();
                    shpfile_depth.Open(mapFile, this);
                    grid.AssignNewProjection(shpfile_depth.Projection);
                    
                    double x = 0;
                    double y = 0;
                    double z = 0;
                    double mean = 0;
                    double stdev = 0;
                    int count = 0;
                    for (int i = 0; i < shpfile_depth.NumShapes; i++)
                    {
                        shpfile_depth.get_Shape(i).get_XY(0, ref x, ref y);
                        // Column 1 holds the depth or residual and column 2 the well name; values
                        // of 99999 are left out of the mean.
                        z = (double)shpfile_depth.get_CellValue(1, i);
                        if (z < 99999)
                        {
                            mean = mean + z;
                            count++;
                        }
                        string s1 = (string)shpfile_depth.get_CellValue(2, i);
                        // The label settings are applied again for every shape: 4 pt text with
                        // collisions allowed.
                        shpfile_depth.Labels.AvoidCollisions = false;
                        shpfile_depth.Labels.FontSize = 4;
                        string labelsformat;
                        // Files with MapType 10 are labelled with the well name only. All other
                        // depth files show the name and depth.
                        if (se.MapType == Constants.MAP_ZDEV_WELL2)
                        { //probe file
                           labelsformat = "[well]";
                        }
                        else {
                            labelsformat = "[well]+\"\n\"+[depth]";
                        }
                        shpfile_depth.Labels.Generate(labelsformat, MapWinGIS.tkLabelPositioning.lpNone, true);
                    }
                    // Only values below 99999 are counted. If none are valid, count is 0 and the
                    // double division gives NaN.
                    meanz = (double)mean / (double)count;
                    se.Res_mean = meanz;
                    for (int i = 0; i < shpfile_depth.NumShapes; i++)
                    {
                        z = (double)shpfile_depth.get_CellValue(1, i);
                        if (z < 99999)
                        {
                            stdev = stdev + ((z - meanz) * (z - meanz));
                        }
                    }
                    // This is the population standard deviation, dividing by count. Example:
                    // values 1 and 3 give mean 2 and stdev 1.
                    stdevz = Math.Sqrt(stdev / count);
                    se.Res_stdev = stdevz;

                    // The residual statistics are shown only for residuals in the workflow, or for
                    // MapType 12 outside it.
                    if ((resWorkflow && rwf_phase == 2) || (!resWorkflow && se.MapType == Constants.MAP_RES_KRIG))
                    { //residuals and probe file
                        lbres_mean.Text = "Residuals Mean : " + meanz.ToString("0.0");
                        lbres_stdev.Text = "Residuals Stdev : " + stdevz.ToString("0.0");
                        lbres_mean.Visible = true;
                        lbres_stdev.Visible = true;
                    }
                    else {
                        lbres_mean.Visible = false;
                        lbres_stdev.Visible = false;
                    }
                    layerHandle = legend1.Layers.Add(shpfile_depth, true);

                }
                if (bContour)
                {
                    this.handle_contour = layerHandle;
                    legend1.Map.set_LayerName(layerHandle, "Contour");
                }
                else 
                {
                    
                    // Any non-contour shapefile becomes the depth layer, so a later one takes over
                    // handle_depth.
                    this.handle_depth = layerHandle;
                    legend1.Map.set_LayerName(layerHandle, "Well Depth");
                }
                // Any non-contour shapefile counts as an opened depth file.
                if (!bContour) {
                    shpfile_opened = true;
                }
            }
            // This is required for axMap1_MouseMove to receive events.
            axMap1.SendMouseMove = true;
            legend1.Layers.ExpandAll();

            // Clears the progress text and bar left by the load callbacks.
            statusBar1.Panels[0].Text = "";
            progressBar1.Value = 0;
        }

        /// <summary>
        /// Errors reported through this callback are not shown or stored.
        /// </summary>
        public void Error(string KeyOfSender, string ErrorMsg)
        {
        }

        /// <summary>
        /// MapWinGIS reports progress here during grid and image operations.
        /// </summary>
        public void Progress(string KeyOfSender, int Percent, string Message)
        {
            // Percent must stay within the progress bar's default range of 0..100, or setting
            // Value throws.
            progressBar1.Value = Percent;
            statusBar1.Panels[0].Text = Message;
        }

        /// <summary>
        /// Counts grid cells into bins built from getContourIntervals for 200 intervals, showing a
        /// progress window during the scan. It returns the bin starts, the counts, the outer bin
        /// edges and the largest count through out parameters.
        /// </summary>
        private void getHist(out ArrayList arX, out ArrayList arY, out float minD, out float maxD, out float maxS)
        {
            int nrInt = 200;
            double actStep = 0;
            double startx = 0;
            double endx = 0;
            arX = new ArrayList();
            arY = new ArrayList();

            List<double> intervals;
            List<HistInterval> histList = new List<HistInterval>();
            HistInterval tHist;
            XYPointFile xypointfile = new XYPointFile();
            intervals = xypointfile.getContourIntervals(nrInt, Convert.ToDouble(grid.Minimum), Convert.ToDouble(grid.Maximum));
            // This needs at least two intervals back from getContourIntervals. The step is taken
            // from the first pair.
            actStep = intervals[1] - intervals[0];
            // Example: intervals 1000, 1010, ..., 2000 give actStep=10, startx=990 and endx=2010.
            startx = intervals[0] - actStep;
            endx = intervals[intervals.Count - 1] + actStep;

            // An extra bin one step wide is added at each end, so the list holds intervals.Count+1
            // bins.
            tHist = new HistInterval(startx, intervals[0], 0);
            histList.Add(tHist);
            for (int i = 0; i < intervals.Count - 1; i++)
            {
                
                tHist = new HistInterval(intervals[i], intervals[i + 1], 0);
                histList.Add(tHist);
            }

            tHist = new HistInterval(intervals[intervals.Count - 1], endx, 0);
            histList.Add(tHist);

            cBack backg = new cBack();
            int count_cb = 0;
            // The scan uses the grid header's size and nodata value, while the xyz export uses
            // se.MapNcols and se.MapNrows.
            int ncols = grid.Header.NumberCols;
            int nrows = grid.Header.NumberRows;
            double t1 = 0;
            double t2 = 0;
            double nd = (double)grid.Header.NodataValue; 
            int currentListPointer = 0;

            // cBack is shown as a progress window and closed after the scan.
            backg.Show();
            for (int i = 0; i < ncols; i++)
            {
                count_cb++;
                // Progress is reported every 10 columns.
                if (count_cb == 10)
                {
                    backg.Progress("", (int)(100 * ((double)i / (double)ncols)), "Creating Histogram");
                    count_cb = 0;

                }

                for (int j = 0; j < nrows; j++)
                {
                    t1 = Convert.ToDouble(grid.get_Value(i, j));
                    try
                    {
                        // Cells equal to the grid header's nodata value are not counted.
                        if (t1 != nd)
                        {
                            // This is the bin index. Bin 0 holds values below the first interval,
                            // and values at or past the last bin are put into the last bin.
                            // Example: startx=900, actStep=10, t1=955 gives 5.5, which goes to bin
                            // 5.
                            t2 = (t1 - startx) / actStep;
                            currentListPointer = (int)t2;
                            if (currentListPointer >= histList.Count - 1)
                            {
                                currentListPointer = histList.Count - 1;
                            }
                            histList[currentListPointer].Y += 1;
                        }
                    }
                    catch (Exception e) {
                        MessageBox.Show(e.Message);
                    }
                }

            }
            backg.Close();
            // These start values are replaced by the loop whenever histList has bins.
            minD = 999999.9f;
            maxD = -10000000.0f;
            maxS = -10000000.0f;
            // With ascending intervals, minD ends as startx and maxD as endx; maxS is the largest
            // bin count.
            for (int i = 0; i < histList.Count; i++)
            {
                arX.Add(histList[i].X_from);
                arY.Add(histList[i].Y);
                if (histList[i].X_from < minD)
                {
                    minD = (float)histList[i].X_from;
                }
                if (histList[i].X_till > maxD)
                {
                    maxD = (float)histList[i].X_till;
                }
                if (histList[i].Y > maxS)
                {
                    maxS = histList[i].Y;
                }
            }
            
        }
        /// <summary>
        /// Draws the histogram into pb1 with the two window lines at fixed pixels and colours the
        /// bars by the current scheme. mmredraw marks a redraw, and x is the pointer pixel of a
        /// line being dragged.
        /// </summary>
        private void CreateGraph(bool mmredraw, float x)
        {
            graphicHistogram = new GraphicHistogram();
            // A 500 by 90 graph with 20 px margins leaves a 460 by 50 px plot area, which the
            // scale formulas below rely on.
            graphicHistogram.Height = 90;
            graphicHistogram.Width = 500;
            graphicHistogram.XSlice = 20;
            graphicHistogram.YSlice = 20;
            graphicHistogram.XAxisText = "Value";
            graphicHistogram.YAxisText = "Hist";
            graphicHistogram.Title = "Histogram";
            graphicHistogram.TitleBackColor = Color.White;
            graphicHistogram.TitleForeColor = Color.Black;
            graphicHistogram.InitializeGraph();
            // The grid is scanned only when no histogram exists yet. Redraws reuse arx1/ary1 and
            // the current, possibly windowed, minD/maxD.
            if (!graphCreated)
            {
                arx1 = new ArrayList();
                ary1 = new ArrayList();
                minD = 0;
                maxD = 0;
                maxS = 0;
                getHist(out arx1, out ary1, out minD, out maxD, out maxS);
            }
            graphicHistogram.MinD = minD;
            // XrealValue is the number of depth units per 50 px across the 460 px plot area, and
            // GraphXprop is pixels per unit. Example: minD=0, maxD=920 gives XrealValue=100 and
            // GraphXprop=0.5.
            graphicHistogram.XrealValue = (float)((maxD - minD) * 50) / (graphicHistogram.Width - 2 * graphicHistogram.XSlice);
            graphicHistogram.GraphXprop = 50 / graphicHistogram.XrealValue;
            // With a plot 50 px tall, this makes YrealValue equal to maxS.
            graphicHistogram.YrealValue = (float)(maxS * 50) / (graphicHistogram.Height - 2 * graphicHistogram.YSlice);
            graphicHistogram.X1Axis = arx1;
            graphicHistogram.Y1Axis = ary1;
            // The lines are always redrawn at pixels 80 and 300. Dragging a line changes minD/maxD
            // so that these fixed pixels map to the chosen depths.
            xLeft = 80;
            xRight = 300;
            graphicHistogram.DrawLine(xLeft, -10, xLeft, 110);
            graphicHistogram.DrawLine(xRight, -10, xRight, 110);
            // These are the depths under the two vertical lines. The colour scheme runs between
            // them, with min and max colours outside. Example: GraphXprop=0.5 and minD=0 give
            // leftReal=160 and rightReal=600.
            leftReal = xLeft / graphicHistogram.GraphXprop + minD;
            rightReal = xRight / graphicHistogram.GraphXprop + minD;
            ColorSchemes_lanrolor cs = new ColorSchemes_lanrolor();
            // The bar colours use the same scheme number and window as the map grid.
            graphicHistogram.XYColor = cs.setHistColorScheme(cb1.SelectedIndex+1, arx1, leftReal, rightReal, Convert.ToDouble(grid.Minimum), Convert.ToDouble(grid.Maximum));
            graphicHistogram.CreateLines();
            // While a line is being dragged, a third line is drawn at the mouse position. x
            // includes the XSlice margin, so the margin is removed here.
            if (mmredraw)
            {
                if (mouseDownLeft || mouseDownRight)
                {
                    graphicHistogram.DrawLine(x - graphicHistogram.XSlice, -10, x - graphicHistogram.XSlice, 110);
                }
            }
            List<double> intervals;
            int numberIntervals = 6;
            XYPointFile xypointfile = new XYPointFile();

            // Six x-axis labels are spread from the current minD to maxD, so they follow the
            // window after a drag.
            intervals = xypointfile.getContourIntervals(numberIntervals, minD, maxD);

            graphicHistogram.SetXAxis2(intervals);
            Bitmap r = graphicHistogram.GetGraph();
            pb1.Image = r;
            // graphCreated must be true before trb1_ValueChanged runs, so that AddLayer applies
            // the new window to the map colours.
            graphCreated = true;
            // On first creation the map is redrawn so the grid picks up the new colour window.
            if (!mmredraw)
            {
                trb1_ValueChanged(null, null);
            }
        }
        
    }
}
