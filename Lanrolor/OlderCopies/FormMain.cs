/*
 * Main window for a layered simulation project, held in the SimulationEntity field se. It edits
 * per-layer settings in a grid, saves and loads the project through DusFile, merges the per-layer
 * grid files into one joined text file, starts the Dust and GMT batch runs, and draws maps from
 * grid files. The layer grid lpDgv is bound to lpDt, and most edits flow from the grid into se
 * through lpDt.updateSimulationEntity; the unbound button and combo cells are refilled by hand
 * after loads and row changes. Runs and point picks require GridsJoined, which joinGrids sets only
 * after every merge stage succeeds and which many edits clear. SavedFile drives the save prompt
 * before New, Open and closing.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using twComps;
using AxMapWinGIS;
using MapWinGIS;


namespace Lanrolor
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// lpDt is the data source of lpDgv. With sorting turned off in setuplpDgv, lpDt row i,
        /// lpDgv row i and se list entry i all refer to the same layer.
        /// </summary>
        private LayerparamsDataTable lpDt = new LayerparamsDataTable();
        /// <summary>
        /// Velocity type names. A layer's V0vintOption is an index into this list, and the combo
        /// cells show alVtypes[V0vintOption].
        /// </summary>
        private ArrayList alVtypes = new ArrayList();
        /// <summary>
        /// Kriged scaling factor per point, keyed by the same tenths coordinates as the map
        /// dictionaries. getSortedListKb2d fills it, and createMapFile reads it for the well map.
        /// </summary>
        Dictionary<Point, double> slkb2d = new Dictionary<Point, double>();
        private Dictionary<string, string> props = new Dictionary<string, string>();
        /// <summary>
        /// Shared process object for single-point runs. Its Exited event drives cmd_Exited, which
        /// opens the results.
        /// </summary>
        private CommandLineProcess cmd = new CommandLineProcess(); 
        /// <summary>
        /// se holds the current project state. New and Open replace it, and most helpers take it
        /// and return it, with the result assigned back here.
        /// </summary>
        private SimulationEntity se;
        
        /// <summary>
        /// The native routine takes no arguments and returns nothing; its input and output are
        /// files that showMapButton_Click prepares and then reads.
        /// </summary>
        [DllImport("kb2d_lanrolor.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void KB2D_LANROLOR();

        /// <summary>
        /// Lets cmd_Exited run call_sire on the UI thread through Invoke.
        /// </summary>
        private delegate void call_sireCallback();

        /// <summary>
        /// The form starts with a default project, but almost every action is disabled until New or
        /// Open enables them.
        /// </summary>
        public FormMain()
        {
            InitializeComponent();
            this.Text = "Lanrolor";
            System.Windows.Forms.ToolTip ToolTip1 = new System.Windows.Forms.ToolTip();
            ToolTip1.SetToolTip(this.pictureBox1, "Create file in Notepad\nlines of format Layernr x,y(e.g.\"1 23456.1 12345.2\"");
            ToolTip1.AutomaticDelay = 2000;
            ToolTip1.ShowAlways = true;
            ToolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            ToolTip1.InitialDelay = 1;
            // Map type items are listed in MapType order, because the handler stores SelectedIndex
            // + 1. For example, the third item, V, gives MapType 3.
            mapTypeComboBox.Items.Add("TWT");
            mapTypeComboBox.Items.Add("σTWT");
            mapTypeComboBox.Items.Add("V");
            mapTypeComboBox.Items.Add("σV");
            mapTypeComboBox.Items.Add("Z");
            mapTypeComboBox.Items.Add("σZ");
            // Gridding items map to GriddingType 1..3 in the same way.
            griddingTypeCB.Items.Add("Triangulation");
            griddingTypeCB.Items.Add("Nearest neighbour");
            griddingTypeCB.Items.Add("Continuous curvature");
            se = new SimulationEntity();
            setuplpDgv();
            string gridTWTdevText = "Are Grid σTWT files(if any) in Sec.? (files from Linux v2.2)";
            gridTWTdevBox.Text = gridTWTdevText;
            // These controls stay off until a project exists; openToolStripMenuItem_Click and
            // newToolStripMenuItem_Click turn them on.
            addLayerAboveButton.Enabled = false;
            addLayerBelowButton.Enabled = false;
            deleteLayerButton.Enabled = false;
            runButton.Enabled = false;
            saveButton.Enabled = false;
            joinGridsButton.Visible = false;
            joinGridsButton.Enabled = false;
            joinUnequalButton.Enabled = false;
            showMapButton.Enabled = false;
            selectTWTbutton.Enabled = false;
            resultFolderButton.Enabled = false;
            wellLayerFileButton.Enabled = false;
            showmapfilewell_Button.Enabled = false;
            outputToolStripMenuItem.Enabled = false;
            pointSelButton.Enabled = false;
            inputXYZfileSelectbutton.Enabled = false;
            inputXYZfileViewButton.Enabled = false;
            outputXYZbutton.Enabled = false;
            outputXYZviewButton.Enabled = false;
            selGridRefButton.Enabled = false;
            griddingTypeCB.Enabled = false;
            runGriddingButton.Enabled = false;
            // The search radius input stays hidden until a gridding type that uses it is chosen.
            searchRadiuslabel.Hide();
            // Progress bars appear only while grids are being joined or a map is being built.
            pBar1.Hide();
            pBar2.Hide();
            pBar3.Hide();
            searchRadiusTextBox.Hide();
            saveToolStripMenuItem.Enabled = false;
            saveAsToolStripMenuItem.Enabled = false;

        }


        /// <summary>
        /// Binds the layer table and inserts the button and combo columns at fixed positions. The
        /// width, header and cell-index code elsewhere assumes these positions, so inserting at
        /// other indices shifts every column after them.
        /// </summary>
        private void setuplpDgv()
        {
            lpDgv.DataSource = lpDt;
            // The list order defines V0vintOption: 0 is the placeholder, and 1 to 4 are the
            // velocity types saved with the project.
            alVtypes.Add(Constants.VEL_SELECT);
            alVtypes.Add(Constants.VEL_VINT);
            alVtypes.Add(Constants.VEL_VINT_GRID);
            alVtypes.Add(Constants.VEL_V0K);
            alVtypes.Add(Constants.VEL_V0_GRID_K);
            // Button columns hold no data. Their captions are written cell by cell after loads,
            // row inserts and on each tab repaint.
            DataGridViewButtonColumn dgvButton1 = new DataGridViewButtonColumn();
            lpDgv.Columns.Insert(2, dgvButton1);
            DataGridViewButtonColumn dgvButton2 = new DataGridViewButtonColumn();
            lpDgv.Columns.Insert(5, dgvButton2);
            // Combo items are added in alVtypes order, so a chosen item's position in alVtypes is
            // the option number stored for the layer.
            DataGridViewComboBoxColumn dgvCombo = new DataGridViewComboBoxColumn();
            int ic;
            for (ic = 0; ic < alVtypes.Count; ic++)
            {
                dgvCombo.Items.Add(alVtypes[ic]);
            }
            lpDgv.Columns.Insert(6, dgvCombo);
            // This column uses the disable-button cell type, whose Enabled flag
            // lpDgv_CellValueChanged switches for each velocity type.
            DataGridViewDisableButtonColumn dgvButton3 = new DataGridViewDisableButtonColumn();
            lpDgv.Columns.Insert(10, dgvButton3);
            DataGridViewButtonColumn dgvButton4 = new DataGridViewButtonColumn();
            lpDgv.Columns.Insert(13, dgvButton4);
            lpDgv.RowHeadersVisible = false;
            // There is no blank new-row line, so every grid row is a real layer and rows are added
            // only through insertRow.
            lpDgv.AllowUserToAddRows = false;
            lpDgv.Columns[0].Width = 30;
            // The first column is read-only, so layer numbers change only through the renumbering
            // done after inserts and deletes.
            lpDgv.Columns[0].ReadOnly = true;
            lpDgv.Columns[0].HeaderText = "";
            lpDgv.Columns[1].Width = 75;
            lpDgv.Columns[1].HeaderText = "Grid TWT";
          
            lpDgv.Columns[3].Width = 45;
            lpDgv.Columns[3].HeaderText = "σTWT    (ms)";

            lpDgv.Columns[4].Width = 75;
            lpDgv.Columns[4].HeaderText = "Grid σTWT";

            lpDgv.Columns[6].Width = 100;
            lpDgv.Columns[6].HeaderText = "V Type";

            lpDgv.Columns[7].Width = 45;
            lpDgv.Columns[7].HeaderText = "K    (1/s)";
            
            lpDgv.Columns[8].Width = 45;
            lpDgv.Columns[8].HeaderText = "V (m/s)";
            
            lpDgv.Columns[9].Width = 75;
            lpDgv.Columns[9].HeaderText = "Grid V";
           
            lpDgv.Columns[11].Width = 45;
            lpDgv.Columns[11].HeaderText = "σV    (m/s)";
            
            lpDgv.Columns[12].Width = 75;
            lpDgv.Columns[12].HeaderText = "Grid σV";
            
            lpDgv.Columns[2].Width = 80;
            lpDgv.Columns[2].HeaderText = "";
            
            lpDgv.Columns[5].Width = 90;
            lpDgv.Columns[5].HeaderText = "";
            
            lpDgv.Columns[10].Width = 70;
            lpDgv.Columns[10].HeaderText = "";
            
            lpDgv.Columns[13].Width = 70;
            lpDgv.Columns[13].HeaderText = "";
            
            lpDgv.Columns[14].Width = 45;
            lpDgv.Columns[14].HeaderText = "DepVel    (%)";
            
            lpDgv.Columns[15].Width = 45;
            lpDgv.Columns[15].HeaderText = "DepV0k    (%)";
            lpDgv.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            // Sorting is turned off so that grid row order always matches lpDt row order, which
            // every per-row loop in this form relies on.
            for (int ic2 = 0; ic2 < lpDgv.Columns.Count; ic2++)
            {
                lpDgv.Columns[ic2].SortMode = DataGridViewColumnSortMode.NotSortable;
            }

        }



        /// <summary>
        /// Offers to save unsaved work first, then loads the project. When the load reports an
        /// error, the form and se are left unchanged. Combo selections use SimulOption-1 and
        /// MapType-1, so both values are 1-based.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The save prompt here runs only when DusFilename is set. When it is null, the
            // SavedFile check below returns whenever SavedFile is false.
            if (se.DusFilename != null)
            {
                savefileDustinDialog();
            }
            // A failed or cancelled save keeps the project.
            if (!se.SavedFile) return;
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Windows lanrolor files (.duw)|*.duw|Linux dustin files (*.dus)|*.dus";
            openFileDialog.FilterIndex = 1;
            DialogResult result = openFileDialog.ShowDialog();
            switch (result)
            {
                case DialogResult.Cancel:
                    break;
                default:
                    DusFile dus= new DusFile();
                    SimulationEntity opened = new SimulationEntity(dus.readDusfile(openFileDialog.FileName));
                    if (opened.ErrorMessage != null)
                    {
                        MessageBox.Show(this, opened.ErrorMessage, "**Error**", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return;
                    }
                    // From here on, the opened project replaces se. The following lines set
                    // session values such as range, realisation count, search point and well file
                    // to fixed starting values.
                    se = opened;
                    se.DusFilename = openFileDialog.FileName;
                    // The σTWT-in-seconds flag always starts unchecked after a load.
                    se.GridTWTdevinseconds = false;
                    gridTWTdevBox.Checked = se.GridTWTdevinseconds;
                    projNameTextBox.Text = se.ProjectName;
                    nrLayersTextBox.Text = Convert.ToString(se.NrLayers);
                     // Layer combo items are the strings "1".."NrLayers", and the last one is
                     // selected. For 4 layers the items are 1 to 4, index 3 is selected and
                     // MapLayernr becomes 4.
                     maplayCb.Items.Clear();
                     int ic;
                     for (ic = 0; ic < se.NrLayers; ic++)
                     {
                         maplayCb.Items.Add((ic + 1).ToString());
                     }
                     maplayCb.SelectedIndex = se.NrLayers - 1;
                     se.MapLayernr = se.NrLayers;
                     maplayerwell_ComboBox.Items.Clear();
                     int ic2;
                     for (ic2 = 0; ic2 < se.NrLayers; ic2++)
                     {
                         maplayerwell_ComboBox.Items.Add((ic2 + 1).ToString());
                     }
                     maplayerwell_ComboBox.SelectedIndex = se.NrLayers - 1;
                     twtFiletextBox.Text = se.InputFileTWT;
                    xSelTextBox.Text = "0.0";
                    ySelTextBox.Text = "0.0";
                    xTextBox.Text = "";
                    yTextBox.Text = "";
                    simulnr_textBox.Text = "2000";
                    rangeTextBox.Text = "2000";
                    se.Kb2dRange = 2000;
                    wellLayerFileTextBox.Text = "";
                    resultFolderTextBox.Text = se.ResultFolderpath;
                    // The table is emptied first so that the loaded layers replace the previous
                    // ones instead of being added after them.
                    lpDt.Clear();
                    lpDt.fillLayerparamsDataTable(se);
                    int i;
                    // Unbound cells are set row by row after the fill: the combo shows
                    // alVtypes[V0vintOption], and each button cell gets its caption.
                    for (i = 0; i < lpDgv.Rows.Count; i++)
                    {
                        lpDgv.Rows[i].Height = 20;
                        ((DataGridViewComboBoxCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_VSELCOMBO]).Value = alVtypes[((LayerparamsEntity)se.AlLayerParams[i]).V0vintOption];
                        ((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_TWTBUT]).Value = Constants.TWTBUTTONTEXT;
                        ((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_VBUT]).Value = Constants.VBUTTONTEXT;
                        ((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_VDEVBUT]).Value = Constants.VDEVBUTTONTEXT;
                        ((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_TWTDEVBUT]).Value = Constants.TWTDEVBUTTONTEXT;
                    }
                    simulOptionBox.SelectedIndex = se.SimulOption-1;
                    mapTypeComboBox.SelectedIndex = se.MapType-1;
                    // Gridding starts on the first item, triangulation; its SelectedIndexChanged
                    // handler sets GriddingType when the index changes.
                    griddingTypeCB.SelectedIndex = 0;
                    addLayerAboveButton.Enabled = true;
                    addLayerBelowButton.Enabled = true;
                    deleteLayerButton.Enabled = true;
                    runButton.Enabled = true;
                    saveButton.Enabled = true;
                    joinGridsButton.Enabled = true;
                    joinUnequalButton.Enabled = true;
                    showMapButton.Enabled = true;
                    selectTWTbutton.Enabled = true;
                    resultFolderButton.Enabled = true;
                    wellLayerFileButton.Enabled = true;
                    showmapfilewell_Button.Enabled = true;
                    outputToolStripMenuItem.Enabled = true;
                    pointSelButton.Enabled = true;
                    inputXYZfileSelectbutton.Enabled = true;
                    inputXYZfileViewButton.Enabled = true;
                    outputXYZbutton.Enabled = true;
                    outputXYZviewButton.Enabled = true;
                    selGridRefButton.Enabled = true;
                    griddingTypeCB.Enabled = true;
                    runGriddingButton.Enabled = true;
                    this.Text = "Lanrolor "+ se.DusFilename;
                    saveToolStripMenuItem.Enabled = true;
                    saveAsToolStripMenuItem.Enabled = true;
                    // SavedFile is set after the text box assignments above, because their
                    // TextChanged handlers set it to false. A loaded project must be joined again
                    // before a run or a point pick.
                    se.SavedFile = true;
                    se.GridsJoined = false;
                    se.SingleSelected = false;
                    break;
            }
        }

    
        private void projNameTextBox_TextChanged(object sender, EventArgs e)
        {
            // Spaces and backslashes are rejected because the project name is built into result
            // file paths and batch file names.
            if ((projNameTextBox.Text.Contains(" ")) || (projNameTextBox.Text.Contains("\\")))
            {
                MessageBox.Show("Projectname may not contain spaces or backslashes");
                return;
            }
            // A rejected name leaves se.ProjectName at the last accepted value while the box still
            // shows the typed text.
            se.ProjectName = projNameTextBox.Text;
            se.SavedFile = false;
        }


        private void twtFiletextBox_TextChanged(object sender, EventArgs e)
        {
            // A non-empty value makes writeJoinedTWTFile use this pre-joined file instead of the
            // per-layer TWT grids.
            se.InputFileTWT = twtFiletextBox.Text;
            se.SavedFile = false;
        }


        /// <summary>
        /// A project that has never been saved asks for a path. After that, it saves to
        /// DusFilename. The table is copied into se before every save.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // NewFile is set by New and cleared by a successful Save, so an opened project always
            // saves in place.
            if (se.NewFile)
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "Windows lanrolor files (.duw)|*.duw|Linux dustin files (*.dus)|*.dus";
                saveFileDialog.FilterIndex = 1;
                DialogResult result = saveFileDialog.ShowDialog();
                DusFile dus=new DusFile();
                switch (result)
                {
                    case DialogResult.Cancel:
                        break;
                    default:
                        // The grid is copied into se only after a path is chosen; cancelling
                        // writes nothing and leaves SavedFile unchanged.
                        se=lpDt.updateSimulationEntity(se);
                        se.ErrorMessage=dus.saveDusfile(se, saveFileDialog.FileName);
                        if (se.ErrorMessage != null)
                        {
                            MessageBox.Show(this, se.ErrorMessage, "Error Occurred", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return;
                        }
                        // NewFile is cleared only on success, so later saves go straight to
                        // DusFilename without a dialog.
                        se.NewFile = false;
                        se.SavedFile = true;
                        se.DusFilename=saveFileDialog.FileName;
                        this.Text = "Lanrolor " + se.DusFilename;
                        break;
                }
            }
            else
            {
                se = lpDt.updateSimulationEntity(se);
                DusFile dus=new DusFile();
                se.ErrorMessage=dus.saveDusfile(se, se.DusFilename);
                if (se.ErrorMessage != null)
                {
                    MessageBox.Show(this, se.ErrorMessage, "Error Occurred", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
                se.NewFile = false;
                se.SavedFile = true;
                this.Text = "Lanrolor " + se.DusFilename;
                MessageBox.Show("se Saved to " + se.DusFilename);
            }
        }
        
        /// <summary>
        /// Always asks for a path and, on success, switches DusFilename to it. NewFile is not
        /// changed here, so a project that is still new asks again on the next Save.
        /// </summary>
        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "Windows lanrolor files (.duw)|*.duw|Linux dustin files (*.dus)|*.dus";
                saveFileDialog.FilterIndex = 1;
                DialogResult result = saveFileDialog.ShowDialog();
                DusFile dus = new DusFile();
                switch (result)
                {
                    case DialogResult.Cancel:
                        break;
                    default:
                        se=lpDt.updateSimulationEntity(se);
                        se.ErrorMessage=dus.saveDusfile(se, saveFileDialog.FileName);
                        if (se.ErrorMessage != null)
                        {
                            MessageBox.Show(this, se.ErrorMessage, "Error Occurred", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return;
                        }
                        se.SavedFile = true;

                        se.DusFilename=saveFileDialog.FileName;
                        this.Text = "Lanrolor " + se.DusFilename;
                        break;
                }
           
        }


        /// <summary>
        /// A cancelled or failed save leaves SavedFile false, and the method returns before se is
        /// replaced; answering No lets it continue.
        /// </summary>
        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            savefileDustinDialog();
            if (!se.SavedFile) return;
            // A default SimulationEntity supplies the starting layer count and other values, and
            // the controls are then filled from it in the same way as on Open.
            se = new SimulationEntity();
            projNameTextBox.Text = se.ProjectName;
            twtFiletextBox.Text = se.InputFileTWT;
            nrLayersTextBox.Text = Convert.ToString(se.NrLayers);
            maplayCb.Items.Clear();
            int ic;
            for (ic = 0; ic < se.NrLayers; ic++)
            {
                maplayCb.Items.Add((ic + 1).ToString());
            }
            maplayCb.SelectedIndex = se.NrLayers - 1;
            maplayerwell_ComboBox.Items.Clear();
            int ic2;
            for (ic2 = 0; ic2 < se.NrLayers; ic2++)
            {
                maplayerwell_ComboBox.Items.Add((ic2 + 1).ToString());
            }
            maplayerwell_ComboBox.SelectedIndex = se.NrLayers - 1;
            se.MapLayernr = se.NrLayers;
            mapTypeComboBox.SelectedIndex = se.MapType-1;
            griddingTypeCB.SelectedIndex = 0;
            resultFolderTextBox.Text = "";
            se.GridTWTdevinseconds = false;
            gridTWTdevBox.Checked = se.GridTWTdevinseconds;
            xSelTextBox.Text = "0.0";
            ySelTextBox.Text = "0.0";
            xTextBox.Text = "";
            yTextBox.Text = "";
            simulnr_textBox.Text = "2000";
            rangeTextBox.Text = "2000";
            se.Kb2dRange = 2000;
            wellLayerFileTextBox.Text = "";
            lpDt.Clear();
            // The combos of every layer start on the placeholder entry, through
            // setComboButtonCellTexts.
            lpDt.fillLayerparamsDataTable(se);
            setComboButtonCellTexts();
            simulOptionBox.SelectedIndex = se.SimulOption-1;
            addLayerAboveButton.Enabled = true;
            addLayerBelowButton.Enabled = true;
            deleteLayerButton.Enabled = true;
            runButton.Enabled = true;
            saveButton.Enabled = true;
            joinGridsButton.Enabled = true;
            joinUnequalButton.Enabled = true;
            showMapButton.Enabled = true;
            selectTWTbutton.Enabled = true;
            resultFolderButton.Enabled = true;
            wellLayerFileButton.Enabled = true;
            showmapfilewell_Button.Enabled = true;
            outputToolStripMenuItem.Enabled = true;
            pointSelButton.Enabled = true;
            saveToolStripMenuItem.Enabled = true;
            saveAsToolStripMenuItem.Enabled = true;
            inputXYZfileSelectbutton.Enabled = true;
            inputXYZfileViewButton.Enabled = true;
            outputXYZbutton.Enabled = true;
            outputXYZviewButton.Enabled = true;
            selGridRefButton.Enabled = true;
            griddingTypeCB.Enabled = true;
            runGriddingButton.Enabled = true;
            this.Text = "Lanrolor New file";
            // These flags are set after the text box assignments above, whose handlers also touch
            // SavedFile. A new project counts as unsaved, and NewFile makes the next Save ask for
            // a path.
            se.SavedFile = false;
            se.GridsJoined = false;
            se.SingleSelected = false;
            se.NewFile = true;
        }


        /// <summary>
        /// Resets every row's combo to alVtypes[0], the placeholder, and writes the button
        /// captions. It is used for a fresh project, where no velocity type has been chosen yet.
        /// </summary>
        private void setComboButtonCellTexts()
        {
            int i;
            for (i = 0; i < lpDgv.Rows.Count; i++)
            {
                lpDgv.Rows[i].Height = 20;
                ((DataGridViewComboBoxCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_VSELCOMBO]).Value = alVtypes[0];
                ((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_TWTBUT]).Value = Constants.TWTBUTTONTEXT;
                ((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_VBUT]).Value = Constants.VBUTTONTEXT;
                ((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_VDEVBUT]).Value = Constants.VDEVBUTTONTEXT;
                ((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_TWTDEVBUT]).Value = Constants.TWTDEVBUTTONTEXT;
            }
        }


        /// <summary>
        /// Close raises FormClosing, which runs the save prompt and can cancel the close.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }



        /// <summary>
        /// Asks to save only when SavedFile is false. Answering No marks it saved, so closing does
        /// not ask again. A failed save is shown and leaves the project unsaved.
        /// </summary>
        private void savefileDustinDialog()
        {
            if (se.SavedFile)
            {
                return;
            }
            DialogResult result = MessageBox.Show(this, "File not Saved, do you want to Save?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
            switch (result)
            {
                case DialogResult.No:
                    se.SavedFile = true;
                    return;
                case DialogResult.Yes:
                    // A new project needs a path first. Cancelling the dialog leaves SavedFile
                    // false, so New, Open and closing all stop.
                    if (se.NewFile)
                    {
                        SaveFileDialog saveFileDialog = new SaveFileDialog();
                        saveFileDialog.Filter = "Windows dustin files (.duw)|*.duw|Linux dustin files (*.dus)|*.dus";
                        saveFileDialog.FilterIndex = 1;
                        DialogResult result2 = saveFileDialog.ShowDialog();
                        DusFile dus=new DusFile();
                        switch (result2)
                        {
                            case DialogResult.Cancel:
                                break;
                            default:
                                se = lpDt.updateSimulationEntity(se);
                                se.ErrorMessage = dus.saveDusfile(se, saveFileDialog.FileName);
                                if (se.ErrorMessage != null)
                                {
                                    MessageBox.Show(this, se.ErrorMessage, "Error Occurred", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                    return;
                                }
                                se.SavedFile = true;
                                se.DusFilename = saveFileDialog.FileName;
                                break;
                        }
                    }
                    else
                    {
                        se = lpDt.updateSimulationEntity(se);
                        DusFile dus=new DusFile();
                        se.ErrorMessage = dus.saveDusfile(se, se.DusFilename);
                        if (se.ErrorMessage != null)
                        {
                            MessageBox.Show(this, se.ErrorMessage, "Error Occurred", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return;
                        }
                        se.SavedFile = true;
                    }
                    break;
                default:
                    return;

            }

            }
        

        private void nrLayerstextBox1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }


        /// <summary>
        /// The window stays open unless the prompt ends with SavedFile true, either after a
        /// successful save or after the user answered No.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            savefileDustinDialog();
            if (!se.SavedFile) e.Cancel = true;
        }



        private void selectTWTbutton_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "TWT file (.twt)|*.twt|All files (*.*)|*.*";
            openFileDialog.FilterIndex = 1;
            DialogResult result = openFileDialog.ShowDialog();
            switch (result)
            {
                case DialogResult.Cancel:
                   break;
                default:
                    se.InputFileTWT = openFileDialog.FileName;
                    se.SavedFile = false;
                    // Setting the text also fires twtFiletextBox_TextChanged, which stores the
                    // same path in se again.
                    twtFiletextBox.Text = openFileDialog.FileName;
                    break;
            }
        }



        /// <summary>
        /// Combo index + 1 gives the option numbers 1 to 5 that runButton_Click tests.
        /// </summary>
        private void simulOptionBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            se.SimulOption = simulOptionBox.SelectedIndex+1;
        }


         /// <summary>
         /// Checks numeric columns (non-negative double or int) and rejects the placeholder
         /// velocity type. A valid type is stored as its index in alVtypes. Editing a grid file
         /// column clears GridsJoined, so the grids must be joined again before a run.
         /// </summary>
         private void lpDgv_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // The row error text is cleared first and set again only if this cell fails
            // validation.
            lpDgv.Rows[e.RowIndex].ErrorText = "";
            if (lpDgv.Rows[e.RowIndex].IsNewRow) {
                return;
            }
            double testDouble;
            // Cells are tested by grid column index, including the inserted button and combo
            // columns. double.TryParse uses the current culture here, unlike parseDoubleString, so
            // the accepted separator depends on the machine settings.
            if ((e.ColumnIndex == 7) || (e.ColumnIndex == 9))
            {
                if (!double.TryParse(e.FormattedValue.ToString(), out testDouble) || testDouble <0)
                {
                    // Cancelling keeps focus in the cell until the user enters a valid value.
                    e.Cancel = true;
                    MessageBox.Show("Parameter must be numeric" + e.ColumnIndex.ToString());
                    lpDgv.Rows[e.RowIndex].ErrorText = "the value must be a number";
                }
            }
            int testInt;
            // These columns accept only whole, non-negative numbers: 2500 passes, but 2500.5 and
            // -1 do not.
            if ((e.ColumnIndex == 10)|(e.ColumnIndex == 12))
            {
                if (!int.TryParse(e.FormattedValue.ToString(), out testInt) || testInt < 0)
                {
                    e.Cancel = true;
                    MessageBox.Show("Parameter must be integer" + e.ColumnIndex.ToString());
                    lpDgv.Rows[e.RowIndex].ErrorText = "the value must be a integer";
                }
            }
            // The combo text is matched against alVtypes, and the matching index is stored. For
            // example, choosing the entry at index 2 stores V0vintOption 2 for that row's layer.
            if (e.ColumnIndex == 2)
            {
                if (e.FormattedValue.ToString() == Constants.VEL_SELECT)
                {
                    e.Cancel = true;
                    MessageBox.Show("Please Select Velocity type");
                }
                else
                {
                    int iv;
                    for (iv=0; iv<alVtypes.Count; iv++)
                    {
                        if (alVtypes[iv].Equals(e.FormattedValue.ToString()))
                        {
                            ((LayerparamsEntity)se.AlLayerParams[e.RowIndex]).V0vintOption = iv;
                        }
                    }
                }
            }
            if ((e.ColumnIndex == 6)|| (e.ColumnIndex == 8)||(e.ColumnIndex == 11)||(e.ColumnIndex == 13))
            {
                se.GridsJoined = false;
            }
        }

       
        /// <summary>
        /// Runs after any cell loses focus, even when it was not changed. It marks the project
        /// unsaved and copies the whole grid into se, so se follows the grid cell by cell.
        /// </summary>
        private void lpDgv_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
          
            se.SavedFile = false;
            se=lpDt.updateSimulationEntity(se);
        }


        /// <summary>
        /// When the velocity type changes, it sets which inputs apply. Vint and V0-and-K disable
        /// the grid V button, and the grid variants enable it. Fixed values are written as "0" or
        /// "", and the matching cells become read-only.
        /// </summary>
        private void lpDgv_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Changes reported with RowIndex -1 belong to the header and are ignored.
            if (e.RowIndex > -1)
            {
                if (e.ColumnIndex == 2)
                {
                    DataGridViewComboBoxCell cb = (DataGridViewComboBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_VSELCOMBO]; 
                    // Vint: the V file name is cleared and K is set to 0, and both are locked; V
                    // stays editable. The placeholder item matches none of the four branches, so
                    // choosing it changes no cell.
                    if (Constants.VEL_VINT.Equals(cb.Value.ToString()))
                    {
                        ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_VFILE]).Value = "";
                        ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_VFILE]).ReadOnly = true;
                        ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_K]).Value = "0";
                        ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_K]).ReadOnly = true;
                        ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_V]).ReadOnly = false;
                        ((DataGridViewDisableButtonCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_VBUT]).Enabled = false;
                        // Invalidate repaints the grid so the button's new enabled state shows at
                        // once. Each branch returns because only one type can match.
                        lpDgv.Invalidate();
                        return;
                    }
                    // Vint grid: the V file becomes editable, while K and V are set to 0 and
                    // locked.
                    if (Constants.VEL_VINT_GRID.Equals(cb.Value.ToString()))
                    {
                        ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_VFILE]).ReadOnly = false;
                        ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_K]).Value = "0";
                        ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_K]).ReadOnly = true;
                        ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_V]).Value = "0";
                        ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_V]).ReadOnly = true;
                        ((DataGridViewDisableButtonCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_VBUT]).Enabled = true;
                        lpDgv.Invalidate();
                        return;
                    }
                    // V0 and K: the V file is cleared and locked, and K and V are both editable.
                    if (Constants.VEL_V0K.Equals(cb.Value.ToString()))
                    {
                        ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_VFILE]).Value = "";
                        ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_VFILE]).ReadOnly = true;
                        ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_K]).ReadOnly = false;
                        ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_V]).ReadOnly = false;
                        ((DataGridViewDisableButtonCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_VBUT]).Enabled = false;
                        lpDgv.Invalidate();
                        return;
                    }
                    // V0 grid and K: the V file and K are editable, and V is set to 0 and locked.
                    if (Constants.VEL_V0_GRID_K.Equals(cb.Value.ToString()))
                    {
                        ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_VFILE]).ReadOnly = false;
                        ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_K]).ReadOnly = false;
                        ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_V]).Value = "0";
                        ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_V]).ReadOnly = true;
                        ((DataGridViewDisableButtonCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_VBUT]).Enabled = true;
                        lpDgv.Invalidate();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Commits the combo box choice at once so that CellValueChanged fires and updates the
        /// dependent cells immediately, rather than waiting for focus to leave.
        /// </summary>
        private void lpDgv_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (lpDgv.IsCurrentCellDirty &&lpDgv.CurrentCell.ColumnIndex==2) {
                lpDgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Layers are limited to 2..10. Each insert or delete rebuilds both layer combo boxes, then
        /// re-reads each row's velocity type back into se, because updateSimulationEntity is called
        /// after the rows have moved.
        /// </summary>
        private void addLayerAboveButton_Click(object sender, EventArgs e)
        {
            // The limit is checked on lpDt's row count, which grows together with se.NrLayers
            // below.
            if (lpDt.Rows.Count == 10)
            {
                MessageBox.Show("Nr.Layers can't be > 10");
                return;
            }
            // The row of the first selected cell is the target. The new row takes its index, and
            // the selected layer moves down one place.
            int iselect = lpDgv.SelectedCells[0].RowIndex;
            lpDt.insertRow(iselect);
            // insertRow leaves the unbound cells empty, so the new row's combo and button captions
            // are written here.
            lpDgv.Rows[iselect].Height = 20;
            ((DataGridViewComboBoxCell)lpDgv.Rows[iselect].Cells[Constants.CELL_COL_VSELCOMBO]).Value = alVtypes[0];
            ((DataGridViewButtonCell)lpDgv.Rows[iselect].Cells[Constants.CELL_COL_TWTBUT]).Value = Constants.TWTBUTTONTEXT;
            ((DataGridViewButtonCell)lpDgv.Rows[iselect].Cells[Constants.CELL_COL_VBUT]).Value = Constants.VBUTTONTEXT;
            ((DataGridViewButtonCell)lpDgv.Rows[iselect].Cells[Constants.CELL_COL_VDEVBUT]).Value = Constants.VDEVBUTTONTEXT;
            ((DataGridViewButtonCell)lpDgv.Rows[iselect].Cells[Constants.CELL_COL_TWTDEVBUT]).Value = Constants.TWTDEVBUTTONTEXT;
            // se.NrLayers must grow before updateSimulationEntity, which reads exactly NrLayers
            // rows.
            se.NrLayers += 1;
            nrLayersTextBox.Text  = Convert.ToString(se.NrLayers);
            maplayCb.Items.Clear();
            int ic;
            for (ic = 0; ic < se.NrLayers; ic++)
            {
                maplayCb.Items.Add((ic + 1).ToString());
            }
            maplayCb.SelectedIndex = se.NrLayers - 1;
            maplayerwell_ComboBox.Items.Clear();
            int ic2;
            for (ic2 = 0; ic2 < se.NrLayers; ic2++)
            {
                maplayerwell_ComboBox.Items.Add((ic2 + 1).ToString());
            }
            maplayerwell_ComboBox.SelectedIndex = se.NrLayers - 1;
            se.SavedFile = false;
            se = lpDt.updateSimulationEntity(se);
            int i;
            // Example: inserting above row 0 of three layers first gives options [o1, o2, o3,
            // default] from the rebuild. This loop then rewrites them from the combos as
            // [placeholder, o1, o2, o3].
            for (i = 0; i < lpDgv.RowCount ; i++)
            {
                int iv;
                for (iv = 0; iv < alVtypes.Count;iv++ )
                {
                    if (alVtypes[iv].Equals(lpDgv.Rows[i].Cells[Constants.CELL_COL_VSELCOMBO].FormattedValue))
                    {
                        ((LayerparamsEntity)se.AlLayerParams[i]).V0vintOption = iv;
                    }
                }
            }
        }

        private void addLayerBelowButton_Click(object sender, EventArgs e)
        {
            if (lpDt.Rows.Count == 10)
            {
                MessageBox.Show("Nr.Layers can't be > 10");
                return;
            }
            // The new row goes directly under the selection.
            int iselect = lpDgv.SelectedCells[0].RowIndex;
            iselect = iselect + 1;
            lpDt.insertRow(iselect);
            // When the last row is selected, iselect equals the row count, and insertRow appends
            // the new row at the end.
            lpDgv.Rows[iselect].Height = 20;
            ((DataGridViewComboBoxCell)lpDgv.Rows[iselect].Cells[Constants.CELL_COL_VSELCOMBO]).Value = alVtypes[0];
            ((DataGridViewButtonCell)lpDgv.Rows[iselect].Cells[Constants.CELL_COL_TWTBUT]).Value = Constants.TWTBUTTONTEXT;
            ((DataGridViewButtonCell)lpDgv.Rows[iselect].Cells[Constants.CELL_COL_VBUT]).Value = Constants.VBUTTONTEXT;
            ((DataGridViewButtonCell)lpDgv.Rows[iselect].Cells[Constants.CELL_COL_VDEVBUT]).Value = Constants.VDEVBUTTONTEXT;
            ((DataGridViewButtonCell)lpDgv.Rows[iselect].Cells[Constants.CELL_COL_TWTDEVBUT]).Value = Constants.TWTDEVBUTTONTEXT;
            se.NrLayers += 1;
            nrLayersTextBox.Text = Convert.ToString(se.NrLayers);
            maplayCb.Items.Clear();
            int ic;
            for (ic = 0; ic < se.NrLayers; ic++)
            {
                maplayCb.Items.Add((ic + 1).ToString());
            }
            maplayCb.SelectedIndex = se.NrLayers - 1; 
            maplayerwell_ComboBox.Items.Clear();
            int ic2;
            for (ic2 = 0; ic2 < se.NrLayers; ic2++)
            {
                maplayerwell_ComboBox.Items.Add((ic2 + 1).ToString());
            }
            maplayerwell_ComboBox.SelectedIndex = se.NrLayers - 1;
            se.SavedFile = false;
            se = lpDt.updateSimulationEntity(se);
            int i;
            for (i = 0; i < lpDgv.RowCount; i++)
            {
                int iv;
                for (iv = 0; iv < alVtypes.Count; iv++)
                {
                    if (alVtypes[iv].Equals(lpDgv.Rows[i].Cells[Constants.CELL_COL_VSELCOMBO].FormattedValue))
                    {
                        ((LayerparamsEntity)se.AlLayerParams[i]).V0vintOption = iv;
                    }
                }
            }
        }

        private void deleteLayerButton_Click(object sender, EventArgs e)
        {
            // Two layers is the minimum; at two rows the button only shows a warning.
            if (lpDt.Rows.Count == 2)
            {
                MessageBox.Show("Nr.Layers can't be < 2");
                return;
            }
            int iselect = lpDgv.SelectedCells[0].RowIndex;
            // Removing the row from lpDt also removes it from the grid, because the grid is bound
            // to the table.
            lpDt.Rows.RemoveAt(iselect);
            se.NrLayers -= 1;
            nrLayersTextBox.Text = Convert.ToString(se.NrLayers);
            maplayCb.Items.Clear();
            int ic;
            for (ic = 0; ic < se.NrLayers; ic++)
            {
                maplayCb.Items.Add((ic + 1).ToString());
            }
            maplayCb.SelectedIndex = se.NrLayers - 1;
            maplayerwell_ComboBox.Items.Clear();
            int ic2;
            for (ic2 = 0; ic2 < se.NrLayers; ic2++)
            {
                maplayerwell_ComboBox.Items.Add((ic2 + 1).ToString());
            }
            maplayerwell_ComboBox.SelectedIndex = se.NrLayers - 1;
            se.SavedFile = false;
            // updateSimulationEntity does not read LayerNr, so the renumbering below does not
            // affect what it copies into se.
            se = lpDt.updateSimulationEntity(se);
            int i;
            // Layer numbers in the first column are renumbered 1..n after a deletion.
            for (i = 0; i < lpDt.Rows.Count; i++)
            {
                lpDt.Rows[i][0] = i + 1;
            }
            int j;
            // As after an insert, each remaining row's combo is read back so that V0vintOption
            // follows the layers' new positions.
            for (j = 0; j < lpDgv.RowCount; j++)
            {
                int iv;
                for (iv = 0; iv < alVtypes.Count; iv++)
                {
                    if (alVtypes[iv].Equals(lpDgv.Rows[j].Cells[Constants.CELL_COL_VSELCOMBO].FormattedValue))
                    {
                        ((LayerparamsEntity)se.AlLayerParams[j]).V0vintOption = iv;
                    }
                }
            }
        }

        /// <summary>
        /// Maps each button column to the table column that holds that file path: 1 for TWT, 3 for
        /// σTWT, 6 for V and 8 for σV. Choosing a file clears GridsJoined.
        /// </summary>
        private void lpDgv_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only clicks on data rows in the four file-button columns open a dialog; header
            // clicks have RowIndex -1.
            if (e.RowIndex > -1 && ((e.ColumnIndex == 0) || (e.ColumnIndex == 1) || (e.ColumnIndex == 3) || (e.ColumnIndex == 4)))
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                // iFile stays 0 only for columns that the outer test already excludes.
                int iFile = 0;
                switch (e.ColumnIndex)
                {
                    case 0:
                        openFileDialog.Filter = "Grid TWT files (.twt)|*.twt|All files (.*)|*.*";
                        iFile = 1;
                        break;
                    case 1:
                        openFileDialog.Filter = "Grid TWTdev files (.twtdev)|*.twtdev|All files (.*)|*.*";
                        iFile = 3;
                        break;
                    case 3:
                        openFileDialog.Filter = "Grid VVN files (.vvn)|*.vvn|All files (.*)|*.*";
                        iFile = 6;
                        break;
                    case 4:
                        openFileDialog.Filter = "Grid VVNdev files (.vvndev)|*.vvndev|All files (.*)|*.*";
                        iFile = 8;
                        break;
                    default:
                        break;
                }
                DialogResult result = openFileDialog.ShowDialog();
                switch (result)
                {
                    case DialogResult.Cancel:
                        break;
                    default:
                        // Writing the path into lpDt updates the bound text cell. The grid is then
                        // copied into se and repainted.
                        lpDt.Rows[e.RowIndex][iFile] = openFileDialog.FileName;
                        se.SavedFile = false;
                        se.GridsJoined = false;
                        se = lpDt.updateSimulationEntity(se);
                        lpDgv.Refresh();
                        break;
                }
            }
        }

        /// <summary>
        /// Options 3 to 5 write the full input and start the batch file on a background thread
        /// without waiting. Options 1 and 2 need a point picked with pointSelButton; they run the
        /// single-point batch through cmd and open the results when cmd_Exited fires. Both paths
        /// require the grids to have been joined first.
        /// </summary>
        private void runButton_Click(object sender, EventArgs e)
        {
            if (!se.GridsJoined)
            {
                MessageBox.Show("First Prepare Simulation Grid");
                return;
            }
            // Dust.exe is expected in the application folder. Run files are named after the result
            // folder and project: folder R and project P give R\P_TZE.INP and R\P_RUN.BAT.
            string dustFile = Application.StartupPath + "\\Dust.exe";
            string inputFile = se.ResultFolderpath + "\\" + se.ProjectName +"_TZE.INP";
            string inputSingleFile = se.ResultFolderpath + "\\" + se.ProjectName + "_TZE_SINGLE.INP";
            string runFile=se.ResultFolderpath+"\\"+se.ProjectName + "_RUN.BAT";
            // The batch path is stored in se so that batch_Rundust, on its own thread, can find
            // it.
            se.RunDustFile=runFile;
            string runSingleFile = se.ResultFolderpath + "\\" + se.ProjectName + "_RUN_SINGLE.BAT";
            if ((se.SimulOption == Constants.SIM_3POINTS) || (se.SimulOption == Constants.SIM_FULL_TD) || (se.SimulOption == Constants.SIM_FULL))
            {
                InpFile inpf=new InpFile();
   
                // saveInpfile takes se by ref and can replace it. An error string stops the run
                // before any batch file is written.
                se.ErrorMessage=inpf.saveInpfile(ref se, inputFile);
                if (se.ErrorMessage != null)
                {
                    MessageBox.Show(this, se.ErrorMessage, "**Error**", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
                RunDustFile runDustFile = new RunDustFile();
                se.ErrorMessage = runDustFile.saveRunDustFile(se, dustFile, inputFile, runFile);
                if (se.ErrorMessage != null)
                {
                    MessageBox.Show(this, se.ErrorMessage, "**Error**", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
                // The thread ends as soon as Process.Start returns, so nothing in the form learns
                // when Dust finishes.
                Thread thBatch = new Thread(batch_Rundust);
                thBatch.IsBackground = true;
                thBatch.Start();
                // Only SIM_FULL shows the batch notice; the other two full options start without a
                // message.
                if (se.SimulOption == Constants.SIM_FULL)
                {
                    MessageBox.Show("The Simulation has been submitted in Batch\r\nFor completion check the Command process and the Output Rep option\r\nYou may exit Lanrolor but do not switch of your PC");
                }
            }
            else if ((se.SimulOption == Constants.SIM_SINGLE_POINT_TD) || (se.SimulOption == Constants.SIM_SINGLE_POINT))
            {
                // pointSelButton_Click sets SingleSelected and enableButtons clears it, so a new
                // join always needs a new point pick.
                if (!se.SingleSelected)
                {
                    MessageBox.Show("First Select single point");
                    return;
                }
                InpFile inpf = new InpFile();
                se.ErrorMessage = inpf.saveInpfile(ref se, inputSingleFile);
                if (se.ErrorMessage != null)
                {
                    MessageBox.Show(this, se.ErrorMessage, "**Error**", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
                RunDustFile runDustFile = new RunDustFile();
                se.ErrorMessage = runDustFile.saveRunDustFile(se, dustFile, inputSingleFile, runSingleFile);
                if (se.ErrorMessage != null)
                {
                    MessageBox.Show(this, se.ErrorMessage, "**Error**", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
                // A handler is attached on every single-point run. CommandDone makes only the
                // first exit notification act.
                cmd.Command = runSingleFile;
                cmd.Exited += new CommandLineProcess.ExitedEventHandler(cmd_Exited);
                // CommandDone false arms cmd_Exited. A failed start sets it back to true, so any
                // later exit event does nothing.
                se.CommandDone = false;
                bool check = cmd.Start();
                if (!check)
                {
                    MessageBox.Show("Could not start Dust\nContact Support");
                    se.CommandDone = true;
                }
            }
            else
            {
                // Reached for any SimulOption value outside the five option constants.
                MessageBox.Show("Invalid Simulation option");
            }
        }

        /// <summary>
        /// This can be raised off the UI thread, so the results form is opened through Invoke. Exit
        /// code 0 shows results, and any other code reports failure. CommandDone stops a second
        /// notification from acting twice.
        /// </summary>
        private void cmd_Exited(object sender, EventArgs e)
        {
            // Success needs exit code 0 while CommandDone is still false. The process object is
            // closed and the flag set before the results form is opened.
            if ((cmd.ExitCode == 0) && (se.CommandDone == false))
            {
                cmd.Close();
                se.CommandDone = true;
                if(this.InvokeRequired)
			    {
                    // Invoke blocks this thread until call_sire has run on the UI thread.
                    call_sireCallback d = new call_sireCallback(call_sire);
                    this.Invoke(d);
                    return;
			    }
                call_sire();
            }
            else if (se.CommandDone == false)
            {
                MessageBox.Show("Single point run failed\r\nyour input maybe in error\r\ncheck Output->Single Rep");
                cmd.Close();
                se.CommandDone = true;
            }
        }

        /// <summary>
        /// Opens the results form for the current se and marks the run as handled.
        /// </summary>
        private void call_sire()
        {
            FormSingleresults fsrv = new FormSingleresults(se);
            fsrv.Show();
            se.CommandDone = true;
        }


        /// <summary>
        /// Runs on the background thread started by runButton_Click and opens the batch file
        /// through Process.Start.
        /// </summary>
        private void batch_Rundust()
        {
            System.Diagnostics.Process.Start(se.RunDustFile);

        }

        /// <summary>
        /// The chosen folder receives the joined grids, batch files, maps and kriging files.
        /// joinGrids and runGriddingButton_Click refuse to start while it is empty.
        /// </summary>
        private void resultFolderButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            DialogResult result = folderBrowserDialog.ShowDialog();
            switch (result)
            {
                case DialogResult.Cancel:
                    break;
                default:
                    resultFolderTextBox.Text = folderBrowserDialog.SelectedPath;
                    se.ResultFolderpath = folderBrowserDialog.SelectedPath;
                    break;
            }
          

        }

      
        /// <summary>
        /// Re-applies combo and button texts on each paint. These cells are not data-bound, so
        /// their values would otherwise be lost when the table is rebound.
        /// </summary>
        private void tabPage2_Paint(object sender, PaintEventArgs e)
        {
            // Indexes se.AlLayerParams by grid row, so se must have an entry for every row. The
            // padding to 10 entries in updateSimulationEntity covers this.
            int i;
            for(i=0; i<lpDgv.Rows.Count; i++)
            {
                ((DataGridViewComboBoxCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_VSELCOMBO]).Value = alVtypes[((LayerparamsEntity)se.AlLayerParams[i]).V0vintOption];
                ((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_TWTBUT]).Value = Constants.TWTBUTTONTEXT;
                ((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_VBUT]).Value = Constants.VBUTTONTEXT;
                ((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_VDEVBUT]).Value = Constants.VDEVBUTTONTEXT;
                ((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_TWTDEVBUT]).Value = Constants.TWTDEVBUTTONTEXT;
            }
        }

        /// <summary>
        /// Option 1 makes every merge stage use joinLayerEq, the line-by-line merge.
        /// </summary>
        private void joinGridsButton_Click(object sender, EventArgs e)
        {
            se.GridsCondOption = 1;
            joinGrids();
        }

        
        /// <summary>
        /// Joins all grids into one file with the columns in a fixed order: TWT per layer, then
        /// σTWT, then V, then σV, each group only for layers that have a file. The Dust input and
        /// the map columns rely on this order. Controls are disabled for the duration, and
        /// GridsJoined is set only after every stage succeeds.
        /// </summary>
        private void joinGrids() 
        {
            // Without a result folder, nothing is disabled and no file is written.
            if (se.ResultFolderpath.Length == 0)
            {
                MessageBox.Show("First specify Result Folder in General tab");
                return;
            }
            // These controls are turned back on by enableButtons on every return path below.
            Cursor.Current = Cursors.WaitCursor;
            addLayerAboveButton.Enabled = false;
            addLayerBelowButton.Enabled = false;
            deleteLayerButton.Enabled = false;
            runButton.Enabled = false;
            saveButton.Enabled = false;
            exitButton.Enabled = false;
            joinGridsButton.Enabled = false;
            joinUnequalButton.Enabled = false;
            selectTWTbutton.Enabled = false;
            resultFolderButton.Enabled = false;
            toolStripMenuItem1.Enabled = false;
            outputToolStripMenuItem.Enabled = false;
            pointSelButton.Enabled = false;
            showMapButton.Enabled = false;
            lpDgv.Enabled = false;
            
            // Counts the files to be merged, only to size the progress bar. Casts that fail on
            // non-string entries reset that entry to "", which is how later stages treat it.
            int nrfiles = 0;
            try
            {
                if (!se.InputFileTWT.Equals(""))
                {
                    nrfiles++;

                }
            }
            catch (InvalidCastException)
            {
                se.InputFileTWT = "";
            }
            if (!se.InputFileTWT.Equals(""))
            {
                nrfiles++;
              
            }
            int i;
            for (i = 0; i < se.NrLayers; i++ )
            {

               
                try
                {
                    // Per-layer TWT grids are counted only when no pre-joined TWT file is set,
                    // because writeJoinedTWTFile ignores them in that case.
                    if ((se.InputFileTWT.Equals("")) && (!((string)se.AlInputFileTWT[i]).Equals("")))
                    {
                        nrfiles++;

                    }
                }
                catch (InvalidCastException)
                {
                    se.AlInputFileTWT[i] = "";
                }
                    try
                {
                    if (!((string)se.AlInputFileTWTdev[i]).Equals(""))
                    {
                        nrfiles++;

                    }
                }  catch (InvalidCastException)
                {
                    se.AlInputFileTWTdev[i]="";
                }
                try
                {
                    if (!((string)se.AlInputFileV0[i]).Equals(""))
                    {
                        nrfiles++;
                    }
                }
                catch (InvalidCastException)
                {
                    se.AlInputFileV0[i]="";
                }
                try
                {
                    if (!((string)se.AlInputFileVVNdev[i]).Equals(""))
                    {
                        nrfiles++;

                    }
                }
                catch (InvalidCastException)
                {
                    se.AlInputFileVVNdev[i] = "";
                } 
            }
            pBar1.Enabled = true;
            pBar1.Minimum = 0;
            pBar1.Maximum = nrfiles;
            pBar1.Value = 0;
            pBar1.Visible = true;
            pBar1.Show();
            // NrJoinedGrids starts at 1 for the seed grid and grows by one per merge; it is the
            // value shown on the progress bar after each stage.
            se.NrJoinedGrids = 1;
            se.ErrorMessage = null;
            XYPointFile xyf = new XYPointFile();
            // The TWT stage must run first. It sets se.JoinInputFile, which each later stage reads
            // as its input and then advances to its own output.
            se = writeJoinedTWTFile(se);
            if (se.ErrorMessage != null)
            {
                MessageBox.Show(se.ErrorMessage);
                enableButtons();
                return;
            }
            pBar1.Value = se.NrJoinedGrids;
            // The legacy checkbox says σTWT grids are in seconds, so they are scaled to
            // milliseconds here.
            double stomsfactor=1.0;
            if (se.GridTWTdevinseconds)
            {
                stomsfactor = 1000.0;
            }
            // σTWT merges write _join11 to _join20, V merges _join21 to _join30 and σV merges
            // _join31 to _join40, from fileseq + layer index + 1.
            se = writeJoinedArraylistFile(se, se.AlInputFileTWTdev, 10, stomsfactor);
            if (se.ErrorMessage != null)
            {
                MessageBox.Show(se.ErrorMessage);
                se.ErrorMessage = "";
                pBar1.Visible = false;
                enableButtons();
                return;
            }
            pBar1.Value = se.NrJoinedGrids;
            se = writeJoinedArraylistFile(se, se.AlInputFileV0, 20,1.0);
            if (se.ErrorMessage != null)
            {
                MessageBox.Show(se.ErrorMessage);
                se.ErrorMessage = "";
                pBar1.Visible = false;
                enableButtons();
                return;
            }
            pBar1.Value = se.NrJoinedGrids;
            se = writeJoinedArraylistFile(se, se.AlInputFileVVNdev, 30,1.0);
            if (se.ErrorMessage != null)
            {
                MessageBox.Show(se.ErrorMessage);
                se.ErrorMessage = "";
                pBar1.Visible = false;
                enableButtons();
                return;
            }
            pBar1.Value = se.NrJoinedGrids;
            // Set only here, after the last stage. The final joined file is whatever
            // se.JoinInputFile names now.
            se.GridsJoined = true;
            pBar1.Visible = false;
            Cursor.Current = Cursors.Default;
            enableButtons();
        }
       

        /// <summary>
        /// Besides re-enabling controls, this clears the picked single point and its display, so
        /// pointSelButton must be used again after any join attempt.
        /// </summary>
        private void enableButtons()
        {
            Cursor.Current = Cursors.Default;
            addLayerAboveButton.Enabled = true;
            addLayerBelowButton.Enabled = true;
            deleteLayerButton.Enabled = true;
            runButton.Enabled = true;
            saveButton.Enabled = true;
            exitButton.Enabled = true;
            joinGridsButton.Enabled = true;
            joinUnequalButton.Enabled = true;
            selectTWTbutton.Enabled = true;
            resultFolderButton.Enabled = true;
            wellLayerFileButton.Enabled = true;
            toolStripMenuItem1.Enabled = true;
            outputToolStripMenuItem.Enabled = true;
            pointSelButton.Enabled = true;
            showMapButton.Enabled = true;
            se.SingleSelected = false;
            xTextBox.Text = "";
            yTextBox.Text = "";
            lpDgv.Enabled = true;

        }

        private void pointSelButton_Click(object sender, EventArgs e)
        {
            // The point search is allowed only after a successful join.
            if (!se.GridsJoined)
            {
                MessageBox.Show("First Prepare Simulation Grid");
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            XYPointFile xyf = new XYPointFile();
            // writeSingleJoinedFile returns se with either SingleFound set or ErrorMessage filled;
            // on error, SingleSelected is not set.
            se = xyf.writeSingleJoinedFile(se);
            if (se.ErrorMessage != null)
            {
                MessageBox.Show(se.ErrorMessage);
                return;
            }
            // SingleFound is in tenths, so it is divided by 10 to show metres.
            xTextBox.Text = (se.SingleFound.X / 10.0).ToString();
            yTextBox.Text = (se.SingleFound.Y / 10.0).ToString();
            se.SingleSelected = true;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Parsed with the current culture; invalid text blocks leaving the box, and SingleSearch
        /// keeps its previous X.
        /// </summary>
        private void xSelTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double testDouble;
            if (!double.TryParse(xSelTextBox.Text, out testDouble))
            {
                e.Cancel = true;
                MessageBox.Show("X must be Numeric");
                return;
            }
            // The search point is stored in tenths, truncated, to match grid keys. For example,
            // 1234.56 becomes 12345.
            se.SingleSearch.X = (int)(testDouble * 10.0);
        }

        private void ySelTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double testDouble;
            if (!double.TryParse(ySelTextBox.Text, out testDouble))
            {
                e.Cancel = true;
                MessageBox.Show("Y must be Numeric");
                return;
            }
            // Uses the same tenths truncation as X. Truncation goes toward zero, so 9876.54 gives
            // 98765 and -12.34 gives -123.
            se.SingleSearch.Y = (int)(testDouble * 10.0);
        }

        /// <summary>
        /// joinGrids reads this flag when it chooses the σTWT scaling factor. The change is not
        /// marked as unsaved.
        /// </summary>
        private void gridTWTdevBox_CheckedChanged(object sender, EventArgs e)
        {
            se.GridTWTdevinseconds = gridTWTdevBox.Checked;
        }

        private void rEPFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The report path is rebuilt from the current folder and project on every call: folder
            // R and project P give R\P.REP.
            se.RepFile = se.ResultFolderpath + "\\" + se.ProjectName + ".REP";
            // A local process object is used, so the cmd field and its Exited handlers are left
            // alone.
            CommandLineProcess cmd = new CommandLineProcess();
            cmd.Command = "notepad";
            cmd.Arguments = se.RepFile;
            bool check=cmd.Start();
            if (!check)
            {
                MessageBox.Show("Could not open Report file " + se.RepFile + " \nContact Support");
            }
        }

        /// <summary>
        /// Opens se.SingleRepFile in Notepad through a new local process object.
        /// </summary>
        private void singleREPFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CommandLineProcess cmd = new CommandLineProcess();
            cmd.Command = "notepad";
            cmd.Arguments = se.SingleRepFile;
            bool check = cmd.Start();
            if (!check)
            {
                MessageBox.Show("Could not open Single Simulation Report file " + se.RepFile + " \nContact Support");
            }
        }

        /// <summary>
        /// Behaves exactly like the menu item, including the path prompt for a new project.
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            saveToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Goes through Close, so the unsaved-changes prompt still applies.
        /// </summary>
        private void exitButton_Click(object sender, EventArgs e)
        {
            exitToolStripMenuItem_Click(sender, e);
        }

        private void lpDgv_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // These are the four column indices that lpDgv_CellValidating treats as grid file
            // columns. The cell's text is passed to Notepad as the file to open.
            if (e.RowIndex > -1 && ((e.ColumnIndex == 6)|| (e.ColumnIndex == 8) || (e.ColumnIndex == 11) || (e.ColumnIndex == 13)))
            {
                CommandLineProcess cmd = new CommandLineProcess();
                cmd.Command = "notepad.exe";
                cmd.Arguments = (string)lpDgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                bool check = cmd.Start();
                if (!check)
                {
                    MessageBox.Show("Could not open file " + se.RepFile + " \nContact Support");
                }
            }
        }

        private void twtFiletextBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            CommandLineProcess cmd = new CommandLineProcess();
            // WordPad is started from a fixed install path, with the text box content as its
            // argument.
            cmd.Command = "C:\\Program Files\\Windows NT\\Accessories\\wordpad.exe";
            cmd.Arguments = twtFiletextBox.Text.ToString();
            bool check = cmd.Start();
            if (!check)
            {
                MessageBox.Show("Could not open file " + se.RepFile + " \nContact Support");
            }
        }



        private void showMapButton_Click(object sender, EventArgs e)
        {
            // ErrorMessage is cleared so that any message checked below comes from this call's
            // helpers.
            se.ErrorMessage = null;
            // Result names follow the project: for project P, the result folder holds P.AVZ, P.SDZ
            // and the output grid P_MAP.asc.
            se.AvzFile = se.ResultFolderpath + "\\" + se.ProjectName + ".AVZ";
            se.SdzFile = se.ResultFolderpath + "\\" + se.ProjectName + ".SDZ";
            se.MapFile = se.ResultFolderpath + "\\" + se.ProjectName+"_MAP.asc";
            XYPointFile xyf = new XYPointFile();
            string mapFile = "";
            string meastr = "";
            // MapLayernr is 1-based and must lie within 1..NrLayers, because it indexes the
            // per-layer lists at MapLayernr-1.
            if ((se.MapLayernr < 1) || (se.MapLayernr > se.NrLayers))
            {
                MessageBox.Show("Layernr for Map invalid");
                return;
            }
            // A MapType below 1 means no map type has been set.
            if (se.MapType < 1)
            {
                MessageBox.Show("Define Maptype first");
                return;
            }
            // Each type chooses the file to read and a label for the window title. Z, ZDEV and
            // ZDEV_WELL read the project's result files, and the others read the chosen layer's
            // input grid.
            switch (se.MapType)
            {
                case Constants.MAP_TWT:
                    // A legacy joined TWT file, if one exists, takes priority over the per-layer
                    // TWT grid.
                    if (File.Exists(se.InputFileTWT))
                    {
                        mapFile = se.InputFileTWT;
                    }
                    else
                    {
                        mapFile = (string)se.AlInputFileTWT[se.MapLayernr - 1];
                    }
                    meastr = "TWT";
                    break;
                case Constants.MAP_TWTDEV:
                    mapFile = (string)se.AlInputFileTWTdev[se.MapLayernr - 1];
                    meastr = "TWTDEV";
                    break;
                case Constants.MAP_V:
                    mapFile = (string)se.AlInputFileV0[se.MapLayernr - 1];
                    meastr = "V";
                    break;
                case Constants.MAP_VDEV:
                    mapFile = (string)se.AlInputFileVVNdev[se.MapLayernr - 1];
                    meastr = "VDEV";
                    break;
                case Constants.MAP_Z:
                    mapFile = se.AvzFile;
                    meastr = "Z";
                    break;
                case Constants.MAP_ZDEV:
                    mapFile = se.SdzFile;
                    meastr = "ZDEV";
                    break;
                case Constants.MAP_ZDEV_WELL:
                    mapFile = se.SdzFile;
                    meastr = "ZDEV_WELL";
                    break;
                // An unknown type leaves mapFile as "", and the existence check below reports it.
                default:
                    break;
            }
            if (!File.Exists(mapFile))
            {
                MessageBox.Show("Map Inputgrid File " + mapFile + " does not exist");
                return;
            }
            // getMapParams runs before createMapFile, which reads MapNcols, MapNrows,
            // MapXllcenter, MapYllcenter and MapCellsize from se.
            se = xyf.getMapParams(se, mapFile);
            if (se.ErrorMessage != null)
            {
                MessageBox.Show(se.ErrorMessage);
                return;
            }
            // The working directory is changed here and not restored. The kriging file names set
            // below are relative to it.
            Directory.SetCurrentDirectory(se.ResultFolderpath);
            // Kb2dGo starts false, so createMapFile scales nothing unless saveKb2dWellLayerFile
            // sets it during this call.
            se.Kb2dGo = false;
            se.Kb2dParFile = Directory.GetCurrentDirectory() + "\\" + "kb2d.par";
            se.Kb2dControlPointsFile = "kb2dcontrol.dat";
            se.Kb2dOutputFile = "kb2d.out";
            // Well calibration runs only for map type 7 with an existing well file, and only when
            // saveKb2dWellLayerFile sets Kb2dGo.
            if (File.Exists(se.WellLayerFile) && se.MapType == Constants.MAP_ZDEV_WELL)
            {
                se = xyf.saveKb2dWellLayerFile(se);
                if (se.ErrorMessage != null)
                {
                    MessageBox.Show(se.ErrorMessage);
                    return;
                }
                if (se.Kb2dGo && se.MapType == Constants.MAP_ZDEV_WELL)
                {
                    Kb2dParFile JnrPf = new Kb2dParFile();
                    se = JnrPf.saveKb2dParFile(se);
                    if (se.ErrorMessage != null)
                    {
                        MessageBox.Show(se.ErrorMessage);
                        return;
                    }
                    // The native routine works in the current directory, which was set to the
                    // result folder above. The relative control and output file names resolve
                    // there.
                    KB2D_LANROLOR();
                    // Loads the kriging output into slkb2d before createMapFile needs it.
                    se = getSortedListKb2d(se);
                    if (se.ErrorMessage != null)
                    {
                        MessageBox.Show(se.ErrorMessage);
                        return;
                    }
                }
            }
            Dictionary<Point, double> dict1 = new Dictionary<Point, double>();
            // createMapFile returns null and sets ErrorMessage on failure; the check below stops
            // before a form is built from null.
            dict1 = createMapFile(se.MapFile, mapFile, se.MapLayernr);
            if (se.ErrorMessage != null)
            {
                MessageBox.Show(se.ErrorMessage);
                return;
            }
            // Window label; for example, project P, type Z and layer 3 give "P Z layer 3".
            string propertyString = se.ProjectName+" " + meastr + " layer " + se.MapLayernr.ToString();
            FormMap fp = new FormMap(se, dict1, propertyString);
            fp.Show();
            // Restores the type and layer from the combo boxes, because
            // showmapfilewell_Button_Click forces type 7 and the well-tab layer before calling
            // here.
            se.MapType = mapTypeComboBox.SelectedIndex+1;
            se.MapLayernr = maplayCb.SelectedIndex+1;
        }

        /// <summary>
        /// Loads the kriging output into slkb2d as point-to-factor pairs. Any exception is returned
        /// in se.ErrorMessage rather than thrown.
        /// </summary>
        private SimulationEntity getSortedListKb2d(SimulationEntity se)
        {
            try
            {
                Directory.SetCurrentDirectory(se.ResultFolderpath);
                string file = se.ResultFolderpath + "\\" + se.Kb2dOutputFile;
                if (!File.Exists(file))
                {
                    MessageBox.Show("Kriging output file "+file+" does not exist");
                }
                TextReader tr = new StreamReader(file);
                Dictionary<Point, double> dict = new Dictionary<Point, double>();
                char[] srp = { ' ', '	' }; //space or tab
                double val = 0.0;
                int nr = 0;
                string line = "";
                pBar1.Enabled = true;
                pBar1.Minimum = 0;
                // Estimated work is layers × (range/cellsize)². For example, 2 layers with range
                // 2000 and cellsize 250 give 2 × 8 × 8 = 128.
                pBar1.Maximum = (int)(se.NrWellLayers * (se.Kb2dRange / se.MapCellsize) * (se.Kb2dRange / se.MapCellsize));
                pBar1.Value = 0;
                pBar1.Visible = true;
                pBar1.Show();
                pBar2.Enabled = true;
                pBar2.Minimum = 0;
                pBar2.Maximum = (int)(se.NrWellLayers * (se.Kb2dRange / se.MapCellsize) * (se.Kb2dRange / se.MapCellsize));
                pBar2.Value = 0;
                pBar2.Visible = true;
                pBar2.Show();
                int ip = 0;
                int ipd = 0;
                // The first four lines of kb2d.out are header and are skipped. Data lines are x,
                // y, an unused column, then the value in the fourth column.
                tr.ReadLine();
                tr.ReadLine();
                tr.ReadLine();
                tr.ReadLine();
                while ((line = tr.ReadLine()) != null)
                {
                    ip = ip + 1;
                    ipd = ipd + 1;
                    if (ipd == pBar1.Maximum / 20)
                    {
                        ipd = 0;
                    }
                    // Commas become dots before the line is split, so each field is read in '.'
                    // form.
                    line = line.Replace(",", ".");
                    Point pt = new Point();
                    string[] words = line.Split(srp, StringSplitOptions.RemoveEmptyEntries);
                    // Keys use the same ×10 truncation as createMapFile so points match; for
                    // example, x 1000.25 gives key 10002.
                    pt.X = (int)(parseDoubleString(words[0]) * 10.0);
                    pt.Y = (int)(parseDoubleString(words[1]) * 10.0);
                    val = parseDoubleString(words[3]);
                    // Only non-negative factors are kept. Points with a negative value have no
                    // entry, so createMapFile leaves those cells unscaled.
                    if (val >= 0.0)
                    {
                        // A repeated point makes Add throw, and the catch turns that into
                        // ErrorMessage.
                        dict.Add(pt, val);
                        nr++;
                    }
                }
                // slkb2d is replaced only after the whole file has been read, so a failure part
                // way through keeps the previous table.
                slkb2d = dict;
                tr.Close();
                return se;
            }
             catch (Exception e)
            {
                se.ErrorMessage = e.ToString();
                return se;
            }
        }

        /// <summary>
        /// Builds an ESRI ASCII grid in mapFile from the scattered XYZ file xyFile, and returns the
        /// point-to-value table that FormMap draws. For map types 5, 6 and 7, and for TWT read from
        /// a joined file, the value comes from column 1+nrLay; otherwise it comes from column 3. On
        /// any exception it sets se.ErrorMessage, prefixed with the last accepted point, and
        /// returns null.
        /// </summary>
        private Dictionary<Point, double> createMapFile(string mapFile, string xyFile, int nrLay)
        {
            // lastpt holds the last point added, and the error text starts with it to show where
            // reading stopped.
            Point lastpt = new Point();
            TextReader tr = null;
            TextWriter writer = null;
            try
            {
                se.ErrorMessage = null;
                string line = null;
                tr = new StreamReader(xyFile);
                Dictionary<Point, double> dict = new Dictionary<Point, double>();
                char[] srp = { ' ', '	' }; //space or tab
                bool res = false;
                pBar1.Enabled = true;
                pBar1.Minimum = 0;
                // All three bars share one range of ncols × nrows. For example, 200 × 150 gives
                // 30000, with a step every 1500 lines.
                pBar1.Maximum = se.MapNcols * se.MapNrows;
                pBar1.Value = 0;
                pBar1.Visible = true;
                pBar1.Show();
                pBar2.Enabled = true;
                pBar2.Minimum = 0;
                pBar2.Maximum = se.MapNcols * se.MapNrows;
                pBar2.Value = 0;
                pBar2.Visible = true;
                pBar2.Show();
                pBar3.Enabled = true;
                pBar3.Minimum = 0;
                pBar3.Maximum = se.MapNcols * se.MapNrows;
                pBar3.Value = 0;
                pBar3.Visible = true;
                pBar3.Show();
                int ip = 0;
                int ipd = 0;
                while ((line = tr.ReadLine()) != null)
                {
                    ipd = ipd + 1;
                    ip = ip + 1;
                    // The bars advance once every Maximum/20 lines, which gives about 20 steps.
                    // When the grid has fewer than 20 cells, Maximum/20 is 0 and the counter never
                    // equals it, so the bars stay at zero.
                    if (ipd == pBar1.Maximum / 20)
                    {
                        // A file can hold more lines than ncols*nrows, so the value is clamped
                        // because a ProgressBar rejects values above Maximum.
                        if (ip > pBar1.Maximum)
                        {
                            pBar1.Value = pBar1.Maximum;
                            pBar2.Value = pBar2.Maximum;
                            pBar3.Value = pBar2.Maximum;
                        }
                        else
                        {pBar1.Value = ip;
                        pBar2.Value = ip;
                        pBar3.Value = ip;}
                        ipd = 0;
                    }
                    line = line.Replace(",", ".");
                    Point pt = new Point();
                    // Lines are split on spaces and tabs with empty fields dropped, so the width
                    // of the spacing between columns does not matter.
                    string[] words = line.Split(srp, StringSplitOptions.RemoveEmptyEntries);
                    // Coordinates are stored as tenths in integer Points, so they work as exact
                    // dictionary keys: 23456.17 becomes 234561. Every reader and writer of these
                    // keys must use the same ×10 truncation, or no lookups will match.
                    pt.X = (int)(parseDoubleString(words[0]) * 10.0);
                    pt.Y = (int)(parseDoubleString(words[1]) * 10.0);
                    double val = 0.0;
                    res = false;
                    if ((se.MapType == Constants.MAP_Z) || (se.MapType == Constants.MAP_ZDEV) || (se.MapType == Constants.MAP_ZDEV_WELL)||((se.MapType==Constants.MAP_TWT)&&File.Exists(se.InputFileTWT)))
                    {
                        // Joined files hold x, y and then one column per layer, so layer nrLay
                        // sits at words[1+nrLay]. For example, layer 1 reads words[2] and layer 3
                        // reads words[4].
                        val = parseDoubleString(words[1 + nrLay]);
                    }
                    else
                    {
                        val = parseDoubleString(words[2]);
                    }
                    // Values beyond ±30000 count as missing. They never enter dict, so they come
                    // out as the 99999 NODATA value below.
                    if ((val > 30000.0) || (val < -30000.0))
                    {
                        res = true;
                    }
                    if (!res)
                    {
                        lastpt = pt;
                        // A repeated point makes Add throw, which ends the whole map with an
                        // error.
                        dict.Add(pt, val);
                    }

                }
                // The header is written with invariant culture and one decimal, for example
                // "cellsize 250.0", whatever the machine's separator.
                writer = new StreamWriter(mapFile);
                writer.WriteLine("ncols " + se.MapNcols.ToString());
                writer.WriteLine("nrows " + se.MapNrows.ToString());
                writer.WriteLine("xllcenter " + se.MapXllcenter.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture));
                writer.WriteLine("yllcenter " + se.MapYllcenter.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture));
                writer.WriteLine("cellsize " + se.MapCellsize.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture));
                writer.WriteLine("NODATA_value 99999");
                // The bars are reset for the second pass, which runs over the output cells instead
                // of the input lines.
                pBar1.Minimum = 0;
                pBar1.Maximum = se.MapNcols * se.MapNrows;
                pBar1.Value = 0;
                pBar1.Visible = true;
                pBar2.Minimum = 0;
                pBar2.Maximum = se.MapNcols * se.MapNrows;
                pBar2.Value = 0;
                pBar2.Visible = true;
                pBar3.Minimum = 0;
                pBar3.Maximum = se.MapNcols * se.MapNrows;
                pBar3.Value = 0;
                pBar3.Visible = true;
                int ip2 = 0;
                int ipd2 = 0;
                int ip3 = 0;
                int iygrd;
                // ASCII grids list the top row first, so rows run from MapNrows down to 1.
                for (iygrd = se.MapNrows; iygrd > 0; iygrd--)
                {
                    line = "";
                    int ixgrd;
                    // Within a row, columns run from 1 to MapNcols with increasing x.
                    for (ixgrd = 1; ixgrd <= se.MapNcols; ixgrd++)
                    {
                        ip2++;
                        ipd2++;
                        if (ipd2 == pBar1.Maximum / 20)
                        {
                            pBar1.Value = ip2;
                            pBar2.Value = ip2;
                            pBar3.Value = ip2;
                            ipd2 = 0;
                        }
                        Point pt = new Point();
                        // MapXllcenter and MapCellsize use the same tenths units as the dictionary
                        // keys, because selGridRefButton_Click divides them by 10 to show metres.
                        // The cell centre therefore matches a key directly. For example, xll
                        // 2345610 with cellsize 250 gives column 2 at 2345860.
                        pt.X = (int)(se.MapXllcenter + ((ixgrd - 1) * (se.MapCellsize)));
                        // Row 1 has the lowest y. The top row uses iygrd = MapNrows, so its y is
                        // yll + (MapNrows - 1) × cellsize.
                        pt.Y = (int)(se.MapYllcenter + ((iygrd - 1) * (se.MapCellsize)));
                        Point pta = pt;
                        Point ptred = pt;

                        res = false;
                        double val2 = 0.0;
                        // A cell with no data point is marked missing and written as 99999.
                        try
                        {
                            val2 = dict[pt];
                        }
                        catch (KeyNotFoundException)
                        {
                            res = true;
                        }
                        // Only the well-calibrated map (type 7) is scaled. Each cell is multiplied
                        // by the kriged factor at the same point, and cells with no factor keep
                        // their value. The scaled value is also written back into dict, so the
                        // returned table matches the file.
                        if ((res == false) && (se.Kb2dGo) && (se.MapType == Constants.MAP_ZDEV_WELL))
                        {
                            try
                            {
                                val2 = slkb2d[pta] * val2;
                                dict[ptred] = val2;
                                ip3++;
                            }
                            catch (KeyNotFoundException)
                            {
                                // val2 keeps its unscaled value
                            }
                        }
                        if (res)
                        {
                            line = line + " " + "99999";
                        }
                        else
                        {
                            // Values are written with one decimal in invariant culture, so 1234.56
                            // becomes "1234.6".
                            line = line + " " + val2.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture);
                        }

                    }
                    // Every value is written with a space before it, so each row line starts with
                    // a space.
                    writer.WriteLine(line);
                }
                writer.Close();
                pBar1.Visible = false;
                pBar2.Visible = false;
                pBar3.Visible = false;
                tr.Close();
                // The returned table holds every accepted input point, including any that fall on
                // no grid cell, with scaled values for the well map's cells.
                return dict;
            }
            catch (Exception e)
            {
                if (tr != null) tr.Close();
                if (writer != null) writer.Close();
                se.ErrorMessage = lastpt.X.ToString() +" "+lastpt.Y.ToString()+ e.ToString();
                return null;
            }

        }

        /// <summary>
        /// Parses with "." as the decimal separator first and "," second, so files from either
        /// locale read correctly. On failure it shows a message and returns -999.9. Callers
        /// multiply that by 10 and test for -9999 to detect a bad field.
        /// </summary>
        public double parseDoubleString(string sd)
        {
            // Clone gives a writable copy of the installed culture's format, so only its decimal
            // separator is changed.
            System.Globalization.CultureInfo currentCIDot = System.Globalization.CultureInfo.InstalledUICulture;
            System.Globalization.NumberFormatInfo customNumberFormatInfoDot = (System.Globalization.NumberFormatInfo)currentCIDot.NumberFormat.Clone();
            customNumberFormatInfoDot.NumberDecimalSeparator = ".";
            double res;
            bool check = Double.TryParse(sd, System.Globalization.NumberStyles.Any, customNumberFormatInfoDot, out res);
            if (check)
            {
                return res;
            }
            else
            {
                customNumberFormatInfoDot.NumberDecimalSeparator = ",";
                check = Double.TryParse(sd,System.Globalization.NumberStyles.Any, customNumberFormatInfoDot,out res);
                if (check)
                {
                    return res;
                }
                else
                {
                    // The message is shown once per failing field, so a file with many bad fields
                    // shows it many times.
                    MessageBox.Show("Grid files contain nonnumeric characters\r\nedit by double clicking on Filename");
                    return -999.9;
                    }
            }
        }

        private void maplayCb_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Items are "1".."n", so index + 1 is the layer number.
            se.MapLayernr = maplayCb.SelectedIndex+1;
        }


        private void rangeTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double testDouble;
            // Only non-empty invalid text cancels. Negative or non-numeric values block leaving
            // the box, while an empty box passes.
            if (!double.TryParse(rangeTextBox.Text, out testDouble) || testDouble<0)
            {
                if (rangeTextBox.Text != "")
                {
                    e.Cancel = true;
                    MessageBox.Show("Range must be positive number");
                }
            }

        }

        /// <summary>
        /// An empty box means a range of 0. The comma is replaced so that parseDoubleString reads
        /// either separator.
        /// </summary>
        private void rangeTextBox_Validated(object sender, EventArgs e)
        {
            if (rangeTextBox.Text != "")
            {
                rangeTextBox.Text = rangeTextBox.Text.Replace(",", ".");
                // Kb2dRange sets the size of the progress bars in getSortedListKb2d.
                se.Kb2dRange = parseDoubleString(rangeTextBox.Text);
            }
            else
            {se.Kb2dRange = 0.0;}
        }

        private void wellLayerFileButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "All files (*.*)|*.*";
            openFileDialog.FilterIndex = 1;
            DialogResult result = openFileDialog.ShowDialog();
            switch (result)
            {
                case DialogResult.Cancel:
                   break;
                default:
                    // The text box assignment fires wellLayerFileTextBox_TextChanged, which stores
                    // the same path in se again.
                    se.WellLayerFile = openFileDialog.FileName;
                    se.SavedFile = false;
                    wellLayerFileTextBox.Text = openFileDialog.FileName;
                    break;
            }
        }

        /// <summary>
        /// WordPad is started from a fixed install path with the well file path as its argument.
        /// </summary>
        private void wellLayerFileTextBox_DoubleClick(object sender, EventArgs e)
        {
            CommandLineProcess cmd = new CommandLineProcess();
            cmd.Command = "C:\\Program Files\\Windows NT\\Accessories\\wordpad.exe";
            cmd.Arguments = wellLayerFileTextBox.Text.ToString();
            bool check = cmd.Start();
            if (!check)
            {
                MessageBox.Show("Could not open file " + wellLayerFileTextBox.Text.ToString() + " \nContact Support");
            }
        }

        /// <summary>
        /// Types 1 to 6 come from this combo box. Type 7 is set only by the well-tab button.
        /// </summary>
        private void mapTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            se.MapType = mapTypeComboBox.SelectedIndex+1;
        }

        /// <summary>
        /// Option 2 makes every merge stage use joinLayer, the merge by coordinate.
        /// </summary>
        private void joinUnequalButton_Click(object sender, EventArgs e)
        {
            se.GridsCondOption = 2;
            joinGrids();
        }

        /// <summary>
        /// Produces the base joined TWT file with one column per layer. A legacy pre-joined file is
        /// used as-is if its first line has exactly 2 + NrLayers fields. Otherwise layer 1's grid
        /// is the seed, and layers 2 and up are appended one at a time, each output feeding the
        /// next. se.JoinInputFile always names the latest joined file.
        /// </summary>
        public SimulationEntity  writeJoinedTWTFile(SimulationEntity se)
        {
            string file;
            string outFile;
            char[] srp = { ' ', '	' }; //space or tab
            // A non-empty InputFileTWT selects the pre-joined branch, and the per-layer TWT grids
            // are then not read at all.
            if (!se.InputFileTWT.Equals(""))
            {
                file = se.InputFileTWT;
                if (!File.Exists(file))
                {
                    se.ErrorMessage = "Cannot find Joined TWT file " + se.InputFileTWT;
                    return se;
                }
                // Opening and closing the file first checks that it can be read before its first
                // line is taken.
                File.OpenRead(file).Close();
                TextReader tr = new StreamReader(file);
                string line = tr.ReadLine();
                tr.Close();
                // Example: a file for 3 layers has lines of x, y and three values, which is 5
                // fields.
                string[] words = line.Split(srp, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length != (2+se.NrLayers))
                {
                    se.ErrorMessage = "Nr Layers in Joined TWT file " + (words.Length - 2).ToString() + "\r\ndoes not match Nr Layers Model " + se.NrLayers.ToString();
                    return se;
                }
                se.JoinInputFile = file;
            }
            else
            {
                try
                {
                    // The cast fails for an entry that is not a string, which gives the layer 1
                    // error.
                    file = (string)se.AlInputFileTWT[0];
                }
                catch (InvalidCastException)
                {
                    se.ErrorMessage = "No/Invalid TWT file layer 1";
                    return se;
                }
                if (!File.Exists(file))
                {
                    se.ErrorMessage = "Invalid TWT file layer 1 " + file;
                    return se;
                }
                string res;
                int i = 1;
                // Layer 1's grid is the seed, and each pass merges the next layer into the
                // previous result. With 3 layers, layer 1 + layer 2 gives _join2, then _join2 +
                // layer 3 gives _join3.
                for (i = 1; i < se.NrLayers; i++)
                {
                    try
                    {
                        // outFile here holds the layer grid being read in; outFile2 is the file
                        // that is written.
                        outFile = (string)se.AlInputFileTWT[i];
                    }
                    catch (InvalidCastException)
                    {
                        se.ErrorMessage = "No/Invalid TWT file layer" + (i + 1).ToString();
                        return se;
                    }
                    if (!File.Exists(outFile))
                    {
                        se.ErrorMessage = "No/Invalid TWT file layer" + (i + 1).ToString() + outFile;
                        return se;
                    }
                    // TWT joins are numbered 2 to NrLayers. With at most 10 layers, these names
                    // never clash with the 11 and higher numbers used by writeJoinedArraylistFile.
                    string outFile2 = se.ResultFolderpath + "\\" + se.ProjectName + "_join" + (i + 1).ToString() + ".join";
                    if (se.GridsCondOption == 2)
                    {
                        res = joinLayer(file, outFile, outFile2, 1.0);
                        if (res != null)
                        {
                            se.ErrorMessage = res;
                            return se;
                        }
                    }
                    else if (se.GridsCondOption == 1)
                    {
                        res = joinLayerEq(file, outFile, outFile2, 1.0);
                        if (res != null)
                        {
                            se.ErrorMessage = res;
                            return se;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Invalid Grid Conditioning option");
                        return se;
                    }
                    file = outFile2;
                    se.NrJoinedGrids += 1;
                    se.JoinInputFile = outFile2;
                }
            }
            return se;
        }



        /// <summary>
        /// Appends one column for each non-empty per-layer grid in al to se.JoinInputFile. Empty
        /// entries are skipped. fileseq keeps the output names apart: for example, the σTWT grid
        /// (fileseq 10) for layer 2 writes _join12.join. Non-string entries in al count as empty.
        /// </summary>
        public SimulationEntity writeJoinedArraylistFile(SimulationEntity se, ArrayList al, int fileseq, double stomsfactor)
        {
            string file;

            string outFile;
            // Starts from the file the previous stage left in JoinInputFile and chains each merge
            // onto the last one.
            file = se.JoinInputFile;
            if (!File.Exists(file))
            {
                se.ErrorMessage = "Input Join file " + file + " not existing";
                return se;
            }
            int i;
            for (i = 0; i < se.NrLayers; i++)
            {
                try
                {
                    outFile = (string)al[i];
                }
                catch (InvalidCastException)
                {
                    outFile = "";
                }
                // A layer with no grid adds no column, so later column positions depend on which
                // layers have files.
                if (!outFile.Equals(""))
                {
                    if (!File.Exists(outFile))
                    {
                        se.ErrorMessage = "Grid file " + outFile + " not existing";
                        return se;
                    }
                    string res;
                    // Example: fileseq 20 for V with layer index 0 gives _join21.join.
                    string outFile2 = se.ResultFolderpath + "\\" + se.ProjectName + "_join" + (fileseq + i + 1).ToString() + ".join";
                    if (se.GridsCondOption == 2)
                    {
                        res = joinLayer(file, outFile, outFile2, stomsfactor);
                        if (res != null)
                        {
                            se.ErrorMessage = res;
                            return se;
                        }
                    }
                    else if (se.GridsCondOption == 1)
                    {
                        res = joinLayerEq(file, outFile, outFile2, stomsfactor);
                        if (res != null)
                        {
                            se.ErrorMessage = res;
                            return se;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Invalid Grid Conditioning option");
                        return se;
                    }
                    file = outFile2;
                    se.NrJoinedGrids += 1;
                    se.JoinInputFile = outFile2;
                }
            }
            return se;
        }

        
        /// <summary>
        /// Merges by coordinate, for grids that are not aligned line by line. Every layerFile point
        /// is loaded into a dictionary. Each inputFile line is then written out with the matching
        /// value appended as a new last column. Input lines with no matching point are not written,
        /// so the output holds only points present in both files. A duplicate point in layerFile
        /// makes Dictionary.Add throw, and the exception text is returned. A null return means
        /// success.
        /// </summary>
        public string joinLayer(string inputFile, string layerFile, string outputFile, double stomsfactor)
        {
            try
            {
                //open layerfile
                string line = null;
                TextReader twtReader = new StreamReader(layerFile);
                Dictionary<Point, double> dict1 = new Dictionary<Point, double>();
                char[] srp = { ' ', '	' }; //space or tab
                double val = 0.0;
                string[] words;
                Point linePoint = new Point();
                // Each layer line gives x, y and a value. Keys use tenths truncation so they match
                // the input file's keys, which are built the same way.
                while ((line = twtReader.ReadLine()) != null)
                {
                    line = line.Replace(",", ".");
                    linePoint = new Point();
                    words = line.Split(srp, StringSplitOptions.RemoveEmptyEntries);
                    linePoint.X = (int)(parseDoubleString(words[0]) * 10.0);
                    // The value -9999 is parseDoubleString's failure value of -999.9 after scaling
                    // by 10.
                    if (linePoint.X == -9999)
                    {
                        twtReader.Close();
                        return "Non numeric characters in file";
                    }
                    linePoint.Y = (int)(parseDoubleString(words[1]) * 10.0);
                    if (linePoint.Y == -9999)
                    {
                        twtReader.Close();
                        return "Non numeric characters in file";
                    }
                    // stomsfactor turns seconds into milliseconds (1000) for σTWT grids stored in
                    // seconds; it is 1.0 for everything else.
                    val = parseDoubleString(words[2])*stomsfactor;
                    dict1.Add(linePoint,val);
                }
                twtReader.Close();
                TextReader tr = new StreamReader(inputFile);
                TextWriter tw = new StreamWriter(outputFile);
                // Each matched input line is kept as read, with commas turned into dots, and the
                // value is added with four decimals. For example, "100.5 200.5 12.3" with 4.56
                // becomes "100.5 200.5 12.3 4.5600".
                while ((line = tr.ReadLine()) != null)
                {
                    Point pt = new Point();
                    line = line.Replace(",", ".");
                    words = line.Split(srp, StringSplitOptions.RemoveEmptyEntries);
                    pt.X = (int)(parseDoubleString(words[0]) * 10.0);
                    if (pt.X == -9999)
                    {
                        tw.Close();
                        tr.Close();
                        return "Non numeric characters in file";
                    }
                    pt.Y = (int)(parseDoubleString(words[1]) * 10.0);
                    if (pt.Y == -9999)
                    {
                        tw.Close();
                        tr.Close();
                        return "Non numeric characters in file";
                    }
                    try
                    {
                    val = dict1[pt];
                    tw.WriteLine(line+" "+val.ToString("0.0000",System.Globalization.CultureInfo.InvariantCulture));
                    }
                    catch (KeyNotFoundException)
                    {
                        val = -999.25;
                    }
                 }
                    tw.Close();
                    tr.Close();
                    dict1.Clear();
                    return null;
            }
            catch (Exception e)
            {
                return e.ToString();
            }
        }



        /// <summary>
        /// Merges line by line, for grids with identical point order. Line n of layerFile must have
        /// the same tenths-rounded x and y as line n of inputFile, or the merge stops with an error
        /// message. If layerFile has fewer lines, ReadLine returns null, and the resulting
        /// exception text is returned.
        /// </summary>
        public string joinLayerEq(string inputFile, string layerFile, string outputFile, double stomsfactor)
        {
            TextReader trInput = null, trLayer = null;
            TextWriter tw = null;
            try
            {
                //open layerfile
                string line = null;
                string line2 = null;
                char[] srp = { ' ', '	' }; //space or tab
                double val = 0.0;
                trInput = new StreamReader(inputFile);
                trLayer = new StreamReader(layerFile);
                tw = new StreamWriter(outputFile);
                string[] words;
                // inputFile drives the loop, so extra lines at the end of layerFile are ignored.
                while ((line = trInput.ReadLine()) != null)
                {
                    line = line.Replace(",", ".");
                    XYPointEntity linePointInput = new XYPointEntity();
                    words = line.Split(srp, StringSplitOptions.RemoveEmptyEntries);
                    // Both points are cut to tenths before they are compared, so 100.51 and 100.54
                    // count as equal (1005).
                    linePointInput.X = (int)(parseDoubleString(words[0]) * 10.0);
                    linePointInput.Y = (int)(parseDoubleString(words[1]) * 10.0);
                    XYPointEntity linePointLayer = new XYPointEntity();
                    line2 = trLayer.ReadLine();
                    line2 = line2.Replace(",", ".");
                    words = line2.Split(srp, StringSplitOptions.RemoveEmptyEntries);
                    linePointLayer.X = (int)(parseDoubleString(words[0]) * 10.0);
                    linePointLayer.Y = (int)(parseDoubleString(words[1]) * 10.0);
                    val = parseDoubleString(words[2]);
                    string errString;
                    if ((linePointInput.X != linePointLayer.X) || (linePointInput.Y != linePointLayer.Y))
                    {
                        errString = "XY's in Gridfile " + layerFile + " not equal to inputfile";
                        tw.Close();
                        trInput.Close();
                        trLayer.Close();
                        return errString;
                    }
                    // The output line is the input line plus the layer value with four decimals in
                    // invariant culture.
                    tw.WriteLine(line + " " + val.ToString("0.0000", System.Globalization.CultureInfo.InvariantCulture));
                }
                tw.Close();
                trInput.Close();
                trLayer.Close();
                return null;
            }
            catch (Exception e)
            {
                if (trInput != null) trInput.Close();
                if (trLayer != null) trLayer.Close();
                if (tw != null) tw.Close();
                return e.ToString();
            }
        }

        /// <summary>
        /// The number of realisations is limited to 2..2000, which matches the label.
        /// </summary>
        private void simulnr_textBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int test;
            if (!int.TryParse(simulnr_textBox.Text, out test)||test<2||test>2000)
            {
                e.Cancel = true;
                MessageBox.Show("Number of Realisations must be between 2 and 2000");
                return;
            }
            // se.SimulNr changes only when this box passes validation. Text set in code, such as
            // the 2000 on New or Open, reaches se only after the box has been validated.
            se.SimulNr = test;
        }

        private void wellLayerFileTextBox_TextChanged(object sender, EventArgs e)
        {
            // Unlike the other path boxes, this one does not mark the project unsaved.
            se.WellLayerFile = wellLayerFileTextBox.Text;
        }

        private void showmapfilewell_Button_Click(object sender, EventArgs e)
        {
            // The well tab's layer and MapType 7 are written into se just before the shared map
            // code runs.
            se.MapLayernr = maplayerwell_ComboBox.SelectedIndex + 1;
            se.MapType = 7;
            showMapButton_Click(sender, e);
            // showMapButton_Click can return early, before it restores these.
            se.MapType = mapTypeComboBox.SelectedIndex+1;
            se.MapLayernr = maplayCb.SelectedIndex+1;
        }

        private void maplayerwell_ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This handler also writes MapLayernr, so whichever layer combo changed last decides
            // the layer until it is restored from maplayCb.
            se.MapLayernr = maplayerwell_ComboBox.SelectedIndex + 1;
        }

        private void aboutToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            AboutBox1 ab = new AboutBox1();
            ab.Show();
        }

        private void inputXYZfileSelectbutton_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "All files (*.*)|*.*";
            openFileDialog.FilterIndex = 1;
            DialogResult result = openFileDialog.ShowDialog();
            switch (result)
            {
                case DialogResult.Cancel:
                    break;
                default:
                    // runGriddingButton_Click requires GriddingInFile to be set.
                    se.GriddingInFile = openFileDialog.FileName;
                    inputXYZfileTextbox.Text = openFileDialog.FileName;
                    break;
            }
        }

        private void inputXYZfileViewButton_Click(object sender, EventArgs e)
        {
            griddingViewFiles(inputXYZfileTextbox.Text);
        }


        /// <summary>
        /// Shows any XYZ file as a map: it reads the file's geometry, writes _MAP.asc in the result
        /// folder and opens FormMap. With nrLay 1, both branches in createMapFile read words[2],
        /// the third field, whatever MapType is.
        /// </summary>
        private void griddingViewFiles(string gridFile)
        {
            se.ErrorMessage = null;
            se.MapFile = se.ResultFolderpath + "\\" + se.ProjectName + "_MAP.asc";
            XYPointFile xyf = new XYPointFile();
            string meastr = "Input XYZ file";
            if (!File.Exists(gridFile))
            {
                MessageBox.Show("Map Inputgrid File " + gridFile + " does not exist");
                return;
            }
            se = xyf.getMapParams(se, gridFile);
            if (se.ErrorMessage != null)
            {
                MessageBox.Show(se.ErrorMessage);
                return;
            }
            Dictionary<Point, double> dict1 = new Dictionary<Point, double>();
            dict1 = createMapFile(se.MapFile, gridFile, 1);
            if (se.ErrorMessage != null)
            {
                MessageBox.Show(se.ErrorMessage);
                return;
            }
            // The title is the project name followed directly by the label, with no space between
            // them.
            string propertyString = se.ProjectName + meastr;
            FormMap fp = new FormMap(se, dict1, propertyString);
            fp.Show();
        }

        /// <summary>
        /// Fills the gridding box from an existing grid's header, converting tenths back to metres.
        /// For example, xll 2345610 with 100 columns of 250 gives 234561 to 237061.
        /// </summary>
        private void selGridRefButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "All files (*.*)|*.*";
            openFileDialog.FilterIndex = 1;
            DialogResult result = openFileDialog.ShowDialog();
            switch (result)
            {
                case DialogResult.Cancel:
                    break;
                default:
                    XYPointFile xyf = new XYPointFile();
                    se = xyf.getMapParams(se, openFileDialog.FileName);
                    xMinTextBox.Text = (se.MapXllcenter/10.0).ToString();
                    xMaxTextBox.Text = ((se.MapXllcenter / 10.0) + (se.MapNcols * (se.MapCellsize / 10.0))).ToString();
                    yMinTextBox.Text = (se.MapYllcenter / 10.0).ToString();
                    yMaxTextBox.Text = ((se.MapYllcenter / 10.0) + (se.MapNrows * (se.MapCellsize / 10.0))).ToString();
                    intervalTextBox.Text = (se.MapCellsize / 10.0).ToString();
                    // The same derived bounds are stored in se in metres, matching what the text
                    // boxes show.
                    se.GridXMin = (se.MapXllcenter / 10.0);
                    se.GridXMax = (se.MapXllcenter / 10.0) + (se.MapNcols * (se.MapCellsize / 10.0));
                    se.GridYMin = (se.MapYllcenter / 10.0);
                    se.GridYMax = (se.MapYllcenter / 10.0) + (se.MapNrows * (se.MapCellsize / 10.0));
                    se.GridInterval = (se.MapCellsize / 10.0);
                    break;
            }
        }

        /// <summary>
        /// Each bound box updates se only when it holds a valid number. Empty or invalid text fails
        /// TryParse and blocks leaving the box.
        /// </summary>
        private void xMinTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double testDouble;
            if (!double.TryParse(xMinTextBox.Text, out testDouble))
            {
                e.Cancel = true;
                MessageBox.Show("XMin must be Numeric");
                return;
            }
            se.GridXMin = testDouble;
        }
        private void xMaxTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double testDouble;
            if (!double.TryParse(xMaxTextBox.Text, out testDouble))
            {
                e.Cancel = true;
                MessageBox.Show("XMax must be Numeric");
                return;
            }
            se.GridXMax = testDouble;
        }
        private void yMinTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double testDouble;
            if (!double.TryParse(yMinTextBox.Text, out testDouble))
            {
                e.Cancel = true;
                MessageBox.Show("YMin must be Numeric");
                return;
            }
            se.GridYMin = testDouble;
        }
        private void yMaxTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double testDouble;
            if (!double.TryParse(yMaxTextBox.Text, out testDouble))
            {
                e.Cancel = true;
                MessageBox.Show("YMax must be Numeric");
                return;
            }
            se.GridYMax = testDouble;
        }
        private void intervalTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double testDouble;
            if (!double.TryParse(intervalTextBox.Text, out testDouble))
            {
                e.Cancel = true;
                MessageBox.Show("Interval must be Numeric");
                return;
            }
            se.GridInterval = testDouble;
        }

        private void outputXYZbutton_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "All files (*.*)|*.*";
            saveFileDialog.FilterIndex = 1;
            DialogResult result = saveFileDialog.ShowDialog();
            switch (result)
            {
                case DialogResult.Cancel:
                    break;
                default:
                    se.GriddingOutFile = saveFileDialog.FileName;
                    outputXYZfileTextBox.Text = saveFileDialog.FileName;
                    break;
            }
        }

        private void outputXYZviewButton_Click(object sender, EventArgs e)
        {
            griddingViewFiles(outputXYZfileTextBox.Text);
        }

        /// <summary>
        /// Only nearest neighbour and continuous curvature use a search radius, so the field is
        /// hidden for triangulation.
        /// </summary>
        private void griddingTypeCB_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Items are in GriddingType order 1..3, so the constants are matched after adding 1.
            se.GriddingType=griddingTypeCB.SelectedIndex+1;
            switch (se.GriddingType)
            {
                case Constants.GRIDDINGTYPE_TRIANG:
                    searchRadiuslabel.Hide();
                    searchRadiusTextBox.Hide();
                    break;
                case Constants.GRIDDINGTYPE_NEARNEIGH:
                    searchRadiuslabel.Show();
                    searchRadiusTextBox.Show();
                    // The box shows the radius already stored in se, so switching between these
                    // types keeps the value.
                    searchRadiusTextBox.Text = se.GriddingSearchRadius.ToString();
                    break;
                case Constants.GRIDDINGTYPE_CONTCURV:
                    searchRadiuslabel.Show();
                    searchRadiusTextBox.Show();
                    searchRadiusTextBox.Text = se.GriddingSearchRadius.ToString();
                    break;
                default:
                    break;
            }
        }

        private void searchRadiusTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double testDouble;
            if (!double.TryParse(searchRadiusTextBox.Text, out testDouble))
            {
                e.Cancel = true;
                MessageBox.Show("Search Radius must be Numeric");
                return;
            }
            se.GriddingSearchRadius = testDouble;
        }
        /// <summary>
        /// Requires both files, all bounds, the interval and a gridding type before writing
        /// RUNGMT.BAT. The batch runs on a background thread without waiting, so its completion is
        /// not tracked.
        /// </summary>
        private void runGriddingButton_Click(object sender, EventArgs e)
        {
            if (se.ResultFolderpath.Length == 0)
            {
                MessageBox.Show("First specify Result Folder in General tab");
                return;
            }
            // The bounds are checked on the text boxes, not on se. GriddingType 0 means no
            // gridding item has been chosen.
            if ((se.GriddingInFile.Length == 0) || (se.GriddingOutFile.Length == 0) || (xMinTextBox.Text.Equals("")) || (xMaxTextBox.Text.Equals("")) || (yMinTextBox.Text.Equals("")) || (yMaxTextBox.Text.Equals("")) || (intervalTextBox.Text.Equals("")) || (se.GriddingType == 0))
            {
                MessageBox.Show("Input for gridding incomplete");
                return;
            }
            // The batch file is always named RUNGMT.BAT in the result folder.
            se.RunGmtFile = se.ResultFolderpath + "\\" + "RUNGMT"+".BAT";
            string triangulateProg = "triangulate";
            string nearneighborProg = "nearneighbor";
            string grd2xyzProg = "grd2xyz";
            string surfaceProg = "surface";
            // The GMT tools are expected under a GMT folder next to the application, with share
            // and bin subfolders; both paths are passed to saveRunGMTFile.
            string sharedir = Application.StartupPath + "\\GMT\\share";
            string bindir = Application.StartupPath + "\\GMT\\bin";
            RunGMTFile runGMTFile = new RunGMTFile();
            se.ErrorMessage = runGMTFile.saveRunGMTFile(se, triangulateProg, nearneighborProg, grd2xyzProg, surfaceProg, sharedir, bindir);
            if (se.ErrorMessage != null)
            {
                MessageBox.Show(this, se.ErrorMessage, "**Error**", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            Thread thBatch = new Thread(batch_Rungmt);
            thBatch.IsBackground = true;
            thBatch.Start();
        }

        /// <summary>
        /// Runs on the thread started by runGriddingButton_Click and returns as soon as the batch
        /// has been started.
        /// </summary>
        private void batch_Rungmt()
        {
            System.Diagnostics.Process.Start(se.RunGmtFile);
        }

        private void gmtURLButton_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("iexplore.exe", "www.soest.hawaii.edu/gmt");
        }


    }
}
