using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Globalization;

using Lanrolor;
namespace Dustin
{
    //===========================================================================================================
    /// <summary>
    /// Class om de Layerfiles samen te voegen tot Joined Files
    /// </summary>
    public class XYPointFile
    {
        //===========================================================================================================
        public XYPointFile()
        {
        }
        //===========================================================================================================
        /// <summary>
        /// Veel informatie wordt in tekstbestanden aangeboden. Deze functie is gemaakt om deze string te parsen tot een double.
        /// </summary>
        /// <param name="sd">De te parsen string.</param>
        /// <returns>Geparsete double, of missing value bij onvindbaar</returns>
        public double parseDoubleString(string sd)
        {
            // Tries "." first and then "," as the decimal separator; with NumberStyles.Any the
            // grouping separator also applies, so which one wins depends on the installed culture.
            CultureInfo ci = System.Globalization.CultureInfo.InstalledUICulture;
            NumberFormatInfo myNfi = (NumberFormatInfo)ci.NumberFormat.Clone();

            myNfi.NumberDecimalSeparator = ".";
            double x;
            bool result1 = Double.TryParse(sd, NumberStyles.Any, myNfi, out x);
            if (result1)
            {
                return x;
            }
            myNfi.NumberDecimalSeparator = ",";
            bool result2 = Double.TryParse(sd, NumberStyles.Any, myNfi, out x);
            if (result2)
            {
                return x;
            }
            // Failed parses return the missing-value marker -999.25, which then flows into
            // coordinates and z values like a number.
            return -999.25;
        }

        //===========================================================================================================
        /// <summary>
        /// Join de bovenste inputfile (in se) met de eerste gridfile (van het array => aL0). Output bestand naar resultfolderpath project+"_join1.join"
        /// </summary>
        /// <param name="se">SimulationEntity die op het scherm geactualiseerd wordt.</param>
        /// <returns>SimulationEntity, met daarin uiteindelijk input voor de bijbehorende grids van het bovenste grid. Uiteindelijk, na inladen van de grids,
        /// is de NrJoinedGrids 1 indien een OK opgeleverd moet worden.</returns>
        public SimulationEntity writeJoinedTWTFile(SimulationEntity se)
        {
            // Either checks a prepared multi-column TWT file, or joins the per-layer TWT grids in
            // order into _join2.join, _join3.join and so on in the result folder.
            string twt;
            int i;
            // open directie voor het eerste grid-files
            if (!(se.InputFileTWT).Equals(""))
            {
                twt = se.InputFileTWT;
                if (!File.Exists(twt))
                {
                    se.ErrorMessage = "Cannot find Joined TWT file " + se.InputFileTWT;
                    return se;
                }
                char[] delimiterChars = { ' ', '\t' };
                FileStream ifs1 = File.OpenRead(twt);
                TextReader tr1 = new StreamReader(twt);
                string str1 = tr1.ReadLine();
                string[] words1 = str1.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                tr1.Close();
                ifs1.Close();
                // A joined file needs X, Y plus one column per layer; with 3 layers the first line
                // must split into 5 words. Only the first line is checked.
                if (words1.Length != 2 + se.NrLayers)
                {
                    se.ErrorMessage = "Nr Layers in Joined TWT file " + (words1.Length - 2).ToString()
                        + "\r\ndoes not match Nr Layers Model " + se.NrLayers.ToString();
                    return se;
                }
                se.JoinInputFile = twt;
            }
            else
            {
                try
                {
                    // Layer 1 is the starting file; each later layer appends one column to the
                    // previous join output.
                    twt = (string)se.AlInputFileTWT[0];
                }
                catch (InvalidCastException)
                {
                    se.ErrorMessage = "No/Invalid TWT file layer 1";
                    return se;
                }
                if (!File.Exists(twt))
                {
                    se.ErrorMessage = "Invalid TWT file layer 1 " + twt;
                    return se;
                }
                // open directie voor de tweede etc. gridfile
                // meteen ook de join-bestanden aanmaken; we maken volledig per slot van rekening nog een apart bestand
                // dat het eindresultaat is.
                for (i = 1; i < se.NrLayers; i++)
                {
                    try
                    {
                        string newgridfile = (string)se.AlInputFileTWT[i];
                        if (!File.Exists(newgridfile))
                        {
                            se.ErrorMessage = "No/Invalid TWT file layer" + (i + 1) + newgridfile;
                            return se;
                        }
                        // specify the joined file
                        string sj = se.ResultFolderpath + "\\" + se.ProjectName + "_join" + (i + 1) + ".join";
                        // Unequal grids are matched by exact X,Y lookup; equal grids are read line
                        // by line and must share the same point order.
                        string smess;
                        if (se.GridsCondOption == 2)
                        {
                            smess = joinLayer(twt, newgridfile, sj, 1.0);
                        }
                        else
                        {
                            smess = joinLayerEq(twt, newgridfile, sj, 1.0);
                        }
                        // A failed join stops the chain with its message.
                        if (smess != null)
                        {
                            se.ErrorMessage = smess;
                            return se;
                        }
                        // the output file is the new input file
                        twt = sj;
                        // update the aantaLJoinedTWTfiles; om straks in de run te kijken of alles correct is ingelezen.
                        se.NrJoinedGrids = se.NrJoinedGrids + 1;
                        se.JoinInputFile = sj;
                    }
                    catch (InvalidCastException)
                    {
                        se.ErrorMessage = "No/Invalid TWT file layer" + (i + 1);
                        return se;
                    }
                }
            }
            return se;
        }

