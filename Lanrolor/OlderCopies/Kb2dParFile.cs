/*
 * Writes a parameter file named kb2d.par in the current working directory, mixing fixed lines with
 * paths, grid size and range taken from the given SimulationEntity. Success or failure is reported
 * through the entity's ErrorMessage, and the same entity is returned.
 */
using System;
using System.Globalization;
using System.IO;

namespace Lanrolor
{
    /// <summary>
    /// Summary description for Kb2dParFile.
    /// </summary>
    public class Kb2dParFile
    {
        // Constructor
        public Kb2dParFile()
        {
        }

        public SimulationEntity saveKb2dParFile(SimulationEntity se)
        {
            // Declare local variables
            TextWriter streamWriter_gen;
            double myScripUnits_gen;

            try
            {
                //Create new text file called "kb2d.par"
                streamWriter_gen = new StreamWriter("kb2d.par");

                //heading text
                streamWriter_gen.WriteLine("START OF PARAMETERS");
                // The control points path goes on the line after the header, and the output path
                // comes after the debug file name.
                streamWriter_gen.WriteLine(se.Kb2dControlPointsFile);
                streamWriter_gen.WriteLine("1   2   3");
                streamWriter_gen.WriteLine("-1.0e21   1.0e21");
                streamWriter_gen.WriteLine("0");
                streamWriter_gen.WriteLine("kb2d.dbg");
                streamWriter_gen.WriteLine(se.Kb2dOutputFile);

                // Origin and cell size are divided by 10 and written with one decimal place using
                // the invariant culture, so a dot is always the separator; for example, an origin
                // of 1250 becomes 125.0.
                streamWriter_gen.WriteLine(Convert.ToString(se.MapNcols) + " " + ((se.MapXllcenter / 10)).ToString("0.0", CultureInfo.InvariantCulture) + " " + ((se.MapCellsize / 10)).ToString("0.0", CultureInfo.InvariantCulture));
                streamWriter_gen.WriteLine(Convert.ToString(se.MapNrows) + " " + ((se.MapYllcenter / 10)).ToString("0.0", CultureInfo.InvariantCulture) + " " + ((se.MapCellsize / 10)).ToString("0.0", CultureInfo.InvariantCulture));

                streamWriter_gen.WriteLine("1     1");
                streamWriter_gen.WriteLine("1     8");
                streamWriter_gen.WriteLine((se.Kb2dRange).ToString("0.0", CultureInfo.InvariantCulture));
                streamWriter_gen.WriteLine("1    1.0");
                streamWriter_gen.WriteLine("1    0.0");

                myScripUnits_gen = 0.0;
                // The guard skips the division when the layer count is zero or negative, leaving
                // 0.000 in the output.
                if (se.NrWellLayers > 0)
                {
                    myScripUnits_gen = 1 / (se.NrWellLayers);
                }

                // The computed value is written with three decimals, followed by the range twice.
                streamWriter_gen.WriteLine("1  " + myScripUnits_gen.ToString("0.000", CultureInfo.InvariantCulture) + " 0.0 " + (se.Kb2dRange).ToString("0.0", CultureInfo.InvariantCulture) + " " + (se.Kb2dRange).ToString("0.0", CultureInfo.InvariantCulture));

                //close kb2d.par
                streamWriter_gen.Close();

                // A null message tells the caller the file was written.
                se.ErrorMessage = null;
            }
            catch (Exception e)
            {
                // The full exception text, including the stack trace, is stored instead of being
                // thrown.
                se.ErrorMessage = e.ToString();
            }

            return se;
        }
    }
}
