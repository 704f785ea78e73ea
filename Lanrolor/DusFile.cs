/*
 * Reads and writes a project's settings in two text layouts, chosen by the filename: ".duw" has
 * one value per line and a header containing "3.0", and ".dus" is split on '\n' and has a header
 * containing "2.2" and "$" marker lines. readDusfile fills this object's own SimulationEntity
 * (also reachable through Se) and returns it. It sets ErrorMessage to null on success or to a
 * message or exception text otherwise, so callers check ErrorMessage instead of catching.
 * saveDusfile writes a SimulationEntity passed to it and returns null on success or the error
 * text. Both layouts end with one line per layer of nine space-separated fields, and
 * parseDoubleString turns each decimal field into a double.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Globalization;

namespace Lanrolor
{

    #region Class Dusfile
    /// <summary>
    /// Reads and writes a Dus file
    /// </summary>
    public class DusFile
    {
        /// <summary>
        /// Every readDusfile call writes into this same instance and returns it, so a value that a
        /// layout does not set (such as the TWT name list in the .dus layout) keeps what an earlier
        /// read or the Se setter left.
        /// </summary>
        SimulationEntity se = new SimulationEntity();
        public SimulationEntity Se
        {
            get { return se; }
            set { se = value; }
        }
        /// <summary>
        /// Special code for  converting 0,1815 to 0.1815
        /// There are some computers/input that have teh number as 0,1815 which cannot be understood
        /// by the program
        /// </summary>
        /// <param name="sd"></param>
        /// <returns></returns>
        public double parseDoubleString(string sd)
        {
            // Only the decimal separator of a clone of the installed UI culture's format is
            // changed; the clone is a writable copy and leaves the shared culture object as it is.
            // NumberStyles.Any also allows that culture's group separator, sign and currency
            // symbol.
            CultureInfo ci = CultureInfo.InstalledUICulture;

            NumberFormatInfo tmpNfi = (NumberFormatInfo)ci.NumberFormat.Clone();
            tmpNfi.NumberDecimalSeparator = ".";
            double res;
            // The dot is tried first, so "2000.5" returns 2000.5 without a second attempt.
            bool success = double.TryParse(sd, NumberStyles.Any, tmpNfi, out res);
            if (success) return res;
            // This second attempt uses a comma as the decimal separator, for text the dot pass
            // rejected.
            tmpNfi.NumberDecimalSeparator = ",";
            success = double.TryParse(sd, NumberStyles.Any, tmpNfi, out res);
            if (success) return res;
            // -999.25 is returned when neither separator parses, null or empty text included;
            // callers get no other sign of failure.
            return -999.25;
        }

        /// <summary>
        /// Discovers if the input file is a Linux file or a windows file and
        /// reads accordingly
        /// </summary>
        /// <param name="dusFilename"></param>
        /// <returns></returns>
        public SimulationEntity readDusfile(string dusFilename)
        {
            // The extension is found with Contains, anywhere in the path, and .duw is tested
            // first, so a name holding both goes down this branch.
            if (dusFilename.Contains(".duw"))
            {
                try
                {
                    string line;
                    TextReader textReader = new StreamReader(dusFilename);
                    // read windows duw file

                    line = textReader.ReadLine();
                    if (line != null) se.Version = line;
                    // A first line such as "version3.0", as saveDusfile writes, passes. Any other
                    // version returns at once, with Version updated and ErrorMessage holding the
                    // text.
                    if (!se.Version.Contains("3.0"))
                    {
                        textReader.Close();
                        se.ErrorMessage = "Windows files only v3.0 supported";
                        return se;
                    }
                    line = textReader.ReadLine();
                    if (line != null) se.ProjectName = line;
                    line = textReader.ReadLine();
                    // Convert.ToInt32 throws on text that is not a whole number; the catch below
                    // turns that into ErrorMessage.
                    if (line != null) se.SimulOption = Convert.ToInt32(line);
                    line = textReader.ReadLine();
                    if (line != null) se.NrLayers = Convert.ToInt32(line);
                    line = textReader.ReadLine();
                    if (line != null) se.TopLayerXtrap = Convert.ToInt32(line);
                    line = textReader.ReadLine();
                    if (line != null) se.ResultFolderpath = line;

                    line = textReader.ReadLine();
                    if (line != null) se.InputFileTWT = line;
                    // When the TWT path line contains "$", the next line is read and dropped so
                    // the ten TWT names start after it; the path itself keeps its "$". A missing
                    // line throws here and ends in the catch.
                    if (line.Contains("$")) line = textReader.ReadLine();
                    ArrayList fromWindows = new ArrayList();
                    // Exactly ten lines are read for each of the five name lists, in the order
                    // TWT, V0, F, VVNdev, TWTdev, matching saveDusfile. The TWT and V0 lists keep
                    // a null for a line past the end of the file.
                    for (int i = 0; i < 10; i++)
                    {
                        line = textReader.ReadLine();
                        fromWindows.Add(line);
                    }

                    se.AlInputFileTWT = fromWindows;

                    ArrayList fromWindowsV0 = new ArrayList();
                    for (int i = 0; i < 10; i++)
                    {
                        line = textReader.ReadLine();
                        fromWindowsV0.Add(line);
                    }
                    se.AlInputFileV0 = fromWindowsV0;

                    // Here and in the next two lists, nulls past the end of the file are dropped,
                    // so these lists can hold fewer than ten entries.
                    ArrayList fromWindowsF = new ArrayList();
                    for (int i = 0; i < 10; i++)
                    {
                        line = textReader.ReadLine();
                        if (line != null) fromWindowsF.Add(line);
                    }
                    se.AlInputFileF = fromWindowsF;

                    ArrayList fromWindowsVN = new ArrayList();
                    for (int i = 0; i < 10; i++)
                    {
                        line = textReader.ReadLine();
                        if (line != null) fromWindowsVN.Add(line);
                    }
                    se.AlInputFileVVNdev = fromWindowsVN;

                    ArrayList fromWindowsDev = new ArrayList();
                    for (int i = 0; i < 10; i++)
                    {
                        line = textReader.ReadLine();
                        if (line != null) fromWindowsDev.Add(line);
                    }
                    se.AlInputFileTWTdev = fromWindowsDev;

                    ArrayList fromWindowsLay = new ArrayList();
                    char[] separator = new char[] { ' ', '\t' };
                    // There is one line per layer, NrLayers of them. Commas become dots before the
                    // line is split on spaces and tabs. A line with fewer than nine fields throws
                    // IndexOutOfRangeException, and a missing line throws on Replace; both end in
                    // the catch.
                    for (int i = 0; i < se.NrLayers; i++)
                    {
                        LayerparamsEntity layer = new LayerparamsEntity();
                        line = textReader.ReadLine();
                        line = line.Replace(",", ".");
                        string[] substring = line.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                        layer.V0vintOption = Convert.ToInt32(substring[0]);
                        // V0vint and V0vintDev are rounded to whole numbers by Convert.ToInt32,
                        // with halves going to the even neighbour: "2000.5" gives 2000, and a
                        // failed parse (-999.25) gives -999.
                        layer.V0vint = Convert.ToInt32(parseDoubleString(substring[1]));
                        layer.V0vintDev = Convert.ToInt32(parseDoubleString(substring[2]));
                        layer.K = parseDoubleString(substring[3]);
                        layer.KDev = parseDoubleString(substring[4]);
                        layer.F = parseDoubleString(substring[5]);
                        layer.DepV0K = Convert.ToInt32(substring[6]);
                        // TwtDev is stored as the file value times 1000, so "0.0100" becomes 10;
                        // saveDusfile divides by 1000 again.
                        layer.TwtDev = parseDoubleString(substring[7]) * 1000;
                        layer.DepVel = Convert.ToInt32(substring[8]);
                        fromWindowsLay.Add(layer);
                    }
                    // Pads the list with default LayerparamsEntity objects up to index 9; with
                    // NrLayers 3, the list gets 3 read layers and 7 defaults.
                    for (int i = se.NrLayers; i < 10; i++)
                    {
                        LayerparamsEntity layer = new LayerparamsEntity();
                        fromWindowsLay.Add(layer);
                    }
                    se.AlLayerParams = fromWindowsLay;

                    textReader.Close();
                    textReader = null;
                    // Null marks success. Clearing it matters because se is reused and may still
                    // hold an earlier error.
                    se.ErrorMessage = null;
                    return se;
                }
                catch (Exception ex)
                {
                    // The exception text, stack included, becomes the error; fields assigned
                    // before the failure keep their new values.
                    se.ErrorMessage = ex.ToString();
                    return se;
                }
            } else if (dusFilename.Contains(".dus"))
            {

                try
                {
                    string line;
                    char[] separator2 = new char[] { '\n' };
                    TextReader textReader = new StreamReader(dusFilename);
                    // read linux dus file and convert input

                    line = textReader.ReadToEnd();
                    // Splitting on '\n' makes substring[k] line k: 0 version, 1 project name, 2
                    // SimulOption, 3 NrLayers, 4 TopLayerXtrap, 5 TWT path with "$", 6 the lone
                    // "$", 7–16 V0, 17–26 F, 27–36 VVNdev, 37–46 TWTdev, and 47 onward the layers,
                    // as saveDusfile writes them.
                    string[] substring = line.Split(separator2);
                    se.Version = substring[0];
                    // The header must contain "2.2", as "version2.2" does; otherwise only Version
                    // is updated and the error text is returned in se.
                    if (!se.Version.Contains("2.2"))
                    {
                        textReader.Close();
                        se.ErrorMessage = "Linux files only v2.2 supported";
                        return se;
                    }
                    se.ProjectName = substring[1];
                    se.SimulOption = Convert.ToInt32(substring[2]);
                    se.NrLayers = Convert.ToInt32(substring[3]);
                    se.TopLayerXtrap = Convert.ToInt32(substring[4]);

                    substring[5] = substring[5].Remove(substring[5].Length - 1);
                    se.InputFileTWT = substring[5];
                    // Index 6, the lone "$" line, is skipped. A file with too few lines for any
                    // index up to 46 throws IndexOutOfRangeException here, which is caught below.
                    ArrayList fromWindowsV0 = new ArrayList();
                    for (int i = 0; i < 10; i++)
                    {
                        if (substring[7 + i] != null)
                        fromWindowsV0.Add(substring[7 + i]);
                        else
                        fromWindowsV0.Add("");
                    }
                    se.AlInputFileV0 = fromWindowsV0;

                    ArrayList fromWindowsF = new ArrayList();
                    for (int i = 0; i < 10; i++)
                    {
                        if (substring[17 + i] != null)
                        fromWindowsF.Add(substring[17 + i]);
                        else fromWindowsF.Add("");
                    }
                    se.AlInputFileF = fromWindowsF;

                    ArrayList fromWindowsVN = new ArrayList();
                    for (int i = 0; i < 10; i++)
                    {
                        if (substring[27 + i] != null)
                        fromWindowsVN.Add(substring[27 + i]);
                        else fromWindowsVN.Add("");
                    }
                    se.AlInputFileVVNdev = fromWindowsVN;

                    ArrayList fromWindowsDev = new ArrayList();
                    for (int i = 0; i < 10; i++)
                    {
                        if (substring[37 + i] != null)
                            fromWindowsDev.Add(substring[37 + i]);
                        else fromWindowsDev.Add("");
                    }
                    se.AlInputFileTWTdev = fromWindowsDev;


                    ArrayList fromWindowsLay = new ArrayList();
                    char[] separator = new char[] { ' ', '\t' };
                    for (int i = 0; i < se.NrLayers; i++)
                    {
                        LayerparamsEntity layer = new LayerparamsEntity();
                        // Layer i sits at index 47 + i and is parsed exactly as in the .duw
                        // branch.
                        line = substring[47 + i];
                        line = line.Replace(",", ".");
                        string[] substring2 = line.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                        layer.V0vintOption = Convert.ToInt32(substring2[0]);
                        layer.V0vint = Convert.ToInt32(parseDoubleString(substring2[1]));
                        layer.V0vintDev = Convert.ToInt32(parseDoubleString(substring2[2]));
                        layer.K = parseDoubleString(substring2[3]);
                        layer.KDev = parseDoubleString(substring2[4]);
                        layer.F = parseDoubleString(substring2[5]);
                        layer.DepV0K = Convert.ToInt32(substring2[6]);
                        layer.TwtDev = parseDoubleString(substring2[7]) * 1000;
                        layer.DepVel = Convert.ToInt32(substring2[8]);
                        fromWindowsLay.Add(layer);
                    }
                    for (int i = se.NrLayers; i < 10; i++)
                    {
                        LayerparamsEntity layer = new LayerparamsEntity();
                        fromWindowsLay.Add(layer);
                    }
                    se.AlLayerParams = fromWindowsLay;

                    // The .dus layout has no result folder line, so the path is set to empty
                    // instead of being left from an earlier read.
                    se.ResultFolderpath = "";

                    textReader.Close();
                    textReader = null;
                    se.ErrorMessage = null;
                    return se;
                }
                catch (Exception ex)
                {
                    se.ErrorMessage = ex.ToString();
                    return se;
                }

            }
            // Reached when the path contains neither extension; se is returned with only this
            // message changed.
            se.ErrorMessage = "Input file must have extension dus or duw";
            return se;
        }

        /// <summary>
        /// Writes a Dus Duw input file based on linux/windows
        /// </summary>
        /// <param name="se"></param>
        /// <param name="dusFilename"></param>
        /// <returns></returns>
        public string saveDusfile(SimulationEntity se, string dusFilename)
        {
            // The extension picks the layout as in readDusfile, with .duw tested first; each
            // branch writes line for line what the matching read branch expects, and the
            // "version3.0" header passes the "3.0" check.
            if (dusFilename.Contains(".duw"))
            {
                try
                {
                    TextWriter tw = new StreamWriter(dusFilename);
                    tw.WriteLine("version3.0");

                    tw.WriteLine(se.ProjectName);
                    tw.WriteLine(Convert.ToString(se.SimulOption));
                    tw.WriteLine(Convert.ToString(se.NrLayers));
                    tw.WriteLine(Convert.ToString(se.TopLayerXtrap));
                    tw.WriteLine(se.ResultFolderpath);
                    tw.WriteLine(se.InputFileTWT);
                    // Each of the five name lists must hold at least ten entries; a shorter list
                    // throws ArgumentOutOfRangeException, and its text is returned.
                    for (int i = 0; i < 10; i++)
                    {
                        tw.WriteLine((string)se.AlInputFileTWT[i]);
                    }

                    for (int i = 0; i < 10; i++)
                    {
                        tw.WriteLine((string)se.AlInputFileV0[i]);
                    }

                    for (int i = 0; i < 10; i++)
                    {
                        tw.WriteLine((string)se.AlInputFileF[i]);
                    }

                    for (int i = 0; i < 10; i++)
                    {
                        tw.WriteLine((string)se.AlInputFileVVNdev[i]);
                    }
                    for (int i = 0; i < 10; i++)
                    {
                        tw.WriteLine((string)se.AlInputFileTWTdev[i]);
                    }

                    // Only the first NrLayers layers are written, and entries past NrLayers are
                    // not. InvariantCulture makes the decimal separator a dot: V0vint 2000, K 0.5
                    // and TwtDev 10 are written as "2000.0", "0.5000" and "0.0100".
                    for (int i = 0; i < se.NrLayers; i++)
                    {
                        tw.WriteLine(
                           Convert.ToString(((LayerparamsEntity)se.AlLayerParams[i]).V0vintOption) + " " +
                           ((LayerparamsEntity)se.AlLayerParams[i]).V0vint.ToString("0.0", CultureInfo.InvariantCulture) + " " +
                           ((LayerparamsEntity)se.AlLayerParams[i]).V0vintDev.ToString("0.0", CultureInfo.InvariantCulture) + " " +
                           ((LayerparamsEntity)se.AlLayerParams[i]).K.ToString("0.0000", CultureInfo.InvariantCulture) + " " +
                           ((LayerparamsEntity)se.AlLayerParams[i]).KDev.ToString("0.0000", CultureInfo.InvariantCulture) + " " +
                           ((LayerparamsEntity)se.AlLayerParams[i]).F.ToString("0.0000", CultureInfo.InvariantCulture) + " " +
                           Convert.ToString(((LayerparamsEntity)se.AlLayerParams[i]).DepV0K) + " " +
                           (((LayerparamsEntity)se.AlLayerParams[i]).TwtDev / 1000).ToString("0.0000", CultureInfo.InvariantCulture) + " " +
                           Convert.ToString(((LayerparamsEntity)se.AlLayerParams[i]).DepVel));
                    }

                    tw.Close();
                    // Null means the file was written; any other return value is error text.
                    return null;
                }
                catch (Exception ex)
                {
                    return ex.ToString();
                }

            }
            if (dusFilename.Contains(".dus"))
            {
                try
                {
                    TextWriter tw = new StreamWriter(dusFilename);

                    // Lines end in '\n' whatever the platform, which is the separator readDusfile
                    // splits on.
                    string lines = "version2.2" + '\n';
                    lines = lines + se.ProjectName + '\n';
                    lines = lines + Convert.ToString(se.SimulOption) + '\n';
                    lines = lines + Convert.ToString(se.NrLayers) + '\n';
                    lines = lines + Convert.ToString(se.TopLayerXtrap) + '\n';
                    // The "$" after the TWT path and the lone "$" line that follows are the
                    // markers the reader strips and skips. This layout writes no TWT name list and
                    // no result folder.
                    lines = lines + se.InputFileTWT + "$" + '\n';

                    lines = lines + "$" + '\n';
                    lines = lines + (string)se.AlInputFileV0[0] + '\n';
                    lines = lines + (string)se.AlInputFileV0[1] + '\n';
                    lines = lines + (string)se.AlInputFileV0[2] + '\n';
                    lines = lines + (string)se.AlInputFileV0[3] + '\n';
                    lines = lines + (string)se.AlInputFileV0[4] + '\n';
                    lines = lines + (string)se.AlInputFileV0[5] + '\n';
                    lines = lines + (string)se.AlInputFileV0[6] + '\n';
                    lines = lines + (string)se.AlInputFileV0[7] + '\n';
                    lines = lines + (string)se.AlInputFileV0[8] + '\n';
                    lines = lines + (string)se.AlInputFileV0[9] + '\n';

                    lines = lines + (string)se.AlInputFileF[0] + '\n';
                    lines = lines + (string)se.AlInputFileF[1] + '\n';
                    lines = lines + (string)se.AlInputFileF[2] + '\n';
                    lines = lines + (string)se.AlInputFileF[3] + '\n';
                    lines = lines + (string)se.AlInputFileF[4] + '\n';
                    lines = lines + (string)se.AlInputFileF[5] + '\n';
                    lines = lines + (string)se.AlInputFileF[6] + '\n';
                    lines = lines + (string)se.AlInputFileF[7] + '\n';
                    lines = lines + (string)se.AlInputFileF[8] + '\n';
                    lines = lines + (string)se.AlInputFileF[9] + '\n';

                    lines = lines + (string)se.AlInputFileVVNdev[0] + '\n';
                    lines = lines + (string)se.AlInputFileVVNdev[1] + '\n';
                    lines = lines + (string)se.AlInputFileVVNdev[2] + '\n';
                    lines = lines + (string)se.AlInputFileVVNdev[3] + '\n';
                    lines = lines + (string)se.AlInputFileVVNdev[4] + '\n';
                    lines = lines + (string)se.AlInputFileVVNdev[5] + '\n';
                    lines = lines + (string)se.AlInputFileVVNdev[6] + '\n';
                    lines = lines + (string)se.AlInputFileVVNdev[7] + '\n';
                    lines = lines + (string)se.AlInputFileVVNdev[8] + '\n';
                    lines = lines + (string)se.AlInputFileVVNdev[9] + '\n';

                    lines = lines + (string)se.AlInputFileTWTdev[0] + '\n';
                    lines = lines + (string)se.AlInputFileTWTdev[1] + '\n';
                    lines = lines + (string)se.AlInputFileTWTdev[2] + '\n';
                    lines = lines + (string)se.AlInputFileTWTdev[3] + '\n';
                    lines = lines + (string)se.AlInputFileTWTdev[4] + '\n';
                    lines = lines + (string)se.AlInputFileTWTdev[5] + '\n';
                    lines = lines + (string)se.AlInputFileTWTdev[6] + '\n';
                    lines = lines + (string)se.AlInputFileTWTdev[7] + '\n';
                    lines = lines + (string)se.AlInputFileTWTdev[8] + '\n';
                    // The last TWTdev name has no '\n'; instead, each layer line below starts with
                    // one, so with NrLayers 0 the text ends here.
                    lines = lines + (string)se.AlInputFileTWTdev[9];

                    // Starts as null. Concatenating null with '\n' gives "\n", and with no layers
                    // lines2 stays null and adds nothing.
                    string lines2 = null;
                    for (int i = 0; i < se.NrLayers; i++)
                    {
                        lines2 = lines2 + '\n';
                        lines2 = lines2 +
                               Convert.ToString(((LayerparamsEntity)se.AlLayerParams[i]).V0vintOption) + " " +
                               ((LayerparamsEntity)se.AlLayerParams[i]).V0vint.ToString("0.0", CultureInfo.InvariantCulture) + " " +
                               ((LayerparamsEntity)se.AlLayerParams[i]).V0vintDev.ToString("0.0", CultureInfo.InvariantCulture) + " " +
                               ((LayerparamsEntity)se.AlLayerParams[i]).K.ToString("0.0000", CultureInfo.InvariantCulture) + " " +
                               ((LayerparamsEntity)se.AlLayerParams[i]).KDev.ToString("0.0000", CultureInfo.InvariantCulture) + " " +
                               ((LayerparamsEntity)se.AlLayerParams[i]).F.ToString("0.0000", CultureInfo.InvariantCulture) + " " +
                               Convert.ToString(((LayerparamsEntity)se.AlLayerParams[i]).DepV0K) + " " +
                               (((LayerparamsEntity)se.AlLayerParams[i]).TwtDev / 1000).ToString("0.0000", CultureInfo.InvariantCulture) + " " +
                               Convert.ToString(((LayerparamsEntity)se.AlLayerParams[i]).DepVel);
                    }
                    // WriteLine adds the platform line ending after the last line.
                    tw.WriteLine(lines + lines2);

                    tw.Close();
                    return null;
                }
                catch (Exception ex)
                {
                    return ex.ToString();
                }
            }
            // With neither extension found, nothing is written and this text is returned.
            return "Filename must have extension .dus or .duw";
        }
    }
    #endregion
}
