/*
 * Turns the settings in a SimulationEntity into a line-oriented parameter file, and reads
 * key=value properties files into a dictionary. saveInpfile writes the project name, a join file,
 * fifty input-file slots, a count with three index tables, three result paths, and one line per
 * layer. saveInpfile_Velsim writes the same sequence but leaves out the filename slots and writes
 * fewer layer columns. Both writers store the result paths they build back on the entity, so
 * callers can read them after the call. Both writers report failure by returning exception text,
 * and return null on success.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Globalization;

namespace Lanrolor
{
    #region Class InpFile

    /// <summary>
    /// Holds no fields, so the two writers share nothing between calls; each call opens, fills and
    /// closes its own file.
    /// </summary>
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
            // Declared outside the try so the catch block can close a writer that was opened
            // before the failure.
            TextWriter tw = null;
            try
            {
                tw = new StreamWriter(inpFilename);

                tw.WriteLine(se.ProjectName);
                // The same two-option test later chooses the result file names, so the join file
                // and the outputs always follow the same single-point or full-run choice.
                if (se.SimulOption == Constants.SIM_SINGLE_POINT_TD || se.SimulOption == Constants.SIM_SINGLE_POINT) tw.WriteLine(se.JoinSingleFile);
                else tw.WriteLine(se.JoinInputFile);

                // velsiml input file
                int sumV0VNinput = 0;
                // Each slot gets -1 when its filename is empty, otherwise the next value of
                // sumV0VNinput, which counts across TWTdev, V0 and VVN in that order. Example:
                // TWTdev slots 0 and 3 filled, V0 slot 0, VVN slot 2 gives TWTinputdev
                // [0,-1,-1,1,...], V0input [2,...], VVNinput [-1,-1,3,...] and a count of 4.
                int[] V0input = new int[10];    // addresses for V0 input files
                int[] VVNinput = new int[10];   // addresses for VVN input files
                int[] TWTinputdev = new int[10]; // addresses for TWT velocity deviation input files

                for (int i = 0; i < 10; i++)
                {
                    // An empty name becomes "a" so each list still fills exactly ten lines and
                    // every later line keeps its position. A null entry makes .Length throw, and
                    // the catch returns that as error text.
                    if (((string)se.AlInputFileTWT[i]).Length == 0) tw.WriteLine("a");
                    else tw.WriteLine((string)se.AlInputFileTWT[i]);
                }

                // Only the TWT deviation, V0 and VVN lists are numbered; the plain TWT list above
                // and the F list below are written but get no index.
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
                // Total of filled numbered slots, from 0 to 30, written before the tables so it
                // precedes the indexes it describes.
                string nr = sumV0VNinput.ToString();
                tw.WriteLine(nr);

                // The tables go out in the same order the numbers were assigned: TWT deviation,
                // then V0, then VVN.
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
                if (se.SimulOption == Constants.SIM_SINGLE_POINT_TD || se.SimulOption == Constants.SIM_SINGLE_POINT)
                {
                    // Single-point runs get a _SINGLE suffix, so their AVZ, SDZ and REP files have
                    // different names from a full run of the same project. Paths are joined with a
                    // backslash, so a folder path that already ends in one gives a doubled
                    // separator.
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
                
        

                // The layer loop indexes AlLayerParams up to NrLayers, so that list needs at least
                // NrLayers LayerparamsEntity items or the cast or index throws.
                tw.WriteLine(se.NrLayers.ToString());
                tw.WriteLine(se.SimulOption.ToString());
                tw.WriteLine(se.SimulNr.ToString());

                for (int i = 0; i < se.NrLayers; i++)
                {
                    // Each line is the 1-based layer number followed by nine space-separated
                    // fields. Invariant culture keeps '.' as the decimal mark on any system
                    // locale; for example V0vint 1800 gives "1800.0" and K 0.6 gives "0.6000".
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
                // Closing flushes the buffered text to disk; the null return is how callers tell
                // success from failure.
                tw.Close();
                return null;
            }
            catch (Exception ex)
            {
                // The file is closed but not deleted, so after an error it may hold only the lines
                // written before the exception.
                if (tw != null) tw.Close();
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
            // Follows saveInpfile step by step; only what is written differs.
            TextWriter tw = null;
            try
            {
                tw = new StreamWriter(inpFilename);

                tw.WriteLine(se.ProjectName);
                if (se.SimulOption == Constants.SIM_SINGLE_POINT_TD || se.SimulOption == Constants.SIM_SINGLE_POINT) tw.WriteLine(se.JoinSingleFile);
                else tw.WriteLine(se.JoinInputFile);
                // velsim input file
                int sumV0VNinput = 0;
                int[] V0input = new int[10];    // addresses for V0 input files
                int[] VVNinput = new int[10];   // addresses for VVN input files
                int[] TWTinputdev = new int[10]; // addresses for TWT velocity deviation input files

                // The numbering runs as in saveInpfile, but no filename lines are written, so the
                // count comes right after the join file line.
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

                // Callers reading this file find the count on the third line, whereas saveInpfile
                // puts fifty filename lines before it.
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
                if (se.SimulOption == Constants.SIM_SINGLE_POINT_TD || se.SimulOption == Constants.SIM_SINGLE_POINT)
                {
                    // Same path rules as saveInpfile; these values also overwrite whatever paths
                    // the entity held before.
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

                for (int i = 0; i < se.NrLayers; i++)
                {
                    // Only five fields follow the layer number here: option, V0vint, V0vintDev, K
                    // and TwtDev; the F, dependency and K deviation values are left out.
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
                // As in saveInpfile, a partly written file stays on disk and the full exception
                // text goes back to the caller.
                if (tw != null) tw.Close();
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
            // Add throws on a repeated key, and unlike the InpFile writers this method does not
            // catch, so a duplicate key or an unreadable file reaches the caller as an exception.
            var propDict = new Dictionary<string, string>();
            // Reads the whole file at once, so a missing file throws before any entry is parsed.
            foreach (var line in File.ReadAllLines(propsFilename))
            {
                // The comment markers are checked only at the first character, so an indented
                // comment containing '=' is still parsed as an entry; lines without '=' are
                // skipped.
                if (!string.IsNullOrEmpty(line) &&
                    !line.StartsWith(";") &&
                    !line.StartsWith("#") &&
                    !line.StartsWith("'") &&
                    line.Contains('='))
                {
                    // Splitting at the first '=' lets values contain further '=' characters, e.g.
                    // "url=a=b" gives key "url" and value "a=b".
                    int index = line.IndexOf('=');
                    string key = line.Substring(0, index).Trim();
                    string value = line.Substring(index + 1).Trim();

                    // One matching pair of outer quotes is removed after trimming, so name = "x y"
                    // yields x y with its inner space kept.
                    if ((value.StartsWith("\"") && value.EndsWith("\"")) ||
                        (value.StartsWith("'") && value.EndsWith("'")))
                    {
                        value = value.Substring(1, value.Length - 2);
                    }
                    propDict.Add(key, value);
                }
            }
            // The typed dictionary is returned as a non-generic IDictionary, so callers cast keys
            // and values back to string.
            return propDict;
        }
    }
    #endregion
}
