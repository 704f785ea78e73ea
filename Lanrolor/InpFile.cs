/*
 * Builds the plain-text input file for a simulation run from a SimulationEntity, one value per
 * line, in a fixed order that the reader of the file must follow line for line. saveInpfile writes
 * the full layout: project name, input join file, five blocks of ten input-file paths, a count,
 * three blocks of ten per-file indices, three result paths, run settings and one line per layer.
 * saveInpfile_Velsim writes a shorter layout without the path blocks and the count. Both methods
 * also set the result-path properties on the entity, and both report failure by returning the
 * exception text instead of throwing.
 */
using System;
using System.IO;
using System.Linq;
using System.Globalization;

namespace Lanrolor
{
    public class InpFile
    {
        public InpFile()
        {

        }

        /// <summary>
        /// Returns null on success or the exception text on any failure, so callers must test the
        /// return value. StreamWriter replaces any existing file at inpFilename. As a side effect
        /// it sets either the Single* or the plain Avz, Sdz and Rep path properties on se, and
        /// later reads of the result files depend on those names.
        /// </summary>
        public string saveInpfile(ref SimulationEntity se, string inpFilename)
        {
            TextWriter tw = null;
            try
            {
                tw = new StreamWriter(inpFilename);

                tw.WriteLine(se.ProjectName);                   
                // The single-point options pick the single-point join file here and the _SINGLE
                // result names further down. Every other option uses the regular join file and
                // result names.
                if (se.SimulOption == Constants.SIM_SINGLE_POINT_TD || se.SimulOption == Constants.SIM_SINGLE_POINT) // 1 == user selection SP
                {                                               // 2 == wizard to DP, and active the SP from the main screen
                    tw.WriteLine(se.JoinSingleFile);
                }
                else
                {
                    tw.WriteLine(se.JoinInputFile);
                }

                // fileindices is one running counter shared by the TWT-deviation, velocity and
                // velocity-deviation blocks. A present file therefore gets a number that is unique
                // across all three, assigned in the order those blocks are written.
                int fileindices = 0;                
                int[] C = new int[10];          // Velocity gridmaps 
                int[] D = new int[10];          // Velocity Deviations 
                int[] T = new int[10];          // TWT Deviations gridmaps

                // Each of the five path blocks always writes exactly ten lines. An empty slot is
                // written as the literal a so that later blocks keep their fixed line positions.
                // Each list needs ten entries, and a null entry throws on .Length, which ends in
                // the catch.
                for (int i = 0; i < 10; i++)
                {

                    if (((string)se.AlInputFileTWT[i]).Length == 0)
                        tw.WriteLine("a");
                    else
                        tw.WriteLine((string)se.AlInputFileTWT[i]);
                }

                // Example: TWT-deviation slots 0 and 3 filled, velocity slot 1 filled and no
                // velocity-deviation files gives T = 0,-1,-1,1,-1,…, C = -1,2,-1,…, D all -1 and a
                // count of 3.
                for (int i = 0; i < 10; i++)
                {
                    if (((string)se.AlInputFileTWTdev[i]).Length == 0)
                    {
                        tw.WriteLine("a");
                        T[i] = -1;
                    }
                    else
                    {
                        tw.WriteLine((string)se.AlInputFileTWTdev[i]);
                        T[i] = fileindices;
                        fileindices++;
                    }
                }

                for (int i = 0; i < 10; i++)
                {
                    if (((string)se.AlInputFileV0[i]).Length == 0)
                    {
                        tw.WriteLine("a");
                        C[i] = -1;
                    }
                    else
                    {
                        tw.WriteLine((string)se.AlInputFileV0[i]);
                        C[i] = fileindices;
                        fileindices++;
                    }
                }

                // The F and TWT blocks get no index, because only the files counted in T, C and D
                // take part in fileindices.
                for (int i = 0; i < 10; i++)
                {
                    if (((string)se.AlInputFileF[i]).Length == 0)
                        tw.WriteLine("a");
                    else
                        tw.WriteLine((string)se.AlInputFileF[i]);
                }

                for (int i = 0; i < 10; i++)
                {
                    if (((string)se.AlInputFileVVNdev[i]).Length == 0)
                    {
                        tw.WriteLine("a");
                        D[i] = -1;
                    }
                    else
                    {
                        tw.WriteLine((string)se.AlInputFileVVNdev[i]);
                        D[i] = fileindices;
                        fileindices++;
                    }
                }

                // The count equals the number of non-empty entries across the TWT-deviation,
                // velocity and velocity-deviation lists. That is the highest index in T, C or D
                // plus one, or 0 when none are set.
                int co = fileindices; 
                tw.WriteLine(co.ToString());

                // The thirty index lines follow in the order T, C, D, which differs from the order
                // the path blocks were written (TWT, TWT deviation, velocity, F, velocity
                // deviation). A value of -1 marks a slot with no file.
                for (int i = 0; i < 10; i++)
                {
                    tw.WriteLine(T[i].ToString());
                }
                for (int i = 0; i < 10; i++)
                {
                    tw.WriteLine(C[i].ToString());
                }
                for (int i = 0; i < 10; i++)
                {
                    tw.WriteLine(D[i].ToString());
                }

                // Result paths are built by plain concatenation with a backslash; for example,
                // folder res and project P give res\P_SINGLE.AVZ. They are stored on se before
                // being written, so later readers use the same names.
                if (se.SimulOption == Constants.SIM_SINGLE_POINT_TD || se.SimulOption == Constants.SIM_SINGLE_POINT) // 1 == user selection SP
                {                                               // 2 == wizard to DP, and active the SP from the main screen
                    se.SingleAvzFile = se.ResultFolderpath + "\\" + se.ProjectName + "_SINGLE.AVZ";
                    tw.WriteLine(se.SingleAvzFile);
                    se.SingleSdzFile = se.ResultFolderpath + "\\" + se.ProjectName + "_SINGLE.SDZ";
                    tw.WriteLine(se.SingleSdzFile);
                    se.SingleRepFile = se.ResultFolderpath + "\\" + se.ProjectName + "_SINGLE.REP";
                    tw.WriteLine(se.SingleRepFile);
                }
                else
                {
                    se.AvzFile = se.ResultFolderpath + "\\" + se.ProjectName + ".AVZ";
                    tw.WriteLine(se.AvzFile);
                    se.SdzFile = se.ResultFolderpath + "\\" + se.ProjectName + ".SDZ";
                    tw.WriteLine(se.SdzFile);
                    se.RepFile = se.ResultFolderpath + "\\" + se.ProjectName + ".REP";
                    tw.WriteLine(se.RepFile);
                }

                // NrLayers is written to the file and also bounds the layer loop, so AlLayerParams
                // must hold at least that many LayerparamsEntity items.
                tw.WriteLine(se.NrLayers.ToString());
                tw.WriteLine(se.SimulOption.ToString());
                tw.WriteLine(se.SimulNr.ToString());
                for (int i = 0; i < se.NrLayers; i++)    // row 0 is niet gebruikt
                {
                    // Each layer line is space-separated: the 1-based layer number, the velocity
                    // option, V0vint and V0vintDev to one decimal, K, KDev and F to four decimals,
                    // DepV0K, TwtDev to one decimal, and DepVel. InvariantCulture makes the
                    // decimal separator a point whatever the machine culture is.
                    tw.WriteLine((i + 1) + " " + Convert.ToString(((LayerparamsEntity)se.AlLayerParams[i]).V0vintOption) + " " + 
                        ((LayerparamsEntity)se.AlLayerParams[i]).V0vint.ToString("0.0", CultureInfo.InvariantCulture) + " " + 
                        ((LayerparamsEntity)se.AlLayerParams[i]).V0vintDev.ToString("0.0", CultureInfo.InvariantCulture) + " " + 
                        ((LayerparamsEntity)se.AlLayerParams[i]).K.ToString("0.0000", CultureInfo.InvariantCulture) + " " + 
                        ((LayerparamsEntity)se.AlLayerParams[i]).KDev.ToString("0.0000", CultureInfo.InvariantCulture) + " " + 
                        ((LayerparamsEntity)se.AlLayerParams[i]).F.ToString("0.0000", CultureInfo.InvariantCulture) + " " + 
                        Convert.ToString(((LayerparamsEntity)se.AlLayerParams[i]).DepV0K) + " " + 
                        ((LayerparamsEntity)se.AlLayerParams[i]).TwtDev.ToString("0.0", CultureInfo.InvariantCulture) + " " + 
                        Convert.ToString(((LayerparamsEntity)se.AlLayerParams[i]).DepVel));
                }

                // Closing flushes the buffered writer; before this the file on disk may be
                // incomplete.
                tw.Close();

                return null;

            }
            catch (Exception e)
            {
                // The writer is closed here too, so the file handle is released when a write or
                // property access fails partway. The partly written file stays on disk.
                if (tw != null) tw.Close();
                return e.ToString();
            }

        }

