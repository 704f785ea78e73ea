using System;
using System.IO;
using System.Globalization;

namespace Lanrolor
{
    /// <summary>
    /// contains all functions for managing xy file, a joined xy file, extracting xy point, creating hough file, and creating kb2d file.
    /// </summary>
    public class XYPointFile
    {

        /// <summary>
        /// default constructor
        /// </summary>
        public XYPointFile()
        {
        }

        /// <summary>
        /// parse double string to double number. universal number.
        /// </summary>
        /// <param name="sd">double string</param>
        /// <returns>double number </returns>
        public double parseDoubleString(string sd)
        {
            double darr = -999.25;  //default value

            //some PC is using "." and some PC is using "," as NumberDecimalSeparator
            //To Span that change, we need to switch again.
            CultureInfo cIN = CultureInfo.InstalledUICulture;
            NumberFormatInfo nficlone = (NumberFormatInfo)cIN.NumberFormat.Clone();

            // Tries "." first on a copy of the installed UI culture's format, so the shared
            // culture object is never modified; no thousands separator, so "12,5" is not 125.
            nficlone.NumberDecimalSeparator = ".";

            if (Double.TryParse(sd, NumberStyles.Float, nficlone, out darr))
            {
                return darr;
            }
            else
            {

                // Falls back to "," as decimal separator; for example "12,5" fails the first parse
                // and gives 12.5 here.
                nficlone.NumberDecimalSeparator = ",";

                if (Double.TryParse(sd, NumberStyles.Any, nficlone, out darr))
                {
                    return darr;
                }
                else
                {
                    // -999.25 is returned when neither separator parses, so callers receive a
                    // number instead of an exception.
                    return -999.25;
                }

                        
            }

        }


        /// <summary>
        /// This fuction will find unique xy point from "joined file" which is located at Location X/Y in Input Locarion list.
        /// </summary>
        /// <param name="se">simulation entity</param>
        /// <returns>simulation entity</returns>
        public SimulationEntity writeSingleJoinedFile(SimulationEntity se)
        {

            TextReader Joinedtr = null;  //declare text reader
            TextWriter outputtw = null; //declare text writer
            char[] splitter = new char[2] { ' ', '\t' }; //declare splitter
            XYPointEntity SingleSearch = se.SingleSearch; //get input Location x/y point
            // Starts far above any real squared distance so the first parsed line always becomes
            // the current nearest point.
            double distance = 1e+50; //current squared distance
            double tmpdistance = 0.0; //temporary squared distance
            string line = "";  //Each line of the joined file
            string lines = "";  //Each line of the joined file
            XYPointEntity XYcurrent = new XYPointEntity(); //Each t d xy from joined file
            XYPointEntity XYfound = new XYPointEntity(); //Each t d xy which has most closed distance from joined file

            try
            {
                // The output path is set before the existence check, so callers see JoinSingleFile
                // even when this method fails.
                se.JoinSingleFile = se.ResultFolderpath + "\\SINGLE_join.join";

                if (!(File.Exists(se.JoinInputFile)))
                {
                    se.ErrorMessage = "Cannot Open Joined file " + se.JoinInputFile + "\r\nSomething may be wrong with the Input Grids\r\nContact Application Support";
                    return se;
                }

                Joinedtr = new StreamReader(se.JoinInputFile); //set text reader, join_inte file in System directory.
                outputtw = new StreamWriter(se.JoinSingleFile); //set text writer, single.join file in the working directory

                //create single.join
                while ((line = Joinedtr.ReadLine()) != null) //while each line is not null
                {
                    // Commas become dots before splitting, so a comma can never act as a column
                    // separator in this file.
                    line = line.Replace(",", "."); //change "," to "." for european locality
                    String[] tokens = line.Split(splitter, StringSplitOptions.RemoveEmptyEntries); //split
                    // Coordinates are scaled by 10 and truncated to int, keeping one decimal;
                    // 1234.56 becomes 12345. SingleSearch must use the same scaling.
                    XYcurrent.X = (int)(parseDoubleString(tokens[0]) * 10.0); //set each x of split
                    XYcurrent.Y = (int)(parseDoubleString(tokens[1]) * 10.0); //set each y of split
                    // Squared distance is enough for comparing, so no square root is taken.
                    tmpdistance = (Math.Pow((XYcurrent.X - SingleSearch.X), 2.0)) + (Math.Pow((XYcurrent.Y - SingleSearch.Y), 2.0)); //update current tmpdistance
                    // Strict less-than keeps the first line when two points are equally close.
                    if (tmpdistance < distance) //compare current tmpdistance with min distance
                    {
                        XYfound.X = XYcurrent.X; //set current to found
                        XYfound.Y = XYcurrent.Y; //set current to found
                        distance = tmpdistance; //set current tmpdistance to disatance
                        lines = line; //set current line to lines
                    }
                }

                se.SingleFound.X = XYfound.X;
                se.SingleFound.Y = XYfound.Y;
                // Only the single nearest line is written; on an empty joined file this writes an
                // empty line and SingleFound stays at the default point.
                outputtw.WriteLine(lines); //write results			
                Joinedtr.Close();
                outputtw.Close();

            }
            catch (Exception e)
            {
                if (Joinedtr != null) Joinedtr.Close();
                if (outputtw != null) outputtw.Close();
                se.ErrorMessage = e.ToString();
            }
            return se;
        }

