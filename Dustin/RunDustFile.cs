using System;
using System.IO;

using Lanrolor;
namespace Dustin
{
    //===========================================================================================================
    /// <summary>
    /// Schrijf het DUST run-script en geef dit een naam/ pad. Dit script is straks ook in de runklasse gebruikt.
    /// </summary>
    public class RunDustFile
    {
        //===========================================================================================================
        public RunDustFile()
        {
        }
        //===========================================================================================================
        /// <summary>
        /// Sla het run-bestand van de Duststam op, per project een unieke versie van deze file.
        /// Parameter:
        /// se: 			simulatieEntity
        /// dustexe: 		volledige padnaam naar het applicatiebestand
        /// inpfile: 		volledige padnaam naar het propschrift met alle instructies
        /// rundustfile: 	volledige padnaam om dit run-bestand op te slaan.
        /// </summary>
	    public string saveRunDustFile(SimulationEntity se, string dustexe, string inpfile, string rundustfile )
	    {
            try
            {
                // The existing file is overwritten; the writer stays open if WriteLine throws,
                // because Close is only reached on success.
                TextWriter tw = new StreamWriter(rundustfile);
            
                // Writes one line that runs the simulator with the instruction file on standard
                // input; both paths are quoted so spaces in them survive.
                tw.WriteLine("\"" + dustexe + "\" < \"" + inpfile + "\"");

                tw.Close();
                // Null means success; on failure the exception text is returned rather than
                // thrown, so callers must check for a non-null result.
                return null;
            
            }
		    catch ( Exception e )
		    {
                return e.ToString();
		    }
	    }
        //===========================================================================================================
    }
}