        /// <summary>
        /// Writes the same header, index blocks, result paths and run settings as saveInpfile, but
        /// no input-path blocks, no count line and a shorter layer line. The return convention is
        /// the same: null on success, the exception text on failure.
        /// </summary>
        public string saveInpfile_Velsim(ref SimulationEntity se, string inpFilename)
        {
            TextWriter tw = null;
            try
            {
                tw = new StreamWriter(inpFilename);

                tw.WriteLine(se.ProjectName);
                if (se.SimulOption == Constants.SIM_SINGLE_POINT_TD || se.SimulOption == Constants.SIM_SINGLE_POINT) // 1 == user selection SP
                {                                               // 2 == wizard to DP, and active the SP from the main screen
                    tw.WriteLine(se.JoinSingleFile);
                }
                else
                {
                    tw.WriteLine(se.JoinInputFile);
                }


                int[] C = new int[10];          // Velocity gridmaps 
                int[] D = new int[10];          // Velocity Deviations 
                int[] T = new int[10];          // TWT Deviations gridmaps

                // The indices are computed exactly as in saveInpfile, so both files number the
                // same slots the same way even though no paths are written here.
                int fileindices = 0;



                for (int i = 0; i < 10; i++)
                {
                    if (((string)se.AlInputFileTWTdev[i]).Length == 0)
                    {
                        T[i] = -1;
                    }
                    else
                    {
                        T[i] = fileindices;
                        fileindices++;
                    }
                }

                for (int i = 0; i < 10; i++)
                {
                    if (((string)se.AlInputFileV0[i]).Length == 0)
                    {
                        C[i] = -1;
                    }
                    else
                    {
                        C[i] = fileindices;
                        fileindices++;
                    }
                }

                for (int i = 0; i < 10; i++)
                {
                    if (((string)se.AlInputFileVVNdev[i]).Length == 0)
                    {
                        D[i] = -1;
                    }
                    else
                    {
                        D[i] = fileindices;
                        fileindices++;
                    }
                }

                // The thirty index lines come directly after the two header lines, so from here on
                // the line positions differ from saveInpfile's layout.
                for (int i = 0; i < 10; i++)
                {
                    tw.WriteLine(T[i].ToString());
                }
                for (int i = 0; i < 10; i++)
                {
                    tw.WriteLine(C[i].ToString());
                }
                for (int i = 0; i < 10; i++)
                {
                    tw.WriteLine(D[i].ToString());
                }

                if (se.SimulOption == Constants.SIM_SINGLE_POINT_TD || se.SimulOption == Constants.SIM_SINGLE_POINT) // 1 == user selection SP
                {                                               // 2 == wizard to DP, and active the SP from the main screen
                    se.SingleAvzFile = se.ResultFolderpath + "\\" + se.ProjectName + "_SINGLE.AVZ";
                    tw.WriteLine(se.SingleAvzFile);
                    se.SingleSdzFile = se.ResultFolderpath + "\\" + se.ProjectName + "_SINGLE.SDZ";
                    tw.WriteLine(se.SingleSdzFile);
                    se.SingleRepFile = se.ResultFolderpath + "\\" + se.ProjectName + "_SINGLE.REP";
                    tw.WriteLine(se.SingleRepFile);
                }
                else
                {
                    se.AvzFile = se.ResultFolderpath + "\\" + se.ProjectName + ".AVZ";
                    tw.WriteLine(se.AvzFile);
                    se.SdzFile = se.ResultFolderpath + "\\" + se.ProjectName + ".SDZ";
                    tw.WriteLine(se.SdzFile);
                    se.RepFile = se.ResultFolderpath + "\\" + se.ProjectName + ".REP";
                    tw.WriteLine(se.RepFile);
                }

                tw.WriteLine(se.NrLayers.ToString());
                tw.WriteLine(se.SimulOption.ToString());
                tw.WriteLine(se.SimulNr.ToString());
                for (int i = 0; i < se.NrLayers; i++)    // row 0 is niet gebruikt
                {
                    // Layer line fields are the 1-based number, velocity option, V0vint,
                    // V0vintDev, K and TwtDev. KDev, F, DepV0K and DepVel are left out.
                    tw.WriteLine((i + 1) + " " + Convert.ToString(((LayerparamsEntity)se.AlLayerParams[i]).V0vintOption) + " " + ((LayerparamsEntity)se.AlLayerParams[i]).V0vint.ToString("0.0", CultureInfo.InvariantCulture) + " " + ((LayerparamsEntity)se.AlLayerParams[i]).V0vintDev.ToString("0.0", CultureInfo.InvariantCulture) + " " + ((LayerparamsEntity)se.AlLayerParams[i]).K.ToString("0.0000", CultureInfo.InvariantCulture) + " " + ((LayerparamsEntity)se.AlLayerParams[i]).TwtDev.ToString("0.0", CultureInfo.InvariantCulture));
                }

                tw.Close();

                return null;

            }
            catch (Exception e)
            {
                if (tw != null) tw.Close();
                return e.ToString();
            }

        }



    }
}
