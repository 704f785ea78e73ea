/*
 * Prepares the simulation input, launches the external simulation and kriging programs, and builds
 * maps for the main form. joinGrids first chains the layer TWT grid and then the TWT-dev, V0 and
 * VVN-dev grids into temp .join files through joinLayer, which keeps only the points found in both
 * files; se.JoinInputFile always names the newest file and se.GridsJoined is set only when every
 * join succeeds. runButton_Click then needs GridsJoined: it writes the INP and BAT files and
 * either starts the full run detached on a background thread, or runs one selected point through
 * the shared cmd component, whose cmd_Exited opens the results form. showMap picks a grid file for
 * the map type and layer; for well map types it may first run the kriging program through the same
 * cmd, with backgroundWorker2 reporting progress, before call_map draws the map. State passes
 * between these steps through the form's se entity and the gridFile, gridType and dictkb2d fields.
 */
using System;
using System.Collections;
using MapWinGIS;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Globalization;
using System.Drawing;
using System.Threading;
using twComps;
using System.Diagnostics;
using Point = System.Drawing.Point;

namespace Lanrolor
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Checks the result folder and joined grids, then branches on SimulOption: both full
        /// options write the project INP and _RUN.BAT files and start them detached, both
        /// single-point options need a selected point and run the _SINGLE files through cmd, and
        /// any other value only shows a message.
        /// </summary>
        private void runButton_Click(object sender, EventArgs e)
        {

            if (!Directory.Exists(se.ResultFolderpath))
            {
                MessageBox.Show("Resultfolder not existing check in General tab");
                return;
            }
            if (!se.GridsJoined)
            {
                MessageBox.Show("First Prepare Simulation Grid");
                return;
            }
            // From here on, relative paths resolve against the temp folder.
            Directory.SetCurrentDirectory(se.TempFolderpath);

            string s_executable = Application.StartupPath + "\\Velsim.exe";
            string s_input = se.TempFolderpath + "\\" + se.ProjectName + ".INP";
            string s_inputsingle = se.TempFolderpath + "\\" + se.ProjectName + "_SINGLE.INP";
            string s_runitBatch = se.TempFolderpath + "\\" + se.ProjectName + "_RUN.BAT";
            // The batch path is stored on se because batch_Runvelsim runs on another thread and
            // reads it from there instead of taking a parameter.
            se.RunVelsimFile = s_runitBatch;
            string s_runsingle = se.TempFolderpath + "\\" + se.ProjectName + "_RUN_SINGLE.BAT";

            if (se.SimulOption == Constants.SIM_FULL_TD || se.SimulOption == Constants.SIM_FULL)         // batch
            {
                InpFile InpW = new InpFile();
                // saveInpfile_Velsim returns null on success and message text on failure; se is
                // passed by ref, so the call may replace the entity the form holds.
                se.ErrorMessage = InpW.saveInpfile_Velsim(ref se, s_input);
                if (se.ErrorMessage != null)
                {
                    MessageBox.Show(this, se.ErrorMessage,
                    "**Error**", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

                RunVelsimFile RunitW = new RunVelsimFile();
                se.ErrorMessage = RunitW.saveRunVelsimFile(se, s_executable, s_input, s_runitBatch);
                if (se.ErrorMessage != null)
                {
                    MessageBox.Show(this, se.ErrorMessage,
                    "**Error**", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

                // batch_Runvelsim only starts the process and returns, so the thread ends almost
                // at once; IsBackground keeps it from holding the application open.
                Thread ov_thread;
                ov_thread = new Thread(new ThreadStart(batch_Runvelsim));
                ov_thread.IsBackground = true;
                ov_thread.Start();
                if (se.SimulOption == Constants.SIM_FULL || se.SimulOption == Constants.SIM_FULL_TD)
                {
                    if (se.SimulOption == Constants.SIM_FULL) // all points
                    {
                        // Estimated minutes scale linearly with points, layers and simulation
                        // count; for example 41000 points, 5 layers and SimulNr 2000 give 1 * 1 *
                        // 1.5 * 1 = 1.5 minutes.
                        timesim = (double)se.NrPoints / 41000 * ((double)se.NrLayers / 5) * 1.5 * ((double)se.SimulNr / 2000);
                    }
                    else if (se.SimulOption == Constants.SIM_FULL_TD)	// points in grid
                    {
                        // The TD option uses a fixed factor of 500 / 1000000 in place of SimulNr /
                        // 2000, so 41000 points and 5 layers give 1.5 * 0.0005 = 0.00075 minutes.
                        timesim = (double)se.NrPoints / 41000 * ((double)se.NrLayers / 5) * 1.5 * 500 / 1000000;
                    }
                    // Under 60 minutes the progress window is shown and backgroundWorker1 follows
                    // the run. At 60 or more only a message is shown, and the process keeps
                    // running after Lanrolor exits.
                    if (timesim < 60)
                    {
                        backgroundWorker1.RunWorkerAsync();
                        cbgen2 = new cBack();
                        cbgen2.Show();
                    }
                    else
                    {
                        MessageBox.Show("The Simulation has been submitted in Batch\r\nnr of Points : " + se.NrPoints.ToString()
                          + "\r\nestimated duration (on 3 Ghz machine) : " + timesim.ToString("0.0") + " (min)" +
                          "\r\nFor completion check if the Command process(black window) disappeared" +
                          "\r\nYou may exit Lanrolor but do not switch of your PC");
                    }
                }
                // Returning here keeps the full run from reaching the single-point branch and its
                // "Invalid Simulation option" message.
                return;
            }
            if (se.SimulOption == Constants.SIM_SINGLE_POINT_TD || se.SimulOption == Constants.SIM_SINGLE_POINT)  // single point
            {
                // SingleSelected is set by pointSelButton_Click and cleared by enableButtons, so
                // every join attempt forces a new point selection before a single run.
                if (!se.SingleSelected)
                {
                    MessageBox.Show("First Select single point");
                    return;
                }
                InpFile InpW = new InpFile();
                se.ErrorMessage = InpW.saveInpfile_Velsim(ref se, s_inputsingle);
                if (se.ErrorMessage != null)
                {
                    MessageBox.Show(this, se.ErrorMessage,
                    "**Error**", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

                RunVelsimFile RunitW = new RunVelsimFile();
                // The single run gets its own INP and BAT names, so it does not overwrite the
                // files of a full run in the same temp folder.
                se.ErrorMessage = RunitW.saveRunVelsimFile(se, s_executable, s_inputsingle, s_runsingle);
                if (se.ErrorMessage != null)
                {
                    MessageBox.Show(this, se.ErrorMessage,
                    "**Error**", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
                // The Exited handler is attached before Start so the exit is caught; on a failed
                // start it is detached again so that subscriptions do not pile up on the shared
                // cmd component across runs.
                cmd.Command = s_runsingle;
                cmd.Exited += new twComps.CommandLineProcess.ExitedEventHandler(cmd_Exited);
                bool br = cmd.Start();
                if (!br)
                {
                    MessageBox.Show("Could not start Velsim\nContact Support");
                    cmd.Exited -= new twComps.CommandLineProcess.ExitedEventHandler(cmd_Exited);
                }
            }
            else
            {
                MessageBox.Show("Invalid Simulation option");
            }
        }
        /// <summary>
        /// Detaches itself first, so each subscription fires once. On exit code 0 it closes cmd and
        /// opens the results form on the UI thread; on any other code it shows a message and closes
        /// cmd.
        /// </summary>
        private void cmd_Exited(object sender, EventArgs e)
        {
            cmd.Exited -= new twComps.CommandLineProcess.ExitedEventHandler(cmd_Exited);
            if (cmd.ExitCode == 0)
            {
                cmd.Close();
                // Exited may be raised off the UI thread, and the results form must be created on
                // the thread that owns this form, so the call is marshalled with Invoke.
                if (this.InvokeRequired)
                {
                    call_sireCallback cb = new call_sireCallback(call_sire);
                    this.Invoke(cb);
                }
                else
                {
                    call_sire();
                }
                return;
            }
            else
            {
                MessageBox.Show("Single point run failed" +
                    "\r\nyour input maybe in error" +
                    "\r\ncheck Output->Single Rep");
                cmd.Close();
            }
        }
        /// <summary>
        /// Opens the single-point results form, giving it the simulation entity and alVtypes.
        /// </summary>
        private void call_sire()
        {
            FormSingleresults FormSr = new FormSingleresults(se, alVtypes);
            FormSr.Show();
        }
        /// <summary>
        /// The batch path is wrapped in quotes so cmd /c still finds it when the temp folder path
        /// holds spaces; the process is not awaited.
        /// </summary>
        private void batch_Runvelsim()
        {
            Process.Start("cmd", "/c \"" + se.RunVelsimFile + "\"");
        }


        /// <summary>
        /// With GridsCondOption 1 the join methods accept no layer join, so this button gets
        /// through only when a joined TWT file is set and every TWT-dev, V0 and VVN-dev entry is
        /// empty.
        /// </summary>
        private void joinGridsButton_Click(object sender, EventArgs e)
        {
            se.GridsCondOption = 1;
            joinGrids();
            return;
        }
        /// <summary>
        /// Disables the editing and run controls, sizes the progress bar, and then runs the TWT
        /// join followed by the three attribute joins, each starting from the file the previous one
        /// left in se.JoinInputFile; any error shows its message, re-enables the controls and
        /// leaves GridsJoined unchanged.
        /// </summary>
        private void joinGrids()
        {
            if (se.ResultFolderpath.Length == 0)
            {
                MessageBox.Show("First specify Result Folder in General tab");
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            addLayerAboveButton.Enabled = false;
            addLayerBelowButton.Enabled = false;
            deleteLayerButton.Enabled = false;
            runButton.Enabled = false;
            saveButton.Enabled = false;
            exitButton.Enabled = false;
            joinUnequalButton.Enabled = false;
            resultFolderButton.Enabled = false;
            toolStripMenuItem1.Enabled = false;
            outputToolStripMenuItem.Enabled = false;
            pointSelButton.Enabled = false;
            showMapButton.Enabled = false;
            lpDgv.Enabled = false;

            // sseq counts grid inputs for the progress bar maximum; a set joined TWT file passes
            // both checks below and adds 2, and per-layer TWT files are counted only when it is
            // empty.
            int sseq = 0;
            try
            {
                if (!se.InputFileTWT.Equals("")) sseq++;
            }
            catch (InvalidCastException)
            {
                se.InputFileTWT = "";
            }
            if (!se.InputFileTWT.Equals("")) sseq++;

            // An entry that fails the cast to string is replaced with "", so the join methods
            // later treat that layer as having no file.
            for (int i = 0; i < se.NrLayers; i++)
            {
                try
                {
                    if (se.InputFileTWT.Equals(""))
                    {
                        if (!((string)se.AlInputFileTWT[i]).Equals("")) sseq++;
                    }
                }
                catch (InvalidCastException)
                {
                    se.AlInputFileTWT[i] = "";
                }
                try
                {
                    if (!((string)se.AlInputFileTWTdev[i]).Equals("")) sseq++;
                }
                catch (InvalidCastException)
                {
                    se.AlInputFileTWTdev[i] = "";
                }
                try
                {
                    if (!((string)se.AlInputFileV0[i]).Equals("")) sseq++;
                }
                catch (InvalidCastException)
                {
                    se.AlInputFileV0[i] = "";
                }
                try
                {
                    if (!((string)se.AlInputFileVVNdev[i]).Equals("")) sseq++;
                }
                catch (InvalidCastException)
                {
                    se.AlInputFileVVNdev[i] = "";
                }
            }
            pBar1.Enabled = true;
            pBar1.Minimum = 0;
            pBar1.Maximum = sseq;
            pBar1.Value = 0;
            pBar1.Visible = true;
            // Starts at 1 for the first TWT grid, and each successful joinLayer adds 1; for
            // example 3 per-layer TWT files and 3 V0 files give 1 + 2 + 3 = 6.
            se.NrJoinedGrids = 1;
            se.ErrorMessage = null;
            XYPointFile XYW = new XYPointFile();

            // The TWT join must run first because it sets se.JoinInputFile, the file every
            // attribute join below starts from.
            se = writeJoinedTWTFile(se);
            if (se.ErrorMessage != null)
            {
                MessageBox.Show(se.ErrorMessage);
                enableButtons();
                return;
            }

            // The fileseq offsets of 10, 20 and 30 keep the temp file names apart, for example
            // _join11 to _join1N for TWT-dev. This holds as long as NrLayers stays below 10.
            // σTWT grids in seconds (Legacy tab) are joined in milliseconds.
            se = writeJoinedArraylistFile(se, se.AlInputFileTWTdev, 10, se.GridTWTdevinseconds ? 1000.0 : 1.0);
            if (se.ErrorMessage != null)
            {
                MessageBox.Show(se.ErrorMessage);
                se.ErrorMessage = "";
                pBar1.Visible = false;
                enableButtons();
                return;
            }
            // V0 values are joined without scaling and land in _join21 to _join2N.
            se = writeJoinedArraylistFile(se, se.AlInputFileV0, 20);
            if (se.ErrorMessage != null)
            {
                MessageBox.Show(se.ErrorMessage);
                se.ErrorMessage = "";
                pBar1.Visible = false;
                enableButtons();
                return;
            }
            se = writeJoinedArraylistFile(se, se.AlInputFileVVNdev, 30);
            if (se.ErrorMessage != null)
            {
                MessageBox.Show(se.ErrorMessage);
                se.ErrorMessage = "";
                pBar1.Visible = false;
                enableButtons();
                return;
            }
            // The only place GridsJoined becomes true; runButton_Click and pointSelButton_Click
            // both refuse to work without it.
            se.GridsJoined = true;
            pBar1.Visible = false;
            Cursor.Current = Cursors.Default;
            enableButtons();
        }

        /// <summary>
        /// Re-enables the controls and clears the single-point selection and its X/Y display, so a
        /// point found in the previous joined file cannot be run against a new one.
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
            joinUnequalButton.Enabled = true;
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
        /// <summary>
        /// Option 2 is the only conditioning option the join methods accept for layer joins.
        /// </summary>
        private void joinUnequalButton_Click(object sender, EventArgs e)
        {
            se.GridsCondOption = 2;
            joinGrids();
            return;

        }
        /// <summary>
        /// Works in one of two modes. With a joined TWT file set, it only checks that the file
        /// exists and that its first line has X, Y and one column per layer, then uses it as the
        /// join start. Otherwise it chains the per-layer TWT files from layer 1, appending one
        /// column per layer into _join2 to _joinN. Errors are returned in se.ErrorMessage.
        /// </summary>
        public SimulationEntity writeJoinedTWTFile(SimulationEntity se)
        {
            string s_inputFile;
            string s_joinfile;
            string s_layerFile;
            char[] delimiters = new char[] { ' ', '\t' };
            if (!se.InputFileTWT.Equals(""))
            {
                s_inputFile = se.InputFileTWT;
                if (!File.Exists(s_inputFile))
                {
                    se.ErrorMessage = "Cannot find Joined TWT file " + se.InputFileTWT;
                    return (se);
                }
                FileStream sth;
                // Only the first line is read, to count columns; both the stream and the reader
                // are closed right after.
                sth = File.OpenRead(s_inputFile);
                TextReader tr = new StreamReader(s_inputFile);
                string instring = tr.ReadLine();
                // Runs of spaces or tabs count as a single separator, so "x  y\tz" gives three
                // fields.
                string[] s = instring.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                tr.Close();
                sth.Close();
                // The first line must hold 2 + NrLayers fields; with 3 layers, 5 fields are
                // expected.
                if (s.Length != 2 + se.NrLayers)
                {
                    se.ErrorMessage = "Nr Layers in Joined TWT file " + (s.Length - 2).ToString() + "\r\ndoes not match Nr Layers Model " + se.NrLayers.ToString();
                    return (se);
                }
                se.JoinInputFile = s_inputFile;
            }
            else
            {
                try
                {
                    s_inputFile = (string)se.AlInputFileTWT[0];
                }
                catch (InvalidCastException)
                {
                    se.ErrorMessage = "No/Invalid TWT file layer 1";
                    return (se);
                }
                if (!File.Exists(s_inputFile))
                {
                    se.ErrorMessage = "Invalid TWT file layer 1 " + s_inputFile;
                    return (se);
                }
                se.JoinInputFile = s_inputFile;

                // Each pass joins the previous result with the next layer; with 3 layers, layer 1
                // + layer 2 gives _join2.join, then _join2 + layer 3 gives _join3.join, which ends
                // as JoinInputFile.
                for (int i = 1; i < se.NrLayers; i++)
                {
                    try
                    {
                        s_layerFile = (string)se.AlInputFileTWT[i];
                    }
                    catch (InvalidCastException)
                    {
                        se.ErrorMessage = "No/Invalid TWT file layer" + (i + 1).ToString();
                        return (se);
                    }
                    if (!File.Exists(s_layerFile))
                    {
                        se.ErrorMessage = "No/Invalid TWT file layer" + (i + 1).ToString() + s_layerFile;
                        return (se);
                    }
                    s_joinfile = se.TempFolderpath + "\\" + se.ProjectName + "_join" + (i + 1).ToString() + ".join";
                    string smess;
                    // Only option 2 (joinUnequalButton) is handled. Option 1, set by
                    // joinGridsButton, returns this message as the join's error.
                    if (se.GridsCondOption == 2)
                    {
                        smess = joinLayer(s_inputFile, s_layerFile, s_joinfile);
                    }
                    else
                    {
                        se.ErrorMessage = "Invalid Grid Conditioning option";
                        return (se);
                    }

                    if (smess != null)
                    {
                        se.ErrorMessage = smess;
                        return (se);
                    }
                    // The new file becomes the input for the next layer, so each output row
                    // carries all TWT values joined so far.
                    s_inputFile = s_joinfile;
                    se.NrJoinedGrids++;
                    se.JoinInputFile = s_joinfile;
                }
            }
            return (se);
        }

        /// <summary>
        /// Joins each layer's grid from al onto the current JoinInputFile, writing _join(fileseq +
        /// i + 1).join; empty or non-string entries are skipped and add no column. Values are
        /// multiplied by stomsfactor, for example 0.012 s becomes 12 with a factor of 1000. For
        /// fileseq 20, layer index 0 gives _join21.join.
        /// </summary>
        public SimulationEntity writeJoinedArraylistFile(SimulationEntity se, ArrayList al, int fileseq, double stomsfactor = 1.0)
        {
            // Relies on writeJoinedTWTFile having set JoinInputFile to an existing file.
            if (!File.Exists(se.JoinInputFile))
            {
                se.ErrorMessage = "Input Join file " + se.JoinInputFile + " not existing";
                return (se);
            }
            string s_inputFile = se.JoinInputFile;
            for (int i = 0; i < se.NrLayers; i++)
            {
                string s_layerFile;
                try
                {
                    s_layerFile = (string)al[i];
                }
                catch (InvalidCastException)
                {
                    // A non-string entry is treated like an empty one, so that layer is skipped
                    // instead of failing.
                    s_layerFile = "";
                }
                string s_joinfile = se.TempFolderpath + "\\" + se.ProjectName + "_join" + (fileseq + i + 1).ToString() + ".join";
                if (!s_layerFile.Equals(""))
                {
                    if (!File.Exists(s_layerFile))
                    {
                        se.ErrorMessage = "Grid file " + s_layerFile + " not existing";
                        return (se);
                    }
                    string smess;

                    if (se.GridsCondOption == 2)
                    {
                        smess = joinLayer(s_inputFile, s_layerFile, s_joinfile, stomsfactor);
                    }
                    else
                    {
                        se.ErrorMessage = "Invalid Grid Conditioning option";
                        return (se);
                    }

                    if (smess != null)
                    {
                        se.ErrorMessage = smess;
                        return (se);
                    }
                    // Chaining continues from the new file, so a skipped layer leaves the input
                    // unchanged for the next one.
                    s_inputFile = s_joinfile;
                    se.NrJoinedGrids++;
                    se.JoinInputFile = s_joinfile;
                }
            }
            return (se);
        }
        /// <summary>
        /// Loads layerFile into a dictionary keyed by X and Y rounded to one decimal and times 10,
        /// then streams inputFile and writes each row whose point is in the dictionary with that
        /// value appended. Rows without a match are dropped. Returns null on success, or the error
        /// text.
        /// </summary>
        public string joinLayer(string inputFile, string layerFile, string outputFile, double stomsfactor = 1.0)
        {
            int nr = 0;
            string sline = null;
            string s_message;
            TextReader tr = null, inf = null;
            TextWriter outf = null;
            try
            {
                // An exception thrown while reading or parsing, such as a line with fewer than
                // three columns, is caught below and returned as text; the files are closed below.
                tr = new StreamReader(layerFile);
                Dictionary<Point, double> dict = new Dictionary<Point, double>();
                Char[] delimiters = new Char[] { ' ', '\t' };
                double grval = 0.0;
                while ((sline = tr.ReadLine()) != null)
                {
                    // A comma used as the decimal mark becomes a point before parsing.
                    sline = sline.Replace(",", ".");
                    Point p = new Point();
                    string[] s = sline.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                    // Rounding to one decimal before scaling makes nearby coordinates share a key;
                    // 250.53 rounds to 250.5 and becomes key 2505, so files must agree on
                    // coordinates only to 0.1.
                    p.X = (int)(Math.Round(parseDoubleString(s[0]), 1) * 10);
                    // The check is against -999999, which is -99999.9 * 10, what parseDoubleString
                    // returns for text it cannot parse.
                    if (p.X == -999999)
                    {
                        s_message = "Non numeric characters in file";
                        return s_message;
                    }
                    p.Y = (int)(Math.Round(parseDoubleString(s[1]), 1) * 10);
                    if (p.Y == -999999)
                    {
                        s_message = "Non numeric characters in file";
                        return s_message;
                    }
                    // A NaN value leaves the point out of the dictionary, so that point is dropped
                    // from the joined output.
                    if (s[2].Contains("NaN")) continue;
                    grval = parseDoubleString(s[2]) * stomsfactor;
                    try
                    {
                        // For duplicate coordinates the first value is kept and later ones are
                        // ignored.
                        dict.Add(p, grval);
                    }
                    catch (ArgumentException) { continue; }
                }
                // The input file is opened only after the whole layer dictionary is built.
                inf = new StreamReader(inputFile);
                outf = new StreamWriter(outputFile);
                while ((sline = inf.ReadLine()) != null)
                {
                    Point p = new Point();
                    sline = sline.Replace(",", ".");
                    // An input row with NaN in any column is dropped before its coordinates are
                    // parsed.
                    if (sline.Contains("NaN")) continue;
                    string[] s = sline.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                    p.X = (int)(Math.Round(parseDoubleString(s[0]), 1) * 10);
                    // The same non-numeric check as for the layer file above.
                    if (p.X == -999999)
                    {
                        s_message = "Non numeric characters in file";
                        return s_message;
                    }
                    p.Y = (int)(Math.Round(parseDoubleString(s[1]), 1) * 10);
                    if (p.Y == -999999)
                    {
                        s_message = "Non numeric characters in file";
                        return s_message;
                    }
                    try
                    {
                        grval = dict[p];
                        // The row is written as read, commas already turned into points, plus the
                        // value in invariant culture with four decimals; 1.23456 is written as
                        // 1.2346.
                        outf.WriteLine(sline + " " + grval.ToString("0.0000", CultureInfo.InvariantCulture));
                        nr++;
                    }
                    catch (KeyNotFoundException)
                    {
                        // An unmatched point is not written; the value set here goes nowhere.
                        grval = -999.25;
                    };
                }
                // Sets NrPoints on the form's se field to the rows written, so after a full join
                // it holds the point count of the last joined file, which the run time estimate
                // uses.
                se.NrPoints = nr;
                outf.Close();
                inf.Close();
                dict.Clear();
                s_message = null;
            }
            catch (Exception ex)
            {
                // The full exception text, stack trace included, becomes the returned message.
                s_message = ex.ToString();
            }
            finally
            {
                if (tr != null) tr.Close();
                if (inf != null) inf.Close();
                if (outf != null) outf.Close();
            }
            return s_message;
        }

        /// <summary>
        /// Needs joined grids; after writeSingleJoinedFile succeeds, the found point is stored
        /// scaled by 10 like the join keys and is shown divided by 10, so 2505 is displayed as
        /// 250.5.
        /// </summary>
        private void pointSelButton_Click(object sender, EventArgs e)
        {
            XYPointFile XYW = new XYPointFile();
            if (!se.GridsJoined)
            {
                MessageBox.Show("First Prepare Simulation Grid");
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            se = XYW.writeSingleJoinedFile(se);
            if (se.ErrorMessage != null)
            {
                MessageBox.Show(se.ErrorMessage);
                return;
            }
            xTextBox.Text = (se.SingleFound.X / 10d).ToString();
            yTextBox.Text = (se.SingleFound.Y / 10d).ToString();
            se.SingleSelected = true;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Rejects text that does not parse as a number in the current culture; cancelling keeps
        /// focus in the box.
        /// </summary>
        private void xSelTextBox_Validating(object sender, CancelEventArgs e)
        {
            double result;
            if (!double.TryParse(xSelTextBox.Text, out result))
            {
                e.Cancel = true;
                MessageBox.Show("X must be Numeric");
            }

        }

        /// <summary>
        /// The value is stored times 10 and truncated, not rounded as joinLayer does, so 250.57
        /// gives 2505 here but key 2506 in a join.
        /// </summary>
        private void xSelTextBox_Validated(object sender, EventArgs e)
        {
            if (xSelTextBox.Text != "")
            {
                xSelTextBox.Text = xSelTextBox.Text.Replace(",", ".");
                se.SingleSearch.X = (int)(parseDoubleString(xSelTextBox.Text) * 10);
            }
            else
            {
                se.SingleSearch.X = 0;
            }
        }

        private void ySelTextBox_Validating(object sender, CancelEventArgs e)
        {
            double result;
            if (!double.TryParse(ySelTextBox.Text, out result))
            {
                e.Cancel = true;
                MessageBox.Show("Y must be Numeric");
            }

        }

        private void ySelTextBox_Validated(object sender, EventArgs e)
        {
            if (ySelTextBox.Text != "")
            {
                ySelTextBox.Text = ySelTextBox.Text.Replace(",", ".");
                se.SingleSearch.Y = (int)(parseDoubleString(ySelTextBox.Text) * 10);
            }
            else
            {
                se.SingleSearch.Y = 0;
            }
        }

        /// <summary>
        /// Combo indices are shifted to a 1-based layer number; no selection (-1) gives 0, which
        /// showMap and bu_gridinfo reject.
        /// </summary>
        private void maplayCb_SelectedIndexChanged(object sender, EventArgs e)
        {
            se.MapSimLayernr = maplayCb.SelectedIndex + 1;
        }

        /// <summary>
        /// Same 1-based shift for the map type, so no selection gives 0.
        /// </summary>
        private void mapTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            se.MapType = mapTypeComboBox.SelectedIndex + 1;
        }

        /// <summary>
        /// Takes the map type straight from the combo and clears resWorkflow before drawing.
        /// </summary>
        private void showMapButton_Click(object sender, EventArgs e)
        {
            int layerNr = se.MapSimLayernr;
            int indexGrid = mapTypeComboBox.SelectedIndex + 1;
            resWorkflow = false;
            showMap(indexGrid, layerNr);
        }
        /// <summary>
        /// Resolves the grid file like showMap, except that TWT always uses the per-layer file, and
        /// shows its extents, value range and grid size read by getMapParams. A map type matching
        /// no case leaves gridFile and gridType as they were.
        /// </summary>
        private void bu_gridinfo_Click(object sender, EventArgs e)
        {
            int layerNr = se.MapSimLayernr;
            int indexGrid = mapTypeComboBox.SelectedIndex + 1;
            se.MapType = indexGrid;
            se.MapLayernr = layerNr;
            if (se.MapType < 1)
            {
                MessageBox.Show("Define Gridtype first");
                return;
            }
            if (se.MapLayernr < 1 || se.MapLayernr > se.NrLayers)
            {
                MessageBox.Show("Layernr for Grid invalid");
                return;
            }

            switch (se.MapType)
            {
                case Constants.MAP_TWT:
                    gridFile = (string)se.AlInputFileTWT[se.MapLayernr - 1];
                    gridType = "TWT";
                    break;
                case Constants.MAP_TWTDEV:
                    gridFile = (string)se.AlInputFileTWTdev[se.MapLayernr - 1];
                    gridType = "TWTDEV";
                    break;
                case Constants.MAP_V:
                    gridFile = (string)se.AlInputFileV0[se.MapLayernr - 1];
                    gridType = "V";
                    break;
                case Constants.MAP_VDEV:
                    gridFile = (string)se.AlInputFileVVNdev[se.MapLayernr - 1];
                    gridType = "VDEV";
                    break;
                case Constants.MAP_Z:
                    gridFile = se.AvzFile;
                    gridType = "Z";
                    break;
                case Constants.MAP_ZDEV:
                    gridFile = se.SdzFile;
                    gridType = "ZDEV";
                    break;

                case Constants.MAP_ZDEV_WELL:
                    gridFile = se.SdzFile;
                    gridType = "ZDEV_WELL";
                    break;

                case Constants.MAP_WELL_BULL:
                    gridFile = se.SdzFile;
                    gridType = "WELL_BULL";
                    break;

                case Constants.MAP_ZDEV_WELL2:
                    gridFile = se.SdzFile;
                    gridType = "ZDEV_WELL2";
                    break;

                case Constants.MAP_RES_KRIG:
                    gridFile = se.AvzFile;
                    gridType = "RES_KRIG";
                    break;

                case Constants.MAP_Z_WELL:
                    gridFile = se.AvzFile;
                    gridType = "Z_WEll";
                    break;
            }
            se.MapXyzFile = gridFile;
            if (!File.Exists(gridFile))
            {
                MessageBox.Show("Grid File " + gridFile + " does not exist");
                return;
            }
            XYPointFile pf = new XYPointFile();
            se = pf.getMapParams(se, gridFile);
            if (se.ErrorMessage != null)
            {
                MessageBox.Show(se.ErrorMessage);
                return;
            }
            MessageBox.Show("Info Grid File : " + gridFile + "\nXMin : " + se.GridXMin +
                   "\nXMax : " + se.GridXMax +
                   "\nYMin : " + se.GridYMin +
                   "\nYMax : " + se.GridYMax +
                   "\nVMean : " + se.GridVMean.ToString("0.0") +
                   "\nVMin : " + se.GridVMin.ToString("0.0") +
                   "\nVMax : " + se.GridVMax.ToString("0.0") +
                   "\nCols : " + se.MapNcols +
                   "\nRows : " + se.MapNrows +
                   "\nCellsize : " + se.MapCellsize
                   );


        }
        /// <summary>
        /// Polls the kriging output once a second, up to 3601 times. Progress is file length over
        /// NrPoints * 40 bytes; 1000 points and 20000 bytes give 50 percent, capped at 100.
        /// </summary>
        private void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
        {
            Thread.Sleep(500);
            FileInfo fi = new FileInfo(se.Kb2dOutputFile);
            long fistart = 0;
            for (int i = 0; i <= 3600; i++)
            {
                fi.Refresh();
                int progress = Convert.ToInt32(((double)fi.Length / ((double)se.NrPoints * 40.0)) * 100.0);
                progress = Math.Min(100, progress);
                backgroundWorker2.ReportProgress(progress);

                Thread.Sleep(1000);   // 1 sec
                // Stops once the size has not changed over one second; the window label then
                // switches to output processing.
                if (fi.Length == fistart)
                {
                    cbgen.Progress("", 0, "Processing Kriging output");
                    break;
                }
                fistart = fi.Length;
            }
        }
        /// <summary>
        /// Passes the polled percentage to the kriging progress window.
        /// </summary>
        private void backgroundWorker2_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            cbgen.Progress(" ", e.ProgressPercentage, "Kriging");

        }

        /// <summary>
        /// Sets the AVZ and SDZ paths in the result folder and the map file in the temp folder,
        /// checks the map type and layer, picks the grid file and reads its parameters. For well
        /// map types it writes the kriging inputs and, when se.Kb2dGo is set, starts the kriging
        /// program and returns, so kb2d_Exited draws the map later; otherwise it draws the map at
        /// once through call_map.
        /// </summary>
        public void showMap(int mapType, int layerNr)
        {
            se.ErrorMessage = null;
            se.AvzFile = se.ResultFolderpath + "\\" + se.ProjectName + ".AVZ";
            se.SdzFile = se.ResultFolderpath + "\\" + se.ProjectName + ".SDZ";
            se.MapFile = se.TempFolderpath + "\\" + se.ProjectName + "_MAP.asc";
            XYPointFile XYW = new XYPointFile();

            se.MapType = mapType;
            se.MapLayernr = layerNr;
            if (se.MapType < 1)
            {
                MessageBox.Show("Define Maptype first");
                return;
            }
            if (se.MapLayernr < 1 || se.MapLayernr > se.NrLayers)
            {
                MessageBox.Show("Layernr for Map invalid");
                return;
            }

            switch (se.MapType)
            {
                case Constants.MAP_TWT:
                    // TWT maps use the joined TWT file when it exists, else the file for the
                    // chosen layer.
                    if (File.Exists(se.InputFileTWT))
                        gridFile = se.InputFileTWT;
                    else
                        gridFile = (string)se.AlInputFileTWT[se.MapLayernr - 1];
                    gridType = "TWT";
                    break;
                case Constants.MAP_TWTDEV:
                    gridFile = (string)se.AlInputFileTWTdev[se.MapLayernr - 1];
                    gridType = "TWTDEV";
                    break;
                case Constants.MAP_V:
                    gridFile = (string)se.AlInputFileV0[se.MapLayernr - 1];
                    gridType = "V";
                    break;
                case Constants.MAP_VDEV:
                    gridFile = (string)se.AlInputFileVVNdev[se.MapLayernr - 1];
                    gridType = "VDEV";
                    break;
                case Constants.MAP_Z:
                    gridFile = se.AvzFile;
                    gridType = "Z";
                    break;
                case Constants.MAP_ZDEV:
                    gridFile = se.SdzFile;
                    gridType = "ZDEV";
                    break;
                case Constants.MAP_ZDEV_WELL:
                    gridFile = se.SdzFile;
                    gridType = "ZDEV_WELL";
                    break;
                case Constants.MAP_WELL_BULL:
                    gridFile = se.SdzFile;
                    gridType = "WELL_BULL";
                    break;
                case Constants.MAP_ZDEV_WELL2:
                    gridFile = se.SdzFile;
                    gridType = "ZDEV_WELL2";
                    break;
                case Constants.MAP_RES_KRIG:
                    gridFile = se.AvzFile;
                    gridType = "RES_KRIG";
                    break;
                case Constants.MAP_Z_WELL:
                    gridFile = se.AvzFile;
                    gridType = "Z_WEll";
                    break;
            }
            se.MapXyzFile = gridFile;
            if (!File.Exists(gridFile))
            {
                MessageBox.Show("Map Inputgrid File " + gridFile + " does not exist");
                return;
            }
            se = XYW.getMapParams(se, gridFile);
            if (se.ErrorMessage != null)
            {
                MessageBox.Show(se.ErrorMessage);
                return;
            }
            // The kriging file names below are relative, so they resolve against the temp folder
            // set here.
            Directory.SetCurrentDirectory(se.TempFolderpath);
            se.Kb2dGo = false;
            se.Kb2dParFile = "kb2d.par";
            se.Kb2dControlPointsFile = "kb2dcontrol.dat";
            se.Kb2dOutputFile = "kb2d.out";
            // ZDEV_WELL needs an existing well layer file; the other four well map types go in
            // regardless.
            if ((File.Exists(se.WellLayerFile) && se.MapType == Constants.MAP_ZDEV_WELL) || se.MapType == Constants.MAP_Z_WELL || se.MapType == Constants.MAP_ZDEV_WELL2 || se.MapType == Constants.MAP_WELL_BULL || se.MapType == Constants.MAP_RES_KRIG)
            {
                se = XYW.saveKb2dWellLayerFile(sf, se);
                if (se.ErrorMessage != null)
                {
                    MessageBox.Show(se.ErrorMessage);
                    return;
                }

                // Kb2dGo was cleared above, so kriging runs only if saveKb2dWellLayerFile sets it;
                // otherwise the code falls through to call_map without kriging.
                if ((se.Kb2dGo && se.MapType == Constants.MAP_ZDEV_WELL) || (se.Kb2dGo && se.MapType == Constants.MAP_Z_WELL) || (se.Kb2dGo && se.MapType == Constants.MAP_ZDEV_WELL2) || (se.Kb2dGo && se.MapType == Constants.MAP_WELL_BULL) || (se.Kb2dGo && se.MapType == Constants.MAP_RES_KRIG))
                {
                    Kb2dParFile Kb2dW = new Kb2dParFile();
                    se = Kb2dW.saveKb2dParFile(se);
                    if (se.ErrorMessage != null)
                    {
                        MessageBox.Show(se.ErrorMessage);
                        return;
                    }
                    string s_executable = Application.StartupPath + "\\kb2d_lanrolor.exe";
                    // cmd is shared with the single-point run, so a failed start may mean another
                    // run still holds it.
                    cmd.Command = s_executable;
                    cmd.Exited += new twComps.CommandLineProcess.ExitedEventHandler(kb2d_Exited);
                    bool br = cmd.Start();
                    if (!br)
                    {
                        MessageBox.Show("Could not start Well Kriging\nanother Kriging run maybe active\nOtherwise contact support");
                        cmd.Exited -= new twComps.CommandLineProcess.ExitedEventHandler(kb2d_Exited);
                        return;
                    }
                    // The progress worker starts right after the process; its DoWork waits 500 ms
                    // before reading the output size.
                    backgroundWorker2.RunWorkerAsync();
                    cbgen = new cBack();
                    cbgen.Show();
                    cbgen.Progress("", 0, "Kriging");
                    return;
                }
            }
            call_map();
        }

        /// <summary>
        /// After kriging, loads its results with getDictKb2d, then writes the map file from
        /// gridFile for the chosen layer and opens the map form. MapAReady and MapBReady record
        /// which well map type was built.
        /// </summary>
        private void call_map()
        {
            Dictionary<Point, double> dict;
            if (se.Kb2dGo && (se.MapType == Constants.MAP_ZDEV_WELL || se.MapType == Constants.MAP_Z_WELL || se.MapType == Constants.MAP_ZDEV_WELL2 || se.MapType == Constants.MAP_WELL_BULL || se.MapType == Constants.MAP_RES_KRIG))
            {
                se = getDictKb2d(se);
                if (se.ErrorMessage != null)
                {
                    MessageBox.Show(se.ErrorMessage);
                    return;
                }
            }
            XYPointFile XYW = new XYPointFile();

            dict = new Dictionary<Point, double>();
            // dictkb2d is passed as filled by getDictKb2d only after a kriging run.
            XYW.createMapFile(se.MapFile, gridFile, se.MapLayernr, dictkb2d, ref se);
            if (se.ErrorMessage != null)
            {
                MessageBox.Show(se.ErrorMessage);
                return;
            }
            if (se.MapType == Constants.MAP_ZDEV_WELL)
            {
                dictMapA = dict;
                se.MapAReady = true;
            }
            else if (se.MapType == Constants.MAP_Z_WELL)
            {
                dictMapB = dict;
                se.MapBReady = true;
            }
            string sLayername;
            // An unnamed layer falls back to its number, so layer 2 with no name shows as "layer
            // 2".
            if (((string)se.AlLayername[se.MapLayernr - 1]).Equals(""))
                sLayername = se.MapLayernr.ToString();
            else
                sLayername = (string)se.AlLayername[se.MapLayernr - 1];
            string sname = se.ProjectName + " " + gridType + " layer " + sLayername;
            FormMap Imap = new FormMap(true, resWorkflow, showRwfMap, se, sname);
            Imap.Show();
            
        }
        /// <summary>
        /// Mirrors cmd_Exited for the kriging run: it detaches itself, and on exit code 0 closes
        /// cmd and draws the map on the UI thread; any other exit code shows a message and closes
        /// cmd.
        /// </summary>
        private void kb2d_Exited(object sender, EventArgs e)
        {
            cmd.Exited -= new twComps.CommandLineProcess.ExitedEventHandler(kb2d_Exited);
            if (cmd.ExitCode == 0)
            {
                cmd.Close();
                if (this.InvokeRequired)
                {
                    call_mapCallback cb = new call_mapCallback(call_map);
                    this.Invoke(cb);
                }
                else
                {
                    call_map();
                }
                return;
            }
            else
            {
                MessageBox.Show("Well Kriging run failed");
                cmd.Close();
            }
        }
    }
}
