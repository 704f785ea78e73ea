/*
 * Gathers one xyz file and either a second xyz file or a constant, an operator and a gridding
 * method, and writes them into its private SimulationEntity copy. RunGMTFile.gc_saveRunGMTFile
 * turns that copy into a batch file, which a CommandLineProcess runs with its output redirected to
 * a log. When the process exits, gc_Exited passes control to the UI thread through Invoke, and
 * gc_Done re-enables the buttons. View converts the result xyz into an ASCII map file and opens it
 * in FormMap, working on a further copy of the settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using twComps;
using Point = System.Drawing.Point;

namespace Lanrolor
{
    /// <summary>
    /// Grid calculator: grids one XYZ file, or two, with GMT and combines them (or the grid and a
    /// constant) with add, subtract, multiply or divide through grdmath (RunGMTFile.gc_saveRunGMTFile).
    /// The grid is the one defined on the Gridding tab, or, opened from a map, the map's own grid.
    /// </summary>
    public class frmMapCalculator : Form
    {
        /// <summary>
        /// True when the form is opened from a map, so the grid bounds come from the map header
        /// instead of the Gridding tab settings.
        /// </summary>
        private bool bgridcalc;
        /// <summary>
        /// The constructor and buRun_Click write the gridding bounds and calculator inputs into
        /// this copy; buView_Click copies it again before changing map fields.
        /// </summary>
        private SimulationEntity se;
        /// <summary>
        /// One process object serves every run; its Exited handler is attached before each start
        /// and detached again on exit or on a failed start, so gc_Done runs once per run.
        /// </summary>
        private CommandLineProcess cmd = new CommandLineProcess();
        private TextBox tbFile1 = new TextBox();
        private TextBox tbFile2 = new TextBox();
        private TextBox tbConstant = new TextBox();
        private TextBox tbFileOut = new TextBox();
        private RadioButton rbGrid = new RadioButton();
        private RadioButton rbConstant = new RadioButton();
        private ComboBox cbOperator = new ComboBox();
        private ComboBox cbGridding = new ComboBox();
        private Button buRun = new Button();
        private Button buLog = new Button();
        private Button buView = new Button();

        /// <summary>
        /// Lets gc_Exited call gc_Done through Invoke.
        /// </summary>
        private delegate void gcDoneCallback();

        public frmMapCalculator(bool bgridcalc2, SimulationEntity se2)
        {
            bgridcalc = bgridcalc2;
            // The calculator works on its own copy, as the map form does.
            se = new SimulationEntity(se2);
            Text = "Grid calculator 4 Lanrolor";
            ClientSize = new Size(470, 260);
            if (bgridcalc)
            {
                // From a map: the map's own grid nodes, and its file where that is a plain xyz file.
                if (se.MapType == Constants.MAP_GENXYZ)
                {
                    tbFile1.Text = se.MapXyzFile;
                }
                // Example: MapXllcenter 100, MapNcols 50 and MapCellsize 10 give GridXMax 600,
                // which the step below lowers to 590, the centre of the last column (100 + 49 *
                // 10).
                se.GridXMin = se.MapXllcenter;
                se.GridXMax = se.MapXllcenter + se.MapNcols * se.MapCellsize;
                se.GridYMin = se.MapYllcenter;
                se.GridYMax = se.MapYllcenter + se.MapNrows * se.MapCellsize;
                se.GridInterval = se.MapCellsize;
            }
            // The Gridding tab's nodes: its output leaves out the row and column at XMax and YMax.
            se.GridXMax -= se.GridInterval;
            se.GridYMax -= se.GridInterval;
            rbGrid.Text = "Grid 2";
            rbConstant.Text = "Constant";
            rbConstant.Checked = true;
            tbConstant.Text = "0";
            cbOperator.Items.AddRange(new object[] { "Add", "Subtract", "Multiply", "Divide" });
            cbOperator.SelectedIndex = 0;
            cbGridding.Items.AddRange(new object[] { "Triangulation", "Nearest neighbour", "Continuous curvature" });
            // GriddingType is 1-based and the list index 0-based; a GriddingType of 0 or less
            // selects Triangulation.
            cbGridding.SelectedIndex = Math.Max(0, se.GriddingType - 1);
            Control[] row1 = { new Label { Text = "Grid 1 (xyz)" }, tbFile1, FileButton(tbFile1, false) };
            Control[] row2 = { rbGrid, tbFile2, FileButton(tbFile2, false) };
            Control[] row3 = { rbConstant, tbConstant };
            Control[] row4 = { new Label { Text = "Operator" }, cbOperator };
            Control[] row5 = { new Label { Text = "Gridding" }, cbGridding };
            Control[] row6 = { new Label { Text = "Result (xyz)" }, tbFileOut, FileButton(tbFileOut, true) };
            Control[][] rows = { row1, row2, row3, row4, row5, row6 };
            for (int i = 0; i < rows.Length; i++)
            {
                for (int j = 0; j < rows[i].Length; j++)
                {
                    // The j-th control of each row takes x 10, 110 or 420 and width 95, 300 or 40,
                    // and rows are 32 pixels apart from y 10; rows with two controls use only the
                    // first two columns.
                    rows[i][j].Location = new Point(new int[] { 10, 110, 420 }[j], 10 + 32 * i);
                    rows[i][j].Size = new Size(new int[] { 95, 300, 40 }[j], 23);
                    // A drop-down list allows only the listed items, which the SelectedIndex + 1
                    // codes in buRun_Click depend on.
                    if (rows[i][j] is ComboBox)
                    {
                        ((ComboBox)rows[i][j]).DropDownStyle = ComboBoxStyle.DropDownList;
                    }
                    Controls.Add(rows[i][j]);
                }
            }
            buRun.Text = "Calculate";
            buLog.Text = "GMT log";
            buView.Text = "View result";
            Button[] buttons = { buRun, buLog, buView };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Location = new Point(110 + 105 * i, 215);
                buttons[i].Size = new Size(95, 28);
                Controls.Add(buttons[i]);
            }
            buLog.Enabled = false;
            buView.Enabled = false;
            buRun.Click += new EventHandler(buRun_Click);
            buLog.Click += new EventHandler(buLog_Click);
            buView.Click += new EventHandler(buView_Click);
        }

        /// <summary>
        /// Builds the "..." button that writes the chosen path into box; save selects a
        /// SaveFileDialog, so the result file need not exist yet.
        /// </summary>
        private Button FileButton(TextBox box, bool save)
        {
            Button bu = new Button();
            bu.Text = "...";
            bu.Click += delegate
            {
                FileDialog dialog = save ? (FileDialog)new SaveFileDialog() : new OpenFileDialog();
                dialog.Filter = "All files (*.*)|*.*";
                if (dialog.ShowDialog() != DialogResult.Cancel)
                {
                    box.Text = dialog.FileName;
                }
            };
            return bu;
        }

        private void buRun_Click(object sender, EventArgs e)
        {
            double constant = 0;
            se.Gc_GridGrid = rbGrid.Checked;
            // A decimal comma is accepted: "2,5" becomes "2.5" and parses as 2.5 with the
            // invariant culture; a missing file name, an interval of zero or less, or an
            // unparsable constant stops the run.
            if (tbFile1.Text == "" || tbFileOut.Text == "" || (se.Gc_GridGrid && tbFile2.Text == "") || se.GridInterval <= 0
                || (!se.Gc_GridGrid && !Double.TryParse(tbConstant.Text.Replace(",", "."), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out constant)))
            {
                MessageBox.Show("Input for grid calculator incomplete\nThe grid is defined on the Gridding tab");
                return;
            }
            se.Gc_File1 = tbFile1.Text;
            se.Gc_File2 = tbFile2.Text;
            // In grid-with-grid mode the constant is stored as 0 and the second file is used.
            se.Gc_Constant = se.Gc_GridGrid ? 0 : constant;
            // Operator codes 1 to 4 follow the item order Add, Subtract, Multiply, Divide.
            se.Gc_Operator = cbOperator.SelectedIndex + 1;
            se.Gc_FileOut = tbFileOut.Text;
            se.GriddingType = cbGridding.SelectedIndex + 1;
            // The batch file works with bare file names, so the temp folder is the working directory.
            Directory.SetCurrentDirectory(se.TempFolderpath);
            // Both names are fixed, so each run overwrites the previous batch file and log.
            se.RunGmtFile = se.TempFolderpath + "\\RUNGMT_GC.BAT";
            se.GmtLog_gc = se.TempFolderpath + "\\GMT_gc.LOG";
            RunGMTFile runGmt = new RunGMTFile();
            // Passes the GMT program names and the GMT share and bin folders under the application
            // folder; a non-null return is taken as the error message.
            se.ErrorMessage = runGmt.gc_saveRunGMTFile(se, "grdmath", "triangulate", "nearneighbor", "surface", "grd2xyz",
                Application.StartupPath + "\\GMT\\share", Application.StartupPath + "\\GMT\\bin");
            if (se.ErrorMessage != null)
            {
                MessageBox.Show(this, se.ErrorMessage, "**Error**", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            cmd.Command = se.RunGmtFile;
            // Sends the batch file's output to the log, quoted so that paths with spaces stay
            // whole.
            cmd.Arguments = " > \"" + se.GmtLog_gc + "\"";
            cmd.Exited += new CommandLineProcess.ExitedEventHandler(gc_Exited);
            // Run stays disabled until gc_Done, so no second process starts while one is running;
            // View is also disabled until the new result succeeds.
            buRun.Enabled = false;
            buView.Enabled = false;
            if (!cmd.Start())
            {
                // Detaching here stops the handler from being attached twice on the next click.
                cmd.Exited -= new CommandLineProcess.ExitedEventHandler(gc_Exited);
                buRun.Enabled = true;
                MessageBox.Show("Could not start Grid calculation");
            }
        }

        private void gc_Exited(object sender, EventArgs e)
        {
            // Detaching on each exit keeps a single subscription across repeated runs.
            cmd.Exited -= new CommandLineProcess.ExitedEventHandler(gc_Exited);
            // Invoke runs gc_Done on the form's thread, where the buttons may be changed.
            Invoke(new gcDoneCallback(gc_Done));
        }

        private void gc_Done()
        {
            buRun.Enabled = true;
            buLog.Enabled = true;
            // The log is enabled whatever the outcome; only exit code 0 enables View.
            if (cmd.ExitCode != 0)
            {
                MessageBox.Show("Grid calculation failed, View Log file for details");
            }
            else
            {
                buView.Enabled = true;
            }
            // ExitCode is read above, before Close releases the process.
            cmd.Close();
        }

        private void buLog_Click(object sender, EventArgs e)
        {
            // Log is enabled only after a run has finished, so the file has been written by then.
            System.Diagnostics.Process.Start("notepad.exe", se.GmtLog_gc);
        }

        /// <summary>Shows the result in a map window, as the Gridding tab's View does.</summary>
        private void buView_Click(object sender, EventArgs e)
        {
            // The view works on a copy, so the calculator's grid stays as it is.
            SimulationEntity se = new SimulationEntity(this.se);
            // Clears the copied error and Kb2dGo flag and marks the map as a plain xyz file, so
            // map reading takes the xyz path.
            se.ErrorMessage = null;
            se.Kb2dGo = false;
            se.MapType = Constants.MAP_GENXYZ;
            se.MapXyzFile = se.Gc_FileOut;
            // Named after the project in the temp folder; each View overwrites it.
            se.MapFile = se.TempFolderpath + "\\" + se.ProjectName + "_GC_MAP.asc";
            XYPointFile xyptMap = new XYPointFile();
            // getMapParams returns the entity, with ErrorMessage set on failure, so the result
            // replaces the local copy.
            se = xyptMap.getMapParams(se, se.Gc_FileOut);
            if (se.ErrorMessage == null)
            {
                // Runs only when the header was read; it reports failure through ErrorMessage on
                // the ref entity, which is checked next.
                xyptMap.createMapFile(se.MapFile, se.Gc_FileOut, 1, new Dictionary<Point, double>(), ref se);
            }
            if (se.ErrorMessage != null)
            {
                MessageBox.Show(se.ErrorMessage);
                return;
            }
            FormMap frm = new FormMap(true, false, null, se, "Grid calculator " + se.Gc_FileOut);
            // Show is non-modal, so several results can be open beside the calculator.
            frm.Show();
        }
    }
}