        //===========================================================================================================
        /// <summary>
        /// Join de bovenste inputfile (in se) met de tweede, derde etc gridfile (van het array => aL0).
        /// Output bestand naar resultfolderpath project+"_join2.join" etc.
        /// </summary>
        /// <param name="se">SimulationEntity die op het scherm geactualiseerd wordt.</param>
        /// <param name="al">Array van al->Count 0 .. NrLayers met de layerfiles die ingelezen moeten worden.</param>
        /// <returns>SimulationEntity, met daarin uiteindelijk input voor de bijbehorende grids van het bovenste grid. Uiteindelijk, na inladen van de grids,
        /// is de NrJoinedGrids 1 indien een OK opgeleverd moet worden.</returns>
        public SimulationEntity writeJoinedArraylistFile(SimulationEntity se, ArrayList al, int fileseq, double stomsfactor)
        {
            // Continues the chain from the last joined file, appending one column per layer file
            // in al; empty entries are skipped without a column.
            string twt = se.JoinInputFile;
            if (!File.Exists(twt))
            {
                se.ErrorMessage = "Input Join file " + twt + " not existing";
                return se;
            }
            for (int i = 0; i < se.NrLayers; i++)
            {
                // open directie voor de tweede etc. gridfile
                // meteen ook de join-bestanden aanmaken; we maken volledig per slot van rekening nog een apart bestand
                // dat het eindresultaat is.
                string newgridfile;
                try
                {
                    newgridfile = (string)al[i];
                }
                catch (InvalidCastException)
                {
                    newgridfile = "";
                }
                // specify the joined file
                string sj = se.ResultFolderpath + "\\" + se.ProjectName + "_join" + (fileseq + i + 1) + ".join";
                if (!(newgridfile).Equals(""))
                {
                    if (!File.Exists(newgridfile))
                    {
                        se.ErrorMessage = "Grid file " + newgridfile + " not existing";
                        return se;
                    }
                    string smess;
                    if (se.GridsCondOption == 2)
                    {
                        // stomsfactor scales the z values, e.g. σTWT grids in seconds to ms.
                        smess = joinLayer(twt, newgridfile, sj, stomsfactor);
                    }
                    else
                    {
                        smess = joinLayerEq(twt, newgridfile, sj, stomsfactor);
                    }
                    if (smess != null)
                    {
                        se.ErrorMessage = smess;
                        return se;
                    }
                    // the output file is the new input file
                    twt = sj;
                    // update the aantaLJoinedTWTfiles; om straks in de run te kijken of alles correct is ingelezen.
                    se.NrJoinedGrids = se.NrJoinedGrids + 1;
                    se.JoinInputFile = sj;
                }
            }
            return se;
        }

