/*
 * Writes Windows batch scripts that drive GMT command-line tools to grid scattered xyz points and
 * export the grid back to xyz text. saveRunGMTFile grids one input file, while gc_saveRunGMTFile
 * grids one or two files and combines them with grdmath using an arithmetic operator and either
 * the second grid or a constant. Both write to se.RunGmtFile and take the tool paths from the
 * caller. The scripts work with fixed scratch file names in their current directory. Each method
 * returns null on success or the exception text on failure.
 */
using System;
using System.Globalization;
using System.IO;

namespace Lanrolor
{
	public class RunGMTFile
	{
		public RunGMTFile()
		{
		}

		/// <summary>
		/// Only produces the script; nothing here runs it. Region and interval values are formatted
		/// with the invariant culture and pattern 0.0, so 1234.56 becomes 1234.6 with a dot
		/// separator whatever the machine locale.
		/// </summary>
		public string saveRunGMTFile (SimulationEntity se, 
			string triangulateexe, 
			string nearneighborexe, 
			string grd2xyzexe,
			string surfaceexe,
            string GMTshr, string GMTbin)
		{
			TextWriter fileOut;
			
            try
            {							
				fileOut = 
					new StreamWriter(se.RunGmtFile); 
                fileOut.WriteLine("set GMT_SHAREDIR=" + GMTshr);
                fileOut.WriteLine("set PATH=%PATH%;" + GMTbin);
				fileOut.WriteLine("date /t");
				fileOut.WriteLine("time /t");
				// The input is copied to the fixed name xyzin.xyz so each gridding command below
				// can refer to one known file.
				fileOut.WriteLine("copy \"" + 
					se.GriddingInFile + "\"" + 
					" xyzin.xyz");

				// Only the three listed gridding types write a command; any other value leaves no
				// gridding line in the script. Each variant writes test.grd over
				// -Rxmin/xmax/ymin/ymax with spacing -I, and 2>&1 merges error text into standard
				// output.
				switch (se.GriddingType)
				{
				case Constants.GRIDDINGTYPE_TRIANG:
					// -ENaN gives grid nodes outside the triangulated area the value NaN.
					fileOut.WriteLine("\"" + triangulateexe + 
						"\" xyzin.xyz -ENaN -R" + 
						se.GridXMin.ToString("0.0", CultureInfo.InvariantCulture) + "/" + 
						se.GridXMax.ToString("0.0", CultureInfo.InvariantCulture) + "/" + 
						se.GridYMin.ToString("0.0", CultureInfo.InvariantCulture) + "/" + 
						se.GridYMax.ToString("0.0", CultureInfo.InvariantCulture) + " -I" + 
						se.GridInterval.ToString("0.0", CultureInfo.InvariantCulture) + 
						"= -Gtest.grd" +
						" 2>&1");
							break;
				case Constants.GRIDDINGTYPE_NEARNEIGH:
					// -S passes the search radius, and -N4/2 asks for four sectors around each
					// node with at least two of them holding points before the node gets a value.
					fileOut.WriteLine("\"" + nearneighborexe + 
						"\" xyzin.xyz " + 
						" -R" + 
						se.GridXMin.ToString("0.0", CultureInfo.InvariantCulture) + "/" + 
						se.GridXMax.ToString("0.0", CultureInfo.InvariantCulture) + "/" + 
						se.GridYMin.ToString("0.0", CultureInfo.InvariantCulture) + "/" + 
						se.GridYMax.ToString("0.0", CultureInfo.InvariantCulture) + " -I" + 
						se.GridInterval.ToString("0.0", CultureInfo.InvariantCulture) + 
						"= -Gtest.grd" + " -S" 
						+ se.GriddingSearchRadius.ToString("0.0", CultureInfo.InvariantCulture) + " -N4/2" +
						" 2>&1");
							break;
				case Constants.GRIDDINGTYPE_CONTCURV:
					fileOut.WriteLine("\"" + surfaceexe + 
						"\" xyzin.xyz " + 
						" -R" + 
						se.GridXMin.ToString("0.0", CultureInfo.InvariantCulture) + "/" + 
						se.GridXMax.ToString("0.0", CultureInfo.InvariantCulture) + "/" + 
						se.GridYMin.ToString("0.0", CultureInfo.InvariantCulture) + "/" + 
						se.GridYMax.ToString("0.0", CultureInfo.InvariantCulture) + " -I" + 
						se.GridInterval.ToString("0.0", CultureInfo.InvariantCulture) + 
						"= -Gtest.grd" +
						" 2>&1");
							break;
				}

				// IF ERRORLEVEL 1 is true for any exit code of 1 or higher, so the script stops
				// with code 1 as soon as the previous tool fails.
				fileOut.WriteLine("IF ERRORLEVEL 1 EXIT 1");
				// The export region is shrunk by one interval at the upper x and y bounds: with x
				// from 0 to 1000 and interval 50 the range becomes -R0.0/950.0, so the last column
				// and row of nodes are left out of xyz3.xyz.
				fileOut.WriteLine("\"" + grd2xyzexe + "\" " + 
					"test.grd " + 
					" -R" + 
					se.GridXMin.ToString("0.0", CultureInfo.InvariantCulture) + "/" + 
					(se.GridXMax - se.GridInterval).ToString("0.0", CultureInfo.InvariantCulture) + "/" + 
					se.GridYMin.ToString("0.0", CultureInfo.InvariantCulture) + "/" +
					(se.GridYMax - se.GridInterval).ToString("0.0", CultureInfo.InvariantCulture) + 
					" > xyz3.xyz");

				fileOut.WriteLine("IF ERRORLEVEL 1 EXIT 1");

				// The result is copied to the output path and the scratch xyz3.xyz is then
				// deleted; test.grd and xyzin.xyz stay in the working directory.
				fileOut.WriteLine("copy xyz3.xyz" + " \"" +
					se.GriddingOutFile + "\"");

				fileOut.WriteLine("IF ERRORLEVEL 1 EXIT 1");
				fileOut.WriteLine("del xyz3.xyz");
				fileOut.WriteLine("date /t");
				fileOut.WriteLine("time /t");
				fileOut.Close();
				return null;
			}
			catch (Exception e)
			{ return e.ToString(); }
		}

