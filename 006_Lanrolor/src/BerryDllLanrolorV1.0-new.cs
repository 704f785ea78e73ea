using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Globalization;

namespace Lanrolor
{
    #region Class InpFile

    public class InpFile
    {

        /// <summary>
        /// Writes the inp files that are necesarry for the simulation of Velsiml and Lanrolor
        /// The Basic File is es and is written in ES format (Eindhoven Standard) with all parameters
        /// Parts of these parameters are written in a sub file(inp) to be used by Velsiml.
        /// </summary>
        /// <param name="se"></param>
        /// <param name="inpFilename"></param>
        /// <returns> error output </returns>
        public string saveInpfile(ref SimulationEntity se, string inpFilename)
        {
            // Returns null on success and the exception text on failure, so callers must test for
            // null rather than catch. Because se is passed by ref, the output paths set below stay
            // on the caller's entity.
            try
            {
                TextWriter tw = new StreamWriter(inpFilename);

                tw.WriteLine(se.ProjectName);
                // SimulOption 1 and 2 select the single-run join file and the _SINGLE output names
                // below. Every other value uses the normal join file and output names.
                if (se.SimulOption == 1 || se.SimulOption == 2) tw.WriteLine(se.JoinSingleFile);
                else tw.WriteLine(se.JoinInputFile);

                // velsiml input file
                int sumV0VNinput = 0;
                // The three index tables share one running counter, sumV0VNinput, filled in the
                // order TWTdev, V0, VVNdev. For example, if only TWTdev slot 2 and V0 slots 0 and
                // 4 are filled, then TWTinputdev[2]=0, V0input[0]=1, V0input[4]=2, the count
                // written is 3 and every other entry is -1.
                int[] V0input = new int[10];    // addresses for V0 input files
                int[] VVNinput = new int[10];   // addresses for VVN input files
                int[] TWTinputdev = new int[10]; // addresses for TWT velocity deviation input files

                for (int i = 0; i < 10; i++)
                {
                    // Each block is always exactly 10 lines. An empty slot is written as the
                    // placeholder "a" so the reader can count lines instead of detecting blank
                    // ones.
                    if (((string)se.AlInputFileTWT[i]).Length == 0) tw.WriteLine("a");
                    else tw.WriteLine((string)se.AlInputFileTWT[i]);
                }

                // This block's order in the file (TWTdev, then V0, F, VVNdev) differs from the
                // counter order used in the tables only by the F block, which takes no index.
                // Reordering these loops changes the numbers in the tables.
                for (int i = 0; i < 10; i++)
                {
                    if (((string)se.AlInputFileTWTdev[i]).Length == 0)
                    {
                        tw.WriteLine("a");
                        TWTinputdev[i] = -1;
                    }
                    else
                    {
                        tw.WriteLine((string)se.AlInputFileTWTdev[i]);
                        // The value is the next free position across all indexed files, not the
                        // slot number i.
                        TWTinputdev[i] = sumV0VNinput;
                        sumV0VNinput++;
                    }
                }

                for (int i = 0; i < 10; i++)
                {
                    if (((string)se.AlInputFileV0[i]).Length == 0)
                    {
                        tw.WriteLine("a");
                        V0input[i] = -1;
                    }
                    else
                    {
                        tw.WriteLine((string)se.AlInputFileV0[i]);
                        V0input[i] = sumV0VNinput;
                        sumV0VNinput++;
                    }
                }
                for (int i = 0; i < 10; i++)
                {
                    if (((string)se.AlInputFileF[i]).Length == 0) tw.WriteLine("a");
                    else tw.WriteLine((string)se.AlInputFileF[i]);
                }

                for (int i = 0; i < 10; i++)
                {
                    if (((string)se.AlInputFileVVNdev[i]).Length == 0)
                    {
                        tw.WriteLine("a");
                        VVNinput[i] = -1;
                    }
                    else
                    {
                        tw.WriteLine((string)se.AlInputFileVVNdev[i]);
                        VVNinput[i] = sumV0VNinput;
                        sumV0VNinput++;
                    }
                }
                // Total of non-empty TWTdev, V0 and VVNdev entries, between 0 and 30. It precedes
                // the three tables of 10 indices each.
                string nr = sumV0VNinput.ToString();
                tw.WriteLine(nr);

                // The tables are written in the same TWTdev, V0, VVNdev order used to number them.
                // -1 marks an empty slot.
                for (int i = 0; i < 10; i++)
                {
                    tw.WriteLine(TWTinputdev[i].ToString());
                }
                for (int i = 0; i < 10; i++)
                {
                    tw.WriteLine(V0input[i].ToString());
                }
                for (int i = 0; i < 10; i++)
                {
                    tw.WriteLine(VVNinput[i].ToString());
                }
                // lanrolor output file
                if (se.SimulOption == 1 || se.SimulOption == 2)
                {
                    // Output names are built from ResultFolderpath and ProjectName with a
                    // backslash separator. If ResultFolderpath is empty, as after reading a .dus
                    // file, this yields a root-relative path such as \Name.AVZ.
                    se.SingleAvzFile = se.ResultFolderpath + @"\" + se.ProjectName + "_SINGLE.AVZ";
                    tw.WriteLine(se.SingleAvzFile);
                    se.SingleSdzFile = se.ResultFolderpath + @"\" + se.ProjectName + "_SINGLE.SDZ";
                    tw.WriteLine(se.SingleSdzFile);
                    se.SingleRepFile = se.ResultFolderpath + @"\" + se.ProjectName + "_SINGLE.REP";
                    tw.WriteLine(se.SingleRepFile);
                } else
                {
                    se.AvzFile = se.ResultFolderpath + @"\" + se.ProjectName + ".AVZ";
                    tw.WriteLine(se.AvzFile);
                    se.SdzFile = se.ResultFolderpath + @"\" + se.ProjectName + ".SDZ";
                    tw.WriteLine(se.SdzFile);
                    se.RepFile = se.ResultFolderpath + @"\" + se.ProjectName + ".REP";
                    tw.WriteLine(se.RepFile);
                }
                
        

                // Only the first NrLayers entries of AlLayerParams are written. The list must hold
                // at least that many, or the cast or indexer throws and the error text is
                // returned.
                tw.WriteLine(se.NrLayers.ToString());
                tw.WriteLine(se.SimulOption.ToString());
                tw.WriteLine(se.SimulNr.ToString());

                for (int i = 0; i < se.NrLayers; i++)
                {
                    // Each layer line starts with a 1-based layer number. InvariantCulture keeps a
                    // dot as the decimal mark whatever the machine's culture. TwtDev is written as
                    // held in memory, unscaled, unlike in saveDusfile.
                    tw.WriteLine(
                        (i+1).ToString() + " " +
                        Convert.ToString(((LayerparamsEntity)se.AlLayerParams[i]).V0vintOption) + " " +
                       ((LayerparamsEntity)se.AlLayerParams[i]).V0vint.ToString("0.0", CultureInfo.InvariantCulture) + " " +
                       ((LayerparamsEntity)se.AlLayerParams[i]).V0vintDev.ToString("0.0", CultureInfo.InvariantCulture) + " " +
                       ((LayerparamsEntity)se.AlLayerParams[i]).K.ToString("0.0000", CultureInfo.InvariantCulture) + " " +
                       ((LayerparamsEntity)se.AlLayerParams[i]).KDev.ToString("0.0000", CultureInfo.InvariantCulture) + " " +
                       ((LayerparamsEntity)se.AlLayerParams[i]).F.ToString("0.0000", CultureInfo.InvariantCulture) + " " +
                       Convert.ToString(((LayerparamsEntity)se.AlLayerParams[i]).DepV0K) + " " +
                       ((LayerparamsEntity)se.AlLayerParams[i]).TwtDev.ToString("0.0", CultureInfo.InvariantCulture) + " " +
                       Convert.ToString(((LayerparamsEntity)se.AlLayerParams[i]).DepVel));
                }
                tw.Close();
                return null;
            }
            catch (Exception ex)
            {
                return ex.ToString();
            }
        }