        //===========================================================================================================
        /// <summary>
        /// Join de inputTWTfile met layerTWTfile tot een hele kolom + extra file met waarden. 
        /// </summary>
        /// <param name="inputFile">TWT volledige pad naam, bijv se.InputFileTWT + .join_n-1 of Grid1/Subsurface/TWT/se.InputFileTWT</param>
        /// <param name="layerFile">Volgende laag met z-waarden</param>
        /// <param name="outputFile">Uitvoer: nieuwe file met z-waarden verrijkt</param>
        public string joinLayer(string inputFile, string layerFile, string outputFile, double stomsfactor)
        {
            TextReader tr = null, trX = null;
            TextWriter ws = null;
            try
            {
                string str = null;
                tr = new StreamReader(layerFile);
                // maak een SortedList aan met de XYZ waarden van tr
                SortedList<XYPointEntity, double> sl = new SortedList<XYPointEntity, double>();
                char[] delimiterChars = { ' ', '\t' };
                double zdouble = 0.0;
                while ((str = tr.ReadLine()) != null)
                {
                    // Commas are turned into dots, so a comma can only be a decimal mark and never
                    // a column separator.
                    str = str.Replace(",", ".");
                    XYPointEntity xyptemp = new XYPointEntity();
                    string[] words = str.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                    xyptemp.X = parseDoubleString(words[0]);
                    xyptemp.Y = parseDoubleString(words[1]);
                    zdouble = parseDoubleString(words[2]) * stomsfactor;
                    sl.Add(xyptemp, zdouble);
                }
                // Open layer met alleen X en Y and de z wordt gekoppeld van het andere bestand hierboven.
                // volgorde van de uitvoer is volgens inpuitFile, niet sorted list <key, value>
                trX = new StreamReader(inputFile);
                ws = new StreamWriter(outputFile);

                //deze blijft per RIJ veranderen
                while ((str = trX.ReadLine()) != null)
                {
                    XYPointEntity pointxy = new XYPointEntity();
                    str = str.Replace(",", ".");
                    string[] mywords = str.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                    pointxy.X = parseDoubleString(mywords[0]);
                    pointxy.Y = parseDoubleString(mywords[1]);
                    // haal z terug van layerfile; voeg deze toe aan uitvoerstring						
                    try
                    {
                        //uit de sorted list de z-waarde halen van de joinen file en deze achterin de file
                        // met xy schrijven: zo ontstaat er een nieuwe xyz file
                        zdouble = sl[pointxy];
                        // Output keeps the input line unchanged and appends z with four decimals
                        // in invariant culture, so later readers always see "." decimals.
                        ws.WriteLine(str + " " + zdouble.ToString("0.0000", System.Globalization.CultureInfo.InvariantCulture));
                    }
                    catch (KeyNotFoundException)
                    {
                        // Points missing from the layer file are dropped from the output rather
                        // than written with -999.25, so later layers see fewer rows.
                        zdouble = -999.25;
                    }
                }
                sl.Clear();
                return null;
            }
    		catch (Exception e)
		    {
                return e.ToString();
		    }
            finally
            {
                if (tr != null) tr.Close();
                if (trX != null) trX.Close();
                if (ws != null) ws.Close();
            }
        }
        //===========================================================================================================
        /// <summary>
        /// Join de inputTWTfile met layerTWTfile tot een hele kolom + extra file met waarden. 
        /// </summary>
        /// <param name="inputFile">TWT volledige pad naam, bijv se.InputFileTWT + .join_n-1 of Grid1/Subsurface/TWT/se.InputFileTWT</param>
        /// <param name="layerFile">Volgende laag met z-waarden</param>
        /// <param name="outputFile">Uitvoer: nieuwe file met z-waarden verrijkt</param>
        public string joinLayerEq(string inputFile, string layerFile, string outputFile, double stomsfactor)
        {
            TextReader trX = null, tr = null;
            TextWriter ws = null;
            try
            {
                string str = null;
                string str2 = null;
                char[] delimiterChars = { ' ', '\t' };
                double zdouble = 0.0;
                // Both files are read in lockstep; the layer file must have at least as many lines
                // as the input, otherwise ReadLine returns null and Replace throws.
                trX = new StreamReader(inputFile);
                tr = new StreamReader(layerFile);
                ws = new StreamWriter(outputFile);

                //deze blijft per RIJ veranderen
                while ((str = trX.ReadLine()) != null)
                {
                    XYPointEntity pointxy = new XYPointEntity();
                    str = str.Replace(",", ".");
                    string[] mywords = str.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                    pointxy.X = parseDoubleString(mywords[0]);
                    pointxy.Y = parseDoubleString(mywords[1]);
                    XYPointEntity xyptemp = new XYPointEntity();
                    str2 = tr.ReadLine();
                    str2 = str2.Replace(",", ".");
                    string[] words = str2.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                    xyptemp.X = parseDoubleString(words[0]);
                    xyptemp.Y = parseDoubleString(words[1]);
                    zdouble = parseDoubleString(words[2]) * stomsfactor;
                    if (pointxy.X != xyptemp.X || pointxy.Y != xyptemp.Y)
                    {
                        // Returns on the first coordinate mismatch; the files are closed below.
                        return "XY's in Gridfile " + layerFile + " not equal to inputfile";
                    }
                    ws.WriteLine(str + " " + zdouble.ToString("0.0000", System.Globalization.CultureInfo.InvariantCulture));
                }
                return null;
            }
            catch (Exception e)
            {
                return e.ToString();
            }
            finally
            {
                if (trX != null) trX.Close();
                if (tr != null) tr.Close();
                if (ws != null) ws.Close();
            }
        }
        //===========================================================================================================
        /// <summary>
        /// Maak control point file betreffende nabijgelegen punt: werkt alleen met add single!!!
        /// </summary>
        /// <param name="se">Nodige informatie uit de gebruikersinterface middels this-object.</param>
        /// <returns>Vult de file control point file voor de single output.</returns>
        public SimulationEntity writeSingleJoinedFile(SimulationEntity se)
        {
            // Picks the joined-file line nearest SingleSearch and writes it as the single-point
            // file; an empty join file writes an empty line and reports (0,0) as found.
            TextReader tr = null;
            TextWriter ws = null;
            try
            {
                se.JoinSingleFile = se.ResultFolderpath + "\\SINGLE_join.join";
                // we zit in de add single, er kan dan sowieso geen join zijn...
                if (!File.Exists(se.JoinInputFile))
                {
                    se.ErrorMessage = "Cannot Open Joined file " + se.JoinInputFile + "\r\nSomething may be wrong with the Input Grids\r\nContact Application Support";
                    return se;
                }
                tr = new StreamReader(se.JoinInputFile);
                ws = new StreamWriter(se.JoinSingleFile);
                char[] delimiterChars = { ' ', '\t' };
                XYPointEntity xyptemp = se.SingleSearch;
                // Nearset = 1.0E+50 =infinity; haakje dichtdoen.
                double minDistSQR = 1.00E+50;
                double currDist = 0.0;
                string str = "";
                string strResult = "";
                XYPointEntity pointxytemp = new XYPointEntity();
                XYPointEntity foundxyp = new XYPointEntity();
                while ((str = tr.ReadLine()) != null)
                {
                    // read a point: from string to x y z double paramters
                    str = str.Replace(",", ".");
                    string[] mywords = str.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                    pointxytemp.X = parseDoubleString(mywords[0]);
                    pointxytemp.Y = parseDoubleString(mywords[1]);
                    // test nearest distance
                    currDist = Math.Pow((pointxytemp.X - xyptemp.X), 2) + Math.Pow((pointxytemp.Y - xyptemp.Y), 2);

                    // Strict "<" keeps the first of equally near points.
                    if (currDist < minDistSQR)
                    {
                        foundxyp.X = pointxytemp.X;
                        foundxyp.Y = pointxytemp.Y;
                        minDistSQR = currDist;
                        strResult = str;
                    }
                }
                // The entity keeps the found point in tenths, as the results popup reads it.
                se.SingleFound.X = foundxyp.X * 10;
                se.SingleFound.Y = foundxyp.Y * 10;
                ws.WriteLine(strResult);
                return se;
            }
            catch (Exception e)
            {
                se.ErrorMessage = e.ToString();
                return se;
            }
            finally
            {
                if (tr != null) tr.Close();
                if (ws != null) ws.Close();
            }

        }

