/*
 * Reads and writes the line-based .vsw project file that fills a SimulationEntity. The layout is a
 * header of seven single-value lines, five blocks of ten input-file names, one
 * whitespace-separated parameter line per layer, and then the layer names. readVswfile fills this
 * instance's own Se entity and reports problems through its ErrorMessage. saveVswfile writes a
 * given entity and returns null or an error string. parseDoubleString serves the reader for
 * numbers that may use either decimal separator.
 */
using System;
using System.IO;
using System.Collections;
using System.Globalization;

namespace Lanrolor
{	
	public class VswFile
	{		
		/// <summary>
		/// readVswfile and the Se property share this object: each read writes into it and returns
		/// it, so fields a later read does not set, such as AlLayername for files not marked
		/// version1.2, keep their earlier values.
		/// </summary>
		SimulationEntity se = new SimulationEntity();

		public VswFile()
		{}
		public SimulationEntity Se
		{
			get
			{
				return se;
			}
			set
			{
				se = value;
			}
		}

		/// <summary>
		/// The separators are set on a clone of the installed UI culture's number format, so that
		/// culture's other symbols still apply. When neither pass succeeds, the fixed value -999.25
		/// is returned instead of throwing.
		/// </summary>
		public double parseDoubleString(string sd)
		{
			// Try to parse the double string with "." as decimal separator first
			// if that fails try again with ","
			CultureInfo ic = CultureInfo.InstalledUICulture;			
			NumberFormatInfo ni = (NumberFormatInfo) 
				ic.NumberFormat.Clone();
			ni.NumberDecimalSeparator = ".";

			double result;
			bool succeeded = double.TryParse(sd, 
				NumberStyles.Any, 
				ni, 
				out result);

			if (succeeded)
			{ return result; }			

			ni.NumberDecimalSeparator = ",";
			succeeded = double.TryParse(sd, 
				NumberStyles.Any, 
				ni, 
				out result);

			if (succeeded)
			{ return result; }

			return -999.25;
		}

