using System;
using System.IO;
using System.Globalization;

namespace Lanrolor
{
    /// <summary>
    /// contains all functions for managing gmt include file.
    /// </summary>
    public  class RunGMTFile
    {
        /// <summary>
        /// contructor
        /// </summary>
        public RunGMTFile()
        {
        }

        ///<summary>
        /// create Script file to run GMT which will create gridding results .res file.
        /// </summary>
        /// <param name="se">simulation entity</param>
        /// <param name="triangulateexe">exe file of triangulation grid algorithm in GMT.exe</param>
        /// <param name="nearneighborexe">exe file of nearneighbor grid algorithm in GMT.exe</param>
        /// <param name="grd2xyzexe">exe file grd2xyz algorithm in GMT.exe</param>
        /// <param name="surfaceexe">exe file of surface grid algorithm in GMT.exe</param>
        /// <param name="GMTshr">GMT share directory</param>
        /// <param name="GMTbin">GMT bin directory</param>
        /// <returns>null or error message</returns>
        public string saveRunGMTFile(SimulationEntity se, string triangulateexe, string nearneighborexe, string grd2xyzexe, string surfaceexe, string GMTshr, string GMTbin)
        {
            TextWriter resulttw; //declare text writer
            string errormess; //declare error message

            try
            {
                resulttw = new StreamWriter(se.RunGmtFile); //overwrite result file
                resulttw.WriteLine("set GMT_SHAREDIR=" + GMTshr);
                resulttw.WriteLine("set PATH=%PATH%;" + GMTbin);
                // The input is copied to a fixed local name so the gridding commands need no
                // quoting of the original path.
                resulttw.WriteLine("copy \"" + se.GriddingInFile + "\" xyzin.xyz");

                //set triangulate grid
                switch (se.GriddingType)
                {
                    case Constants.GRIDDINGTYPE_TRIANG:
                        // Region and increment are formatted with invariant culture to one decimal
                        // so GMT always gets "." separators; the "=" after -I is passed to GMT as
                        // written.
                        resulttw.WriteLine("\"" + triangulateexe + "\" xyzin.xyz -R" + (se.GridXMin).ToString("0.0", CultureInfo.InvariantCulture) + "/" + (se.GridXMax).ToString("0.0", CultureInfo.InvariantCulture) + "/" + (se.GridYMin).ToString("0.0", CultureInfo.InvariantCulture) + "/" + (se.GridYMax).ToString("0.0", CultureInfo.InvariantCulture) + " -I" + (se.GridInterval).ToString("0.0", CultureInfo.InvariantCulture) + "= -Gtest.grd");
                        break;
                    case Constants.GRIDDINGTYPE_NEARNEIGH:
                        resulttw.WriteLine("\"" + nearneighborexe + "\" xyzin.xyz  -R" + (se.GridXMin).ToString("0.0", CultureInfo.InvariantCulture) + "/" + (se.GridXMax).ToString("0.0", CultureInfo.InvariantCulture) + "/" + (se.GridYMin).ToString("0.0", CultureInfo.InvariantCulture) + "/" + (se.GridYMax).ToString("0.0", CultureInfo.InvariantCulture) + " -I" + (se.GridInterval).ToString("0.0", CultureInfo.InvariantCulture) + "= -Lg -Gtest.grd -S" + (se.GriddingSearchRadius).ToString("0.0", CultureInfo.InvariantCulture) + " -N4/2");
                        break;
                    case Constants.GRIDDINGTYPE_CONTCURV:
                        resulttw.WriteLine("\"" + surfaceexe + "\" xyzin.xyz  -R" + (se.GridXMin).ToString("0.0", CultureInfo.InvariantCulture) + "/" + (se.GridXMax).ToString("0.0", CultureInfo.InvariantCulture) + "/" + (se.GridYMin).ToString("0.0", CultureInfo.InvariantCulture) + "/" + (se.GridYMax).ToString("0.0", CultureInfo.InvariantCulture) + " -I" + (se.GridInterval).ToString("0.0", CultureInfo.InvariantCulture) + "= -Gtest.grd -S" + (se.GriddingSearchRadius).ToString("0.0", CultureInfo.InvariantCulture));
                        break;
                }
                // Converts the grid back to xyz text at the requested output path; the error check
                // after it only covers this last command.
                resulttw.WriteLine("\"" + grd2xyzexe + "\" test.grd > \"" + se.GriddingOutFile + "\"");
                resulttw.WriteLine("IF ERRORLEVEL 1 EXIT 1"); //error control
                resulttw.Close();
                errormess = null;

            }
            catch (Exception ex)
            {
                errormess = ex.ToString();
            }
            return errormess;
        }


    }
}
