/*
 * Reads and writes the whitespace-separated x y value text files used for maps and depth points,
 * and turns them into grid parameters, a point shapefile, kriging control points or an ASCII grid
 * file. Most readers replace commas with dots and then parse through parseDoubleString, which
 * returns -99999.9 for text it cannot parse. getMapParams must run on an xy file before
 * createMapFile, because it fills the origin, cell size and row and column counts in the
 * SimulationEntity that createDict and createMapFile rely on. createMapFile looks up each grid
 * node in a dictionary keyed by coordinates times ten, can combine it with kriged values, and
 * writes rows north to south. Most methods report failure through se.ErrorMessage instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Globalization;
using System.Drawing;
using MapWinGIS;
using System.Windows.Forms; //changed on february 2014
using Point = System.Drawing.Point;

namespace Lanrolor
{
    public class XYPointFile
    {
        /// <summary>
        /// Progress window used by createDict and both map writers. createDict reports through it
        /// but never creates it, so it relies on createMapFile having assigned cb first.
        /// </summary>
        cBack cb;
        public XYPointFile()
        {

        }
        /// <summary>
        /// Parses with the installed UI culture's number format, first with the decimal separator
        /// forced to a dot and then with a comma. NumberStyles.Any also admits signs, currency
        /// symbols, exponents and thousands separators. If both attempts fail the result is
        /// -99999.9.
        /// </summary>
        public double parseDoubleString(string sd)
        {
            CultureInfo ci = System.Globalization.CultureInfo.InstalledUICulture;
            // Cloning gives a writable copy, so changing the separator leaves the shared culture
            // object untouched.
            NumberFormatInfo nfi = (NumberFormatInfo)ci.NumberFormat.Clone();
            nfi.NumberDecimalSeparator = ".";
            double x;
            bool y = Double.TryParse(sd, NumberStyles.Any, nfi, out x);

            if (y == true) // it is ok
            {
                return x;
            }
            //try with comma in nfi
            nfi.NumberDecimalSeparator = ",";
            y = Double.TryParse(sd, NumberStyles.Any, nfi, out x);
            if (y == true) // it is ok
            {
                return x;
            }
            // Result when neither separator lets the text parse.
            return -99999.9;
        }



        //for input to Surface
        //creates necessary file for single grid contour plot of all layers
        public SimulationEntity writeSingleJoinedFile(SimulationEntity se)
        {
            // Scans the joined file for the line whose first two coordinates lie nearest
            // se.SingleSearch. It writes only that line to SINGLE_join.join in the temp folder and
            // stores the matching point in se.SingleFound.
            TextReader tr = null;
            TextWriter tw = null;
            try
            {
                // The output path is set before the existence check, so se.JoinSingleFile is
                // filled even when the method returns early with an error.
                se.JoinSingleFile = se.TempFolderpath + @"\SINGLE_join.join";
                if (!File.Exists(se.JoinInputFile))
                {
                    se.ErrorMessage = "Cannot Open Joined file " + se.JoinInputFile + "\r\nSomething may be wrong with the Input Grids" + "\r\n" + "Contact Application Support";
                    return se;
                }
                tr = new StreamReader(se.JoinInputFile); //prepared by mix_layers and by Surface use
                tw = new StreamWriter(se.JoinSingleFile);
                char[] delimiterChars = { ' ', '\t' };
                // Distances are measured between xy, whose coordinates are scaled by ten and
                // truncated, and SingleSearch as given. Both must be in the same scaled units for
                // the nearest match to hold.
                XYPointEntity wellOld = se.SingleSearch;
                // minD starts far above any squared distance between int coordinates, so the first
                // line read always becomes the first candidate.
                double minD = 1.0E50;
                double d = 0;
                string s = "";
                string line = "";
                XYPointEntity xy = new XYPointEntity();
                XYPointEntity found = new XYPointEntity();
                while ((s = tr.ReadLine()) != null)
                {
                    s = s.Replace(",", ".");
                    string[] words = s.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                    // Multiplying by ten before the int cast keeps one decimal as an integer, so
                    // 1234.56 becomes 12345. A line with fewer than two fields throws, and the
                    // catch returns the exception text.
                    xy.X = (int)(parseDoubleString(words[0]) * 10);
                    xy.Y = (int)(parseDoubleString(words[1]) * 10);
                    // The squared distance is compared without a square root, because the ordering
                    // is the same.
                    d = Math.Pow((double)(xy.X - wellOld.X), 2) + Math.Pow((double)(xy.Y - wellOld.Y), 2);
                    // The strict comparison keeps the first of several equally near lines.
                    if (d < minD)
                    {
                        found.X = xy.X;
                        found.Y = xy.Y;
                        minD = d;
                        // The saved text is the comma-replaced line, so the written line uses
                        // dots.
                        line = s;
                    }
                }
                // On an empty input file, found keeps the values of a freshly constructed
                // XYPointEntity and line stays empty.
                se.SingleFound.X = found.X;
                se.SingleFound.Y = found.Y;
                tw.WriteLine(line);
                tr.Close();
                tw.Close();
                return se;
            }
            catch (Exception e)
            {
                if (tr != null) tr.Close();
                if (tw != null) tw.Close();
                se.ErrorMessage = e.ToString();
                return se;
            }
        }
        /// <summary>
        /// Derives grid geometry and value statistics from an xy map file. The first line seeds the
        /// extents and the value range, and each later line widens them. The cell size is the
        /// smallest step between consecutive points that exceeds 9.9 after rounding to 0.1. For
        /// MAP_Z and MAP_ZDEV the value comes from column 1+MapLayernr, otherwise from column 2.
        /// NaN entries widen the extents but are left out of the statistics.
        /// </summary>
        public SimulationEntity getMapParams(SimulationEntity se, String xyFile)
        {
            TextReader tr = null;
            try
            {
                tr = new StreamReader(xyFile);
                String s1 = "";
                String s = "";
                int cnt = 0;
                bool isDataNan = false;// Datapoint equals not a Number?  
                char[] delimiterChars = { ' ', '\t' };
                // An empty file makes ReadLine return null, so Replace throws and the catch sets
                // the generic read error.
                s1 = tr.ReadLine().Replace(",", ".");
                string[] words = s1.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                double x1 = parseDoubleString(words[0]);
                double y1 = parseDoubleString(words[1]);
                double z1;
                if (se.MapType == Constants.MAP_Z || se.MapType == Constants.MAP_ZDEV)
                {//ArealProportions or PermProportions
                    // Columns 0 and 1 hold x and y, so layer n sits in column 1+n; layer 1 is
                    // column 2.
                    if (words[1 + se.MapLayernr].Equals("NaN"))
                    {
                        isDataNan = true;
                        z1 = 0.0;
                    }
                    else
                    {
                        z1 = parseDoubleString(words[1 + se.MapLayernr]);//not tested
                    }
                }
                else if (words[2].Equals("NaN"))
                {
                    isDataNan = true;
                    z1 = 0.0;
                }
                else
                {
                    z1 = parseDoubleString(words[2]);
                }
                //initialize
                double xMin = x1;
                double xMax = x1;
                double yMin = y1;
                double yMax = y1;

                double vMin;
                double vMax;
                double vMean = 0.0;
                if (isDataNan == false)
                {
                    vMin = z1;
                    vMax = z1;
                    vMean += z1;
                    cnt++;
                }
                else
                {//Danish data start values changed to limit max and min because of NaN values
                    // When the first value is NaN the range starts inverted, so the first real
                    // value replaces both limits. If no value is real, GridVMin stays 10000000 and
                    // GridVMax stays -10000000.
                    vMin = 10000000.0;
                    vMax = -10000000.0;
                }
                // A move of maxRes or less in both x and y does not count as a grid step, which
                // skips repeated or nearly equal coordinates.
                double x2 = 0, y2 = 0, distToNext = 0, minDist = 99999.0, maxRes = 9.9; //maxRes = maximum resolution intebvall for finding distance to
                while ((s = tr.ReadLine()) != null)
                {
                    // isDataNan is reset for each line but z1 is not. On a NaN line z1 still holds
                    // the previous value, and the statistics update below is skipped.
                    isDataNan = false;
                    s = s.Replace(",", ".");//18may2013 comma and dot need to be replaced
                    string[] words2 = s.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                    x2 = parseDoubleString(words2[0]);
                    y2 = parseDoubleString(words2[1]);
                    if (se.MapType == Constants.MAP_Z || se.MapType == Constants.MAP_ZDEV)
                    {//ArealProportions or PermProportions
                        if (words2[1 + se.MapLayernr].Equals("NaN"))
                        {
                            isDataNan = true;
                        }
                        else
                        {
                            z1 = parseDoubleString(words2[1 + se.MapLayernr]);//not tested
                        }
                    }
                    else if (words2[2].Equals("NaN"))
                    {
                        isDataNan = true;
                    }
                    else
                    {
                        z1 = parseDoubleString(words2[2]);
                    }
                    //get distance to next equals resolution except for a point in the next row or line
                    if ((x2 > x1 + maxRes) || (x2 < x1 - maxRes))
                    {
                        distToNext = Math.Abs(x2 - x1);
                    }
                    else if ((y2 > y1 + maxRes) || (y2 < y1 - maxRes))
                    {
                        distToNext = Math.Abs(y2 - y1);
                    }
                    else
                    {
                        // This case gives 99999.0, which passes the gate below. With one data
                        // line, or only near-identical points, minDist therefore stays 99999.0.
                        distToNext = 99999.0; //a large number
                    }
                    // Rounding to 0.1 absorbs small floating differences, so 24.9999 becomes 25.0.
                    distToNext = Math.Round(distToNext, 1);
                    if (distToNext > 9.9)
                    {
                        minDist = Math.Min(distToNext, minDist);
                    }

                    // x1 and y1 track the previous point, so each step is measured between
                    // consecutive lines and not from a fixed origin.
                    x1 = x2;
                    y1 = y2;

                    if (x2 < xMin) xMin = x2;
                    if (x2 > xMax) xMax = x2;
                    if (y2 < yMin) yMin = y2;
                    if (y2 > yMax) yMax = y2;
                    if (isDataNan == false)
                    {
                        if (z1 < vMin) vMin = z1;
                        if (z1 > vMax) vMax = z1;
                        vMean += z1;
                        cnt++;
                    }
                }
                se.MapXllcenter = xMin;
                se.MapYllcenter = yMin;
                // The counts include both ends: x from 1000 to 1100 with cell size 25 gives
                // 100/25+1 = 5 columns. The int cast drops any partial cell.
                se.MapNcols = (int)((xMax - xMin) / minDist) + 1;
                se.MapNrows = (int)((yMax - yMin) / minDist) + 1;
                se.MapCellsize = minDist;
                se.GridXMin = se.MapXllcenter;
                // GridXMax lies one cell past the last center: 1000 + 5*25 = 1125.
                se.GridXMax = se.GridXMin + se.MapNcols * se.MapCellsize;
                se.GridYMin = se.MapYllcenter;
                se.GridYMax = se.GridYMin + se.MapNrows * se.MapCellsize;
                se.GridVMin = vMin;
                se.GridVMax = vMax;
                // With no real values GridVMean keeps whatever value it held before.
                if (cnt > 0)
                {
                    se.GridVMean = vMean / cnt;
                }
                tr.Close();
                se.ErrorMessage = null;
                return se;
            }
            catch (Exception e)
            {
                if (tr != null) tr.Close();
                // The exception detail is not kept; only this fixed message reaches the caller.
                se.ErrorMessage = "Error reading Map file" + "\r\n" + "Input file may contain non numeric characters" + "\r\n" + "and Check Simulation results Output->Rep";
                return se;
            }
        }

        /// <summary>
        /// Writes the kb2d control-point file: a title, the column count 3, the names x, y and
        /// primary, then one "x y value" line per point at one decimal. MAP_ZDEV_WELL reads
        /// se.WellLayerFile and keeps rows for layer MapLayernr with value 0.0. MAP_Z_WELL and
        /// MAP_RES_KRIG take shapefile points whose field 1 value is below 99999. MAP_ZDEV_WELL2
        /// and MAP_WELL_BULL write every shapefile point with 0.0. NrWellLayers counts the lines
        /// written, and Kb2dGo enables the kriged combination in createMapFile.
        /// </summary>
        public SimulationEntity saveKb2dWellLayerFile(Shapefile sp1, SimulationEntity se)
        {
            TextReader tr = null;
            TextWriter tw = null;
            try
            {
                //26October 2013 new two functions if mapType=8 and 12 the use shapefile return sp1 too
                if (se.MapType != Constants.MAP_ZDEV_WELL && se.MapType != Constants.MAP_ZDEV_WELL2 && se.MapType != Constants.MAP_WELL_BULL && se.MapType != Constants.MAP_Z_WELL && se.MapType != Constants.MAP_RES_KRIG)
                {
                    se.ErrorMessage = "Invalid option creating Kriging controlfile";
                    return se;
                }
                tw = new StreamWriter(se.Kb2dControlPointsFile);
                string s = "";
                char[] delimiterChars = { ' ', '\t' };
                // The counter is reset here, so it reflects only this call.
                se.NrWellLayers = 0;
                tw.WriteLine("kb2d Control Points");
                tw.WriteLine("3");
                tw.WriteLine("xlocation");
                tw.WriteLine("ylocation");
                tw.WriteLine("Primary");
                if (se.MapType == Constants.MAP_ZDEV_WELL) //Wells proportions
                {
                    tr = new StreamReader(se.WellLayerFile);
                    while ((s = tr.ReadLine()) != null)
                    {
                        s = s.Replace(",", ".");
                        string[] words = s.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                        int layerNr;
                        // A negative or non-integer layer number aborts with an error after both
                        // files are closed. The partly written control file stays on disk.
                        if (!int.TryParse(words[0], out layerNr) || layerNr < 0)
                        {
                            se.ErrorMessage = "**ERROR** Layernr in file not integer";
                            tr.Close();
                            tw.Close();
                            return se;
                        }
                        int well = layerNr;
                        double x = parseDoubleString(words[1]);
                        double y = parseDoubleString(words[2]);
                        if (well == se.MapLayernr)
                        {
                            // For this map type Kb2dGo is set only when some row matches
                            // MapLayernr. Otherwise it keeps its earlier value.
                            se.Kb2dGo = true;
                            se.NrWellLayers += 1;
                            tw.WriteLine(x.ToString("0.0", CultureInfo.InvariantCulture) + " " + y.ToString("0.0", CultureInfo.InvariantCulture) + " " + "0.0");
                        }
                    }
                    tr.Close();
                    tw.Close();
                }
                else if (se.MapType == Constants.MAP_Z_WELL || se.MapType == Constants.MAP_RES_KRIG)
                {//Surfaciclike
                    double x = 0, y = 0, z = 0;
                    for (int i = 0; i < sp1.NumShapes; i++)
                    {
                        // Only vertex 0 of each shape is read, which for a point shape is the
                        // point itself.
                        sp1.get_Shape(i).get_XY(0, ref x, ref y);
                        // In shapefiles built by file2Shape, field 1 is the depth field.
                        z = (double)sp1.get_CellValue(1, i);
                        // Values of 99999 or more count as missing and are not written, though the
                        // point is skipped and not replaced.
                        if (z < 99999.0)
                        {
                            se.NrWellLayers += 1;
                            tw.WriteLine(x.ToString("0.0", CultureInfo.InvariantCulture) + " " + y.ToString("0.0", CultureInfo.InvariantCulture) + " " + z.ToString("0.0", CultureInfo.InvariantCulture));
                        }
                    }
                    // Kb2dGo is set even when no point passed the 99999 test.
                    se.Kb2dGo = true;
                    tw.Close();
                }
                else if (se.MapType == Constants.MAP_ZDEV_WELL2 || se.MapType == Constants.MAP_WELL_BULL)
                {//zero and ones map
                    double x = 0, y = 0;
                    for (int i = 0; i < sp1.NumShapes; i++)
                    {
                        sp1.get_Shape(i).get_XY(0, ref x, ref y);
                        se.NrWellLayers += 1;
                        tw.WriteLine(x.ToString("0.0", CultureInfo.InvariantCulture) + " " + y.ToString("0.0", CultureInfo.InvariantCulture) + " " + "0.0");
                    }
                    se.Kb2dGo = true;
                    tw.Close();
                }
                se.ErrorMessage = null;
                return se;
            }
            catch (Exception e)
            {
                if (tr != null) tr.Close();
                if (tw != null) tw.Close();
                se.ErrorMessage = e.ToString();
                return se;
            }
        }
        /// <summary>
        /// Writes a shapefile's points in the saved depth format that file2Shape,
        /// savedFiletoGridding and controlfileCalculate recognise. The format is the marker line,
        /// the workflow phase, a title line, then tab-separated x, y, depth_org, depth and well.
        /// Exceptions are not caught here and propagate to the caller.
        /// </summary>
        public void shape2File(Shapefile s, string fileName, ref SimulationEntity se)
        {
            se.ErrorMessage = null;
            TextWriter tw = new StreamWriter(fileName);
            double x = 0;
            double y = 0;
            double z_org = 0;
            double z = 0;
            tw.WriteLine(Constants.SAVED_DEPTH_FILE_STRING);
            tw.WriteLine(se.Rwf_phase);
            string layer;
            // MapLayernr is 1-based, so layer 1 reads AlLayername[0]. An empty name falls back to
            // the layer number.
            if (se.AlLayername[se.MapLayernr - 1].Equals(""))
            {
                layer = "Layer " + se.MapLayernr;
            }
            else
            {
                layer = "Layer " + (string)se.AlLayername[se.MapLayernr - 1];
            }
            string title = "";
            // A phase other than 1 or 2 leaves the title empty.
            if (se.Rwf_phase == 1)
            {
                title = "Marker depths";
            }
            else if (se.Rwf_phase == 2)
            {
                title = "Residual depths";
            }
            tw.WriteLine(se.ProjectName + " " + layer + " " + title + " " + DateTime.Now.ToString());
            for (int i = 0; i < s.NumShapes; i++)
            {
                s.get_Shape(i).get_XY(0, ref x, ref y);
                // The fields are read by index in the order file2Shape creates them: 0 depth_org,
                // 1 depth, 2 well. The well field must hold a string for the cast below.
                z_org = (double)s.get_CellValue(0, i);
                z = (double)s.get_CellValue(1, i);
                string well = (string)s.get_CellValue(2, i);
                tw.WriteLine(x.ToString("0.0", CultureInfo.InvariantCulture) + "\t" + y.ToString("0.0", CultureInfo.InvariantCulture) +
                    "\t" + z_org.ToString("0.0", CultureInfo.InvariantCulture) + "\t" + z.ToString("0.0", CultureInfo.InvariantCulture) + "\t" + well);
            }//for i
            tw.Close();
            // Recording the phase that was written lets a later read compare it with Rwf_phase.
            se.File_rwf_phase = se.Rwf_phase;
        }
        /// <summary>
        /// Reads a depth file into a point shapefile with fields depth_org (0), depth (1) and well
        /// (2). A file starting with SavedByLanrolor has four value columns; any other file has x y
        /// depth and depth_org is copied into depth.
        /// </summary>
        public Shapefile file2Shape(string fileName, ref SimulationEntity se)
        {
            TextReader tr = null;
            try
            {
                tr = new StreamReader(fileName);
                Shapefile sf = new Shapefile();
                sf.CreateNew("", ShpfileType.SHP_POINT);
                Field fld = new Field();
                fld.Name = "depth_org";
                fld.Precision = 1;
                fld.Type = FieldType.DOUBLE_FIELD;
                fld.Width = 8;
                int ind = 0;
                // The fields are inserted at indexes 0, 1 and 2. Other methods and the
                // EditCellValue calls below address them by those indexes.
                sf.EditInsertField(fld, ref ind, null);
                Field fld2 = new Field();
                fld2.Name = "depth";
                fld2.Precision = 1;
                fld2.Type = FieldType.DOUBLE_FIELD;
                fld2.Width = 8;
                int ind2 = 1;
                sf.EditInsertField(fld2, ref ind2, null);
                Field fld3 = new Field();
                fld3.Name = "well";
                fld3.Type = FieldType.STRING_FIELD;
                fld3.Width = 15;
                int ind3 = 2;
                sf.EditInsertField(fld3, ref ind3, null);
                char[] delimiterChars = { ' ', '\t' };
                string s;
                double x, y, z_org, z;
                int ip = 0;
                int iShape = 0;
                int index = 0; //number of marker points
                bool isLanrolor = false; // The file is saved by lanrolor,
                string well;
                while ((s = tr.ReadLine()) != null)
                {
                    // When the marker line is found, the next line is read as the workflow phase
                    // and the one after it as a title. Both are consumed here so they are never
                    // parsed as points.
                    if (s.Contains(Constants.SAVED_DEPTH_FILE_STRING))//must always be SavedByLanrolor
                    {
                        isLanrolor = true;
                        string wellPhase = tr.ReadLine();
                        // Non-numeric phase text throws, and the catch reports an invalid format.
                        se.File_rwf_phase = Convert.ToInt32(wellPhase);
                        if (se.File_rwf_phase != se.Rwf_phase)
                        {
                            se.ErrorMessage = "Depth file incompatible with workflow phase";
                            // Returning inside the try still runs finally, which closes the
                            // reader.
                            return null;
                        }
                        tr.ReadLine();//read next line only title
                    }
                    else
                    {
                        if (isLanrolor == false)
                        {
                            se.File_rwf_phase = se.Rwf_phase;//possible because file found in the right project folder
                        }
                        s = s.Replace(",", ".");
                        string[] words = s.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                        x = parseDoubleString(words[0]);
                        y = parseDoubleString(words[1]);
                        // A saved file puts depth_org and depth in columns 2 and 3 with an
                        // optional well in column 4. A plain file has one depth in column 2 and an
                        // optional well in column 3.
                        if (isLanrolor)
                        {
                            z_org = parseDoubleString(words[2]);
                            z = parseDoubleString(words[3]);
                            if (words.Length > 4)
                            {
                                well = words[4];
                            }
                            else
                            {
                                well = "";
                            }
                        }
                        else
                        {
                            z_org = parseDoubleString(words[2]);
                            z = z_org;
                            if (words.Length > 3)
                            {
                                well = words[3];
                            }
                            else
                            {
                                well = "";
                            }
                        }
                        // The bounds come from getMapParams, so the Grid limits must be set before
                        // this call. Each point outside them is skipped with its own message box
                        // and does not count toward the limits below.
                        if (x < se.GridXMin || x > se.GridXMax || y < se.GridYMin || y > se.GridYMax)
                        {
                            MessageBox.Show("Point x=" + x.ToString("0.0") + " y=" + y.ToString("0.0") + "\nOutside Grid, discarded");//must be outside of map
                            continue;
                        }
                        Shape shp = new Shape();
                        shp.Create(ShpfileType.SHP_POINT);
                        MapWinGIS.Point pnt = new MapWinGIS.Point();
                        pnt.x = x;
                        pnt.y = y;
                        // ip stays 0, because each point goes at index 0 of its own new shape.
                        shp.InsertPoint(pnt, ref ip);
                        // iShape is passed by ref and incremented after the cells are set, so
                        // shapes are appended in read order and the field values go to the same
                        // index.
                        sf.EditInsertShape(shp, ref iShape);
                        sf.EditCellValue(ind, iShape, z_org);
                        sf.EditCellValue(ind2, iShape, z);
                        sf.EditCellValue(ind3, iShape, well);
                        iShape++;
                        index++;
                        // The 2001st accepted point aborts the read, and the shapefile built so
                        // far is dropped by returning null.
                        if (index > 2000)//wrong file too many
                        {
                            se.ErrorMessage = "Number of depths>2000 probably wrong file";
                            return null;
                        }
                    }
                }//while
                // Fewer than three accepted points also return null, with this message.
                if (index < 3)
                {
                    se.ErrorMessage = "Nr of depths must be > 2";
                    return null;
                }
                return sf;
            }
            catch (Exception e)
            {
                se.ErrorMessage = "Invalid file format check documentation";
                return null;
            }
            finally
            {
                if (tr != null) tr.Close();
            }
        }

        /// <summary>
        /// If se.GriddingInFile is a saved depth file, rewrites it as a temporary tab-separated x y
        /// depth file and points GriddingInFile at that copy. The depth comes from column 3, the
        /// edited depth, not depth_org. Any other file is left as it is. The temp name uses a new
        /// GUID in the system temp folder, so repeated calls write separate files.
        /// </summary>
        public void savedFiletoGridding(ref SimulationEntity se)
        {
            try
            {
                char[] delimiterChars = { ' ', '\t' };
                string s = null;
                double x = 0, y = 0, z = 0;
                TextReader tr = new StreamReader(se.GriddingInFile);
                // An empty file yields a null line, so Contains throws and the catch sets the
                // format error.
                s = tr.ReadLine();
                if (s.Contains(Constants.SAVED_DEPTH_FILE_STRING))
                {
                    string filenameTemp = System.IO.Path.GetTempPath() + System.Guid.NewGuid().ToString() + ".xyz";
                    TextWriter tw = new StreamWriter(filenameTemp);
                    // These two reads skip the phase line and the title line.
                    tr.ReadLine();
                    tr.ReadLine();
                    while ((s = tr.ReadLine()) != null)
                    {
                        string[] words = s.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                        x = parseDoubleString(words[0]);
                        y = parseDoubleString(words[1]);
                        z = parseDoubleString(words[3]);
                        tw.WriteLine(x.ToString("0.0", CultureInfo.InvariantCulture) + "\t" + y.ToString("0.0", CultureInfo.InvariantCulture) + "\t" + z.ToString("0.0", CultureInfo.InvariantCulture));
                    }//while
                    se.GriddingInFile = filenameTemp;
                    tr.Close();
                    tw.Close();
                    return;
                }
                tr.Close();
            }
            catch (Exception e)
            {
                se.ErrorMessage = "Invalid file format check documentation";
                return;
            }
        }//for RWF kriging

        //version for ControlFile.control(XYZFile
        public string controlfileCalculate(string filein, string fileout, int oper, double constant)
        {
            // Copies a depth file and applies one arithmetic operation with constant to its depth
            // values. It returns null on success or the exception text on failure. A saved depth
            // file keeps its three header lines, and both depth_org and depth change. A plain file
            // is reread from the start, and only its single depth changes. An oper matching none
            // of the four cases copies the values unchanged, reformatted to one decimal.
            try
            {
                char[] delimiterChars = { ' ', '\t' };
                string s = null;
                double x = 0, y = 0, z = 0, z_org = 0;
                string well = null;
                TextReader tr = new StreamReader(filein);
                s = tr.ReadLine();
                if (s.Contains(Constants.SAVED_DEPTH_FILE_STRING))
                {
                    TextWriter tw = new StreamWriter(fileout);
                    tw.WriteLine(s); //lanrolor
                    s = tr.ReadLine(); //2
                    tw.WriteLine(s);
                    s = tr.ReadLine();
                    tw.WriteLine(s);
                    while ((s = tr.ReadLine()) != null)
                    {
                        string[] words = s.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                        x = parseDoubleString(words[0]);
                        y = parseDoubleString(words[1]);
                        z_org = parseDoubleString(words[2]);
                        z = parseDoubleString(words[3]);
                        if (words.Length > 4)
                        {
                            well = words[4];
                        }
                        else
                        {
                            well = "";
                        }
                        switch (oper)
                        {
                            case Constants.CONTCALCOPER_ADD: { z_org += constant; z += constant; break; }//add
                            case Constants.CONTCALCOPER_SUB: { z_org -= constant; z -= constant; break; }//subtract
                            case Constants.CONTCALCOPER_MULT: { z_org *= constant; z *= constant; break; }//multiply
                            // Dividing by a zero constant gives infinity or NaN, as double
                            // arithmetic does, and that text is written instead of an exception.
                            case Constants.CONTCALCOPER_DIV: { z_org /= constant; z /= constant; break; }//divide
                        }
                        // Output here is space-separated, while shape2File writes tabs. Both
                        // readers split on either. An empty well leaves a trailing space, which
                        // RemoveEmptyEntries drops on reading.
                        tw.WriteLine(x.ToString("0.0", CultureInfo.InvariantCulture) + " " + y.ToString("0.0", CultureInfo.InvariantCulture) + " " + z_org.ToString("0.0", CultureInfo.InvariantCulture)
                            + " " + z.ToString("0.0", CultureInfo.InvariantCulture) + " " + well);
                    }
                    tr.Close();
                    tw.Close();
                    return null;
                }
                // Reopening starts again at the first line, which the header check consumed, so
                // that line is processed as data.
                tr.Close();
                tr = new StreamReader(filein);
                TextWriter tw2 = new StreamWriter(fileout);
                while ((s = tr.ReadLine()) != null)
                {
                    string[] words = s.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                    x = parseDoubleString(words[0]);
                    y = parseDoubleString(words[1]);
                    z = parseDoubleString(words[2]);
                    if (words.Length > 3)
                    {
                        well = words[3];
                    }
                    else
                    {
                        well = "";
                    }
                    switch (oper)
                    {
                        case Constants.CONTCALCOPER_ADD: { z += constant; break; }//add
                        case Constants.CONTCALCOPER_SUB: { z -= constant; break; }//subtract
                        case Constants.CONTCALCOPER_MULT: { z *= constant; break; }//multiply
                        case Constants.CONTCALCOPER_DIV: { z /= constant; break; }//divide
                    }
                    tw2.WriteLine(x.ToString("0.0", CultureInfo.InvariantCulture) + " " + y.ToString("0.0", CultureInfo.InvariantCulture)
                        + " " + z.ToString("0.0", CultureInfo.InvariantCulture) + " " + well);
                }
                tr.Close();
                tw2.Close();
                return null;
            }
            catch (Exception e)
            {
                return e.ToString();
            }
        }
        //contour intervals for surfer plot
        public List<double> getContourIntervals(int nrContours, double gridMin, double gridMax)
        {
            // Picks a round contour step from a 1-2-5 series and lists the levels inside [gridMin,
            // gridMax]. For example, with gridMin 0, gridMax 95 and nrContours 10, the first entry
            // whose tenfold covers 95 is 10. The step is the entry before it, 5, giving levels 0,
            // 5, ... 95.
            double[] contourIntv = { 0.0005, 0.001, 0.002, 0.005, 0.01, 0.02, 0.05, 0.1, 0.2, 0.5, 1,
                                     2, 5, 10, 20, 50, 100, 200, 500, 1000, 2000, 5000, 10000, 20000, 50000};
            double cd = gridMax - gridMin;
            bool found = false;
            double cint = 1;
            for (int i = 1; i < contourIntv.Length; i++)
            {
                if (contourIntv[i] * nrContours >= cd && found == false)
                {
                    if (i > 0) cint = contourIntv[i - 1];
                    else cint = contourIntv[0];
                    found = true;
                }
            }
            // If no entry covers the range, or the chosen step exceeds half of it, the range is
            // divided evenly instead, e.g. range 3 with 10 contours gives 0.3.
            if (found == false || cint > cd / 2.0)
            {
                cint = cd / nrContours;
                found = true;
            }
            double cValue = 0;
            double cLimit;
            int cIndex = 0;
            int j = 0;
            double cMin = 0;
            List<double> cLevels = new List<double>();
            // For a negative minimum, steps downward from zero in multiples of cint to the first
            // multiple below gridMin, so levels stay aligned to zero. gridMin -12 with cint 5
            // gives cMin -15.
            if (gridMin < 0)
            {
                do
                {
                    cLimit = -1 * cIndex * cint;
                    if (cLimit < gridMin)
                    {
                        cMin = cLimit;
                    }
                    cIndex++;
                } while (cMin > -0.000010 && cIndex < 30000);
            }
            // Levels climb from cMin by cint, and only those inside the range are kept. The first
            // kept level is the lowest multiple of cint at or above gridMin. The last one computed
            // is the first to reach gridMax.
            do
            {
                cValue = cMin + j * cint;
                if (cValue >= gridMin && cValue <= gridMax)
                {
                    cLevels.Add(cValue);
                }

                j++;
            } while (cValue < gridMax && j < 30000);

            return cLevels;
        }
        // The dictionary contains the Map arranged by x,y KEY and value PERMPORP for example
        public Dictionary<Point, double> createDict(string xyFile, int nrLay, ref SimulationEntity se)
        {
            // p holds the last key added, so an error message names the point reached when reading
            // failed.
            Point p = new Point(); //inexacts jn watersaturation maps no fraction
            p.X = 0;
            p.Y = 0;
            TextReader tr = new StreamReader(xyFile);
            try
            {
                string line = null;
                Dictionary<Point, double> dict = new Dictionary<Point, double>();
                se.ErrorMessage = null;
                line = null;
                char[] delimiterChars = { ' ', '\t' };
                double z1;
                bool isDataNan;// Datapoint equals not a Number?  
                // The product of the grid counts from getMapParams stands in for the expected
                // number of lines and is used only for progress.
                int ncolNrow = se.MapNcols * se.MapNrows;
                int wrt = 0;
                int cnt = 0;
                while ((line = tr.ReadLine()) != null)
                {
                    cnt++;
                    wrt++;

                    // Progress is reported every ncolNrow/20 lines. With fewer than 20 cells that
                    // interval is 0, which wrt (at least 1 here) never equals, so no progress
                    // appears.
                    if (wrt == ncolNrow / 20)
                    {
                        // When there are more lines than cells, the bar is held at 100.
                        if (cnt > ncolNrow)
                            cb.Progress("", 100, "Creating Map");
                        else
                            cb.Progress(" ", 100 * cnt / (se.MapNcols * se.MapNrows), "Creating Map");
                        wrt = 0;
                    }
                    line = line.Replace(",", ".");//18may2013 comma and dot need to be replaced danish configurations
                    Point xy = new Point();
                    string[] words = line.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                    // Coordinates are scaled by ten and rounded so they can be used as integer
                    // Point keys with 0.1 resolution; createMapFile must build its keys the same
                    // way.
                    xy.X = (int)Math.Round(parseDoubleString(words[0]) * 10);
                    xy.Y = (int)Math.Round(parseDoubleString(words[1]) * 10);
                    isDataNan = false;
                    // These map types read the value from column 1+nrLay, like getMapParams, and
                    // all others use column 2.
                    if (se.MapType == Constants.MAP_Z || se.MapType == Constants.MAP_Z_WELL || se.MapType == Constants.MAP_ZDEV || se.MapType == Constants.MAP_ZDEV_WELL || se.MapType == Constants.MAP_ZDEV_WELL2)//PermProportions
                    {
                        z1 = parseDoubleString(words[1 + nrLay]);
                    }
                    else
                    {
                        z1 = parseDoubleString(words[2]);
                    }
                    // Values beyond plus or minus 10000000 are left out of the dictionary, so
                    // createMapFile writes those cells as no-data.
                    if (z1 > 10000000 || z1 < -10000000)//18may2013 invalid information
                    {
                        isDataNan = true;
                    }
                    if (isDataNan == false)
                    {
                        p = xy;
                        // Add throws on a duplicate key, so two lines that round to the same 0.1
                        // coordinates abort the whole read. The catch then returns null, with an
                        // error text that starts with the last key added.
                        dict.Add(xy, z1);

                    }
                }
                tr.Close();
                return dict;
            }
            catch (Exception e)
            {
                tr.Close();
                se.ErrorMessage = p.X.ToString() + " " + p.Y.ToString() + e.ToString();
                return null;
            }
        }

        /// <summary>
        /// Writes an ASCII grid: six header lines from the geometry set by getMapParams, then
        /// MapNrows rows of MapNcols values looked up in the dictionary that createDict builds from
        /// xyFile. When Kb2dGo is set, cells with data are combined with dictkb2d by map type.
        /// MAP_ZDEV_WELL and MAP_ZDEV_WELL2 multiply, and MAP_Z_WELL adds. MAP_WELL_BULL replaces
        /// the value, using 1.0 where no kriged value exists, and MAP_RES_KRIG replaces it, using
        /// 0.0 there. Cells absent from the map dictionary are written as 99999.
        /// </summary>
        public void createMapFile(string mapFile, string xyFile, int nrLay, Dictionary<Point, double> dictkb2d, ref SimulationEntity se)
        {
            Point p = new Point(); //inexacts jn watersaturation maps no fraction
            p.X = 0;
            p.Y = 0;
            // cb is created before createDict runs, because createDict reports progress through
            // it.
            cb = new cBack();
            se.ErrorMessage = null;
            TextReader tr = new StreamReader(xyFile);
            TextWriter tw = new StreamWriter(mapFile);
            try
            {
                string line = null;
                Dictionary<Point, double> dict = new Dictionary<Point, double>();
                // If createDict fails it returns null, the first lookup below throws, and the
                // catch replaces ErrorMessage with that exception's text.
                dict = createDict(xyFile, nrLay, ref se);
                tw.WriteLine("ncols " + se.MapNcols.ToString());
                tw.WriteLine("nrows " + se.MapNrows.ToString());
                tw.WriteLine("xllcenter " + se.MapXllcenter.ToString("0.0", CultureInfo.InvariantCulture));
                tw.WriteLine("yllcenter " + se.MapYllcenter.ToString("0.0", CultureInfo.InvariantCulture));
                tw.WriteLine("cellsize " + se.MapCellsize.ToString("0.0", CultureInfo.InvariantCulture));
                tw.WriteLine("NODATA_value 99999");
                cb.Show();
                int cnt = 0;
                int wrt = 0;
                int count = 0;
                int numkb2d = 0;
                double z1 = 0.0;
                for (int j = se.MapNrows; j > 0; j--)
                {
                    line = "";
                    for (int i = 1; i <= se.MapNcols; i++)
                    {
                        count++;
                        cnt++;
                        wrt++;
                        // Progress updates every twentieth of the cells; a 100 by 200 grid reports
                        // every 1000 cells.
                        if (wrt == se.MapNrows * se.MapNcols / 20)
                        {
                            cb.Progress("", 100 * ((se.MapNrows - j) * se.MapNcols + i) / (se.MapNcols * se.MapNrows), "Creating Map");
                            wrt = 0;
                        }

                        Point xy = new Point();
                        // Keys are coordinates times ten rounded to int, so points must agree to
                        // 0.1 units; e.g. xllcenter 1000.0, cellsize 25.0, i=3 gives X key 10500.
                        xy.X = (int)Math.Round((se.MapXllcenter + (i - 1) * se.MapCellsize) * 10);
                        // Row j counts down from MapNrows to 1, so the first text row written is
                        // the northernmost (yllcenter + (nrows-1)*cellsize), as the ASCII grid
                        // layout expects; the key is built with the same *10 rounding as
                        // createDict so lookups hit the same Point.
                        xy.Y = (int)Math.Round((se.MapYllcenter + (j - 1) * se.MapCellsize) * 10);
                        // Point is a struct, so both names hold the same key value as xy.
                        Point xyOld = xy;
                        Point xyNew = xy;
                        bool isNoDataVal = false;
                        z1 = 0;
                        try
                        {
                            // A missing key marks the cell as no-data instead of failing the map.
                            z1 = dict[xy];
                        }
                        catch (KeyNotFoundException k)
                        {
                            isNoDataVal = true;
                        }
                        // Each of the four blocks below needs a data cell and Kb2dGo. Their map
                        // types do not overlap, so at most one block changes z1.
                        if (isNoDataVal == false && se.Kb2dGo == true)
                        { //water saturation maps map*(1-kb2d_proportion with fraction
                            if (se.MapType == Constants.MAP_ZDEV_WELL || se.MapType == Constants.MAP_ZDEV_WELL2)//wellLayers yes and 1/0
                            {
                                try
                                {
                                    // Scales the map value by the kriged proportion, e.g. 0.6
                                    // times 0.5 gives 0.3. Where no kriged value exists, the map
                                    // value stays.
                                    z1 = dictkb2d[xyOld] * z1;
                                    // Writing back into dict cannot affect other cells, because
                                    // each key is visited once.
                                    dict[xyNew] = z1;
                                    numkb2d++;
                                }
                                catch (KeyNotFoundException k)
                                {
                                    // z1 keeps the map value
                                }
                            }
                        }
                        if (isNoDataVal == false && se.Kb2dGo == true)
                        {
                            //kb2d
                            //16sep2013 z= 1 when no well supplies information
                            if (se.MapType == Constants.MAP_WELL_BULL)
                            {
                                try
                                {
                                    z1 = dictkb2d[xyOld];
                                    dict[xyNew] = z1;
                                    numkb2d++;
                                }
                                catch (KeyNotFoundException k)
                                {
                                    // The 1.0 fallback is used for output only and is not stored
                                    // in dict.
                                    z1 = 1.0;
                                }
                            }
                        }
                        if (isNoDataVal == false && se.Kb2dGo == true)
                        {
                            //kb2d
                            //10feb2013 z= 0 when no well supplies information
                            if (se.MapType == Constants.MAP_RES_KRIG)
                            {
                                try
                                {
                                    z1 = dictkb2d[xyOld];
                                    dict[xyNew] = z1;
                                    numkb2d++;
                                }
                                catch (KeyNotFoundException k)
                                {
                                    z1 = 0.0;
                                }
                            }
                        }
                        if (isNoDataVal == false && se.Kb2dGo == true)
                        {
                            //Depth map original and +-0 27okt2013 Mapcalculations
                            if (se.MapType == Constants.MAP_Z_WELL)//Depth map with only depths
                            {
                                try
                                {
                                    // Adds the kriged correction to the original depth, e.g.
                                    // 1500.0 plus -12.5 gives 1487.5.
                                    z1 = dictkb2d[xyOld] + z1;
                                    dict[xyNew] = z1;
                                    numkb2d++;
                                }
                                catch (KeyNotFoundException k)
                                {
                                    // no kriged value: z1 keeps the original value
                                }
                            }
                        }

                        // NaN is also written with the no-data value from the header.
                        if (isNoDataVal == true || double.IsNaN(z1))
                        {
                            line = line + " 99999"; //the data 999999 are saved as 99999 to avoid mistake in Surfer
                        }
                        else if (z1 > 100 || z1 < -100)
                        {
                            line = line + " " + z1.ToString("0.0", CultureInfo.InvariantCulture);//1 decimal
                        }
                        else if (z1 > 10 || z1 < -10)
                        {
                            line = line + " " + z1.ToString("0.00", CultureInfo.InvariantCulture);//2 decimals
                        }
                        else if (z1 > 1 || z1 < -1)
                        {
                            line = line + " " + z1.ToString("0.000", CultureInfo.InvariantCulture);//3 decimals
                        }
                        else if (z1 > 0.1 || z1 < -0.1)
                        {
                            line = line + " " + z1.ToString("0.0000", CultureInfo.InvariantCulture);//4 decimals
                        }
                        else
                        {
                            line = line + " " + z1.ToString("0.000000", CultureInfo.InvariantCulture);//6 decimals
                        }
                    }
                    // Every value is preceded by a space, so each row starts with one. readMapFile
                    // drops it when splitting.
                    tw.WriteLine(line);
                }
                tw.Close();
                tr.Close();
                cb.Close();
            }
            catch (Exception e)
            {
                tw.Close();
                tr.Close();
                se.ErrorMessage = p.X.ToString() + " " + p.Y.ToString() + e.ToString();
            }
        }

        /// <summary>
        /// Writes the same ASCII grid header and number formatting as createMapFile, but from a
        /// float array indexed [row, column]. Row 0 is written first, so it must hold the
        /// northernmost row. NaN cells become 99999.
        /// </summary>
        public void createMapFile_array(string mapFile, ref float[,] data, ref SimulationEntity se)
        {
            cb = new cBack();
            se.ErrorMessage = null;
            TextWriter tw = new StreamWriter(mapFile);
            try
            {
                string line = null;
                tw.WriteLine("ncols " + se.MapNcols.ToString());
                tw.WriteLine("nrows " + se.MapNrows.ToString());
                tw.WriteLine("xllcenter " + se.MapXllcenter.ToString("0.0", CultureInfo.InvariantCulture));
                tw.WriteLine("yllcenter " + se.MapYllcenter.ToString("0.0", CultureInfo.InvariantCulture));
                tw.WriteLine("cellsize " + se.MapCellsize.ToString("0.0", CultureInfo.InvariantCulture));
                tw.WriteLine("NODATA_value 99999");
                cb.Show();
                int cnt = 0;
                int wrt = 0;
                int count = 0;
                double z1 = 0.0;
                for (int j = 0; j < se.MapNrows; j++)
                {
                    line = "";
                    for (int i = 0; i < se.MapNcols; i++)
                    {
                        count++;
                        cnt++;
                        wrt++;
                        // Progress reporting matches createMapFile: every twentieth of the cells,
                        // with the percentage taken from the current position.
                        if (wrt == se.MapNrows * se.MapNcols / 20)
                        {
                            cb.Progress("", 100 * (j * se.MapNcols + i) / (se.MapNcols * se.MapNrows), "Creating Map");
                            wrt = 0;
                        }
                        // The float widens to double, so 0.1f becomes about 0.10000000149; the
                        // fixed decimal formats below round that away.
                        z1 = data[j, i];
                        if (double.IsNaN(z1))
                        {
                            line = line + " 99999"; //the data 999999 are saved as 99999 to avoid mistake in Surfer
                        }
                        else if (z1 > 100 || z1 < -100)
                        {
                            line = line + " " + z1.ToString("0.0", CultureInfo.InvariantCulture);//1 decimal
                        }
                        else if (z1 > 10 || z1 < -10)
                        {
                            line = line + " " + z1.ToString("0.00", CultureInfo.InvariantCulture);//2 decimals
                        }
                        else if (z1 > 1 || z1 < -1)
                        {
                            line = line + " " + z1.ToString("0.000", CultureInfo.InvariantCulture);//3 decimals
                        }
                        else if (z1 > 0.1 || z1 < -0.1)
                        {
                            line = line + " " + z1.ToString("0.0000", CultureInfo.InvariantCulture);//4 decimals
                        }
                        else
                        {
                            line = line + " " + z1.ToString("0.000000", CultureInfo.InvariantCulture);//6 decimals
                        }
                    }
                    tw.WriteLine(line);
                }
                tw.Close();
                cb.Close();
            }
            catch (Exception e)
            {
                tw.Close();
                se.ErrorMessage = e.ToString();
            }
        }

        /// <summary>
        /// Reads an ASCII grid written by createMapFile or createMapFile_array into slice x of
        /// data. The six header lines are skipped unread, so nrows and ncols come from the caller
        /// and must fit both the file and the array bounds. File row j goes to data[x, j, column],
        /// keeping north-first order.
        /// </summary>
        public void readMapFile(int x, string mapFile, int nrows, int ncols, ref float[, ,] data, ref SimulationEntity se)
        {
            TextReader tr = new StreamReader(mapFile);
            try
            {
                char[] delimiterChars = { ' ', '\t' };
                se.ErrorMessage = null;
                for (int j = 1; j <= 6; j++)
                {
                    tr.ReadLine();
                }
                for (int j = 0; j < nrows; j++)
                {
                    // A file with fewer rows than nrows returns null here, and the split throws
                    // into the catch.
                    string line = tr.ReadLine();
                    // RemoveEmptyEntries drops the leading space each written row starts with, so
                    // words[0] is the first value.
                    string[] words = line.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < ncols; i++)
                    {
                        // No-data cells come back as 99999 and are not turned into NaN.
                        data[x, j, i] = (float)parseDoubleString(words[i]);
                    }
                }
                tr.Close();
            }
            catch (Exception e)
            {
                tr.Close();
                se.ErrorMessage = e.ToString();
            }
        }

    }//XYPointFile
}//namespace