        /// <summary>
        /// Writes the inp for velsim interactive simulation and the following lanrolor simulations 
        /// The Basic File is es and is written in ES format (Eindhoven Standard) with all parameters
        /// Parts of these parameters are written in a sub file(inp) to be used by Velsiml.
        /// </summary>
        /// <param name="se"></param>
        /// <param name="inpFilename"></param>
        /// <returns> error output </returns>
        public string saveInpfile_Velsim(ref SimulationEntity se, string inpFilename)
        {
            // Same return and ref contract as saveInpfile.
            try
            {
                // Unlike saveInpfile, no input file names or "a" placeholders are written here,
                // only the count and the index tables. The F list is not used at all.
                TextWriter tw = new StreamWriter(inpFilename);

                tw.WriteLine(se.ProjectName);
                if (se.SimulOption == 1 || se.SimulOption == 2) tw.WriteLine(se.JoinSingleFile);
                else tw.WriteLine(se.JoinInputFile);
                // velsim input file
                int sumV0VNinput = 0;
                int[] V0input = new int[10];    // addresses for V0 input files
                int[] VVNinput = new int[10];   // addresses for VVN input files
                int[] TWTinputdev = new int[10]; // addresses for TWT velocity deviation input files

                // The counter order TWTdev, V0, VVNdev matches saveInpfile, so both files number
                // the same inputs identically.
                for (int i = 0; i < 10; i++)
                {
                    if (((string)se.AlInputFileTWTdev[i]).Length == 0)
                    {
                        TWTinputdev[i] = -1;
                    }
                    else
                    {
                        TWTinputdev[i] = sumV0VNinput;
                        sumV0VNinput++;
                    }
                }

                for (int i = 0; i < 10; i++)
                {
                    if (((string)se.AlInputFileV0[i]).Length == 0)
                    {
                        V0input[i] = -1;
                    }
                    else
                    {
                        V0input[i] = sumV0VNinput;
                        sumV0VNinput++;
                    }
                }

                for (int i = 0; i < 10; i++)
                {
                    if (((string)se.AlInputFileVVNdev[i]).Length == 0)
                    {
                        VVNinput[i] = -1;
                    }
                    else
                    {
                        VVNinput[i] = sumV0VNinput;
                        sumV0VNinput++;
                    }
                }

                string nr = sumV0VNinput.ToString();
                tw.WriteLine(nr);

                for (int i = 0; i < 10; i++)
                {
                    tw.WriteLine(TWTinputdev[i].ToString());
                }
                for (int i = 0; i < 10; i++)
                {
                    tw.WriteLine(V0input[i].ToString());
                }
                for (int i = 0; i < 10; i++)
                {
                    tw.WriteLine(VVNinput[i].ToString());
                }
                // lanrolor output file
                if (se.SimulOption == 1 || se.SimulOption == 2)
                {
                    se.SingleAvzFile = se.ResultFolderpath + @"\" + se.ProjectName + "_SINGLE.AVZ";
                    tw.WriteLine(se.SingleAvzFile);
                    se.SingleSdzFile = se.ResultFolderpath + @"\" + se.ProjectName + "_SINGLE.SDZ";
                    tw.WriteLine(se.SingleSdzFile);
                    se.SingleRepFile = se.ResultFolderpath + @"\" + se.ProjectName + "_SINGLE.REP";
                    tw.WriteLine(se.SingleRepFile);
                }
                else
                {
                    se.AvzFile = se.ResultFolderpath + @"\" + se.ProjectName + ".AVZ";
                    tw.WriteLine(se.AvzFile);
                    se.SdzFile = se.ResultFolderpath + @"\" + se.ProjectName + ".SDZ";
                    tw.WriteLine(se.SdzFile);
                    se.RepFile = se.ResultFolderpath + @"\" + se.ProjectName + ".REP";
                    tw.WriteLine(se.RepFile);
                }
                tw.WriteLine(se.NrLayers.ToString());
                tw.WriteLine(se.SimulOption.ToString());
                tw.WriteLine(se.SimulNr.ToString());

                // Layer lines here carry only six fields: number, V0vintOption, V0vint, V0vintDev,
                // K and TwtDev. KDev, F, DepV0K and DepVel are omitted.
                for (int i = 0; i < se.NrLayers; i++)
                {
                    tw.WriteLine(
                        (i+1).ToString() + " " +
                        Convert.ToString(((LayerparamsEntity)se.AlLayerParams[i]).V0vintOption) + " " +
                       ((LayerparamsEntity)se.AlLayerParams[i]).V0vint.ToString("0.0", CultureInfo.InvariantCulture) + " " +
                       ((LayerparamsEntity)se.AlLayerParams[i]).V0vintDev.ToString("0.0", CultureInfo.InvariantCulture) + " " +
                       ((LayerparamsEntity)se.AlLayerParams[i]).K.ToString("0.0000", CultureInfo.InvariantCulture) + " " +
                       ((LayerparamsEntity)se.AlLayerParams[i]).TwtDev.ToString("0.0", CultureInfo.InvariantCulture)
                       );
                }
                tw.Close();
                return null;
            }
            catch (Exception ex)
            {
                return ex.ToString();
            }
        }

    }
    #endregion