		/// <summary>
		/// Grids xyz1.xyz to grd1.grd and, when Gc_GridGrid is set, also grids xyz2.xyz to
		/// grd2.grd, before grdmath combines them into grdout.grd. It follows the same return
		/// contract and number formatting as saveRunGMTFile, but its grd2xyz step exports the
		/// grid's full extent.
		/// </summary>
		public string gc_saveRunGMTFile(SimulationEntity se, 
			string grdmathexe,
			string triangulateexe, 
			string nearneighborexe, 
			string surfaceexe,
			string grd2xyzexe,
            string GMTshr, string GMTbin)
		{
			TextWriter fileOut;
			string OperatorString;
			
			try
			{							
				fileOut = 
					new StreamWriter(se.RunGmtFile); 
                fileOut.WriteLine("set GMT_SHAREDIR=" + GMTshr);
                fileOut.WriteLine("set PATH=%PATH%;" + GMTbin);
                fileOut.WriteLine("date /t");
				fileOut.WriteLine("time /t");
				fileOut.WriteLine("copy \"" + se.Gc_File1 + "\"" +
					" xyz1.xyz");
				fileOut.WriteLine("IF ERRORLEVEL 1 EXIT 1");
					
				switch (se.GriddingType)
				{
				case Constants.GRIDDINGTYPE_TRIANG:
					fileOut.WriteLine("\"" + triangulateexe + "\" " +
						"xyz1.xyz " +
						"-ENaN " +
						"-R" + se.GridXMin.ToString("0.0", CultureInfo.InvariantCulture) + "/" + 
						se.GridXMax.ToString("0.0", CultureInfo.InvariantCulture) + "/" + 
						se.GridYMin.ToString("0.0", CultureInfo.InvariantCulture) + "/" + 
						se.GridYMax.ToString("0.0", CultureInfo.InvariantCulture) + " -I" + 
						se.GridInterval.ToString("0.0", CultureInfo.InvariantCulture) + 
						"= -Ggrd1.grd" +
						" 2>&1");
					break;
				case Constants.GRIDDINGTYPE_NEARNEIGH:
					fileOut.WriteLine("\"" + nearneighborexe + "\" " +
						"xyz1.xyz " +
						" -R" + se.GridXMin.ToString("0.0", CultureInfo.InvariantCulture) + "/" + 
						se.GridXMax.ToString("0.0", CultureInfo.InvariantCulture) + "/" + 
						se.GridYMin.ToString("0.0", CultureInfo.InvariantCulture) + "/" + 
						se.GridYMax.ToString("0.0", CultureInfo.InvariantCulture) + " -I" + 
						se.GridInterval.ToString("0.0", CultureInfo.InvariantCulture) + 
						"= -Ggrd1.grd" +
						" -S" + se.GriddingSearchRadius.ToString("0.0", CultureInfo.InvariantCulture) + 
						" -N4/2" +
						" 2>&1");
					break;
				case Constants.GRIDDINGTYPE_CONTCURV:
					fileOut.WriteLine("\"" + surfaceexe + "\" " +
						"xyz1.xyz " +
						" -R" + se.GridXMin.ToString("0.0", CultureInfo.InvariantCulture) + "/" + 
						se.GridXMax.ToString("0.0", CultureInfo.InvariantCulture) + "/" + 
						se.GridYMin.ToString("0.0", CultureInfo.InvariantCulture) + "/" + 
						se.GridYMax.ToString("0.0", CultureInfo.InvariantCulture) + " -I" + 
						se.GridInterval.ToString("0.0", CultureInfo.InvariantCulture) + 
						"= -Ggrd1.grd" +
						" 2>&1");
					break;
				}
	
				fileOut.WriteLine("IF ERRORLEVEL 1 EXIT 1");

				// With Gc_GridGrid set, the second file is gridded with the same type, region and
				// interval as the first, so both grids share the same nodes for the node-by-node
				// operation below.
				if (se.Gc_GridGrid)
				{
					fileOut.WriteLine("copy \"" + se.Gc_File2 + "\"" +
						" xyz2.xyz");
				
					switch (se.GriddingType)
					{
						case Constants.GRIDDINGTYPE_TRIANG:
							fileOut.WriteLine("\"" + triangulateexe + "\" " +
								"xyz2.xyz " +
								"-ENaN " +
								"-R" + se.GridXMin.ToString("0.0", CultureInfo.InvariantCulture) + "/" + 
								se.GridXMax.ToString("0.0", CultureInfo.InvariantCulture) + "/" + 
								se.GridYMin.ToString("0.0", CultureInfo.InvariantCulture) + "/" + 
								se.GridYMax.ToString("0.0", CultureInfo.InvariantCulture) + " -I" + 
								se.GridInterval.ToString("0.0", CultureInfo.InvariantCulture) + 
								"= -Ggrd2.grd" +
								" 2>&1");
							break;
						case Constants.GRIDDINGTYPE_NEARNEIGH:
							fileOut.WriteLine("\"" + nearneighborexe + "\" " +
								"xyz2.xyz " +
								" -R" + se.GridXMin.ToString("0.0", CultureInfo.InvariantCulture) + "/" + 
								se.GridXMax.ToString("0.0", CultureInfo.InvariantCulture) + "/" + 
								se.GridYMin.ToString("0.0", CultureInfo.InvariantCulture) + "/" + 
								se.GridYMax.ToString("0.0", CultureInfo.InvariantCulture) + " -I" + 
								se.GridInterval.ToString("0.0", CultureInfo.InvariantCulture) + 
								"= -Ggrd2.grd" + " -S" +
								se.GriddingSearchRadius.ToString("0.0", CultureInfo.InvariantCulture) + " -N4/2" + 
								" 2>&1");
							break;
						case Constants.GRIDDINGTYPE_CONTCURV:
							fileOut.WriteLine("\"" + surfaceexe + "\" " +
								"xyz2.xyz " +
								" -R" + se.GridXMin.ToString("0.0", CultureInfo.InvariantCulture) + "/" + 
								se.GridXMax.ToString("0.0", CultureInfo.InvariantCulture) + "/" + 
								se.GridYMin.ToString("0.0", CultureInfo.InvariantCulture) + "/" + 
								se.GridYMax.ToString("0.0", CultureInfo.InvariantCulture) + " -I" + 
								se.GridInterval.ToString("0.0", CultureInfo.InvariantCulture) + 
								"= -Ggrd2.grd" +
								" 2>&1");
							break;
					}
	
					fileOut.WriteLine("IF ERRORLEVEL 1 EXIT 1");
				}

				// OperatorString starts as ADD, so a Gc_Operator that matches none of the four
				// constants falls back to addition.
				OperatorString = "ADD";
				switch (se.Gc_Operator)
				{
					case Constants.CONTCALCOPER_ADD:
						OperatorString = "ADD";
						break;
					case Constants.CONTCALCOPER_SUB:
						OperatorString = "SUB";
						break;
					case Constants.CONTCALCOPER_MULT:
						OperatorString = "MUL";
						break;
					case Constants.CONTCALCOPER_DIV:
						OperatorString = "DIV";
						break;
				}

				// grdmath reads its arguments in reverse Polish order: grd1.grd grd2.grd SUB gives
				// grd1 minus grd2, and grd1.grd 2.5 DIV gives grd1 divided by 2.5.
				if (se.Gc_GridGrid)
				{
					fileOut.WriteLine("\"" + grdmathexe + "\" " +
						"grd1.grd " +
						" grd2.grd " +
						OperatorString + 
						" = grdout.grd" + " 2>&1");
				}
				else
				{
					fileOut.WriteLine("\"" + grdmathexe + "\" " +
						"grd1.grd " +
						se.Gc_Constant.ToString(CultureInfo.InvariantCulture) + " " +
						OperatorString + 
						" = grdout.grd" + " 2>&1");
				}
				
				fileOut.WriteLine("IF ERRORLEVEL 1 EXIT 1");
	
				fileOut.WriteLine("\"" + grd2xyzexe + "\" " + 
					"grdout.grd > xyz3.xyz");
				
				fileOut.WriteLine("IF ERRORLEVEL 1 EXIT 1");
				
				fileOut.WriteLine("copy xyz3.xyz" + " \"" +
					se.Gc_FileOut + "\"");
	
				fileOut.WriteLine("IF ERRORLEVEL 1 EXIT 1");
				fileOut.WriteLine("del xyz3.xyz");

				fileOut.WriteLine("date /t");
				fileOut.WriteLine("time /t");
				fileOut.Close();
				return null;
			}
			catch (Exception e)
			{ return e.ToString(); }
		}
	}
}
