/*
 * Holds the settings of one simulation project in memory. SimulationEntity keeps the project's
 * file paths, run options, map header values, gridding bounds and per-layer input lists, and
 * LayerparamsEntity keeps the numeric options of one layer. Every member is a plain field behind a
 * get/set property, and no value is checked when it is stored. A new SimulationEntity starts with
 * ten empty slots in each per-layer list and ten default layer objects. The copy constructor gives
 * the new entity its own ArrayList instances, but the objects inside them and the map dictionary
 * stay shared with the source.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Lanrolor
{   
	/// <summary>
	/// Every field starts at zero except f, which starts at 1.0, so a fresh layer has no velocity
	/// or deviation settings yet.
	/// </summary>
	public class LayerparamsEntity
	{
		int v0vintOption; 	  //Col D		// VELOCITY ESTIMATION
		int v0vint; 	  // /Col K		// Input of Vint as function of X, Y, T
		int v0vintDev;		//Col R		// Input of Standard Deviation for Vint
		double k;			//Col E		// Input of single K's for each layer
		double kDev;		//Col L		// Input of Standard Deviation for K
		/// <summary>
		/// The only non-zero default in the class; F reads 1.0 until a caller sets it.
		/// </summary>
		double f = 1.0;		//Col G	
		int depV0K;			//Col O
		double twtDev;		//Col N
		int depVel;			//Col P
		
		/// <summary>
		/// Leaves every field at its initializer value; SimulationEntity's constructor creates ten
		/// of these to fill its layer list.
		/// </summary>
		public LayerparamsEntity()
		{	        
        }
		public int V0vintOption {
			get { return v0vintOption; }
			set { v0vintOption = value; }
		}
		public int V0vint {
			get { return v0vint; }
			set { v0vint = value; }
		}
		public int V0vintDev {
			get { return v0vintDev; }
			set { v0vintDev = value; }
		}
		public double K {
			get { return k; }
			set { k = value; }
		}
		public double KDev {
			get { return kDev; }
			set { kDev = value; }
		}
		public double F {
			get { return f; }
			set { f = value; }
		}
		public int DepV0K {
			get { return depV0K; }
			set { depV0K = value; }
		}
		public double TwtDev {
			get { return twtDev; }
			set { twtDev = value; }
		}
		public int DepVel {
			get { return depVel; }
			set { depVel = value; }
		}
	} // end class LayerparamsEntity
	/// <summary>
	/// Field initializers run for both constructors, but the copy constructor then overwrites each
	/// field from se2, so its defaults only matter for the parameterless one.
	/// </summary>
	public class SimulationEntity
	{
		// File version number
		private string version="3.0";
		// File path name
		private string dusFilename = "";
		
		// true if new file
		private bool newFile;
		// true if file was saved
		private bool savedFile = true;
		
		// Project name
		private string projectName = "NewProject";

		// Simulation option
		private int simulOption = Constants.SIM_SINGLE_POINT_TD;
		
		// Number of simulations SimulNr
		private int simulNr = 2000;
		
		// Number of layers NrLayers
		private int nrLayers = 2;
		
		//Interpreted points nrPoints
		private int nrPoints = 1;
		
		// Top Layer Extrapolation Option
		private int topLayerXtrap;
		
		//Grid folder
		private string resultFolderpath="";
		// input TWT
		private string inputFileTWT = "";
		
		// join grids
		private string joinInputFile = "";
		/// <summary>
		/// A fresh entity has no joined grids (false, count 0) and a conditioning option of 1.
		/// </summary>
		private bool gridsJoined = false;
		private int gridsCondOption = 1;
		private string joinSingleFile = "";
		/// <summary>
		/// Both points start as default-constructed XYPointEntity values rather than unset.
		/// </summary>
		private XYPointEntity singleSearch = new XYPointEntity();
		private XYPointEntity singleFound = new XYPointEntity();
		private bool singleSelected = false;
		private bool commandDone = false;
		private int nrJoinedGrids = 0;
		
		// dust file
		private string runDustFile = "";   // dust file to run
		
		/// <summary>
		/// The parameterless constructor replaces these five lists and alLayerParams with lists of
		/// ten entries, and the copy constructor replaces them through the property setters.
		/// </summary>
		private ArrayList alInputFileTWT = new ArrayList();
		private ArrayList alInputFileV0 = new ArrayList();
		private ArrayList alInputFileF = new ArrayList();
		private ArrayList alInputFileVVNdev = new ArrayList();
		private ArrayList alInputFileTWTdev = new ArrayList();
		private bool gridTWTdevinseconds = false;
		
		/// <summary>
		/// Holds LayerparamsEntity objects as untyped elements, so readers must cast each item
		/// back.
		/// </summary>
		private ArrayList alLayerParams = new ArrayList();
		
		// rep file
		private string repFile = "";
		private string avzFile = "";
		private string sdzFile = "";
		
	    // map
		private string mapFile = "";    // dust map.dat file
		private int mapNcols = 0;       // Nr of columns in map file
		private int mapNrows = 0;		// Nr of rows in map file
		private double mapXllcenter = 0;	// X of SW map corner
		private double mapYllcenter = 0;	// Y of SW map corner
		private double mapCellsize = 0;		// cellsize of map 
		
		// map errors section
		private int mapType = Constants.MAP_TWT;
		/// <summary>
		/// Starts at layer 1, and mapType starts at Constants.MAP_TWT (1).
		/// </summary>
		private int mapLayernr = 1;
		/// <summary>
		/// Starts empty; lookups rely on XYPointEntity's Equals and GetHashCode to match points.
		/// </summary>
		private Dictionary<XYPointEntity,double> mapSl = new Dictionary<XYPointEntity,double>();
		
		// gridding
		private double gridXMin;
		/// <summary>
		/// The bounds and interval default to 0.0 and are stored as given, with no check that a
		/// minimum is below its maximum.
		/// </summary>
		private double gridXMax;
		private double gridYMin;
		private double gridYMax;
		private double gridInterval;
		
		/// <summary>
		/// Defaults to 0, which matches none of the GRIDDINGTYPE_* codes (1 to 3) until set.
		/// </summary>
		private int griddingType;
		private double griddingSearchRadius;
		private string griddingInFile = "";
		private string griddingOutFile = "";
		private string runGmtFile = "";
		
        // Single run results
		private string singleRepFile = "";
		private string singleAvzFile = "";
		private string singleSdzFile = "";

        // Qc
		private string wellLayerFile = "";
		private int nrWellLayers = 0;
		
		// kb2d
		private double kb2dRange;
		private string kb2dControlPointsFile = "";
		private bool kb2dGo = false;
		private string kb2dOutputFile = "";
		private string kb2dParFile = "";
		
		private string errorMessage = "";

		/// <summary>
		/// For i = 0 to 9, each of the five file lists gets an empty string and the layer list gets
		/// a new LayerparamsEntity. Indexes 0 to 9 can then be read straight away, even though
		/// nrLayers starts at 2.
		/// </summary>
		public SimulationEntity()
		{
            inputFileTWT = "";
            alInputFileTWT = new ArrayList();
            alInputFileV0 = new ArrayList();
            alInputFileF = new ArrayList();
            alInputFileVVNdev = new ArrayList();
            alInputFileTWTdev = new ArrayList();
            alLayerParams = new ArrayList();
            // The count of ten is fixed here; reading index 10 or above on any of these lists
            // throws ArgumentOutOfRangeException unless a caller has grown the list.
            for (int i = 0; i < 10; i++)
            {
            	alInputFileTWT.Add("");
            	alInputFileV0.Add("");
            	alInputFileF.Add("");
            	alInputFileVVNdev.Add("");
            	alInputFileTWTdev.Add("");
            	// Each slot gets its own object, so editing one layer's values leaves the other
            	// layers unchanged.
            	LayerparamsEntity layerparamsEntity = new LayerparamsEntity();
            	alLayerParams.Add(layerparamsEntity);
            }
        }
		/// <summary>
		/// Value-type and string fields become independent of se2. The six lists are copied through
		/// their setters, and reference fields assigned directly stay shared. A null se2 throws
		/// NullReferenceException at the first read.
		/// </summary>
		public SimulationEntity(SimulationEntity se2)
		{
			version = se2.Version;
			// simulation file variables
			dusFilename = se2.DusFilename;
			
			newFile = se2.NewFile;
			savedFile = se2.SavedFile;
			
			// project name 
			projectName = se2.ProjectName;
			
			// Simulation option
			simulOption = se2.SimulOption;
			
			// Number of simulations
			simulNr = se2.SimulNr;
			
			// Number of layers NrLayers
			nrLayers = se2.NrLayers;
		
			//Interpreted points nrPoints
			nrPoints = se2.NrPoints;
			
			// TopLayer extrapolation
			topLayerXtrap = se2.TopLayerXtrap;
			
			resultFolderpath = se2.ResultFolderpath;
			// input TWT
			inputFileTWT = se2.InputFileTWT;
			
			// join grids
			joinInputFile = se2.JoinInputFile;
			gridsJoined = se2.GridsJoined;
			// Some fields are read from se2's private fields rather than its properties; this is
			// allowed within the same class and gives the same values.
			gridsCondOption = se2.gridsCondOption;
			joinSingleFile = se2.JoinSingleFile;
			// Assigned directly, so whether the copy shares these points with se2 depends on
			// whether XYPointEntity is a class or a struct.
			singleSearch = se2.SingleSearch;
			singleFound = se2.SingleFound;
			singleSelected = se2.SingleSelected;
			commandDone = se2.CommandDone;
			nrJoinedGrids = se2.NrJoinedGrids;
			
			// dust file
			runDustFile = se2.RunDustFile;   // dust file to run
			
			// The property setters wrap each value in a new ArrayList, so the entities hold lists
			// of their own.
			AlInputFileTWT = se2.AlInputFileTWT;
			AlInputFileV0 = se2.AlInputFileV0;
			AlInputFileF = se2.AlInputFileF;
			AlInputFileVVNdev = se2.AlInputFileVVNdev;
			AlInputFileTWTdev = se2.AlInputFileTWTdev;
			gridTWTdevinseconds = se2.GridTWTdevinseconds;
			
			// The LayerparamsEntity objects in the layer list are shared with se2.
			AlLayerParams = se2.AlLayerParams;
			
			// rep file
			repFile = se2.RepFile;
			avzFile = se2.AvzFile;
			sdzFile = se2.SdzFile;
			
		    // map
			mapFile = se2.MapFile;    // dust map.dat file
			mapNcols = se2.MapNcols;       // Nr of columns in map file
			mapNrows = se2.MapNrows;		// Nr of rows in map file
			mapXllcenter = se2.MapXllcenter;	// X of SW map corner
			mapYllcenter = se2.MapYllcenter;	// Y of SW map corner
			mapCellsize = se2.MapCellsize;		// cellsize of map 
			
			// map errors
			mapType = se2.mapType;
			mapLayernr = se2.MapLayernr;
			// The dictionary instance itself is shared, so adding or removing a point through
			// either entity changes what the other one sees.
			mapSl = se2.mapSl;
			
			// gridding
			gridXMin = se2.gridXMin;
			gridXMax = se2.gridXMax;
			gridYMin = se2.gridYMin;
			gridYMax = se2.gridYMax;
			gridInterval = se2.gridInterval;
			
			griddingType = se2.griddingType;
			griddingSearchRadius = se2.griddingSearchRadius;
			griddingInFile = se2.griddingInFile;
			griddingOutFile = se2.griddingOutFile;
			runGmtFile = se2.runGmtFile;
			
			// Single run results
			singleRepFile = se2.SingleRepFile;
			singleAvzFile = se2.SingleAvzFile;
			singleSdzFile = se2.SingleSdzFile;
			
			// qc
			wellLayerFile = se2.WellLayerFile;
			// Copied even though no property reads it here, so the count matches the source.
			nrWellLayers = se2.nrWellLayers;
			
			// kb2d
			kb2dRange = se2.Kb2dRange;
			kb2dControlPointsFile = se2.Kb2dControlPointsFile;
			kb2dGo = se2.Kb2dGo;  // bool
			kb2dOutputFile = se2.Kb2dOutputFile;
			kb2dParFile = se2.Kb2dParFile;
			
			errorMessage = se2.ErrorMessage;
        }
		public string Version {
			get { return version; }
			set { version = value; }
		}
		public string DusFilename {
			get { return dusFilename; }
			set { dusFilename = value; }
		}
		public string ResultFolderpath {
			get { return resultFolderpath; }
			set { resultFolderpath = value; }
		}
		public bool NewFile {
			get { return newFile; }
			set { newFile = value; }
		}
		public bool SavedFile {
			get { return savedFile; }
			set { savedFile = value; }
		}
		public string ProjectName {
			get { return projectName; }
			set { projectName = value; }
		}
		public int SimulOption {
			get { return simulOption; }
			set { simulOption = value; }
		}
		public int SimulNr {
			get { return simulNr; }
			set { simulNr = value; }
		}
		/// <summary>
		/// Not tied to the list sizes; setting it does not add or remove entries in the per-layer
		/// lists.
		/// </summary>
		public int NrLayers {
			get { return nrLayers; }
			set { nrLayers = value; }
		}
		public int NrPoints {
			get { return nrPoints; }
			set { nrPoints = value; }
		}
		public int TopLayerXtrap {
			get { return topLayerXtrap; }
			set { topLayerXtrap = value; }
		}
		public string InputFileTWT {
			get { return inputFileTWT; }
			set { inputFileTWT = value; }
		}
		public string JoinInputFile {
			get { return joinInputFile; }
			set { joinInputFile = value; }
		}
		public bool GridsJoined {
			get { return gridsJoined; }
			set { gridsJoined = value; }
		}
		public int GridsCondOption {
			get { return gridsCondOption; }
			set { gridsCondOption = value; }
		}
		public string JoinSingleFile {
			get { return joinSingleFile; }
			set { joinSingleFile = value; }
		}
		public XYPointEntity SingleSearch {
			get { return singleSearch; }
			set { singleSearch = value; }
		}
		public XYPointEntity SingleFound {
			get { return singleFound; }
			set { singleFound = value; }
		}
		public bool SingleSelected {
			get { return singleSelected; }
			set { singleSelected = value; }
		}
		public bool CommandDone {
			get { return commandDone; }
			set { commandDone = value; }
		}
		public int NrJoinedGrids {
			get { return nrJoinedGrids; }
			set { nrJoinedGrids = value; }
		}
		public string RunDustFile {
			get { return runDustFile; }
			set { runDustFile = value; }
		}
		/// <summary>
		/// The getter returns the live list, so edits made through it change this entity. The
		/// setter stores a shallow copy of value, and a null value throws ArgumentNullException
		/// from the ArrayList constructor.
		/// </summary>
		public ArrayList AlInputFileTWT {
			get { return alInputFileTWT; }
			set { alInputFileTWT = new ArrayList(value); }
		}
		public ArrayList AlInputFileV0 {
			get { return alInputFileV0; }
			set { alInputFileV0 = new ArrayList(value); }
		}
		public ArrayList AlInputFileF {
			get { return alInputFileF; }
			set { alInputFileF = new ArrayList(value); }
		}
		public ArrayList AlInputFileVVNdev {
			get { return alInputFileVVNdev; }
			set { alInputFileVVNdev = new ArrayList(value); }
		}
		public ArrayList AlInputFileTWTdev {
			get { return alInputFileTWTdev; }
			set { alInputFileTWTdev = new ArrayList(value); }
		}
		public bool GridTWTdevinseconds {
			get { return gridTWTdevinseconds; }
			set { gridTWTdevinseconds = value; }
		}
		/// <summary>
		/// Only the list is copied, so the old and new lists refer to the same LayerparamsEntity
		/// objects.
		/// </summary>
		public ArrayList AlLayerParams {
			get { return alLayerParams; }
			set { alLayerParams = new ArrayList(value); }
		}
		public string RepFile {
			get { return repFile; }
			set { repFile = value; }
		}
		public string AvzFile {
			get { return avzFile; }
			set { avzFile = value; }
		}
		public string SdzFile {
			get { return sdzFile; }
			set { sdzFile = value; }
		}
		public string MapFile {
			get { return mapFile; }
			set { mapFile = value; }
		}
		public int MapNcols {
			get { return mapNcols; }
			set { mapNcols = value; }
		}
		public int MapNrows {
			get { return mapNrows; }
			set { mapNrows = value; }
		}
		public double MapXllcenter {
			get { return mapXllcenter; }
			set { mapXllcenter = value; }
		}
		public double MapYllcenter {
			get { return mapYllcenter; }
			set { mapYllcenter = value; }
		}
		public double MapCellsize {
			get { return mapCellsize; }
			set { mapCellsize = value; }
		}
		public int MapType {
			get { return mapType; }
			set { mapType = value; }
		}
		public int MapLayernr {
			get { return mapLayernr; }
			set { mapLayernr = value; }
		}
		/// <summary>
		/// Unlike the list properties, this setter keeps the given dictionary itself without
		/// copying it.
		/// </summary>
		public Dictionary<XYPointEntity,double> MapSl {
			get { return mapSl; }
			set { mapSl = value; }
		}
		public double GridXMin {
			get { return gridXMin; }
			set { gridXMin = value; }
		}
		public double GridXMax {
			get { return gridXMax; }
			set { gridXMax = value; }
		}
		public double GridYMin {
			get { return gridYMin; }
			set { gridYMin = value; }
		}
		public double GridYMax {
			get { return gridYMax; }
			set { gridYMax = value; }
		}
		public double GridInterval {
			get { return gridInterval; }
			set { gridInterval = value; }
		}
		public int GriddingType {
			get { return griddingType; }
			set { griddingType = value; }
		}
		public double GriddingSearchRadius {
			get { return griddingSearchRadius; }
			set { griddingSearchRadius = value; }
		}
	
		public string GriddingInFile {
			get { return griddingInFile; }
			set { griddingInFile = value; }
		}
		public string GriddingOutFile {
			get { return griddingOutFile; }
			set { griddingOutFile = value; }
		}
		public string RunGmtFile {
			get { return runGmtFile; }
			set { runGmtFile = value; }
		}
		public string SingleRepFile {
			get { return singleRepFile; }
			set { singleRepFile = value; }
		}
		public string SingleAvzFile {
			get { return singleAvzFile; }
			set { singleAvzFile = value; }
		}
		public string SingleSdzFile {
			get { return singleSdzFile; }
			set { singleSdzFile = value; }
		}
		public string WellLayerFile {
			get { return wellLayerFile; }
			set { wellLayerFile = value; }
		}
		public string Kb2dControlPointsFile {
			get { return kb2dControlPointsFile; }
			set { kb2dControlPointsFile = value; }
		}
		public string Kb2dOutputFile {
			get { return kb2dOutputFile; }
			set { kb2dOutputFile = value; }
		}
		public string Kb2dParFile {
			get { return kb2dParFile; }
			set { kb2dParFile = value; }
		}
		public double Kb2dRange {
			get { return kb2dRange; }
			set { kb2dRange = value; }
		}
		public bool Kb2dGo {
			get { return kb2dGo; }
			set { kb2dGo = value; }
		}
		public int NrWellLayers {
			get { return nrWellLayers; }
			set { nrWellLayers = value; }
		}
		public string ErrorMessage {
			get { return errorMessage; }
			set { errorMessage = value; }
		}
	} // end class SimulationEntity
}