        //===========================================================================================================
        /// <summary>
        /// Bepaal xllcenter, yllcenter, ncols, nrows en cellsize uit een xy-bestand
        /// </summary>
        /// <param name="se"></param>
        /// <param name="xyFile"></param>
        /// <returns></returns>
        public SimulationEntity getMapParams(SimulationEntity se, string xyFile)
        {
            // Derives grid origin, size and cell size from an X,Y list; cellsize is the distance
            // from point 1 to point 2, so the file must start with neighbouring grid points.
            try
            {
                TextReader tr = new StreamReader(xyFile);
                string str = "";
                string str0 = "";
                double minx;
                double maxx;
                double miny;
                double maxy;
                int firstFound = 0;
                double cellsize = 0;
                char[] delimiterChars = { ' ', '\t' };
                XYPointEntity firstxyp = new XYPointEntity();
                // find first point in file
                str = tr.ReadLine().Replace(",", ".");
                string[] mywords = str.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                firstxyp.X = parseDoubleString(mywords[0]);
                firstxyp.Y = parseDoubleString(mywords[1]);
                minx = firstxyp.X;
                maxx = firstxyp.X;
                miny = firstxyp.Y;
                maxy = firstxyp.Y;
                //find cellsize in second point in file
                while ((str0 = tr.ReadLine()) != null)
                {
                    str0 = str0.Replace(",", ".");
                    XYPointEntity potxyp = new XYPointEntity();
                    string[] wordsstand = str0.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                    potxyp.X = parseDoubleString(wordsstand[0]);
                    potxyp.Y = parseDoubleString(wordsstand[1]);
                    if (firstFound == 0)
                    {
                        if (potxyp.X != firstxyp.X)
                        {
                            // Points along the same row give cellsize from X; otherwise from Y. A
                            // second point equal to the first gives 0 and then a divide that
                            // throws.
                            cellsize = Math.Abs((potxyp.X) - (firstxyp.X));
                        }
                        else
                        {
                            cellsize = Math.Abs((potxyp.Y) - (firstxyp.Y));
                        }
                        firstFound = 1;
                    }
                    //Find the corner XY coordinates of the file
                    if (potxyp.X < minx)
                    {
                        minx = potxyp.X;
                    }
                    if (potxyp.X > maxx)
                    {
                        maxx = potxyp.X;
                    }
                    if (potxyp.Y < miny)
                    {
                        miny = potxyp.Y;
                    }
                    if (potxyp.Y > maxy)
                    {
                        maxy = potxyp.Y;
                    }
                }

                //do not subtract the cellsize from the cornervalues because this is the corner of the lastpoint. our routineines need center-values
                se.MapXllcenter = minx;
                se.MapYllcenter = miny;
                se.MapNcols = (int)((maxx - minx) / cellsize) + 1;
                se.MapNrows = (int)((maxy - miny) / cellsize) + 1;
                se.MapCellsize = cellsize;
                // klaar, close file.
                tr.Close();
                se.ErrorMessage = null;
                return se;
            }
            catch (Exception e)
            {
                se.ErrorMessage = e.ToString();
                return se;
            }
        }