    #region Class PropertiesFile
    /// <summary>
    /// First code that was used for different language
    /// </summary>
    public class PropertiesFile
    {
        /// <summary>
        /// Reads the key=value lines of a properties file, skipping comment lines
        /// </summary>
        /// <param name="propsFilename"></param>
        /// <returns></returns>
        public IDictionary getProps(string propsFilename)
        {
            // Splits on the first '=' only, so a value may itself contain '='. For example, "a =
            // b=c" gives key "a" and value "b=c".
            var propDict = new Dictionary<string, string>();
            foreach (var line in File.ReadAllLines(propsFilename))
            {
                // A line is treated as a comment only when ';', '#' or "'" is its very first
                // character. Leading spaces make it a data line.
                if (!string.IsNullOrEmpty(line) &&
                    !line.StartsWith(";") &&
                    !line.StartsWith("#") &&
                    !line.StartsWith("'") &&
                    line.Contains('='))
                {
                    int index = line.IndexOf('=');
                    string key = line.Substring(0, index).Trim();
                    string value = line.Substring(index + 1).Trim();

                    // Quotes are stripped only when the value both starts and ends with the same
                    // quote character. For example, "\"x y\"" becomes "x y".
                    if ((value.StartsWith("\"") && value.EndsWith("\"")) ||
                        (value.StartsWith("'") && value.EndsWith("'")))
                    {
                        value = value.Substring(1, value.Length - 2);
                    }
                    // Dictionary.Add throws on a repeated key, so a file with a duplicate key
                    // fails as a whole.
                    propDict.Add(key, value);
                }
            }
            return propDict;
        }
    }
    #endregion

