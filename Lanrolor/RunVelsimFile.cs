/*
 * Writes a two-line batch script that feeds inpfile to the velsim executable's standard input and
 * exits with code 1 on failure; returns null or the exception text.
 */
using System;
using System.IO;

namespace Lanrolor
{
	public class RunVelsimFile
	{
		public RunVelsimFile()
		{
		}

		public string saveRunVelsimFile (SimulationEntity se, 
			string velsimexe, 
			string inpfile,	
			string runvelsimfile)
		{
			TextWriter fileOut;
			
			try
			{							
				fileOut = 
					new StreamWriter(runvelsimfile); 
				fileOut.WriteLine("\"" + velsimexe + "\" < \"" +
					inpfile + "\"");

				fileOut.WriteLine("IF ERRORLEVEL 1 EXIT 1");

				fileOut.Close();
				return null;
			}
			catch (Exception e)
			{ return e.ToString(); }
		}
}
	
}