        //===========================================================================================================
        // Als bij een input map keuze voor het toevoegen van kb2d is gemaakt, dan bepaal de locatie van de control-points.
        // Deze schrijven we naar een file. Maak file aan.
        // Bepaal layer om te kiezen voor de mogelijk mee te nemen gridpunten voor het kleinste blokjes kb2d.
        public SimulationEntity saveKb2dWellLayerFile(SimulationEntity se)
        {
            // Writes a kb2d control-point file with a 5-line header followed by one "x y 0.0" line
            // for each well row whose first column equals MapLayernr.
            try
            {
                TextReader tr = new StreamReader(se.WellLayerFile);
                TextWriter tw = new StreamWriter(se.Kb2dControlPointsFile);
                string str = "";
                char[] delimiterChars = { ' ', '\t' };
                // Kb2dGo is only ever set to true here, never reset, so an earlier true survives a
                // run with no matching points.
                se.NrWellLayers = 0;
                tw.WriteLine("kb2d Control Points"); //Title maken------
                tw.WriteLine("3");                         // Number of columns in the file-------
                tw.WriteLine("xlocation");                // names of the columns (10 char max).---
                tw.WriteLine("ylocation");
                tw.WriteLine("Primary");
                // Neem de welpunten die bij de gekozen laag horen.
                while ((str = tr.ReadLine()) != null)
                {
                    str = str.Replace(",", ".");
                    string[] words = str.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                    // The first column must be an integer; Convert.ToInt32 throws on decimals,
                    // which ends the whole file with an error.
                    int thinfactor = System.Convert.ToInt32(words[0]);
                    double xpunt = parseDoubleString(words[1]);
                    double ypunt = parseDoubleString(words[2]);
                    if (thinfactor == se.MapLayernr)
                    {
                        se.Kb2dGo = true;
                        se.NrWellLayers = se.NrWellLayers + 1;
                        // Coordinates are rounded to one decimal in invariant culture; the value
                        // column is always written as 0.0.
                        tw.WriteLine(xpunt.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) + " " + ypunt.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) + " 0.0");
                    }
                }
                tr.Close();
                tw.Close();
                se.ErrorMessage = null;
                return se;
            }
            catch (Exception e)
            {
                se.ErrorMessage = e.ToString();
                return se;
            }
        }
        //===========================================================================================================
    }
}