        /// <summary>
        /// determines the map grid parameters from an xy file
        /// </summary>
        /// <param name="se">simulation entity</param>
        /// <param name="xyFile">xyfilename with path</param>
        /// <returns>simulation entity</returns>
        public SimulationEntity getMapParams(SimulationEntity se, string xyFile)
        {
            TextReader tr = null; //declare text reader
            string line = ""; //first line
            string lineX = ""; //each next line
            double xmin; //smallest x
            double xmax; //largest x
            double ymin; //smallest y
            double ymax; //largest y
            double cellsize; //interval between points

            int flag; //declare flag
            char[] splitter = new char[2] { ' ', '\t' }; //declare splitter

            XYPointEntity XYcurrent = new XYPointEntity(); //first xy point of the file
            XYPointEntity XYnext; //each next xy point of the file
            try
            {
                tr = new StreamReader(xyFile); //set text reader, with xyfile
                flag = 0;

                //read first line of inpufile
                line = tr.ReadLine().Replace(",", ".");
                // A missing first line throws and lands in the generic error message.
                String[] token = line.Split(splitter, System.StringSplitOptions.RemoveEmptyEntries); //split
                XYcurrent.X = (int)(parseDoubleString(token[0]) * 10.0); //set each x of split
                XYcurrent.Y = (int)(parseDoubleString(token[1]) * 10.0); //set each y of split

                //set initial value
                xmin = XYcurrent.X;
                xmax = XYcurrent.X;
                ymin = XYcurrent.Y;
                ymax = XYcurrent.Y;
                cellsize = 0.0;

                //read xy
                while ((lineX = tr.ReadLine()) != null) //if each line is not null
                {
                    lineX = lineX.Replace(",", "."); //change "," to "." for european locality
                    XYnext = new XYPointEntity();
                    String[] tokens = lineX.Split(splitter, System.StringSplitOptions.RemoveEmptyEntries); //split
                    XYnext.X = (int)(parseDoubleString(tokens[0]) * 10.0); //set each x of split
                    XYnext.Y = (int)(parseDoubleString(tokens[1]) * 10.0); //set each y of split

                    //find interval from the second point
                    if (flag == 0)
                    {
                        if (XYnext.X != XYcurrent.X)
                        {
                            cellsize = System.Math.Abs(XYnext.X - XYcurrent.X);
                        }
                        else
                        {
                            cellsize = System.Math.Abs(XYnext.Y - XYcurrent.Y);
                        }
                        flag = 1;
                    }

                    // determine xll,yll,endposition,endposition
                    if (XYnext.X < xmin)
                    {
                        xmin = XYnext.X; //find xll
                    }
                    if (XYnext.X > xmax)
                    {
                        xmax = XYnext.X; //find endposition
                    }
                    if (XYnext.Y < ymin)
                    {
                        ymin = XYnext.Y; //find yll
                    }
                    if (XYnext.Y > ymax)
                    {
                        ymax = XYnext.Y; //find endposition
                    }
                }

                se.MapXllcenter = xmin;
                se.MapYllcenter = ymin;
                // Count includes both end points; xmin 10000, xmax 12500, cellsize 250 gives 11
                // columns. A single-point file leaves cellsize 0 and is reported as an error.
                if (cellsize == 0.0) throw new DivideByZeroException();
                se.MapNcols = (int)((xmax - xmin) / cellsize) + 1; //set nrcols
                se.MapNrows = (int)((ymax - ymin) / cellsize) + 1; //set nrrows
                // Extents and cell size are stored in the same tenfold scaled units used when
                // parsing.
                se.MapCellsize = cellsize;

                tr.Close(); //close
                se.ErrorMessage = null;
            }

            catch (Exception)
            {
                if (tr != null) tr.Close();
                //set error message
                se.ErrorMessage = "Error reading Map file" + "\r\n" + "Input file may contain non numeric characters" + "\r\n" + "and Check Simulation results Output->Rep";
            }
            return se;

        }


