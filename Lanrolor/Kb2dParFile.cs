/*
 * Writes a kriging parameter file for an external kb2d run from the map settings on a
 * SimulationEntity: input and output file names, grid geometry, search and kriging options, and a
 * single variogram structure. The map type decides which settings feed the search line, the
 * kriging mean and the variogram values. Errors are not thrown; the returned entity carries the
 * exception text in ErrorMessage, or null on success.
 */
using System;
using System.IO;

using System.Linq;
using System.Globalization;



namespace Lanrolor
{
    public class Kb2dParFile
    {
        public Kb2dParFile()
        {

        }

        /// <summary>
        /// The file name is relative, so the file is written to the process's current working
        /// directory and overwrites any file already there. The same entity instance is returned.
        /// </summary>
        public SimulationEntity saveKb2dParFile(SimulationEntity se)
        {
            try
            {
                TextWriter tw2 = new StreamWriter("kb2d.par"); //File has to be at this place so it cannot be changed

                tw2.WriteLine("START OF PARAMETERS");
                tw2.WriteLine(se.Kb2dControlPointsFile);
                tw2.WriteLine("1   2   3");
                tw2.WriteLine("-1.0e21   1.0e21");
                tw2.WriteLine("0");
                tw2.WriteLine("kb2d.dbg");
                tw2.WriteLine(se.Kb2dOutputFile);
                // The two grid lines give the cell count, the lower-left cell centre and the cell
                // size, first for x and then for y. The same cell size is used on both axes.
                tw2.WriteLine(se.MapNcols + " " + se.MapXllcenter.ToString("0.0", CultureInfo.InvariantCulture) + " " + se.MapCellsize.ToString("0.0", CultureInfo.InvariantCulture));
                tw2.WriteLine(se.MapNrows + " " + se.MapYllcenter.ToString("0.0", CultureInfo.InvariantCulture) + " " + se.MapCellsize.ToString("0.0", CultureInfo.InvariantCulture));
                tw2.WriteLine("1     1"); //dit zit in: input_par
                // MAP_ZDEV_WELL, MAP_ZDEV_WELL2 and MAP_WELL_BULL write 1 1 on this line.
                // MAP_Z_WELL and MAP_RES_KRIG write 1 followed by NrWellLayers.
                if (se.MapType == Constants.MAP_ZDEV_WELL || se.MapType == Constants.MAP_ZDEV_WELL2 || se.MapType == Constants.MAP_WELL_BULL)
                {
                    tw2.WriteLine("1     1");
                }
                else if (se.MapType == Constants.MAP_Z_WELL || se.MapType == Constants.MAP_RES_KRIG)
                {
                    tw2.WriteLine("1     " + se.NrWellLayers);
                }
                // Both branches use the same rule: twice the larger grid dimension times the cell
                // size. For example, 100 columns, 80 rows and cell size 25 give 2*100*25 = 5000.0.
                // Map types matched by neither branch write 0.0.
                double wellresvario_maximumrange = 0;
                if (se.MapType == Constants.MAP_ZDEV_WELL || se.MapType == Constants.MAP_ZDEV_WELL2 || se.MapType == Constants.MAP_WELL_BULL)
                {
                    wellresvario_maximumrange = 2 * Math.Max(se.MapNcols, se.MapNrows) * se.MapCellsize;
                }
                else if (se.MapType == Constants.MAP_Z_WELL || se.MapType == Constants.MAP_RES_KRIG)
                {
                    wellresvario_maximumrange = 2 * Math.Max(se.MapNcols, se.MapNrows) * se.MapCellsize;
                }
                tw2.WriteLine(wellresvario_maximumrange.ToString("0.0", CultureInfo.InvariantCulture));
                // Ordinary kriging writes 1 with a zero mean. Simple kriging writes 0 with
                // Res_mean as the mean for MAP_Z_WELL and MAP_RES_KRIG, and 0.0 as the mean for
                // the other well types.
                if (se.WellResKrigingType == Constants.KRIGINGTYPE_ORDINARY)
                {
                    tw2.WriteLine("1    0.0");
                }
                else if (se.WellResKrigingType == Constants.KRIGINGTYPE_SIMPLE)
                {
                    if (se.MapType == Constants.MAP_Z_WELL || se.MapType == Constants.MAP_RES_KRIG)
                    {
                        tw2.WriteLine("0    " + se.Res_mean.ToString("0.0", CultureInfo.InvariantCulture));
                    }
                    else if (se.MapType == Constants.MAP_ZDEV_WELL || se.MapType == Constants.MAP_ZDEV_WELL2 || se.MapType == Constants.MAP_WELL_BULL)
                    {
                        tw2.WriteLine("0    0.0");
                    }
                }


                //depending on the kind of heterogeneities there are different dependencies in the 
                // Kb2d variothings
                // type = 1, 2 only for layer heterogeneity; type = 3, 4, 5 only for the 2 other heterogeneities
                // still maximum 3 variograms

                double c0 = 0, c1 = 0, range = 0;
                // type starts at 1 and c0, c1 and range start at 0, so a map type matched by no
                // branch below writes model 1 with zero nugget, sill and range.
                int type = 1;

                // For MAP_ZDEV_WELL the nugget, sill and model are fixed and only the range comes
                // from the entity. The other well types take nugget, range and model from the
                // WellResVario settings, with the sill fixed at 0.5 except for MAP_Z_WELL and
                // MAP_RES_KRIG.
                if (se.MapType == Constants.MAP_ZDEV_WELL)
                {
                    c0 = 0.0;  //nugget
                    c1 = 0.5;  // sill
                    range = se.Kb2dRange;  //vario_range
                    type = Constants.VAR_MODEL_SPHER;
                }
                else if (se.MapType == Constants.MAP_ZDEV_WELL2 || se.MapType == Constants.MAP_WELL_BULL)
                {
                    c0 = se.WellResVarioC0;  //nugget
                    c1 = 0.5;  // sill
                    range = se.WellResVarioRange;  //vario_range
                    type = se.WellResVarioModel;  //model
                }
                else if (se.MapType == Constants.MAP_Z_WELL || se.MapType == Constants.MAP_RES_KRIG)
                {
                    c0 = se.WellResVarioC0;  //nugget
                    c1 = se.WellResVarioC1;  // sill
                    range = se.WellResVarioRange;  //vario_range
                    type = se.WellResVarioModel;  //model
                }

                // The nugget line is followed by the structure line: model, sill, a 0.0 field, and
                // the range written twice. For example, model 1, sill 0.5 and range 1500 give 1
                // 0.500 0.0 1500.0 1500.0.
                tw2.WriteLine("1    " + c0.ToString("0.000", CultureInfo.InvariantCulture));
                tw2.WriteLine(type.ToString("0", CultureInfo.InvariantCulture) + "  " + c1.ToString("0.000", CultureInfo.InvariantCulture) + " 0.0 " + range.ToString("0.0", CultureInfo.InvariantCulture) +
                    " " + range.ToString("0.0", CultureInfo.InvariantCulture)); // vario model = 1 = spherical; measure = highest value;

                tw2.Close();

                se.ErrorMessage = null;
                return se;

            }
            catch (Exception e)
            {
                se.ErrorMessage = e.ToString();
                return se;

            }
        }

    }
}