		/// <summary>
		/// The check only needs .vsw somewhere in the path, so b.vsw.txt also passes. The shared
		/// entity is returned in every case, including partly filled when reading throws midway.
		/// </summary>
		public SimulationEntity readVswfile (string vswFilename)
		{
			if (vswFilename.Contains (".vsw"))
			{
				TextReader fileIn = null;
				try
				{
					// returns SimulationEntity with ErrorMessage == null if no problems
					// occured during this procedure; if problems occured there will
					// be a message in ErrorMessage

					string zeile;
				
				
					zeile = null;
					fileIn = 
						new StreamReader(vswFilename);

					zeile = fileIn.ReadLine();
					if (zeile != null)
						se.Version = zeile;				

					// name of project
					zeile = fileIn.ReadLine();
					if (zeile != null)
						se.ProjectName = zeile;
					// simulation option
					zeile = fileIn.ReadLine();
					// SimulOption, NrLayers and TopLayerXtrap must be integer text; other text
					// throws a FormatException whose text ends up in ErrorMessage.
					if (zeile != null)
						se.SimulOption = Convert.ToInt32(zeile);
					// number of layers
					zeile = fileIn.ReadLine();
					if (zeile != null)
						se.NrLayers = Convert.ToInt32(zeile);
					// extrapolation of first layer
					zeile = fileIn.ReadLine();
					if (zeile != null)
						se.TopLayerXtrap = Convert.ToInt32(zeile);
					//ResultFolderpath
					zeile = fileIn.ReadLine();
					if (zeile != null)
						se.ResultFolderpath = zeile;
					//Input TWT filename
					zeile = fileIn.ReadLine();
					if (zeile != null)
						se.InputFileTWT = zeile;
					// if previous line contains "$" in the name,
					// this will be a new readline call
					if (zeile.Contains("$"))
					{	zeile = fileIn.ReadLine(); }

					// for the next 10 rows do a readline
					ArrayList alInputFileTWT = new ArrayList();
					// The TWT and V0 blocks always hold ten entries, with null for lines past the
					// end of the file, whereas the F, VVNdev and TWTdev blocks below skip nulls
					// and may come out shorter.
					for (int i = 0; i < 10; i++)
					{
						zeile = fileIn.ReadLine();
						alInputFileTWT.Add(zeile);
					}
					se.AlInputFileTWT = alInputFileTWT;
					// repeat this for V0 and 
					ArrayList alInputFileV0 = new ArrayList();
					for (int i = 0; i < 10; i++)
					{
						zeile = fileIn.ReadLine();
						alInputFileV0.Add(zeile);
					}
					se.AlInputFileV0 = alInputFileV0;
					// F
					ArrayList alInputFileF = new ArrayList();
					for (int i = 0; i < 10; i++)
					{
						zeile = fileIn.ReadLine();
						if (zeile != null)
						{ alInputFileF.Add(zeile); }
					}
					se.AlInputFileF = alInputFileF;
					// velsim keeps track of 5 types of input files
					// 1. TWT
					// 2. V0
					// 3. F
					// 4. Integrated velocity
					//    with additional dependencies
					// 5. Time thickness between time horizons
					//    with additional dependencies
					ArrayList alInputFileVVNdev = new ArrayList();
					for (int i = 0; i < 10; i++)
					{
						zeile = fileIn.ReadLine();
						if (zeile != null)
						{ alInputFileVVNdev.Add(zeile); }
					}
					se.AlInputFileVVNdev = alInputFileVVNdev;

					ArrayList alInputFileTWTdev = new ArrayList();
					for (int i = 0; i < 10; i++)
					{
						zeile = fileIn.ReadLine();
						if (zeile != null)
						{ alInputFileTWTdev.Add(zeile); }
					}
					se.AlInputFileTWTdev = alInputFileTWTdev;

					ArrayList alLayerParams = new ArrayList();
					// Layer lines are split on spaces and tabs with empty entries dropped, so runs
					// of whitespace count as one separator.
					char[] charsep = new char[] { ' ', '\t' };
					// readLayerParams
					for (int i = 0; i < se.NrLayers; i++)
					{
						LayerparamsEntity lpe = new LayerparamsEntity();

						zeile = fileIn.ReadLine();
						// Commas become dots before parsing, so 0,25 is read as 0.25 on the first
						// parseDoubleString pass; a line with fewer than nine fields throws an
						// IndexOutOfRangeException.
						zeile = zeile.Replace(",", ".");
						string[] vszeile = zeile.Split(charsep, 
							StringSplitOptions.RemoveEmptyEntries);

						lpe.V0vintOption = Convert.ToInt32(vszeile[0]);
						// V0vint and V0vintDev are parsed as doubles and then rounded to whole
						// numbers, for example 2000.6 becomes 2001.
						lpe.V0vint = Convert.ToInt32(parseDoubleString(vszeile[1]));
						lpe.V0vintDev = Convert.ToInt32(parseDoubleString(vszeile[2]));
						lpe.K = parseDoubleString(vszeile[3]);
						lpe.KDev = parseDoubleString(vszeile[4]);
						lpe.F = parseDoubleString(vszeile[5]);
						lpe.DepV0K = Convert.ToInt32(vszeile[6]);
						// TwtDev is held scaled by 1000, so a file value of 0.0150 becomes 15;
						// saveVswfile divides by 1000 when writing it back.
						lpe.TwtDev = (parseDoubleString(vszeile[7])*1000.0);
						lpe.DepVel = Convert.ToInt32(vszeile[8]);

						alLayerParams.Add(lpe);

					}
					// Padding with default LayerparamsEntity objects gives AlLayerParams ten
					// entries when NrLayers is ten or fewer.
					for (int i = se.NrLayers; i < 10; i++)
					{
						LayerparamsEntity lpe = new LayerparamsEntity();
						alLayerParams.Add(lpe);
					}
					se.AlLayerParams = alLayerParams;
					if (se.Version.Equals("version1.2"))
					{
						// read layername which was introduced with 
						// version 1.2
						ArrayList alLayername = new ArrayList();

						// Up to ten name lines are read and end-of-file nulls are dropped, so a
						// file holding only NrLayers names yields a list of that length.
						for (int i = 0; i < 10; i++)
						{
							zeile = fileIn.ReadLine();
							if (zeile != null)
							{ alLayername.Add(zeile); }						
						}
						se.AlLayername = alLayername;
					}
	
					fileIn.Close();
					fileIn = null;
					se.ErrorMessage = null;

					return se;
				}
				catch (Exception e)
				{ if (fileIn != null) fileIn.Close(); se.ErrorMessage = e.ToString(); return se; }
			}
			else
			{
				se.ErrorMessage = "Input file must have extension vsw";
				return se; 
			}
		}