        /// <summary>
        ///saves a kb2d contol point list
        /// </summary>
        /// <param name="se">SimulationEntity</param>
        /// <returns>SimulationEntity</returns>
        public SimulationEntity saveKb2dWellLayerFile(SimulationEntity se)
        {
            TextReader wellLayersFiletr = null; //declare well layer file text reader
            TextWriter kb2dControlPtsFiletw = null; //declare kb2d control point file text writer
            string line = ""; //line
            char[] splitter = new char[2];

            splitter[0] = ' ';
            splitter[1] = '\t'; //declare splitter

            int MapLayernr; //declare Maplayernr
            double PointX; //declare PointX
            double PointY; //declare PointY

            try
            {
                wellLayersFiletr = new StreamReader(se.WellLayerFile); // set wellLayerFile text reader
                kb2dControlPtsFiletw = new StreamWriter(se.Kb2dControlPointsFile); //set kb2dControlPointFile text writer

                //parameterize with properties
                line = ""; //set line : null
                se.NrWellLayers = 0;

                //set title, map name

                kb2dControlPtsFiletw.WriteLine("kb2d Control Points");
                // Header lines: title, number of columns, then one name per column; the three
                // columns match the x, y, value triple written below.
                kb2dControlPtsFiletw.WriteLine("3");
                kb2dControlPtsFiletw.WriteLine("xlocation");
                kb2dControlPtsFiletw.WriteLine("ylocation");
                kb2dControlPtsFiletw.WriteLine("Primary");

                //writing control point
                while ((line = wellLayersFiletr.ReadLine()) != null)
                {
                    line = line.Replace(",", ".");
                    String[] tokens = line.Split(splitter, StringSplitOptions.RemoveEmptyEntries); //split with " " and "\t"
                    // Layer number is parsed with Convert.ToInt32, so a non-integer token throws
                    // and aborts the whole file instead of falling back to -999.25.
                    MapLayernr = Convert.ToInt32(tokens[0]); //retireve Maplayernr
                    PointX = (parseDoubleString(tokens[1])); //retrieve PointX
                    PointY = (parseDoubleString(tokens[2])); //retrieve PointY

                    if (MapLayernr == se.MapLayernr) //if Mapyayernr is equal to mylayer
                    {
                        // Kb2dGo is only ever set to true here, never reset, so a true value can
                        // remain from an earlier call.
                        se.Kb2dGo = true; //set go is true
                        se.NrWellLayers = se.NrWellLayers + 1; //count NrLines + 1

                        // Written with invariant culture and one decimal so the file uses "."
                        // whatever the machine's locale; the value column is always 0.0.
                        kb2dControlPtsFiletw.WriteLine((PointX).ToString("0.0", CultureInfo.InvariantCulture) + " " + (PointY).ToString("0.0", CultureInfo.InvariantCulture) + " 0.0");
                    }
                }

                wellLayersFiletr.Close(); //close tr file
                kb2dControlPtsFiletw.Close(); //close tw file

                se.ErrorMessage = null; //set error message = null
            }

            catch (Exception e)
            {
                if (wellLayersFiletr != null) wellLayersFiletr.Close();
                if (kb2dControlPtsFiletw != null) kb2dControlPtsFiletw.Close();
                se.ErrorMessage = e.ToString(); //set error message
            }

            return se; //return Simulation Entity

        }

    }

}
