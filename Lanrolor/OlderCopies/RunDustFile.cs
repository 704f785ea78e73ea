using System;
using System.IO;

namespace Lanrolor
{
    /// <summary>
    /// contains all functions for managing rundust file.
    /// </summary>
    public class RunDustFile
    {
        /// <summary>
        /// constructor 
        /// </summary>
        public RunDustFile()
        {
        }

        /// <summary>
        /// create Script file to run dust which will create single results output file avz and sdz
        /// </summary>
        /// <param name="se">simulation entity</param>
        /// <param name="dustexe">dust executabel filename with path</param>
        /// <param name="inpfile">dust input filename with path</param>
        /// <param name="rundustfile">run dust filename with path</param>
        /// <returns>null or error message</returns>
        public string saveRunDustFile(SimulationEntity se, string dustexe, string inpfile, string rundustfile)
        {
            TextWriter resulttw; //declare text writer
            string errormess; //declare error message

            try
            {
                resulttw = new StreamWriter(rundustfile); //overwrite result file
                // The executable and input paths are quoted so paths with spaces survive cmd
                // parsing; the input file is fed through stdin redirection.
                resulttw.WriteLine("\"" + dustexe + "\" < \"" + inpfile + "\""); //dustexe inpfile
                // Makes the batch script exit with code 1 when the preceding command returns an
                // error level of 1 or higher, so the caller can detect failure.
                resulttw.WriteLine("IF ERRORLEVEL 1 EXIT 1"); //error control
                resulttw.Close();
                errormess = null;

            }
            catch (Exception ex)
            {
                // Any failure is reported as the returned string; null means the script was
                // written.
                errormess = ex.ToString();
            }
            return errormess;
        }


    }
}