		/// <summary>
		/// The .vsw check matches anywhere in the path, as in readVswfile. Any error is returned as
		/// exception text, such as a block list with fewer than ten entries or fewer than NrLayers
		/// layer entries or names.
		/// </summary>
		public string saveVswfile (SimulationEntity se, string vswFilename)
		{
			//se should be and look like a valid SimulationEntity
			
			if (vswFilename.Contains (".vsw"))
			{
			TextWriter fileOut = null;
			
			try
				{							
					fileOut =
						new StreamWriter(vswFilename);

					// always save in version1.2
					// the old version1.1 will no longer be supported
					fileOut.WriteLine("version1.2");
					fileOut.WriteLine(se.ProjectName);
					fileOut.WriteLine(Convert.ToString (se.SimulOption));
					fileOut.WriteLine(Convert.ToString (se.NrLayers));
					fileOut.WriteLine(Convert.ToString (se.TopLayerXtrap));
					fileOut.WriteLine(se.ResultFolderpath);
					fileOut.WriteLine(se.InputFileTWT);
		
					for (int i = 0; i < 10; i++)
					{
						fileOut.WriteLine((string) se.AlInputFileTWT[i]);
					}
					for (int i = 0; i < 10; i++)
					{
						fileOut.WriteLine((string)se.AlInputFileV0[i]);
					}
					for (int i = 0; i < 10; i++)
					{
						fileOut.WriteLine((string)se.AlInputFileF[i]);
					}
					for (int i = 0; i < 10; i++)
					{
						fileOut.WriteLine((string)se.AlInputFileVVNdev[i]);
					}
					for (int i = 0; i < 10; i++)
					{
						fileOut.WriteLine((string)se.AlInputFileTWTdev[i]);
					}
					for (int i = 0; i < se.NrLayers; i++)
					{
						// Each layer line holds nine space-separated fields in the order
						// readVswfile parses them, with invariant-culture dots: V0vint 2001 is
						// written as 2001.0 and K 0.25 as 0.2500.
						fileOut.WriteLine(
							Convert.ToString(
							((LayerparamsEntity) se.AlLayerParams[i]).
							V0vintOption) + " " +
							((LayerparamsEntity) se.AlLayerParams[i]).
							V0vint.ToString("0.0", CultureInfo.InvariantCulture) + " " +
							((LayerparamsEntity) se.AlLayerParams[i]).
							V0vintDev.ToString("0.0", CultureInfo.InvariantCulture)+ " " +
							((LayerparamsEntity) se.AlLayerParams[i]).
							K.ToString("0.0000", CultureInfo.InvariantCulture) + " " +
							((LayerparamsEntity) se.AlLayerParams[i]).
							KDev.ToString("0.0000", CultureInfo.InvariantCulture) + " " +
							((LayerparamsEntity) se.AlLayerParams[i]).
							F.ToString("0.0000", CultureInfo.InvariantCulture) + " " +
							Convert.ToString(
							((LayerparamsEntity) se.AlLayerParams[i]).
							DepV0K) + " " +
							(((LayerparamsEntity) se.AlLayerParams[i]).
							TwtDev/1000.0).ToString("0.0000", CultureInfo.InvariantCulture) + " " +
							Convert.ToString(
							((LayerparamsEntity) se.AlLayerParams[i]).
							DepVel));
					}

					// Only NrLayers names are written, while the reader accepts up to ten.
					for (int i = 0; i < se.NrLayers; i++)
					{
						fileOut.WriteLine(
							(string)se.AlLayername[i]);
					}

					fileOut.Close();
					
					return null;
				}
				catch (Exception e)
				{ if (fileOut != null) fileOut.Close(); return e.ToString(); }
			}
			else
			{ return "Filename must have extension .vsw"; }

		}

	}
}
