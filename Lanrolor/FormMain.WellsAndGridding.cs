/*
 * Reads a kriging output file into a map dictionary and handles FormMain's well, well-tied
 * residual and GMT gridding controls. getDictKb2d reads the kriging file twice: the first pass
 * finds the smallest x and y, and the second keys each value by a tenfold integer grid point
 * shifted onto the map origin. It stores the result in dictkb2d, which griddingViewFiles later
 * passes to createMapFile. Text box handlers reject bad input in Validating and write the parsed
 * value into the shared SimulationEntity se in Validated, using parseDoubleString, which accepts
 * either decimal separator. A gridding run writes a batch file, starts it through cmd, and
 * runGMT_Exited restores the controls when it ends.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using MapWinGeoProc;
using MapWinGIS;
using twComps;
using Point = System.Drawing.Point;


namespace Lanrolor
{
    public partial class FormMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Builds this.dictkb2d from the kriging output named by se.Kb2dOutputFile in
        /// se.TempFolderpath and returns the same entity. On any exception both readers are closed,
        /// the text goes into se.ErrorMessage and dictkb2d keeps its earlier value, so callers must
        /// check ErrorMessage. A missing file also lands there: the message box shows first, then
        /// the StreamReader constructor throws.
        /// </summary>
        private SimulationEntity getDictKb2d(SimulationEntity se)
        {
            // Both readers are declared outside the try so the catch can close whichever one was
            // opened.
            TextReader tr1 = null, tr = null;
            try
            {
                // Relative paths used later by this process now resolve against the temp folder.
                Directory.SetCurrentDirectory(se.TempFolderpath);
                string inputFileKb2d = se.TempFolderpath + "\\" + se.Kb2dOutputFile;

                if (!File.Exists(inputFileKb2d))
                {
                    System.Windows.Forms.MessageBox.Show("Kriging output file " + inputFileKb2d + " does not exist");
                }

                // first run determines min x and y values
                tr1 = new StreamReader(inputFileKb2d);

                //Declaring a Dictionary to hold map data
                Dictionary<Point, double> dict = new Dictionary<Point, double>();

                // Columns may be split by any run of spaces or tabs; RemoveEmptyEntries drops the
                // empty pieces between repeated separators.
                char[] delimiterChars = { ' ', '\t' };
                double val = 0;
                int nrread = 0;
                string line = "";

                // Start values above any expected coordinate, so the first data line sets both
                // minimums.
                double xmin = 99999999;
                double ymin = 99999999;
                // extraX and extraY are the offsets, in tenths, that move the smallest file
                // coordinate onto the map's lower-left centre once coordinates are scaled by 10.
                int extraX = 0;
                int extraY = 0;


                // 4 first lines are inf, xmin, ymin and grid spacing
                tr1.ReadLine();
                // The same four header lines are skipped again in the second pass, so both passes
                // see only data rows.
                tr1.ReadLine();
                tr1.ReadLine();
                tr1.ReadLine();


                //values of grid, multiplied by 10 to get round numbers (if spacing in input is 0.05)

                while ((line = tr1.ReadLine()) != null)
                {
                    // Decimal commas become points before parsing, so a line written with commas
                    // parses like one with points.
                    line = line.Replace(",", ".");
                    string[] words = line.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                    // A line with fewer than two columns throws here, and the whole read ends in
                    // the catch block.
                    xmin = Math.Min(xmin, parseDoubleString(words[0]));
                    ymin = Math.Min(ymin, parseDoubleString(words[1]));
                }


                // The 0.05 moves the difference away from zero before the cast truncates it, so a
                // value just under a whole tenth is not lost. For example, MapXllcenter 100.0 and
                // xmin 99.5 give (0.5 + 0.05) * 10 = 5.5, cast to 5; a point at x 99.5 then gets
                // key 995 + 5 = 1000, which is 100.0 * 10.
                if (xmin <= se.MapXllcenter)
                {
                    extraX = (int)((se.MapXllcenter - xmin + 0.05) * 10);
                }
                else
                {
                    // In the other direction, xmin 100.5 gives (-0.5 - 0.05) * 10 = -5.5, and the
                    // cast truncates toward zero to -5, so x 100.5 maps to 1005 - 5 = 1000.
                    extraX = (int)((se.MapXllcenter - xmin - 0.05) * 10);
                }

                // The y offset uses the same rounding rule against MapYllcenter.
                if (ymin <= se.MapYllcenter)
                {
                    extraY = (int)((se.MapYllcenter - ymin + 0.05) * 10);
                }
                else
                {
                    extraY = (int)((se.MapYllcenter - ymin - 0.05) * 10);
                }
                tr1.Close();

                // A fresh reader starts the second pass at the top of the file, because the first
                // reader has already reached the end.
                tr = new StreamReader(inputFileKb2d);

                // progress bar stuff, only 100 steps, not 456*455
                double totalsteps = se.MapNcols * se.MapNrows;
                // The expected line count is ncols * nrows, and progress is reported about once
                // per hundredth of it. For example, 200 x 100 = 20000 gives a step of 200, so a
                // report comes every 201 lines. Below 100 cells the step is 0 and every line
                // reports.
                int progressincr = (int)(totalsteps / 100);
                int totprogress = 0;
                int thisprogress = 0;
                int currprogress = 0;

                // 4 first lines are inf, xmin, ymin and grid spacing
                tr.ReadLine();
                tr.ReadLine();
                tr.ReadLine();
                tr.ReadLine();


                //values of grid, multiplied by 10 to get round numbers (if spacing in input is 0.05)

                while ((line = tr.ReadLine()) != null)
                {
                    totprogress++;
                    thisprogress++;
                    if (thisprogress > progressincr)
                    {
                        // totalsteps is a double, so the division is not integer division; the
                        // result is capped at 100 because the file can hold more lines than ncols
                        // * nrows.
                        currprogress = (int)((totprogress / totalsteps) * 100);
                        currprogress = Math.Min(100, currprogress);
                        this.cbgen.Progress("", currprogress, "Processing Kriging output");
                        thisprogress = 0;
                    }
                    line = line.Replace(",", ".");

                    // Each key is a System.Drawing.Point, since the using alias resolves Point to
                    // it. It holds scaled integer coordinates, not pixels.
                    Point pct = new Point();

                    string[] words = line.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                    // A coordinate is scaled to tenths and truncated, then shifted by the offset
                    // from the first pass, so points on a 0.1 spacing give consecutive integers.
                    pct.X = (int)(parseDoubleString(words[0]) * 10) + extraX;
                    pct.Y = (int)(parseDoubleString(words[1]) * 10) + extraY;

                    // for isopach map: kriging option 1 gives kriging variance in column 3, kriging option 4 (with input min max value) gives kb2d in column 3 and kriging variance in column 4
                    if (se.MapType == Constants.MAP_ZDEV_WELL || se.MapType == Constants.MAP_ZDEV_WELL2 || se.MapType == Constants.MAP_WELL_BULL)
                    {
                        // For the deviation and bull's-eye well maps, the value comes from the
                        // fourth column and is capped at 1.
                        val = parseDoubleString(words[3]);
                        if (val > 1)
                        {
                            val = 1;
                        }
                    }
                    else if (se.MapType == Constants.MAP_Z_WELL || se.MapType == Constants.MAP_RES_KRIG)
                    {
                        // A column filled with asterisks is replaced by 99999 before parsing, so
                        // that field does not reach parseDoubleString.
                        if (words[2].Contains("******"))
                        {
                            val = 99999;
                        }
                        else
                        {
                            val = parseDoubleString(words[2]);
                        }
                    }

                    // parseDoubleString returns -99999.9 for text it cannot read, so this test
                    // drops those points, and any value of -999 or less, from the map. A repeated
                    // key makes Add throw, which ends in the catch block.
                    if (val > -999)
                    {
                        dict.Add(pct, val);
                        nrread++;
                    }

                }

                this.dictkb2d = dict;
                tr.Close();
                // Closes the cbgen progress reporter that was updated during the second pass.
                cbgen.Close();

                return se;
            }
            catch (Exception ex)
            {
                if (tr1 != null) tr1.Close();
                if (tr != null) tr.Close();
                se.ErrorMessage = ex.ToString();
                return se;
            }
        }

        /// <summary>
        /// A blank range is accepted here, and Validated then stores 0.0. Non-blank text is
        /// rejected if TryParse under the current culture fails or the value is negative, which
        /// keeps focus in the box.
        /// </summary>
        private void rangeTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double test;
            if (!Double.TryParse(rangeTextBox.Text, out test) || test < 0)
                if (rangeTextBox.Text != "")
                {
                    e.Cancel = true;
                    MessageBox.Show("Range must be positive number");
                }
        }

        private void rangeTextBox_Validated(object sender, System.EventArgs e)
        {
            // The box is rewritten with points so it matches the text that parseDoubleString
            // reads.
            if (rangeTextBox.Text != "")
            {
                rangeTextBox.Text = rangeTextBox.Text.Replace(",", ".");
                se.Kb2dRange = parseDoubleString(rangeTextBox.Text);
            }
            else
            {
                se.Kb2dRange = 0.0;
            }
        }



        /// <summary>
        /// Any result other than Cancel stores the chosen path in se.WellLayerFile and marks the
        /// project unsaved. Setting the text box also raises TextChanged, which stores the same
        /// path again.
        /// </summary>
        private void wellLayerFileButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "All files (*.*)|*.*";
            openFileDialog.FilterIndex = 1;

            DialogResult result = openFileDialog.ShowDialog();

            switch (result)
            {
                case DialogResult.Cancel:
                    //Do Nothing
                    break;
                default:
                    se.WellLayerFile = openFileDialog.FileName;
                    se.SavedFile = false;
                    this.wellLayerFileTextBox.Text = openFileDialog.FileName;
                    break;
            }
        }

        // If well layer: open file with wordpad
        private void wellLayerFileTextBox_DoubleClick(object sender, EventArgs e)
        {
            // WordPad is started from its fixed install path; the quotes keep a path containing
            // spaces as a single argument.
            CommandLineProcess cl = new CommandLineProcess();
            cl.Command = "C:\\Program Files\\Windows NT\\Accessories\\wordpad.exe";
            cl.Arguments = "\"" + wellLayerFileTextBox.Text.ToString() + "\"";

            Boolean ok = cl.Start();
            if (!ok)
            {
                MessageBox.Show("Could not open file " + wellLayerFileTextBox.Text.ToString() + " \nContact Support");
            }
        }

        /// <summary>
        /// Typed edits go straight into se.WellLayerFile, so the path checked in
        /// showmapfilewell_Button_Click is always the box's current text.
        /// </summary>
        private void wellLayerFileTextBox_TextChanged(object sender, System.EventArgs e)
        {
            se.WellLayerFile = wellLayerFileTextBox.Text;
        }


        /// <summary>
        /// Shows the well map only when the well layer file exists, and it always uses ordinary
        /// kriging. The type is set just above the test, so mapnr stays MAP_ZDEV_WELL on this path.
        /// MapAReady is cleared and resWorkflow turned off before showMap is called.
        /// </summary>
        private void showmapfilewell_Button_Click(object sender, EventArgs e)
        {
            if (File.Exists(se.WellLayerFile))
            {

                se.WellResKrigingType = Constants.KRIGINGTYPE_ORDINARY;
                se.MapAReady = false;
                this.resWorkflow = false;

                int mapnr = Constants.MAP_ZDEV_WELL;
                if (se.WellResKrigingType == Constants.KRIGINGTYPE_ORDINARY)
                {
                    mapnr = Constants.MAP_ZDEV_WELL;
                }
                else if (se.WellResKrigingType == 3)
                {
                    mapnr = Constants.MAP_Z_WELL;
                }

                // Layers are numbered from 1, so combo index 0 means layer 1; with nothing
                // selected the index is -1 and the layer is 0.
                int maplayernr = maplayerwell_ComboBox.SelectedIndex + 1;

                showMap(mapnr, maplayernr);
            }
            else
            {
                MessageBox.Show("**ERROR** Well Layer file not specified or existing");
                return;
            }

        }

        private void maplayerwell_ComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Keeps se.MapALayernr in the same one-based numbering that
            // showmapfilewell_Button_Click passes to showMap.
            se.MapALayernr = maplayerwell_ComboBox.SelectedIndex + 1;
        }


        // Well Tied residual workflow

            private void Well_residuals_workflow_button_Click(object sender, System.EventArgs e)
            {
                // Sets the residual-workflow flag before the depth map MAP_Z is shown for the
                // layer picked in the well-tied combo box.
                this.resWorkflow = true;
                int mapnr = Constants.MAP_Z;
                int maplayernr = this.well_tied_layer_comboboxb.SelectedIndex + 1;  
                showMap(mapnr, maplayernr);
            }

            /// <summary>
            /// Passed as a SelectDelegate to FormMap in griddingViewFiles. It replaces the form's
            /// shapefile and entity with the ones given, clears the workflow flag and MapBReady,
            /// and shows the map type stored in the new entity.
            /// </summary>
            private void showRwfMap(Shapefile sf1, SimulationEntity se2)
            {
                this.resWorkflow = false;
                this.sf = sf1;
                this.se = se2;
                se.MapBReady = false;

                int mapnr = se.MapType;
                int maplayernr = this.well_tied_layer_comboboxb.SelectedIndex + 1;  
                showMap(mapnr, maplayernr);
            }

            private void wellTvdMarkerFile_textbox_TextChanged(object sender, EventArgs e)
            {
                // Keeps se.WellTvdMarkerFile equal to whatever is typed in the marker box.
                se.WellTvdMarkerFile = wellTvdMarkerTextBox.Text;
            }

            /// <summary>
            /// Same pattern as the well layer picker: any result other than Cancel stores the path
            /// and marks the project unsaved.
            /// </summary>
            private void wellTvdMarkerFileButton_Click(object sender, System.EventArgs e)
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "All files (*.*)|*.*";
                openFileDialog.FilterIndex = 1;

                DialogResult result = openFileDialog.ShowDialog();

                switch (result)
                {
                    case DialogResult.Cancel:
                        //Do Nothing
                        break;
                    default:
                        se.WellTvdMarkerFile = openFileDialog.FileName;
                        se.SavedFile = false;
                        this.wellTvdMarkerTextBox.Text = openFileDialog.FileName;
                        break;
                }
            }

            // If well layer: open file with wordpad
            private void wellTvdMarkerFileTextBox_DoubleClick(object sender, EventArgs e)
            {
                // Opens the TVD marker file in WordPad, with the path quoted so spaces survive.
                CommandLineProcess cl = new CommandLineProcess();
                cl.Command = "C:\\Program Files\\Windows NT\\Accessories\\wordpad.exe";
                cl.Arguments = "\"" + wellTvdMarkerTextBox.Text.ToString() + "\"";

                Boolean ok = cl.Start();
                if (!ok)
                {
                    MessageBox.Show("Could not open file " + wellTvdMarkerTextBox.Text.ToString() + " \nContact Support");
                }
            }

            private void well_tied_layer_comboboxb_SelectedIndexChanged(object sender, System.EventArgs e)
            {
                // Stores the well-tied layer as a one-based number, matching the value computed in
                // the residual workflow handlers.
                se.MapBLayernr = well_tied_layer_comboboxb.SelectedIndex + 1;
            }



        /// <summary>
        /// Each click toggles the info label and switches the button caption between the two
        /// states.
        /// </summary>
        private void bu_rwf_moreinfo_Click(object sender, System.EventArgs e)
        {
            if (!this.lb_rwf_moreinfo.Visible)
            {
                this.lb_rwf_moreinfo.Visible = true;
                this.bu_rwf_moreinfo.Text = "Hide Info";
            }
            else
            {
                this.lb_rwf_moreinfo.Visible = false;
                this.bu_rwf_moreinfo.Text = "Info";
            }
        }

        /// <summary>
        /// Works the same way as the residual-workflow info toggle, for the well uncertainty panel.
        /// </summary>
        private void bu_wellunc_moreinfo_Click(object sender, System.EventArgs e)
        {
            if (!this.lb_wellunc_moreinfo.Visible)
            {
                this.lb_wellunc_moreinfo.Visible = true;
                this.bu_wellunc_moreinfo.Text = "Hide Info";
            }
            else
            {
                this.lb_wellunc_moreinfo.Visible = false;
                this.bu_wellunc_moreinfo.Text = "Info";
            }
        }

        /// <summary>
        /// Despite its name, the dialog opens an existing file. Choosing one stores
        /// se.GriddingInFile and calls savedFiletoGridding, which reads it into se by reference.
        /// </summary>
        private void inputXYZfileSelectbutton_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog saveFileDialog = new OpenFileDialog();

            XYPointFile xyptInput;
            saveFileDialog.Filter = "All files (*.*)|*.*";
            saveFileDialog.FilterIndex = 1;

            DialogResult result = saveFileDialog.ShowDialog();

            switch (result)
            {
                case DialogResult.Cancel:
                    //Do Nothing
                    break;
                default:
                    se.GriddingInFile = saveFileDialog.FileName;
                    this.inputXYZfileTextbox.Text = saveFileDialog.FileName;
                    xyptInput = new XYPointFile();

                    // ErrorMessage is cleared first, so a message seen afterwards can only come
                    // from savedFiletoGridding.
                    se.ErrorMessage = null;
                    xyptInput.savedFiletoGridding(ref se);
                    if (se.ErrorMessage != null)
                    {
                        MessageBox.Show(se.ErrorMessage);
                    }

                    break;
            }
        }

        private void inputXYZfileViewButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Only the first line is read, to tell a saved depth file, which cannot be viewed,
                // from a plain XYZ file.
                TextReader tr = new StreamReader(inputXYZfileTextbox.Text);
                string a = tr.ReadLine();
                tr.Close();
                // An empty file makes ReadLine return null, and the Contains call then throws;
                // that case and a missing file both end in the generic error message.
                if (a.Contains(Constants.SAVED_DEPTH_FILE_STRING))
                {
                    MessageBox.Show("Cannot View this filetype");
                }
                else
                {
                    griddingViewFiles(inputXYZfileTextbox.Text);
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Error Viewing file");
            }
        }

        private void griddingViewFiles(string gridFile)
        {
            // The view works on a copy: the grid it reads leaves the gridding definition as shown.
            SimulationEntity se = new SimulationEntity(this.se);
            // The flags are changed only on the copy, so the form's own entity keeps its kriging
            // setting.
            se.ErrorMessage = null;
            se.Kb2dGo = false;

            // This is the form's own flag rather than the copy's; FormMap receives it below as
            // false.
            this.resWorkflow = false;
            se.MapType = Constants.MAP_GENXYZ;
            se.MapXyzFile = gridFile;
            // The generated map is written as <ProjectName>_MAP.asc in the temp folder, and the
            // same path is reused on each view.
            se.MapFile = se.TempFolderpath + "\\" + se.ProjectName + "_MAP.asc";

            XYPointFile xyptMap = new XYPointFile();
            String gridname = "";


            gridname = "XYZ file";

            // generate temporary map file for grid map viewing

            if (!File.Exists(gridFile))
            {
                MessageBox.Show("Map Inputgrid File " + gridFile + " does not exist");
                return;
            }

            // getMapParams returns the entity, and the copy is reassigned, so its geometry replaces
            // the earlier values.
            se = xyptMap.getMapParams(se, gridFile);
            if (se.ErrorMessage != null)
            {
                MessageBox.Show(se.ErrorMessage);
                return;
            }

            XYPointFile xyptMapGeneric = new XYPointFile();
            // createMapFile receives dictkb2d, the dictionary last built by getDictKb2d, and
            // reports problems through ErrorMessage on the copy.
            xyptMapGeneric.createMapFile(se.MapFile, gridFile, 1, dictkb2d, ref se);

            if (se.ErrorMessage != null)
            {
                MessageBox.Show(se.ErrorMessage);
                return;
            }

            string selectedGrid = gridname + " " + gridFile;
            // Opens the map window on the copy and hands it showRwfMap as its callback into this
            // form.
            FormMap frm = new FormMap(true, resWorkflow, new SelectDelegate(showRwfMap), se, selectedGrid);
            frm.Show();

        }

        /// <summary>
        /// Fills the grid extent from an existing grid file. xMax is xll + ncols * cellsize; for
        /// example, 1000 + 50 * 25 = 2250. y works the same way with nrows.
        /// </summary>
        private void selGridRefButton_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "All files (*.*)|*.*";
            openFileDialog.FilterIndex = 1;
            DialogResult dsResult = openFileDialog.ShowDialog();

            switch (dsResult)
            {
                case DialogResult.Cancel:
                    //Do Nothing
                    break;
                default:
                    XYPointFile xyptInput = new XYPointFile();
                    // se is replaced by the returned entity even on failure, so the error message
                    // stays on the form's entity.
                    se = xyptInput.getMapParams(se, openFileDialog.FileName);
                    if (se.ErrorMessage != null)
                    {
                        MessageBox.Show(se.ErrorMessage);
                        break;
                    }

                    xMinTextBox.Text = se.MapXllcenter.ToString();
                    xMaxTextBox.Text = (se.MapXllcenter + se.MapNcols * se.MapCellsize).ToString();
                    yMinTextBox.Text = se.MapYllcenter.ToString();
                    yMaxTextBox.Text = (se.MapYllcenter + se.MapNrows * se.MapCellsize).ToString();
                    intervalTextBox.Text = se.MapCellsize.ToString();

                    // Setting the text boxes in code does not raise Validating or Validated, so
                    // the same values are written into se here directly.
                    se.GridXMin = se.MapXllcenter;
                    se.GridXMax = se.MapXllcenter + se.MapNcols * se.MapCellsize;
                    se.GridYMin = se.MapYllcenter;
                    se.GridYMax = se.MapYllcenter + se.MapNrows * se.MapCellsize;
                    se.GridInterval = se.MapCellsize;
                    break;

            }
        }


        /// <summary>
        /// An empty box also fails TryParse, so focus stays until a number is entered.
        /// </summary>
        private void xMinTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double test;
            if (!Double.TryParse(xMinTextBox.Text, out test))
            {
                e.Cancel = true;
                MessageBox.Show("XMin must be Numeric");
            }
        }

        private void xMinTextBox_Validated(object sender, System.EventArgs e)
        {
            if (xMinTextBox.Text != "")
            {
                xMinTextBox.Text = xMinTextBox.Text.Replace(",", ".");
                // The value goes into se.GridXMin, which runGriddingButton_Click passes to
                // saveRunGMTFile through se.
                se.GridXMin = parseDoubleString(xMinTextBox.Text);
            }
            else
            {
                se.GridXMin = 0.0;
            }
        }

        /// <summary>
        /// Same check as for XMin: any text that TryParse rejects under the current culture keeps
        /// focus in the box.
        /// </summary>
        private void xMaxTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double test;
            if (!Double.TryParse(xMaxTextBox.Text, out test))
            {
                e.Cancel = true;
                MessageBox.Show("XMax must be Numeric");
            }
        }

        private void xMaxTextBox_Validated(object sender, System.EventArgs e)
        {
            if (xMaxTextBox.Text != "")
            {
                xMaxTextBox.Text = xMaxTextBox.Text.Replace(",", ".");
                // The value goes into se.GridXMax and becomes part of the gridding extent.
                se.GridXMax = parseDoubleString(xMaxTextBox.Text);
            }
            else
            {
                se.GridXMax = 0.0;
            }
        }

        /// <summary>
        /// Same numeric check as the x bounds.
        /// </summary>
        private void yMinTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double test;
            if (!Double.TryParse(yMinTextBox.Text, out test))
            {
                e.Cancel = true;
                MessageBox.Show("YMin must be Numeric");
            }
        }

        private void yMinTextBox_Validated(object sender, System.EventArgs e)
        {
            if (yMinTextBox.Text != "")
            {
                yMinTextBox.Text = yMinTextBox.Text.Replace(",", ".");
                // The value goes into se.GridYMin.
                se.GridYMin = parseDoubleString(yMinTextBox.Text);
            }
            else
            {
                se.GridYMin = 0.0;
            }
        }

        /// <summary>
        /// Same numeric check as the other bounds.
        /// </summary>
        private void yMaxTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double test;
            if (!Double.TryParse(yMaxTextBox.Text, out test))
            {
                e.Cancel = true;
                MessageBox.Show("YMax must be Numeric");
            }
        }

        private void yMaxTextBox_Validated(object sender, System.EventArgs e)
        {
            if (yMaxTextBox.Text != "")
            {
                yMaxTextBox.Text = yMaxTextBox.Text.Replace(",", ".");
                // The value goes into se.GridYMax.
                se.GridYMax = parseDoubleString(yMaxTextBox.Text);
            }
            else
            {
                se.GridYMax = 0.0;
            }
        }

        /// <summary>
        /// The grid spacing gets only a numeric check here; its sign is not tested.
        /// </summary>
        private void intervalTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double test;
            if (!Double.TryParse(intervalTextBox.Text, out test))
            {
                e.Cancel = true;
                MessageBox.Show("Interval must be Numeric");
            }
        }

        private void intervalTextBox_Validated(object sender, System.EventArgs e)
        {
            if (intervalTextBox.Text != "")
            {
                intervalTextBox.Text = intervalTextBox.Text.Replace(",", ".");
                // The value goes into se.GridInterval, the cell spacing for the gridding run.
                se.GridInterval = parseDoubleString(intervalTextBox.Text);
            }
            else
            {
                se.GridInterval = 0.0;
            }
        }

        /// <summary>
        /// Only records the output path. The file itself is produced later by the GMT batch run.
        /// </summary>
        private void outputXYZbutton_Click(object sender, System.EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
          
            saveFileDialog.Filter = "All files (*.*)|*.*";
            saveFileDialog.FilterIndex = 1;

            DialogResult result = saveFileDialog.ShowDialog();

            switch (result)
            {
                case DialogResult.Cancel:
                    //Do Nothing
                    break;
                default:
                    se.GriddingOutFile = saveFileDialog.FileName;
                    this.outputXYZfileTextBox.Text = saveFileDialog.FileName;
                    break;
            }
        }

        /// <summary>
        /// Views the output through the same temporary map path as the input view.
        /// </summary>
        private void outputXYZviewButton_Click(object sender, System.EventArgs e)
        {
            griddingViewFiles(outputXYZfileTextBox.Text);
        }

        private void griddingTypeCB_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // GriddingType is one-based, so 0 means nothing is selected, which
            // runGriddingButton_Click rejects. The radius box is refreshed from se before its
            // visibility changes.
            se.GriddingType = griddingTypeCB.SelectedIndex + 1;
            searchRadiusTextBox.Text = se.GriddingSearchRadius.ToString();
            switch (se.GriddingType)
            {
                // Triangulation needs no search radius, so its label and box are hidden; the other
                // two methods show them. Any other value leaves visibility as it was.
                case Constants.GRIDDINGTYPE_TRIANG:
                    searchRadiuslabel.Hide();
                    searchRadiusTextBox.Hide();
                    break;
                case Constants.GRIDDINGTYPE_NEARNEIGH:
                    searchRadiuslabel.Show();
                    searchRadiusTextBox.Show();
                    break;
                case Constants.GRIDDINGTYPE_CONTCURV:
                    searchRadiuslabel.Show();
                    searchRadiusTextBox.Show();
                    break;

            }
        }

        /// <summary>
        /// Same numeric check as the extent boxes.
        /// </summary>
        private void searchRadiusTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double test;
            if (!Double.TryParse(searchRadiusTextBox.Text, out test))
            {
                e.Cancel = true;
                MessageBox.Show("Search Radius must be Numeric");
            }
        }

        private void searchRadiusTextBox_Validated(object sender, System.EventArgs e)
        {
            if (searchRadiusTextBox.Text != "")
            {
                searchRadiusTextBox.Text = searchRadiusTextBox.Text.Replace(",", ".");
                // The value goes into se.GriddingSearchRadius, which the nearest-neighbour and
                // continuous-curvature methods show in the form.
                se.GriddingSearchRadius = parseDoubleString(searchRadiusTextBox.Text);
            }
            else
            {
                se.GriddingSearchRadius = 0.0;
            }
        }



        /// <summary>
        /// Writes RUNGMT.BAT in the temp folder and starts it through the shared cmd process, with
        /// output redirected to GMT_gr.LOG. The result is reported asynchronously through
        /// runGMT_Exited.
        /// </summary>
        private void runGriddingButton_Click(object sender, System.EventArgs e)
        {
            Directory.SetCurrentDirectory(se.TempFolderpath);

            // Every file and extent field must be filled in and a gridding method chosen before
            // anything is written.
            if (se.GriddingInFile.Length == 0 || se.GriddingOutFile.Length == 0 || xMinTextBox.Text.Equals("") || xMaxTextBox.Text.Equals("")
                || yMinTextBox.Text.Equals("") || yMaxTextBox.Text.Equals("") || intervalTextBox.Text.Equals("") || se.GriddingType == 0)
            {
                MessageBox.Show("Input for gridding incomplete");
                return;
            }
            se.RunGmtFile = se.TempFolderpath + "\\RUNGMT.BAT";

            String triangulate = "triangulate";
            String nearneighbor = "nearneighbor";
            String grd2xyz = "grd2xyz";
            String surface = "surface";
            // GMT's share and bin folders are expected under the application's startup folder, and
            // their paths are passed into the batch file.
            string share = Application.StartupPath + "\\GMT\\share";
            string bin = Application.StartupPath + "\\GMT\\bin";


            se.GmtLog_gr = se.TempFolderpath + "\\GMT_gr.LOG";


            RunGMTFile runGmt = new RunGMTFile();
            // saveRunGMTFile returns null on success, otherwise the error text, which stops the
            // run before anything starts.
            se.ErrorMessage = runGmt.saveRunGMTFile(se, triangulate, nearneighbor, grd2xyz, surface, share, bin);

            if (se.ErrorMessage != null)
            {
                MessageBox.Show(this, se.ErrorMessage, "**Error**", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        
            

            cmd.Command = se.RunGmtFile;
            // The argument redirects the batch output into the log file that the log button opens
            // in Notepad.
            cmd.Arguments = " > \"" + se.GmtLog_gr + "\"";
           
            // The handler is attached before Start so the exit is not missed. It is removed again
            // on a failed start, so a later run does not attach a second copy.
            cmd.Exited += new CommandLineProcess.ExitedEventHandler(runGMT_Exited);

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // The view and log buttons stay disabled until runGMT_Exited turns them back on.
            outputXYZviewButton.Enabled = false;
            gmtlogButton.Enabled = false;

            Boolean ok = cmd.Start();           
            if (!ok)
            {
                MessageBox.Show("Could not start Gridding\nContact Support");
                cmd.Exited -= new CommandLineProcess.ExitedEventHandler(runGMT_Exited);
            }

          

        }

        private void runGMT_Exited(Object sender, EventArgs e)
        {
            // The handler detaches itself first, so each run leaves exactly one subscription for
            // the next click to add.
            cmd.Exited -= new CommandLineProcess.ExitedEventHandler(runGMT_Exited);
            // Exit code 0 is success. Any other code shows the failure message, and cmd is closed
            // in both cases.
            if (cmd.ExitCode == 0)
                cmd.Close();
            else
            {
                MessageBox.Show("GMT Gridding failed, View Log file for details\r\nNote there is a unresolved issue\r\nwhen running with changed input but same output file\r\nthe run fails, it is advised to select a different output file");
                cmd.Close();
            }
   
            // The buttons and cursor are restored whatever the exit code was.
            outputXYZviewButton.Enabled = true;
            gmtlogButton.Enabled = true;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            
        }

        private void gmtURLButton_Click(object sender, System.EventArgs e)
        {
            // Open web page
           try
           {
               // Process.Start throws if Chrome cannot be started, and the catch then tries
               // Internet Explorer with the same address.
               System.Diagnostics.Process.Start("chrome.exe", "www.soest.hawaii.edu/gmt");
           }
            catch (Exception)
            {
                try
                {
                    System.Diagnostics.Process.Start("iexplore.exe", "www.soest.hawaii.edu/gmt");
                }
                catch (Exception)
                {
                    MessageBox.Show("Need Chrome or Internet Explorer this way \n");
                }
            }

            
        }

        private void gmtlogBbutton_Click(object sender, System.EventArgs e)
        {
            // Opens the log path set by runGriddingButton_Click.
            System.Diagnostics.Process.Start("notepad.exe", se.GmtLog_gr);
        }

      
        /// <summary>
        /// Toggles the gridding info label in the same way as the other info buttons.
        /// </summary>
        private void bu_grid_moreinfo_Click(object sender, System.EventArgs e)
        {
            if (!this.lb_grid_moreinfo.Visible)
            {
                this.lb_grid_moreinfo.Visible = true;
                this.bu_grid_moreinfo.Text = "Hide Info";
            }
            else
            {
                this.lb_grid_moreinfo.Visible = false;
                this.bu_grid_moreinfo.Text = "Info";
            }
        }



        /// <summary>
        /// Tries a point as the decimal separator first, then a comma, using a clone of the
        /// installed UI culture's number format so the shared culture object is not changed. Text
        /// that fails both shows an error box and returns -99999.9, which getDictKb2d filters out
        /// with its -999 test.
        /// </summary>
        public double parseDoubleString(string sd)
        {

            CultureInfo culture = CultureInfo.InstalledUICulture;
            NumberFormatInfo ni = (NumberFormatInfo)culture.NumberFormat.Clone();
            ni.NumberDecimalSeparator = ".";

            double dtest;
            // NumberStyles.Any also allows the culture's group separator, currency symbol and
            // parentheses.
            bool ok = Double.TryParse(sd, NumberStyles.Any, ni, out dtest);
            if (ok)
            {
                return dtest;
            }
            ni.NumberDecimalSeparator = ",";

            bool ok2 = Double.TryParse(sd, NumberStyles.Any, ni, out dtest);
            if (ok2)
            {
                return dtest;
            }
            else
            {
                MessageBox.Show("**ERROR** Invalid Number");
                return -99999.9;
            }
        }

      }
}