    #region Class Dusfile
    /// <summary>
    /// Reads and writes a Dus file
    /// </summary>
    public class DusFile
    {
        /// <summary>
        /// Reused by readDusfile: fields not present in the file keep whatever a previous read left
        /// in this instance.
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
            // The installed culture is cloned so only the decimal separator is changed and the
            // shared culture object is not modified.
            CultureInfo ci = CultureInfo.InstalledUICulture;

            NumberFormatInfo tmpNfi = (NumberFormatInfo)ci.NumberFormat.Clone();
            tmpNfi.NumberDecimalSeparator = ".";
            double res;
            // Tries a dot first, then a comma. For example, "0,1815" fails the first parse and
            // gives 0.1815 on the second.
            bool success = double.TryParse(sd, NumberStyles.Any, (NumberFormatInfo)tmpNfi, out res);
            if (success) return res;
            tmpNfi.NumberDecimalSeparator = ",";
            success = double.TryParse(sd, NumberStyles.Any, (NumberFormatInfo)tmpNfi, out res);
            if (success) return res;
            // -999.25 is returned as a sentinel when neither separator parses. Callers receive it
            // as an ordinary number.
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
            // The extension is tested with Contains, checking .duw before .dus, so a name
            // containing ".duw" anywhere is read as the Windows format.
            if (dusFilename.Contains(".duw"))
            {
                try
                {
                    string line;
                    TextReader textReader = new StreamReader(dusFilename);
                    // read windows duw file

                    line = textReader.ReadLine();
                    if (line != null) se.Version = line;
                    // Accepts any first line containing "3.0", for example "version3.0" as written
                    // by saveDusfile.
                    if (!se.Version.Contains("3.0"))
                    {
                        textReader.Close();
                        se.ErrorMessage = "Windows files only v3.0 supported";
                        return se;
                    }
                    line = textReader.ReadLine();
                    if (line != null) se.ProjectName = line;
                    line = textReader.ReadLine();
                    if (line != null) se.SimulOption = Convert.ToInt32(line);
                    line = textReader.ReadLine();
                    if (line != null) se.NrLayers = Convert.ToInt32(line);
                    line = textReader.ReadLine();
                    if (line != null) se.TopLayerXtrap = Convert.ToInt32(line);
                    line = textReader.ReadLine();
                    if (line != null) se.ResultFolderpath = line;

                    line = textReader.ReadLine();
                    if (line != null) se.InputFileTWT = line;
                    // A TWT line holding '$' is followed by a "$" separator line, as in the .dus
                    // layout, which is skipped here so the 10-line blocks stay aligned.
                    if (line.Contains("$")) line = textReader.ReadLine();
                    ArrayList fromWindows = new ArrayList();
                    // The TWT and V0 blocks add null at end of file, while the F, VVNdev and
                    // TWTdev blocks skip it. Those later lists can then hold fewer than 10
                    // entries.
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
                    for (int i = 0; i < se.NrLayers; i++)
                    {
                        LayerparamsEntity layer = new LayerparamsEntity();
                        line = textReader.ReadLine();
                        // Commas become dots before splitting, so a layer line written with comma
                        // decimals still yields separate fields.
                        line = line.Replace(",", ".");
                        string[] substring = line.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                        layer.V0vintOption = Convert.ToInt32(substring[0]);
                        // V0vint and V0vintDev are stored as whole numbers. Convert.ToInt32 rounds
                        // to the nearest integer, with halves going to the even value, so 2450.5
                        // becomes 2450.
                        layer.V0vint = Convert.ToInt32(parseDoubleString(substring[1]));
                        layer.V0vintDev = Convert.ToInt32(parseDoubleString(substring[2]));
                        layer.K = parseDoubleString(substring[3]);
                        layer.KDev = parseDoubleString(substring[4]);
                        layer.F = parseDoubleString(substring[5]);
                        layer.DepV0K = Convert.ToInt32(substring[6]);
                        // The file holds TwtDev divided by 1000, and it is scaled back here. For
                        // example, 0.0150 in the file becomes 15 in memory, and saveDusfile
                        // divides by 1000 again.
                        layer.TwtDev = parseDoubleString(substring[7]) * 1000;
                        layer.DepVel = Convert.ToInt32(substring[8]);
                        fromWindowsLay.Add(layer);
                    }
                    // The list is padded to 10 entries with default layers so later code can index
                    // any of the 10 layer slots.
                    for (int i = se.NrLayers; i < 10; i++)
                    {
                        LayerparamsEntity layer = new LayerparamsEntity();
                        fromWindowsLay.Add(layer);
                    }
                    se.AlLayerParams = fromWindowsLay;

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
            } else if (dusFilename.Contains(".dus"))
            {

                try
                {
                    string line;
                    char[] separator2 = new char[] { '\n' };
                    TextReader textReader = new StreamReader(dusFilename);
                    // read linux dus file and convert input

                    line = textReader.ReadToEnd();
                    // Splits on '\n' only, matching the '\n' separators written by saveDusfile.
                    string[] substring = line.Split(separator2);
                    se.Version = substring[0];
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

                    // Strips the trailing '$' that saveDusfile appends to InputFileTWT.
                    substring[5] = substring[5].Remove(substring[5].Length - 1);
                    se.InputFileTWT = substring[5];
                    // Index 6 holds the lone "$" line. V0, F, VVNdev and TWTdev then follow in
                    // blocks of 10 at indices 7, 17, 27 and 37, and layer lines start at 47. This
                    // format has no per-slot TWT list.
                    ArrayList fromWindowsV0 = new ArrayList();
                    for (int i = 0; i < 10; i++)
                    {
                        // Split never produces null entries, so the else branch is never taken. A
                        // short file instead throws IndexOutOfRange, and the text is returned in
                        // ErrorMessage.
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

                    // The .dus format stores no result folder, so it is cleared and must be set
                    // before an inp file is written.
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
            // Reached only when neither ".duw" nor ".dus" appears in the name.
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
            if (dusFilename.Contains(".duw"))
            {
                try
                {
                    TextWriter tw = new StreamWriter(dusFilename);
                    // Writes the version line that readDusfile checks with Contains("3.0").
                    tw.WriteLine("version3.0");

                    tw.WriteLine(se.ProjectName);
                    tw.WriteLine(Convert.ToString(se.SimulOption));
                    tw.WriteLine(Convert.ToString(se.NrLayers));
                    tw.WriteLine(Convert.ToString(se.TopLayerXtrap));
                    // ResultFolderpath is written before InputFileTWT, matching the read order. No
                    // "$" line is written, so the reader's skip does not trigger unless
                    // InputFileTWT itself contains '$'.
                    tw.WriteLine(se.ResultFolderpath);
                    tw.WriteLine(se.InputFileTWT);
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

                    // Only NrLayers layer lines are written, and readDusfile pads the rest back to
                    // 10 defaults.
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

                    // Lines are joined with '\n' only, as readDusfile splits on '\n'.
                    string lines = "version2.2" + '\n';
                    lines = lines + se.ProjectName + '\n';
                    lines = lines + Convert.ToString(se.SimulOption) + '\n';
                    lines = lines + Convert.ToString(se.NrLayers) + '\n';
                    lines = lines + Convert.ToString(se.TopLayerXtrap) + '\n';
                    // The '$' after InputFileTWT and the following "$" line are what readDusfile
                    // strips and skips. Removing them shifts every block index the reader uses.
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
                    // The last TWTdev entry gets no '\n'. Each layer line below adds its own
                    // leading '\n', so no blank line appears between the blocks or when NrLayers
                    // is 0.
                    lines = lines + (string)se.AlInputFileTWTdev[9];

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
                    tw.WriteLine(lines + lines2);

                    tw.Close();
                    return null;
                }
                catch (Exception ex)
                {
                    return ex.ToString();
                }
            }
            return "Filename must have extension .dus or .duw";
        }
    }
    #endregion
}
