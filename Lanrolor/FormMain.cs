/*
 * Runs the main window of a layered simulation project: it opens, creates and saves .vsw project
 * files through VswFile, keeps the SimulationEntity in se in step with the layer table lpDt shown
 * in lpDgv, and opens helper windows and external viewers. Grid edits pass through CellValidating,
 * then CellValidated, with CellValueChanged between them. Together these check values, rebuild se
 * from lpDt, and store each layer's velocity type as an index into alVtypes. The grid mixes
 * columns bound to lpDt with five unbound button and combo columns, whose values must be rewritten
 * after every reload, insert or repaint. The flag se.SavedFile routes open, new and close through
 * a save prompt, se.NewFile decides whether saving asks for a path, and a background worker
 * estimates simulation progress from the size of the growing output file.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using Krak;
using System.Threading;
using System.Collections.Generic;
using twComps;
using Point = System.Drawing.Point;

namespace Lanrolor
{
    public partial class FormMain : Form
    {

        /// <summary>
        /// The current project; most handlers read or replace it, and saving and cell validation
        /// reassign it from lpDt.updateSimulationEntity.
        /// </summary>
        private SimulationEntity se;
        /// <summary>
        /// Progress window fed by backgroundWorker1_ProgressChanged and closed by the worker when
        /// the output file stops growing.
        /// </summary>
        private cBack cbgen2;
        /// <summary>
        /// Expected simulation duration in minutes, shown with one decimal in the progress text.
        /// </summary>
        private double timesim;
        /// <summary>
        /// While false, the Validated handlers mark the project unsaved after an edit.
        /// </summary>
        private bool fileOpening;

        /// <summary>
        /// Worker that polls the output file size; its progress events update cbgen2.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        /// <summary>
        /// Info label whose visibility bu_gen_moreinfo_Click toggles.
        /// </summary>
        private Label lb_gen_moreinfo;
        private Button bu_gen_moreinfo;
        /// <summary>
        /// Table bound to lpDgv; it is the source from which updateSimulationEntity rebuilds se and
        /// from which setLayerComboboxes reads layer names.
        /// </summary>
        private LayerparamsDataTable lpDt = new LayerparamsDataTable();
        /// <summary>
        /// Velocity type captions in a fixed order; a layer's V0vintOption is the index into this
        /// list, so index 0 is the VEL_SELECT placeholder and reordering the list changes which
        /// type each stored index means.
        /// </summary>
        private ArrayList alVtypes = new ArrayList();
        Dictionary<Point, double> dictkb2d = new Dictionary<Point, double>();
        private CommandLineProcess cmd = new CommandLineProcess(); 
        


        public FormMain()
        {
            // Designer controls must exist before any of them are configured below.
            InitializeComponent();
            this.Text = "Lanrolor";
            System.Windows.Forms.ToolTip ToolTip1 = new System.Windows.Forms.ToolTip();
            // The tooltip on pictureBox1 describes the expected well file: one point per line,
            // layer number followed by x and y.
            ToolTip1.SetToolTip(this.pictureBox1, "Create file in Notepad\nlines of format Layernr x,y(e.g.\"1 23456.1 12345.2\"");
            ToolTip1.AutomaticDelay = 2000;
            ToolTip1.ShowAlways = true;
            ToolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            ToolTip1.InitialDelay = 1;
            // Map types are added in the order that MapType-1 indexes, so MapType 1 selects TWT
            // and 6 selects σZ.
            mapTypeComboBox.Items.Add("TWT");
            mapTypeComboBox.Items.Add("σTWT");
            mapTypeComboBox.Items.Add("V");
            mapTypeComboBox.Items.Add("σV");
            mapTypeComboBox.Items.Add("Z");
            mapTypeComboBox.Items.Add("σZ");
            // Gridding methods; open and new always select index 0, triangulation.
            griddingTypeCB.Items.Add("Triangulation");
            griddingTypeCB.Items.Add("Nearest neighbour");
            griddingTypeCB.Items.Add("Continuous curvature");
            // The entity exists before setuplpDgv runs. alVtypes is filled in setuplpDgv, and it
            // must be filled before any row's combo value is set.
            se = new SimulationEntity();
            setuplpDgv();
            string gridTWTdevText = "Are Grid σTWT files(if any) in Sec.? (files from Linux v2.2)";
            gridTWTdevBox.Text = gridTWTdevText;
            // Every project action stays disabled until a project is opened or created, since the
            // handlers assume se and the layer table have been filled.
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
            searchRadiuslabel.Hide();
            pBar1.Hide();
            pBar2.Hide();
            pBar3.Hide();
            searchRadiusTextBox.Hide();
            saveToolStripMenuItem.Enabled = false;
            saveAsToolStripMenuItem.Enabled = false;

        }

        /// <summary>
        /// Offers to save unsaved work first, then loads the project. When the load reports an
        /// error, the form and se are left unchanged. Combo selections use SimulOption-1 and
        /// MapType-1, so both values are 1-based.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only a project with a file name gets the prompt; savefileDialog itself returns at
            // once when nothing is unsaved.
            if (se.VswFilename != null)
            {
                savefileDialog();
            }
            // Cancel in the save prompt, or a failed save, keeps the project.
            if (!se.SavedFile) return;
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Lanrolor project files|*.vsw";
            openFileDialog.FilterIndex = 1;
            DialogResult result = openFileDialog.ShowDialog();
            switch (result)
            {
                case DialogResult.Cancel:
                    break;
                default:
                    VswFile vsw= new VswFile();
                    // The read result goes into a separate entity and reports failure through
                    // ErrorMessage rather than by throwing, which is why se is replaced only after
                    // that check.
                    SimulationEntity opened = new SimulationEntity(vsw.readVswfile(openFileDialog.FileName));
                    if (opened.ErrorMessage != null)
                    {
                        MessageBox.Show(this, opened.ErrorMessage, "**Error**", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return;
                    }
                    se = opened;
                    se.VswFilename = openFileDialog.FileName;
                    // The σTWT-in-seconds flag is reset on every open instead of being taken from
                    // the file, and the checkbox follows it.
                    se.GridTWTdevinseconds = false;
                    gridTWTdevBox.Checked = se.GridTWTdevinseconds;
                    // Temporary files go to the system temp folder of this machine, whatever
                    // folder the project recorded.
                    se.TempFolderpath = Path.GetTempPath();
                    projNameTextBox.Text = se.ProjectName;
                    nrLayersTextBox.Text = Convert.ToString(se.NrLayers);
                     // The map layer defaults to the last layer, matching setLayerComboboxes,
                     // which selects the last entry.
                     se.MapLayernr = se.NrLayers;
                     twtFiletextBox.Text = se.InputFileTWT;
                    xSelTextBox.Text = "0.0";
                    ySelTextBox.Text = "0.0";
                    xTextBox.Text = "";
                    yTextBox.Text = "";
                    simulnr_textBox.Text = se.SimulNr.ToString();
                    // The range box and Kb2dRange are both reset to 2000, so the display and the
                    // entity agree after loading.
                    rangeTextBox.Text = "2000";
                    se.Kb2dRange = 2000;
                    wellLayerFileTextBox.Text = "";
                    resultFolderTextBox.Text = se.ResultFolderpath;
                    // The old rows are cleared before filling, so layers of the previous project
                    // don't stay in the table.
                    lpDt.Clear();
                    lpDt.fillLayerparamsDataTable(se);
                    // Layer combos are rebuilt after the table because they take their names from
                    // lpDt.
                    setLayerComboboxes();
                    int i;
                    // Restores the unbound cells of each row: the type combo shows
                    // alVtypes[V0vintOption], so an option of 2 shows VEL_VINT_GRID. AlLayerParams
                    // needs at least as many entries as the grid has rows.
                    for (i = 0; i < lpDgv.Rows.Count; i++)
                    {
                        lpDgv.Rows[i].Height = 20;
                        ((DataGridViewComboBoxCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_VSELCOMBO]).Value = alVtypes[((LayerparamsEntity)se.AlLayerParams[i]).V0vintOption];
                        ((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_TWTBUT]).Value = Constants.TWTBUTTONTEXT;
                        ((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_VBUT]).Value = Constants.VBUTTONTEXT;
                        ((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_VDEVBUT]).Value = Constants.VDEVBUTTONTEXT;
                        ((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_TWTDEVBUT]).Value = Constants.TWTDEVBUTTONTEXT;
                    }
                    // SimulOption and MapType are 1-based, so an option of 1 selects the first
                    // combo entry.
                    simulOptionBox.SelectedIndex = se.SimulOption-1;
                    mapTypeComboBox.SelectedIndex = se.MapType-1;
                    griddingTypeCB.SelectedIndex = 0;
                    // Unlike New, opening doesn't set joinGridsButton visible; it stays hidden as
                    // the constructor left it.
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
                    this.Text = "Lanrolor "+ se.VswFilename;
                    saveToolStripMenuItem.Enabled = true;
                    saveAsToolStripMenuItem.Enabled = true;
                    // Filling projNameTextBox and twtFiletextBox above fires their TextChanged
                    // handlers, which set SavedFile to false; setting it back here makes a freshly
                    // opened project count as saved.
                    se.SavedFile = true;
                    // Joined grids and a single-point selection belong to the previous project, so
                    // both flags start false.
                    se.GridsJoined = false;
                    se.SingleSelected = false;
                    break;
            }
        }

        private void projNameTextBox_TextChanged(object sender, EventArgs e)
        {
            // KeyPress already blocks typed spaces and backslashes; this check also catches text
            // that arrives by pasting. When it fails, se keeps its previous name and SavedFile is
            // unchanged.
            if ((projNameTextBox.Text.Contains(" ")) || (projNameTextBox.Text.Contains("\\")))
            {
                MessageBox.Show("Projectname may not contain spaces or backslashes");
                return;
            }
            se.ProjectName = projNameTextBox.Text;
            se.SavedFile = false;
        }

        private void twtFiletextBox_TextChanged(object sender, EventArgs e)
        {
            // Each change to the path is copied into se and marks the project unsaved.
            se.InputFileTWT = twtFiletextBox.Text;
            se.SavedFile = false;
        }


        /// <summary>
        /// A project that has never been saved asks for a path. After that, it saves to
        /// VswFilename. The table is copied into se before every save.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A new project has no target path yet, so the first save must ask for one.
            if (se.NewFile)
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "Lanrolor project files|*.vsw";
                saveFileDialog.FilterIndex = 1;
                DialogResult result = saveFileDialog.ShowDialog();
                VswFile vsw=new VswFile();
                switch (result)
                {
                    case DialogResult.Cancel:
                        break;
                    default:
                        se=lpDt.updateSimulationEntity(se);
                        // saveVswfile returns null on success and an error text on failure; the
                        // text is kept in se.ErrorMessage.
                        se.ErrorMessage=vsw.saveVswfile(se, saveFileDialog.FileName);
                        if (se.ErrorMessage != null)
                        {
                            MessageBox.Show(this, se.ErrorMessage, "Error Occurred", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            // Returning here leaves NewFile and SavedFile as they were, so the
                            // project still counts as unsaved.
                            return;
                        }
                        se.NewFile = false;
                        se.SavedFile = true;
                        // The path becomes the project file only after a successful write.
                        se.VswFilename=saveFileDialog.FileName;
                        this.Text = "Lanrolor " + se.VswFilename;
                        break;
                }
            }
            else
            {
                se = lpDt.updateSimulationEntity(se);
                VswFile vsw=new VswFile();
                se.ErrorMessage=vsw.saveVswfile(se, se.VswFilename);
                if (se.ErrorMessage != null)
                {
                    MessageBox.Show(this, se.ErrorMessage, "Error Occurred", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
                se.NewFile = false;
                se.SavedFile = true;
                this.Text = "Lanrolor " + se.VswFilename;
                // Only a save to an existing path confirms with a message box; a first save shows
                // the path in the title instead.
                MessageBox.Show("se Saved to " + se.VswFilename);
            }
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
                // Save As always asks for a path, whether or not the project has one.
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "Lanrolor project files|*.vsw";
                saveFileDialog.FilterIndex = 1;
                DialogResult result = saveFileDialog.ShowDialog();
                VswFile vsw = new VswFile();
                switch (result)
                {
                    case DialogResult.Cancel:
                        break;
                    default:
                        // The table is copied into se first so grid edits that haven't reached se
                        // yet are written.
                        se=lpDt.updateSimulationEntity(se);
                        se.ErrorMessage=vsw.saveVswfile(se, saveFileDialog.FileName);
                        if (se.ErrorMessage != null)
                        {
                            MessageBox.Show(this, se.ErrorMessage, "Error Occurred", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return;
                        }
                        se.SavedFile = true;

                        // The new path is taken over only after the write succeeds, so after a
                        // failed Save As the project keeps saving to its old file.
                        se.VswFilename=saveFileDialog.FileName;
                        this.Text = "Lanrolor " + se.VswFilename;
                        break;
                }
           
        }

        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Cancel, a cancelled file dialog or a failed save in the prompt all leave SavedFile
            // false, and the return below then keeps the current project.
            savefileDialog();
            if (!se.SavedFile) return;
            // Starts from the defaults of a fresh SimulationEntity; the boxes below are filled
            // from it.
            se = new SimulationEntity();
            projNameTextBox.Text = se.ProjectName;
            twtFiletextBox.Text = se.InputFileTWT;
            nrLayersTextBox.Text = Convert.ToString(se.NrLayers);
            // As in open, the map layer defaults to the last layer.
            se.MapLayernr = se.NrLayers;
            mapTypeComboBox.SelectedIndex = se.MapType-1;
            griddingTypeCB.SelectedIndex = 0;
            resultFolderTextBox.Text = "";
            se.TempFolderpath = Path.GetTempPath();
            se.GridTWTdevinseconds = false;
            gridTWTdevBox.Checked = se.GridTWTdevinseconds;
            xSelTextBox.Text = "0.0";
            ySelTextBox.Text = "0.0";
            xTextBox.Text = "";
            yTextBox.Text = "";
            simulnr_textBox.Text = se.SimulNr.ToString();
            rangeTextBox.Text = "2000";
            se.Kb2dRange = 2000;
            wellLayerFileTextBox.Text = "";
            // The table is refilled from the new entity. setLayerComboboxes then rebuilds the
            // layer combos. setComboButtonCellTexts puts every row on the VEL_SELECT placeholder
            // and writes the button captions.
            lpDt.Clear();
            lpDt.fillLayerparamsDataTable(se);
            setLayerComboboxes();
            setComboButtonCellTexts();
            // The 1-based SimulOption maps to a 0-based combo index.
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
            // Unlike open, New also enables joinGridsButton but leaves it hidden.
            this.Text = "Lanrolor New file";
            // Set after the text boxes are filled, so a new project always counts as unsaved and
            // closing or opening prompts first.
            se.SavedFile = false;
            se.GridsJoined = false;
            se.SingleSelected = false;
            // Makes the first Save ask for a path.
            se.NewFile = true;
        }

        private void nrLayerstextBox1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void selectTWTbutton_Click(object sender, EventArgs e)
        {
            // The dialog lists .twt files first and can switch to all files.
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "TWT file (.twt)|*.twt|All files (*.*)|*.*";
            openFileDialog.FilterIndex = 1;
            DialogResult result = openFileDialog.ShowDialog();
            switch (result)
            {
                case DialogResult.Cancel:
                   break;
                default:
                    // The entity and the box are both updated; the box's TextChanged handler then
                    // sets the same values again.
                    se.InputFileTWT = openFileDialog.FileName;
                    se.SavedFile = false;
                    twtFiletextBox.Text = openFileDialog.FileName;
                    break;
            }
        }

        private void gridTWTdevBox_CheckedChanged(object sender, EventArgs e)
        {
            // This flag doesn't mark the project unsaved; open and New reset it to false.
            se.GridTWTdevinseconds = gridTWTdevBox.Checked;
        }

        private void twtFiletextBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Opens the TWT file named in the box in a text editor; Start reports failure by
            // returning false.
            CommandLineProcess cmd = new CommandLineProcess();
            cmd.Command = "C:\\Program Files\\Windows NT\\Accessories\\wordpad.exe";
            cmd.Arguments = twtFiletextBox.Text.ToString();
            bool check = cmd.Start();
            if (!check)
            {
                MessageBox.Show("Could not open file " + se.RepFile + " \nContact Support");
            }
        }

        /// <summary>
        /// Prepares the unbound cells after a table refill: row height 20, the type combo set to
        /// alVtypes[0] (the VEL_SELECT placeholder), and captions on the four grid-file buttons.
        /// </summary>
        private void setComboButtonCellTexts()
        {
            for (int i = 0; i < lpDgv.Rows.Count; i++)
            {
                // The inserted columns aren't part of lpDt, so their values are lost whenever rows
                // are rebuilt and must be written again.
                lpDgv.Rows[i].Height = 20;
                ((DataGridViewComboBoxCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_VSELCOMBO]).Value = alVtypes[0];
                ((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_TWTBUT]).Value = Constants.TWTBUTTONTEXT;
                ((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_VBUT]).Value = Constants.VBUTTONTEXT;
                ((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_VDEVBUT]).Value = Constants.VDEVBUTTONTEXT;
                ((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_TWTDEVBUT]).Value = Constants.TWTDEVBUTTONTEXT;
            }
        }


        /// <summary>
        /// Refills the layer combo boxes of the Simulation and Well data tabs from the layer table:
        /// the layer name where one is given, else the layer number.
        /// </summary>
        private void setLayerComboboxes()
        {
            // The three combos get the same list, in row order, so an item's index equals its
            // layer's row index.
            ComboBox[] combos = { maplayCb, maplayerwell_ComboBox, well_tied_layer_comboboxb };
            foreach (ComboBox combo in combos)
            {
                combo.Items.Clear();
                for (int ic = 0; ic < lpDt.Rows.Count; ic++)
                {
                    string name = Convert.ToString(lpDt.Rows[ic]["Layername"]);
                    // For example, layer names "" and "Top" give the items "1" and "Top".
                    combo.Items.Add(name == "" ? (ic + 1).ToString() : name);
                }
                // Selects the last layer; with an empty table the index is -1, which leaves no
                // selection.
                combo.SelectedIndex = lpDt.Rows.Count - 1;
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Closing runs FormMain_FormClosing, which holds the unsaved-changes prompt.
            this.Close();
        }



        
        /// <summary>
        /// Asks whether to save unsaved work and saves it. Callers read se.SavedFile afterwards:
        /// true means they may go on, false means the user cancelled or the save failed.
        /// </summary>
        private void savefileDialog()
        {

            // Nothing unsaved, so there is nothing to ask.
            if (se.SavedFile == true)
            {
                return;
            }

            DialogResult saveResult;
            saveResult = MessageBox.Show(this, "File not Saved, do you want to Save?",
                                       "Warning",
                                       MessageBoxButtons.YesNoCancel,
                                       MessageBoxIcon.Warning);

            switch (saveResult)
            {
                case DialogResult.Yes:
                    // A project without a path needs a file dialog first.
                    if (se.NewFile == true)
                    {
                        SaveFileDialog sfdiag = new SaveFileDialog();
                        sfdiag.Filter = "Lanrolor project files|*.vsw";
                        sfdiag.FilterIndex = 1;

                        DialogResult result=sfdiag.ShowDialog();
                        VswFile sVswFile = new VswFile();
                        
                        // A cancelled file dialog leaves SavedFile false, which makes the caller
                        // abort.
                        if (result != DialogResult.Cancel)
                        {
                            // The table is copied into se before writing, as in the other save
                            // paths.
                            se = lpDt.updateSimulationEntity(se);
                            se.ErrorMessage = sVswFile.saveVswfile(se, sfdiag.FileName);
                            if (se.ErrorMessage != null)
                            {
                                MessageBox.Show(this, se.ErrorMessage, "Error Occurred", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                // After a failed save SavedFile stays false, so the caller keeps
                                // the current project.
                                return;
                            }
                            se.SavedFile = true;
                            // The path is recorded only after a successful write; NewFile is left
                            // unchanged here.
                            se.VswFilename = sfdiag.FileName;
                        }
                    }
                    else
                    {
                        // A project with a path is written back to the same file without asking.
                        se = lpDt.updateSimulationEntity(se);
                        VswFile sVswFile = new VswFile();
                        se.ErrorMessage = sVswFile.saveVswfile(se, se.VswFilename);
                        if (se.ErrorMessage != null)
                        {
                            MessageBox.Show(this, se.ErrorMessage, "Error Occurred", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return;
                        }
                        se.SavedFile = true;
                    }
                    break;
                // No marks the project as saved, so the prompt is not shown again for the same
                // changes; Cancel leaves them unsaved.
                case DialogResult.No:
                    se.SavedFile = true;
                    break;
                case DialogResult.Cancel:
                    break;
            }



        }

        private void rEPFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The report path is built from the result folder and the project name: folder "out"
            // and project "p1" give out\p1.REP. It is stored in se.RepFile before the file is
            // opened.
            se.RepFile = se.ResultFolderpath + "\\" + se.ProjectName + ".REP";
            twComps.CommandLineProcess sCommand = new twComps.CommandLineProcess();
            // The report is opened in a text editor; Start returns false when the process can't be
            // started.
            sCommand.Command = "notepad";
            sCommand.Arguments = se.RepFile;
            bool ok=sCommand.Start();
            if (ok == false)
            {
                MessageBox.Show("Could not open Report file " + se.RepFile + " \nContact Support");
            }
        }

        private void singleREPFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            twComps.CommandLineProcess sCommand = new twComps.CommandLineProcess();
            sCommand.Command = "notepad";
            // The single-simulation report path is taken as se already holds it; nothing here
            // builds it.
            sCommand.Arguments = se.SingleRepFile;
            bool ok = sCommand.Start();
            if (ok == false)
            {
                MessageBox.Show("Could not open Single Simulation Report file " + se.SingleRepFile + " \nContact Support");
            }
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            // The button and the menu item share one save path.
            saveToolStripMenuItem_Click(sender, e);
        }

        private void exitButton_Click(object sender, EventArgs e)
        {
            exitToolStripMenuItem_Click(sender, e);
        }

        private void gridCalculatorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The calculator opens without blocking and receives the current entity together with
            // the false argument.
            frmMapCalculator calc = new frmMapCalculator(false,se);
            calc.Show();
        }

        private void controlPointCalculatorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens without blocking and without the project.
            frmControlPointsCalculator calc = new frmControlPointsCalculator();
            calc.Show();
        }

        // Closing validates what Validate() does (on .NET the box being edited), not every box as
        // on Mono: the gridding boxes stay empty until a grid is defined.
        public override bool ValidateChildren() { return Validate(); }

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            
            // Closing goes through the prompt only while changes are unsaved.
            if (se.SavedFile == false)
            {
                DialogResult saveResult;
                saveResult = MessageBox.Show(this, "File not Saved, do you want to Save?",
                                           "Warning",
                                           MessageBoxButtons.YesNoCancel,
                                           MessageBoxIcon.Warning);

                switch (saveResult)
                {
                    case DialogResult.Yes:
                        // As in savefileDialog, a project without a path needs a file dialog
                        // first.
                        if (se.NewFile == true)
                        {
                            SaveFileDialog sfdiag = new SaveFileDialog();
                            sfdiag.Filter = "Lanrolor project files|*.vsw";
                            sfdiag.FilterIndex = 1;

                            DialogResult result=sfdiag.ShowDialog();
                            VswFile sVswFile = new VswFile();
                            
                            if (result != DialogResult.Cancel)
                            {
                                se = lpDt.updateSimulationEntity(se);
                                se.ErrorMessage = sVswFile.saveVswfile(se, sfdiag.FileName);
                                if (se.ErrorMessage != null)
                                {
                                    MessageBox.Show(this, se.ErrorMessage, "Error Occurred", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                    // A failed save keeps the window open, so the changes aren't
                                    // lost.
                                    e.Cancel = true;
                                    break;
                                }
                                se.SavedFile = true;
                                // The path is recorded only after a successful write.
                                se.VswFilename = sfdiag.FileName;
                            }
                            else
                            {
                                // Cancelling the file dialog also cancels closing.
                                e.Cancel = true;
                            }
                        }
                        else
                        {
                            se = lpDt.updateSimulationEntity(se);
                            VswFile sVswFile = new VswFile();
                            se.ErrorMessage = sVswFile.saveVswfile(se, se.VswFilename);
                            if (se.ErrorMessage != null)
                            {
                                MessageBox.Show(this, se.ErrorMessage, "Error Occurred", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                e.Cancel = true;
                                break;
                            }
                            se.SavedFile = true;
                        }
                        break;
                    case DialogResult.No:
                        // No closes the window without saving.
                        se.SavedFile = true;
                        break;
                    case DialogResult.Cancel:
                        // Cancel keeps the window and the project open.
                        e.Cancel = true;
                        break;
                }

            }

        }

        private void aboutToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            AboutBox1 aboutbox1 = new AboutBox1();
            // Opens without blocking the main window.
            aboutbox1.Show();
        }

        private void onLineDocumentationToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the user instructions in a browser. When the program can't be started,
                // Process.Start throws and the second browser is tried.
                System.Diagnostics.Process.Start("chrome.exe", "www.userdocs.example/downloads/Lanrolor_User_Instructions_121.pdf");
            }
            catch (Exception ex1)
            {
                try
                {
                    System.Diagnostics.Process.Start("iexplore.exe", "www.userdocs.example/downloads/Lanrolor_User_Instructions_121.pdf");
                }
                catch (Exception ex2)
                {
                // Shown only when neither browser could be started; it gives the user the
                // document's location.
                MessageBox.Show("Need Chrome or Internet Explorer to view documentation this way \navailable as www.userdocs.example/downloads/Lanrolor_User_Instructions_121.pdf or in C:\\data\\Lanrolor\\docs");
                }

            }
        }



        private void projNameTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Setting Handled swallows the key, so spaces and backslashes never reach the box.
            e.Handled = (e.KeyChar == ' ' || e.KeyChar == '\\');
            if (e.Handled)
            {
                MessageBox.Show("Spaces or Backslashes are not allowed");
            }
        }

        private void projNameTextBox_Validated(object sender, EventArgs e)
        {
            // The name is copied again when the box loses focus after validation.
            se.ProjectName = projNameTextBox.Text;
            if (fileOpening == false) { se.SavedFile = false; }

        }




        private void resultFolderButton_Click(object sender, EventArgs e)
        {
            // Only a confirmed folder choice changes the box and se.ResultFolderpath.
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            DialogResult result=dlg.ShowDialog();
            if (result != DialogResult.Cancel)
            {
                resultFolderTextBox.Text = dlg.SelectedPath;
                se.ResultFolderpath = dlg.SelectedPath;
            }
            
        }

        
        private void bu_gen_moreinfo_Click(object sender, EventArgs e)
        {
            // Each click toggles the info label, and the button caption names the action the next
            // click will perform.
            if (lb_gen_moreinfo.Visible == false)
            {
                lb_gen_moreinfo.Visible = true;
                bu_gen_moreinfo.Text = "Hide Info";
            }
            else
            {
                lb_gen_moreinfo.Visible = false;
                bu_gen_moreinfo.Text = "Info";
            }
        }

        private void setuplpDgv()
        {
            // Binding makes the columns of lpDt the grid's first columns; the unbound columns are
            // inserted among them below.
            lpDgv.DataSource = lpDt; //this binds the dgv to the datatable

            // The add order gives the V0vintOption values: 0 placeholder, 1 VINT, 2 VINT grid, 3
            // V0K, 4 V0 grid K, 5 linear regression.
            alVtypes.Add(Constants.VEL_SELECT);
            alVtypes.Add(Constants.VEL_VINT);
            alVtypes.Add(Constants.VEL_VINT_GRID);
            alVtypes.Add(Constants.VEL_V0K);
            alVtypes.Add(Constants.VEL_V0_GRID_K);
            alVtypes.Add(Constants.VEL_LINREG);

            // add the button cols 
            DataGridViewButtonColumn btnCol1 = new DataGridViewButtonColumn();
            // Each insert position counts the columns already inserted. The five extra columns end
            // at display positions 2, 5, 6, 10 and 13, and the header code below addresses the
            // columns from 0 through 16.
            lpDgv.Columns.Insert(2, btnCol1);
            DataGridViewButtonColumn btnCol2 = new DataGridViewButtonColumn();
            lpDgv.Columns.Insert(5, btnCol2);
            // The combo offers the same captions as alVtypes, so a selected caption can be matched
            // back to its index.
            DataGridViewComboBoxColumn cmbCol = new DataGridViewComboBoxColumn();
            
            for (int i = 0; i < alVtypes.Count;i++)
            {
                cmbCol.Items.Add(alVtypes[i]);
            }

            lpDgv.Columns.Insert(6, cmbCol);
            // This column uses DataGridViewDisableButtonColumn because lpDgv_CellValueChanged
            // enables or disables the grid-V button per row, depending on the velocity type.
            DataGridViewDisableButtonColumn btnCol3 = new DataGridViewDisableButtonColumn();
            lpDgv.Columns.Insert(10, btnCol3);
            DataGridViewButtonColumn btnCol4 = new DataGridViewButtonColumn();
            lpDgv.Columns.Insert(13, btnCol4);


            // No row headers and no blank new row, so rows are added only through the add-layer
            // buttons, which keep NrLayers and se in step.
            lpDgv.RowHeadersVisible = false;
            lpDgv.AllowUserToAddRows = false;

            // Column 0 holds the layer number; it is read-only because deleteLayerButton_Click
            // renumbers it.
            lpDgv.Columns[0].Width = 30;
            lpDgv.Columns[0].ReadOnly = true;
            lpDgv.Columns[0].HeaderText = "";

            lpDgv.Columns[1].Width = 75;
            lpDgv.Columns[1].HeaderText = "Grid TWT(ms)";

            lpDgv.Columns[3].Width = 45;
            lpDgv.Columns[3].HeaderText = "σTWT (ms)";

            lpDgv.Columns[4].Width = 75;
            lpDgv.Columns[4].HeaderText="Grid σTWT";

            lpDgv.Columns[6].Width = 110;
            lpDgv.Columns[6].HeaderText = "V Type";

            lpDgv.Columns[7].Width = 45;
            lpDgv.Columns[7].HeaderText = "K(1/s) G(m)";

            lpDgv.Columns[8].Width = 60;
            lpDgv.Columns[8].HeaderText = "V(m/s) F(m/s)";

            lpDgv.Columns[9].Width = 75;
            lpDgv.Columns[9].HeaderText = "Grid V";

            lpDgv.Columns[11].Width = 65;
            lpDgv.Columns[11].HeaderText = "σV(m/s) σF(m/s)";

            lpDgv.Columns[12].Width = 75;
            lpDgv.Columns[12].HeaderText = "Grid σV";

            lpDgv.Columns[2].Width = 100;
            lpDgv.Columns[2].HeaderText = "";
            lpDgv.Columns[2].ToolTipText = "Select grid (xyz file)";

            lpDgv.Columns[5].Width = 110;
            lpDgv.Columns[5].HeaderText = "";

            lpDgv.Columns[10].Width = 80;
            lpDgv.Columns[10].HeaderText = "";

            lpDgv.Columns[13].Width = 90;
            lpDgv.Columns[13].HeaderText = "";

            lpDgv.Columns[14].Width = 45;
            lpDgv.Columns[14].HeaderText = "DepVel    (%)"; 

            lpDgv.Columns[15].Width = 45;
            lpDgv.Columns[15].HeaderText = "DepV0k    (%)"; 

            lpDgv.Columns[16].Width = 100;
            lpDgv.Columns[16].HeaderText = "Layername"; 

            // The DepVel and DepV0k columns are set up but hidden.
            lpDgv.Columns[15].Visible = false;
            lpDgv.Columns[14].Visible = false;

            
            lpDgv.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            
            // Sorting is turned off on every column, so the row order always matches the layer
            // order and the indexes into se.AlLayerParams.
            for (int j = 0; j < lpDgv.Columns.Count; j++)
            {
                lpDgv.Columns[j].SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            // The cell indexes (Constants.CELL_COL_*) count the five inserted columns first.
            BoundGridColumns.PutInsertedFirst(lpDgv, btnCol1, btnCol2, cmbCol, btnCol3, btnCol4);
        }


        // The event handler for the CellValidating event
        private void lpDgv_CellValidating(object sender,
        DataGridViewCellValidatingEventArgs e)
        {


            // Clear the row error in case the user presses ESC.   
            lpDgv.Rows[e.RowIndex].ErrorText = String.Empty;


            // Rows can't be added by hand, so this mostly guards a row the grid itself reports as
            // new.
            if (lpDgv.Rows[e.RowIndex].IsNewRow) { return; }
        
            double tmpdbl;
            // The σTWT value must parse as a number that is zero or greater. Cancel keeps the
            // focus in the cell until the value is corrected.
            if (e.ColumnIndex == Constants.CELL_COL_TWTDEV)
            {
                if (!double.TryParse(e.FormattedValue.ToString(), out tmpdbl) || tmpdbl < 0)
                {
                    e.Cancel = true;
                    MessageBox.Show("Parameter "+e.ColumnIndex.ToString()+" must be numeric");
                    lpDgv.Rows[e.RowIndex].ErrorText = "the value must be a number";
                }
            }

            // K may be any number, negative ones included.
            if (e.ColumnIndex == Constants.CELL_COL_K)
            {
                if (!double.TryParse(e.FormattedValue.ToString(), out tmpdbl))
                {
                    e.Cancel = true;
                    MessageBox.Show("Parameter " + e.ColumnIndex.ToString() + " must be numeric");
                    lpDgv.Rows[e.RowIndex].ErrorText = "the value must be a number";
                }
            }

            int tmpInt;
            // V and σV must be whole numbers of zero or more; for example, "1500.5" and "-3" are
            // both rejected.
            if (e.ColumnIndex == Constants.CELL_COL_V || e.ColumnIndex == Constants.CELL_COL_VDEV)
            {
                if (!int.TryParse(e.FormattedValue.ToString(), out tmpInt) || tmpInt < 0)
                {
                    e.Cancel = true;
                    MessageBox.Show("Parameter " + e.ColumnIndex.ToString() + " must be integer");
                    lpDgv.Rows[e.RowIndex].ErrorText = "the value must be a integer";
                }
            }

            // The dependency percentages must be integers, but negative values pass.
            if (e.ColumnIndex == Constants.CELL_COL_DEPV0K || e.ColumnIndex == Constants.CELL_COL_DEPVEL)
            {
                if (!int.TryParse(e.FormattedValue.ToString(), out tmpInt))
                {
                    e.Cancel = true;
                    MessageBox.Show("Parameter " + e.ColumnIndex.ToString() + " must be integer");
                    lpDgv.Rows[e.RowIndex].ErrorText = "the value must be a integer";
                }
            }


            // Validate velocity type selection and set the velocity type option accordingly
            if (e.ColumnIndex == Constants.CELL_COL_VSELCOMBO)
            {
                // The VEL_SELECT placeholder can't be left in place, so a row stays in edit until
                // a real type is chosen.
                if (e.FormattedValue.ToString() == Constants.VEL_SELECT)
                {
                    e.Cancel = true;
                    MessageBox.Show("Please Select Velocity type");
                }
                else
                {
                    // The chosen caption is matched to its index in alVtypes. Choosing VEL_V0K,
                    // for example, stores 3 in the layer whose index equals the row index.
                    for (int i = 0;i < alVtypes.Count; i++)
                    {
                        if (alVtypes[i].Equals(e.FormattedValue.ToString()))
                        {
                            ((LayerparamsEntity)se.AlLayerParams[e.RowIndex]).V0vintOption=i;
                        }
                    }
                }   
            }

            // when the velocities change we need to recompute the joined grids 
            if (e.ColumnIndex == Constants.CELL_COL_TWTFILE || e.ColumnIndex == Constants.CELL_COL_TWTDEVFILE || e.ColumnIndex==Constants.CELL_COL_VFILE || e.ColumnIndex==Constants.CELL_COL_VDEVFILE)
            {
                // A changed grid file makes earlier joined grids out of date, so they must be
                // joined again.
                se.GridsJoined = false;
            }

            
        }

        private void lpDgv_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // Every validated cell counts as an unsaved change unless fileOpening is set.
            if (fileOpening == false) { se.SavedFile = false; }
            // The edited cell is handled first, and the entity is rebuilt from lpDt only
            // afterwards.
            BoundGridColumns.CommitEditedCell(lpDgv, e);
            // se is rebuilt from the table after every cell, so it never lags behind the grid.
            se = lpDt.updateSimulationEntity(se);

            // apply update of layer names (col name 16))
            if (e.ColumnIndex == Constants.CELL_COL_LAYERNAME)
            {
                // A renamed layer must show its new name in the three layer combos.
                setLayerComboboxes();
            }
        }

        private void lpDgv_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // if the vtype combo in one of the rows is selected we update the layerparamsentity V0vintOption correspondigly
            // and check the combo to determine which cells to grey out
            if (e.RowIndex > -1 && e.ColumnIndex == Constants.CELL_COL_VSELCOMBO)
            {
                DataGridViewComboBoxCell tmpc;
                tmpc = (DataGridViewComboBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_VSELCOMBO];
                
                for (int i = 0; i < alVtypes.Count; i++)
                {
                    // The layer's V0vintOption follows the new caption; the VEL_SELECT placeholder
                    // matches index 0.
                    if (alVtypes[i].Equals(tmpc.Value.ToString()))
                    {
                        ((LayerparamsEntity)se.AlLayerParams[e.RowIndex]).V0vintOption = i;
                    }
                }
                
                // set entries for style for the velocity modeling option
                if (Constants.VEL_VINT.Equals(tmpc.Value.ToString()))
                {
                    ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_VFILE]).Value = "";
                    ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_VFILE]).ReadOnly = true;
                    ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_K]).Value = "0";
                    ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_K]).ReadOnly = true;
                    ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_V]).ReadOnly = false;
                    ((DataGridViewDisableButtonCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_VBUT]).Enabled = false;
                    // VINT keeps only the V value: the grid file is cleared, K is fixed at 0 and
                    // the grid-V button is disabled. Invalidate redraws so the disabled look
                    // shows.
                    lpDgv.Invalidate();
                }
                else if (Constants.VEL_VINT_GRID.Equals(tmpc.Value.ToString()))
                {
                    ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_VFILE]).ReadOnly = false;
                    ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_K]).Value = "0";
                    ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_K]).ReadOnly = true;
                    ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_V]).Value = "0";
                    ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_V]).ReadOnly = true;
                    ((DataGridViewDisableButtonCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_VBUT]).Enabled = true;
                    // VINT grid takes velocity from a file: the file cell and its button become
                    // usable, and K and V are fixed at 0.
                    lpDgv.Invalidate();
                }
                else if (Constants.VEL_V0K.Equals(tmpc.Value.ToString())  || Constants.VEL_LINREG.Equals(tmpc.Value.ToString()))
                {
                    ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_VFILE]).Value ="";
                    ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_VFILE]).ReadOnly = true;
                    ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_K]).ReadOnly = false;
                    ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_V]).ReadOnly = false;
                    ((DataGridViewDisableButtonCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_VBUT]).Enabled = false;
                    // V0K and linear regression take K and V from the table; no grid file is used.
                    lpDgv.Invalidate();
                }
                else if (Constants.VEL_V0_GRID_K.Equals(tmpc.Value.ToString()))
                {
                    ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_VFILE]).ReadOnly = false;
                    ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_K]).ReadOnly = false;
                    ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_V]).Value = "0";
                    ((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_V]).ReadOnly = true;
                    ((DataGridViewDisableButtonCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_VBUT]).Enabled = true;
                    // V0 grid K reads V0 from a file and K from the table, so V is fixed at 0. The
                    // placeholder caption matches no branch and leaves the cell states as they
                    // were.
                    lpDgv.Invalidate();
                }

            }

        }

        private void lpDgv_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {

            // A combo change would normally be committed only when the cell is left; committing it
            // at once makes CellValueChanged apply the type as soon as it is picked.
            if (lpDgv.IsCurrentCellDirty && lpDgv.CurrentCell.ColumnIndex ==Constants.CELL_COL_VSELCOMBO )
            {
                lpDgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void lpDgv_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // cell are text fileds, one can open them for inspection
            if (e.RowIndex > -1 && (e.ColumnIndex == Constants.CELL_COL_TWTFILE || e.ColumnIndex == Constants.CELL_COL_TWTDEVFILE || e.ColumnIndex == Constants.CELL_COL_VFILE || e.ColumnIndex == Constants.CELL_COL_VDEVFILE))
            {
                // Double-clicking a grid-file cell opens the path it holds in a text editor.
                twComps.CommandLineProcess sCommand = new twComps.CommandLineProcess();
                sCommand.Command = "notepad.exe";
                sCommand.Arguments = (string)lpDgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                bool ok = sCommand.Start();
                if (ok == false)
                {
                MessageBox.Show("Could not open file "+ lpDgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value+" \nContact Support");
 
                 }
                
            }
        }

        /// <summary>
        /// Inserts a layer above the selected row. A cell must be selected, since SelectedCells[0]
        /// is read.
        /// </summary>
        private void addLayerAboveButton_Click(object sender, EventArgs e)
        {
            // Ten layers is the upper limit.
            if (lpDt.Rows.Count == 10) { MessageBox.Show("Nr.Layers can't be > 10"); return; }

            // get rowindex sel
            int rowindexsel=lpDgv.SelectedCells[0].RowIndex;
            // create a new row
            BoundGridColumns.KeepInsertedCellsWithRows(lpDgv, rowindexsel, () => lpDt.insertRow(rowindexsel));
            // The new row takes the selected index and pushes the selected row down; its unbound
            // cells start empty, so the placeholder and captions are written here.
            lpDgv.Rows[rowindexsel].Height = 20;
            
            ((DataGridViewComboBoxCell)lpDgv.Rows[rowindexsel].Cells[Constants.CELL_COL_VSELCOMBO]).Value = alVtypes[0];
            ((DataGridViewButtonCell)lpDgv.Rows[rowindexsel].Cells[Constants.CELL_COL_TWTBUT]).Value = Constants.TWTBUTTONTEXT;
            ((DataGridViewButtonCell)lpDgv.Rows[rowindexsel].Cells[Constants.CELL_COL_VBUT]).Value = Constants.VBUTTONTEXT;
            ((DataGridViewButtonCell)lpDgv.Rows[rowindexsel].Cells[Constants.CELL_COL_VDEVBUT]).Value = Constants.VDEVBUTTONTEXT;
            ((DataGridViewButtonCell)lpDgv.Rows[rowindexsel].Cells[Constants.CELL_COL_TWTDEVBUT]).Value = Constants.TWTDEVBUTTONTEXT;

            // NrLayers is kept separately from the row count and must follow every insert.
            se.NrLayers += 1;
            nrLayersTextBox.Text = Convert.ToString(se.NrLayers);
            se.SavedFile = false;
            // The entity is rebuilt before the loop below, which needs AlLayerParams to have one
            // entry per row.
            se = lpDt.updateSimulationEntity(se);

            setLayerComboboxes();
            // Each layer's V0vintOption is set again from its row's combo caption, because rows
            // shifted. For example, inserting above row 1 of 3 makes the new row 1 (option 0) and
            // moves the old rows 1 and 2 to 2 and 3.
            for (int i = 0; i < lpDgv.RowCount; i++)
            {
                for (int j = 0; j < alVtypes.Count; j++)
                {
                    if (alVtypes[j].Equals(lpDgv.Rows[i].Cells[Constants.CELL_COL_VSELCOMBO].FormattedValue))
                    {
                        ((LayerparamsEntity)se.AlLayerParams[i]).V0vintOption = j;
                    }
                }
            }

        }
          
        /// <summary>
        /// Same as insert-above, but the new row goes after the selected one.
        /// </summary>
        private void addLayerBelowButton_Click(object sender, EventArgs e)
        {
            if (lpDt.Rows.Count == 10) { MessageBox.Show("Nr.Layers can't be > 10"); return; }

            // get rowindex sel
            int rowindexsel = lpDgv.SelectedCells[0].RowIndex+1;
            // create a new row
            BoundGridColumns.KeepInsertedCellsWithRows(lpDgv, rowindexsel, () => lpDt.insertRow(rowindexsel));
            lpDgv.Rows[rowindexsel].Height = 20;
           
            ((DataGridViewComboBoxCell)lpDgv.Rows[rowindexsel].Cells[Constants.CELL_COL_VSELCOMBO]).Value = alVtypes[0];
            ((DataGridViewButtonCell)lpDgv.Rows[rowindexsel].Cells[Constants.CELL_COL_TWTBUT]).Value = Constants.TWTBUTTONTEXT;
            ((DataGridViewButtonCell)lpDgv.Rows[rowindexsel].Cells[Constants.CELL_COL_VBUT]).Value = Constants.VBUTTONTEXT;
            ((DataGridViewButtonCell)lpDgv.Rows[rowindexsel].Cells[Constants.CELL_COL_VDEVBUT]).Value = Constants.VDEVBUTTONTEXT;
            ((DataGridViewButtonCell)lpDgv.Rows[rowindexsel].Cells[Constants.CELL_COL_TWTDEVBUT]).Value = Constants.TWTDEVBUTTONTEXT;

            se.NrLayers += 1;
            nrLayersTextBox.Text = Convert.ToString(se.NrLayers);
            se.SavedFile = false;
            se = lpDt.updateSimulationEntity(se);

            setLayerComboboxes();
            for (int i = 0; i < lpDgv.RowCount; i++)
            {
                for (int j = 0; j < alVtypes.Count; j++)
                {
                    if (alVtypes[j].Equals(lpDgv.Rows[i].Cells[Constants.CELL_COL_VSELCOMBO].FormattedValue))
                    {
                        ((LayerparamsEntity)se.AlLayerParams[i]).V0vintOption = j;
                    }
                }
            }

        }

        private void deleteLayerButton_Click(object sender, EventArgs e)
        {
            // A project keeps at least two layers.
            if (lpDt.Rows.Count == 2) { MessageBox.Show("Nr.Layers can't be < 2"); return; }

            // get rowindex sel
            int rowindexsel = lpDgv.SelectedCells[0].RowIndex;
            // remove a rows
            BoundGridColumns.KeepInsertedCellsWithRows(lpDgv, rowindexsel, () => lpDt.Rows.RemoveAt(rowindexsel));

            // NrLayers follows the removed row.
            se.NrLayers -= 1;
            nrLayersTextBox.Text = Convert.ToString(se.NrLayers);
            setLayerComboboxes();
            se.SavedFile = false;
            se = lpDt.updateSimulationEntity(se);
            // Layer numbers in column 0 are rewritten to run from 1. For example, deleting layer 2
            // of 4 turns 1,3,4 into 1,2,3.
            for (int i = 0; i < lpDt.Rows.Count;i++)
                {
                    lpDt.Rows[i][0] = i + 1;
                }
            // As after an insert, each remaining layer takes its velocity option from its row's
            // combo caption, because the rows below the deleted one moved up.
            for (int i = 0; i < lpDgv.RowCount; i++)
            {
                for (int j = 0; j < alVtypes.Count; j++)
                {
                    if (alVtypes[j].Equals(lpDgv.Rows[i].Cells[Constants.CELL_COL_VSELCOMBO].FormattedValue))
                    {
                        ((LayerparamsEntity)se.AlLayerParams[i]).V0vintOption = j;
                    }
                }

            }
        }


        private void lpDgv_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only the four grid-file buttons of real rows open a file dialog.
            if (e.RowIndex > -1 && (e.ColumnIndex == Constants.CELL_COL_TWTBUT || e.ColumnIndex == Constants.CELL_COL_TWTDEVBUT || e.ColumnIndex==Constants.CELL_COL_VBUT || e.ColumnIndex ==Constants.CELL_COL_VDEVBUT))
            {
               
                // Open a file dialog
                OpenFileDialog dlg = new OpenFileDialog();
                // tmpInd is a column index in lpDt, not in the grid. The grid indexes also count
                // the inserted columns, so the two numbering schemes differ.
                int tmpInd = 0;

                switch (e.ColumnIndex)
                {
                    case Constants.CELL_COL_TWTBUT:
                        dlg.Filter = "Grid TWT files|*.twt|All files|*.*";
                        tmpInd = Constants.LPDT_COL_TWTFILE;
                        break;
                    case Constants.CELL_COL_TWTDEVBUT:
                        dlg.Filter = "Grid TWTdev files|*.twtdev|All files|*.*";
                        tmpInd = Constants.LPDT_COL_TWTDEVFILE;
                        break;
                    // For example, the Grid V button filters for .vvn files and writes into the
                    // table's V file column.
                    case Constants.CELL_COL_VBUT:
                        dlg.Filter = "Grid VVN files|*.vvn|All files|*.*";
                        tmpInd = Constants.LPDT_COL_VFILE;
                        break;
                    case Constants.CELL_COL_VDEVBUT:
                        dlg.Filter = "Grid VVNdev files|*.vvndev|All files|*.*";
                        tmpInd = Constants.LPDT_COL_VDEVFILE;
                        break;
                }

                DialogResult result = dlg.ShowDialog();
                if (result != DialogResult.Cancel)
                {
                    // The path is written into the bound table rather than the cell, and the grid
                    // shows it after Refresh.
                    lpDt.Rows[e.RowIndex][tmpInd] = dlg.FileName;
                    se.SavedFile = false;
                    // A new grid file invalidates any joined grids.
                    se.GridsJoined = false;
                    se = lpDt.updateSimulationEntity(se);
                    lpDgv.Refresh();
                    
                }

            }

        }

        /// <summary>
        /// Each time the tab paints, the unbound cells are rewritten from se: the type combo from
        /// V0vintOption, plus the button captions and tooltips. AlLayerParams needs an entry for
        /// every row.
        /// </summary>
        private void tabPage2_Paint(object sender, PaintEventArgs e)
        {
            for (int i = 0; i < lpDgv.Rows.Count; i++)
            {
                ((DataGridViewComboBoxCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_VSELCOMBO]).Value = alVtypes[((LayerparamsEntity)se.AlLayerParams[i]).V0vintOption];
                ((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_TWTBUT]).Value = Constants.TWTBUTTONTEXT;
                ((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_VBUT]).Value = Constants.VBUTTONTEXT;
                ((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_VDEVBUT]).Value = Constants.VDEVBUTTONTEXT;
                ((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_TWTDEVBUT]).Value = Constants.TWTDEVBUTTONTEXT;
            }

            for (int i = 0; i < lpDgv.Rows.Count; i++)
            {
                ((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_TWTBUT]).ToolTipText = "Get grid (xyz file)";
                ((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_TWTDEVBUT]).ToolTipText = "Get grid (xyz file)";
                ((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_VBUT]).ToolTipText = "Get grid (xyz file)";
                ((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_VDEVBUT]).ToolTipText = "Get grid (xyz file)";
            }
            
            
        }

        private void simulOptionBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo index is 0-based and SimulOption is 1-based, the inverse of the
            // SelectedIndex assignments in open and New.
            se.SimulOption = simulOptionBox.SelectedIndex + 1;
        }

        private void simulnr_textBox_Validating(object sender, CancelEventArgs e)
        {

            int tmpInt;
            // The number of realisations must be a whole number from 2 to 2000; "1" or "abc"
            // cancels, which keeps the focus in the box.
            if (!int.TryParse(simulnr_textBox.Text, out tmpInt) || tmpInt < 2 || tmpInt > 2000)
            {
                e.Cancel = true;
                MessageBox.Show("Number of Realisations must be between 2 and 2000");
                return;
            }

            // se changes only when the value is valid.
            se.SimulNr = tmpInt;
            return;
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            System.Threading.Thread.Sleep(1000);       
            // Perform a time consuming operation and report progress.
            
            System.IO.FileInfo fInfo = new FileInfo(se.SdzFile);
            // Estimated bytes per output point: 20 plus 8 per layer plus 1. With 3 layers that is
            // 20+24+1 = 45.
            double nrbytesperpoint = 20+se.NrLayers*8+1;//assuming floats on computer
            Int64 tmpsz = 0;

            // Up to 3601 polls about one second apart, so the watch ends after roughly one hour at
            // most.
            for (int i = 0; i <= 60*60; i++)
            {
                    fInfo.Refresh();
                    // Progress is the file length over the expected size. With 1000 points at 45
                    // bytes each, a length of 22500 gives 50.
                    int percProgress = Convert.ToInt32(100 * fInfo.Length / (se.NrPoints*nrbytesperpoint));
                    // The estimate can exceed the real size, so progress is capped at 100.
                    percProgress = Math.Min(100, percProgress);
                    backgroundWorker1.ReportProgress(percProgress);
                    System.Threading.Thread.Sleep(1000);

                    // if last iteration is equal to the present file length, too long time passed since the last update
                    if (fInfo.Length == tmpsz)
                    {
                        cbgen2.Close();
                        MessageBox.Show("Simulation completed\nCheck Output->Rep");
                        break;
                    }
                    else
                    {
                        tmpsz = fInfo.Length;
                    }
            }
            // The progress window is closed again after the loop, which covers the case where the
            // hour runs out.
            cbgen2.Close();

        }
  
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // BackgroundWorker raises this event on the thread that started the worker, so cbgen2
            // can be updated directly. timesim is shown with one decimal, e.g. 12.345 as 12.3.
            cbgen2.Progress(" ", e.ProgressPercentage, "Simulation exp.duration " + timesim.ToString("0.0") + "(min)(on 3Ghz machine)");
        }

      
   
    }
}
