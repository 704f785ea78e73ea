/*
 * Keeps all settings of one project in a single mutable object: paths of input, result, log and
 * script files, plus simulation, map, gridding, grid calculator, well, kriging and RWF values.
 * Fields are reached through plain get/set properties that do no checks, so any int code, string
 * or number is stored exactly as given. The default constructor fills the six per-layer path lists
 * and the layer parameter list with 10 entries each. The copy constructor reads values from
 * another instance and assigns them, with lists passing through setters that rebuild them. Int
 * fields such as SimulOption, MapType, GriddingType and Gc_Operator hold the codes defined in
 * Constants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Lanrolor
{
    /// <summary>
    /// Holds the whole project state: simulation, mapping, gridding, well and kriging settings. The
    /// copy constructor shares references rather than making deep copies.
    /// </summary>
    public class SimulationEntity
    {
        #region files

        /// <summary>
        /// Per-layer TWT input file paths. This and the next five lists stay null only until a
        /// constructor runs; both constructors assign them, and the setters cannot store null, so
        /// after construction they are never null.
        /// </summary>
        ArrayList alInputFileTWT = null;
        ArrayList alInputFileV0 = null;
        ArrayList alInputFileF = null;
        /// <summary>
        /// Per-layer paths paired with the V0, F and TWT lists; each entry starts as an empty
        /// string, which is the only marker for a layer with no file chosen.
        /// </summary>
        ArrayList alInputFileVVNdev = null;
        ArrayList alInputFileTWTdev = null;
        /// <summary>
        /// Per-layer names, kept alongside the path lists so that one index refers to the same
        /// layer in all of them.
        /// </summary>
        ArrayList alLayername = null;

        #endregion
        /// <summary>
        /// Default version string of a new project. The copy constructor keeps the source version.
        /// </summary>
        string version = "3.0";
        /// <summary>
        /// Project file path. Empty until set, so an empty value means this entity has no file name
        /// yet.
        /// </summary>
        string vswFilename = "";
		/// <summary>
		/// Set directly by the copy constructor and exposed through DusFilename.
		/// </summary>
		private string dusFilename = "";
        

        string resultFolderpath = "";
        string tempFolderpath = "";

        /// <summary>
        /// A fresh entity starts as not new and already saved, so it counts as unchanged until
        /// something sets these flags.
        /// </summary>
        bool newFile = false;
        bool savedFile = true;


        /// <summary>
        /// Name given to a project before the user names it.
        /// </summary>
        string projectName = "NewProject";

        /// <summary>
        /// Codes follow Constants.SIM_*.
        /// </summary>
        int simulOption = Constants.SIM_SINGLE_POINT_TD; //1=TD MC on single point, 2=max MC single point, 3=TD MC full grid, 4=Full MC full grid
        /// <summary>
        /// Number of simulation runs; 500 unless changed. No lower bound is enforced, so zero or a
        /// negative value is stored as is.
        /// </summary>
        int simulNr = 500; //default number of simulations          
        /// <summary>
        /// Declared layer count. It does not resize the per-layer lists, which always start with 10
        /// entries.
        /// </summary>
        int nrLayers = 2; //initialize with 2 layers
        /// <summary>
        /// Defaults to 1 point, which matches single-point simulation.
        /// </summary>
        int nrPoints = 1;//nr of points in grid
        /// <summary>
        /// Int flag or code with no shown meaning beyond its default of 0; it is copied and exposed
        /// unchanged.
        /// </summary>
        int topLayerXtrap = 0;


        /// <summary>
        /// Reset to empty again in the default constructor, which gives the same value as this
        /// declaration.
        /// </summary>
        string inputFileTWT = ""; //inputfile for simulation lookup

        #region joined joined input file
        bool gridsJoined = false; //have input grids been joined?
		/// <summary>
		/// Command state trio: CommandDone and RunDustFile are copied by the copy constructor,
		/// CommandResponse is not, so a copy starts with an empty response.
		/// </summary>
		private bool commandDone = false;
		private string runDustFile = "";   // dust file to run
		private string commandResponse = "";
        /// <summary>
        /// 1 = input grids, 2 = output grid, 3 = single point, 4 = new grid.
        /// </summary>
        int gridsCondOption = 1; //1=input grids; 2=output grid; 3=on single point; 4=create new grid

        string joinInputFile = "";
        /// <summary>
        /// Path of the joined grid built from one location; paired with SingleSelected and the
        /// search/found points below.
        /// </summary>
        string joinSingleFile = ""; //grid with joined TWT4-V from single location
        #endregion

        #region single selected fields
        /// <summary>
        /// Both points are created up front so neither is ever null by default; the copy
        /// constructor shares the point instances.
        /// </summary>
        XYPointEntity singleSearch = new XYPointEntity(); //search XY for grids
        XYPointEntity singleFound = new XYPointEntity(); //XY found in grids        
        /// <summary>
        /// Shows whether SingleFound holds a chosen point; the points exist from the start, so only
        /// this flag tells a real selection from the defaults.
        /// </summary>
        bool singleSelected = false; //was single point selected from 
        #endregion
        /// <summary>
        /// Count of grids that were joined; stays 0 until set, matching GridsJoined being false.
        /// </summary>
        int nrJoinedGrids = 0;
        
        /// <summary>
        /// Path of the velocity simulation run file, copied as is by the copy constructor.
        /// </summary>
        string runVelsimFile = "";

        #region layer params

        /// <summary>
        /// Unit flag for the TWT deviation grids: true means seconds. It applies to all layers at
        /// once.
        /// </summary>
        bool gridTWTdevinseconds = false;
        /// <summary>
        /// One LayerparamsEntity per layer slot, indexed like the path lists above.
        /// </summary>
        ArrayList alLayerParams = null;

        #endregion

        #region lanrolor calculation

        /// <summary>
        /// Result file paths of the full calculation; the single-point paths are kept apart in the
        /// SingleRepFile group.
        /// </summary>
        string repFile = "";
        string avzFile = "";
        string sdzFile = "";        

        #endregion

        #region mapping params
        /// <summary>
        /// Map file path and its XYZ companion path, stored separately from the grid geometry
        /// below.
        /// </summary>
        string mapFile = "";
        string mapXyzFile = "";
        /// <summary>
        /// Map grid geometry: column and row counts, lower-left cell centre and cell size. All
        /// start at zero, so a zero MapNcols or MapCellsize means no map extent has been set on
        /// this entity.
        /// </summary>
        int mapNcols = 0; //number of columns in map
        int mapNrows = 0; //number of rows in map
        double mapXllcenter = 0;
        double mapYllcenter = 0;
        double mapCellsize = 0;
        /// <summary>
        /// Codes follow Constants.MAP_*, which also defines codes beyond 6.
        /// </summary>
        int mapType = Constants.MAP_TWT; //Map type 1=TWT, 2=TWTDEV, 3=V, 4=VDEV, 5=Depth, 6=DepthDEV
        /// <summary>
        /// Four layer numbers that all start at 1: the requested layer, the simulated layer, and
        /// the layer shown on each of maps A and B.
        /// </summary>
        int mapLayernr = 1; //layernr of requested map (not sim)
        int mapSimLayernr = 1; //layernr of from simulation (single point)
        int mapALayernr = 1; //mapLayernr shown on map A
        int mapBLayernr = 1; //mapLayernr shown on map B
        /// <summary>
        /// The saved layer number is kept separately, so the map view can change after a save
        /// without affecting what has already been written.
        /// </summary>
        int mapASaveLayernr = 1; //mapLayernr in mapA saved to disk (so you can not change the mapvisualisation after saving a layer)
        int mapBSaveLayernr = 1; //mapLayernr in mapB saved to disk
        /// <summary>
        /// Ready flags for the two map panels; both false until a map is prepared in that panel.
        /// </summary>
        bool mapAReady = false; //is there a map prepared in A?
        bool mapBReady = false; //is there a map prepared in B?
        /// <summary>
        /// Keyed by XYPointEntity. Lookups depend on how that type defines equality.
        /// </summary>
        Dictionary<XYPointEntity, double> mapSl = new Dictionary<XYPointEntity, double>();
        #endregion

        #region full sim grid params

        /// <summary>
        /// Extent and value statistics of the full simulation grid. All start at 0, so min equal to
        /// max means they are unset.
        /// </summary>
        double gridXMin = 0;
        double gridXMax = 0;
        double gridYMin = 0;
        double gridYMax = 0;
        double gridVMin = 0;
        double gridVMax = 0;
        double gridVMean = 0;
        /// <summary>
        /// Spacing of the full simulation grid; 0 until set.
        /// </summary>
        double gridInterval = 0;

        #endregion

        #region gridding params
        /// <summary>
        /// 0 means no gridding; the other codes follow Constants.GRIDDINGTYPE_*.
        /// </summary>
        int griddingType = 0; //0=NONE 1=TRIANG 2=NEARNEIGH
        /// <summary>
        /// Search radius used for gridding; 0 until set, with no range check.
        /// </summary>
        double griddingSearchRadius = 0;
        /// <summary>
        /// Input and output paths of a gridding run.
        /// </summary>
        string griddingInFile = "";
        string griddingOutFile = "";
        #endregion

        #region gmt script params
        /// <summary>
        /// GMT script to run, and the log text of its gridding step; the grid calculator keeps its
        /// own log in gmtLog_gc.
        /// </summary>
        string runGmtFile = "";
        string gmtLog_gr = "";
        #endregion

        #region gridcalculator fields
        /// <summary>
        /// Grid calculator inputs: a log, the first and second grid paths and the output path.
        /// </summary>
        string gmtLog_gc = "";
        string gc_File1 = "";
        string gc_File2 = "";
        string gc_FileOut = "";
        /// <summary>
        /// Codes follow Constants.CONTCALCOPER_*, with 0 meaning no operator.
        /// </summary>
        int gc_Operator = 0; //0-none; 1=+; 2=-; 3=*; 4=/;
        /// <summary>
        /// Second operand when Gc_GridGrid is false; 0 by default, so a division with it left unset
        /// divides by zero.
        /// </summary>
        double gc_Constant = 0;
        /// <summary>
        /// True means the second operand is Gc_File2; false means it is Gc_Constant.
        /// </summary>
        bool gc_GridGrid = false; //constant or grid
        #endregion

        #region single point calculation params
        /// <summary>
        /// Result paths of the single-point calculation, separate from RepFile, AvzFile and
        /// SdzFile.
        /// </summary>
        string singleRepFile = "";
        string singleAvzFile = "";
        string singleSdzFile = "";
        #endregion

        #region wellcalc fields
        /// <summary>
        /// Well layer file and TVD marker file paths.
        /// </summary>
        string wellLayerFile = "";
        string wellTvdMarkerFile = "";

        //Varios
        string wellResidualFile = "";
        /// <summary>
        /// Variogram parameters for the well residuals; all three are 0 until set, and Range is not
        /// checked against C0 or C1.
        /// </summary>
        double wellResVarioC0 = 0;
        double wellResVarioC1 = 0;
        double wellResVarioRange = 0;
        /// <summary>
        /// Codes follow Constants.VAR_MODEL_*; 0 means no model chosen.
        /// </summary>
        int wellResVarioModel = 0; // 1=spher;2=exp;3=gauss
        /// <summary>
        /// Kriging type for the residuals; 0 until set. Its inline comment lists four codes, while
        /// Constants defines KRIGINGTYPE_SIMPLE = 1 and KRIGINGTYPE_ORDINARY = 2.
        /// </summary>
        int wellResKrigingType = 0; //1=key;2=ocry;3=sck;4=ock

        //Control points
        string kb2dControlPointsFile = "";
        /// <summary>
        /// Kb2d settings: search range, output path and parameter file path.
        /// </summary>
        double kb2dRange = 0;
        string kb2dOutputFile = "";
        string kb2dParFile = "";

        /// <summary>
        /// Flag for a kb2d run; false by default and copied as is.
        /// </summary>
        bool kb2dGo = false;

        /// <summary>
        /// Number of well layers, kept apart from NrLayers.
        /// </summary>
        int nrWellLayers = 0;
        #endregion
        #region shp field
        /// <summary>
        /// Shapefile paths for the open and mar uses; empty means none chosen.
        /// </summary>
        string shpfilename_open = "";
        string shpfilename_mar = "";
        #endregion

        #region rwf
        /// <summary>
        /// The phase follows Constants.RWF_PHASE_*; 0 means no phase reached yet.
        /// </summary>
        int rwf_phase = 0;
        /// <summary>
        /// A second phase value that is stored and copied on its own; nothing here keeps it equal
        /// to rwf_phase.
        /// </summary>
        int file_rwf_phase = 0;
        /// <summary>
        /// Mean and standard deviation of the residuals; both 0 until set.
        /// </summary>
        double res_mean = 0;
        double res_stdev = 0;
        #endregion

        /// <summary>
        /// Last error text. The copy constructor copies it, so an error set on the source carries
        /// over.
        /// </summary>
        string errorMessage = "";


        /// <summary>
        /// Every per-layer list is pre-filled with 10 entries, so index access works for up to 10
        /// layers without adding items. All the lists must stay the same length.
        /// </summary>
        public SimulationEntity()
        {
            // inputFileTWT is already empty from its declaration, so this assignment keeps that
            // value.
            inputFileTWT = "";
            // Seven new empty lists. Each is filled in the loop below before the constructor
            // returns.
            this.alInputFileTWT = new ArrayList();
            this.alInputFileV0 = new ArrayList();
            this.alInputFileF = new ArrayList();
            this.alInputFileVVNdev = new ArrayList();
            this.alInputFileTWTdev = new ArrayList();
            this.alLayername = new ArrayList();
            this.alLayerParams = new ArrayList();

            // Each pass adds one slot to all seven lists. After 10 passes every list has Count 10
            // with indexes 0 to 9, while NrLayers still says 2.
            for (int i = 0; i < 10; i++)
            {
                this.alInputFileTWT.Add("");
                this.alInputFileV0.Add("");
                this.alInputFileF.Add("");
                this.alInputFileVVNdev.Add("");
                this.alInputFileTWTdev.Add("");
                this.alLayername.Add("");

                // A new LayerparamsEntity for each slot, so within one entity no two slots share a
                // parameter object.
                LayerparamsEntity lpe = new LayerparamsEntity();
                alLayerParams.Add(lpe);
            }
        }

        /// <summary>
        /// The lists go through property setters that wrap them in a new ArrayList, so the lists
        /// themselves are separate. The LayerparamsEntity items, the points and MapSl are the same
        /// objects as in se2, so changing them affects both.
        /// </summary>
        public SimulationEntity(SimulationEntity se2)
        {
            // se2 must not be null; this first read throws NullReferenceException otherwise.
            this.version = se2.Version;

            this.VswFilename = se2.VswFilename;
			// These three are copied by field; CommandResponse is not copied and keeps its empty
			// default.
			dusFilename = se2.DusFilename;
			commandDone = se2.CommandDone;
			runDustFile = se2.RunDustFile;   // dust file to run
            this.NewFile = se2.NewFile;
            this.SavedFile = se2.SavedFile;
            this.ProjectName = se2.ProjectName;
            this.SimulOption = se2.SimulOption;
            this.SimulNr = se2.SimulNr;
            this.NrLayers = se2.NrLayers;
            this.NrPoints = se2.NrPoints;
            this.TopLayerXtrap = se2.TopLayerXtrap;
            
            this.ResultFolderpath = se2.ResultFolderpath;
            this.TempFolderpath = se2.TempFolderpath;

            this.InputFileTWT = se2.InputFileTWT;
            this.JoinInputFile = se2.JoinInputFile;
            this.GridsJoined = se2.GridsJoined;
            // Fields are copied directly here, equal in effect to going through the property.
            this.gridsCondOption = se2.gridsCondOption;
            this.JoinSingleFile = se2.JoinSingleFile;
            this.SingleSearch = se2.SingleSearch;
            this.SingleFound = se2.SingleFound;
            this.SingleSelected = se2.SingleSelected;
            this.NrJoinedGrids = se2.NrJoinedGrids;
            this.RunVelsimFile = se2.RunVelsimFile;
            // Each list setter builds a new ArrayList from se2's list. se2's lists are never null
            // after its own construction, so these calls do not throw.
            this.AlInputFileTWT = se2.AlInputFileTWT;
            this.AlInputFileV0 = se2.AlInputFileV0;
            this.AlInputFileF = se2.AlInputFileF;
            this.AlInputFileVVNdev = se2.AlInputFileVVNdev;
            this.AlInputFileTWTdev = se2.AlInputFileTWTdev;
            this.AlLayername = se2.AlLayername;
            this.GridTWTdevinseconds = se2.GridTWTdevinseconds;
            // New list, same LayerparamsEntity items: editing an item through either entity shows
            // in both, while adding or removing items does not.
            this.AlLayerParams = se2.AlLayerParams;
            // Set by field here; the properties set the same fields with no extra logic, so the
            // result is the same.
            this.repFile = se2.RepFile;
            this.avzFile = se2.AvzFile;
            this.sdzFile = se2.SdzFile;
            this.mapFile = se2.MapFile;
            // Reads se2's private field directly, which C# allows between instances of the same
            // class.
            this.mapXyzFile = se2.mapXyzFile;
            this.mapNcols = se2.MapNcols;
            this.mapNrows = se2.MapNrows;
            this.mapXllcenter = se2.MapXllcenter;
            this.MapYllcenter = se2.MapYllcenter;
            this.MapCellsize = se2.MapCellsize;
            this.MapType = se2.MapType;
            this.MapLayernr = se2.MapLayernr;
            this.MapSimLayernr = se2.MapSimLayernr;
            this.MapALayernr = se2.MapALayernr;
            this.MapBLayernr = se2.MapBLayernr;
            this.MapASaveLayernr = se2.MapASaveLayernr;
            this.MapBSaveLayernr = se2.MapBSaveLayernr;
            this.MapAReady = se2.MapAReady;
            this.MapBReady = se2.MapBReady;
            // MapSl is assigned directly, so both entities share one dictionary.
            this.mapSl = se2.MapSl;
            // Grid extent and statistics are plain doubles, so these copies are independent.
            this.GridXMin = se2.GridXMin;
            this.GridXMax = se2.GridXMax;
            this.GridYMin = se2.GridYMin;
            this.GridYMax = se2.GridYMax;
            this.GridVMin = se2.GridVMin;
            this.GridVMax = se2.GridVMax;
            this.GridVMean = se2.GridVMean;
            this.GridInterval = se2.GridInterval;

            // Gridding, GMT and grid calculator values; both GMT logs are set by field.
            this.GriddingType = se2.GriddingType;
            this.GriddingSearchRadius = se2.GriddingSearchRadius;
            this.GriddingInFile = se2.GriddingInFile;
            this.GriddingOutFile = se2.GriddingOutFile;
            this.RunGmtFile = se2.RunGmtFile;
            this.gmtLog_gr = se2.GmtLog_gr;
            this.gmtLog_gc = se2.GmtLog_gc;
            this.Gc_File1 = se2.Gc_File1;
            this.Gc_File2 = se2.Gc_File2;
            this.Gc_FileOut = se2.Gc_FileOut;
            this.Gc_Constant = se2.Gc_Constant;
            this.Gc_GridGrid = se2.Gc_GridGrid;
            this.Gc_Operator = se2.Gc_Operator;
            this.SingleRepFile = se2.SingleRepFile;
            this.SingleAvzFile = se2.SingleAvzFile;
            this.SingleSdzFile = se2.SingleSdzFile;

            // Well, variogram and kriging values, copied one by one.
            this.WellLayerFile = se2.WellLayerFile;
            this.WellTvdMarkerFile = se2.WellTvdMarkerFile;
            this.WellResidualFile = se2.WellResidualFile;
            this.WellResVarioC0 = se2.WellResVarioC0;
            this.WellResVarioC1 = se2.WellResVarioC1;
            this.WellResVarioRange = se2.WellResVarioRange;
            this.WellResVarioModel = se2.WellResVarioModel;
            this.WellResKrigingType = se2.WellResKrigingType;

            // Kb2d settings and shapefile paths; Kb2dGo is copied as well, so a pending run flag
            // carries over.
            this.NrWellLayers = se2.NrWellLayers;
            this.Kb2dRange = se2.Kb2dRange;
            this.Kb2dControlPointsFile = se2.Kb2dControlPointsFile;
            this.Kb2dGo = se2.Kb2dGo;
            this.Kb2dOutputFile = se2.Kb2dOutputFile;
            this.Kb2dParFile = se2.Kb2dParFile;
            this.Shpfilename_open = se2.Shpfilename_open;
            this.Shpfilename_mar = se2.Shpfilename_mar;

            // Both RWF phase values and the residual statistics are copied as they are.
            this.Rwf_phase = se2.Rwf_phase;
            this.File_rwf_phase = se2.File_rwf_phase;
            this.Res_mean = se2.Res_mean;
            this.Res_stdev = se2.Res_stdev;

            this.ErrorMessage = se2.ErrorMessage;
        }

        public string Version
        {
            get { return version; }
            set { version = value; }
        }
        public string VswFilename
        {
            get { return vswFilename; }
            set { vswFilename = value; }
        }
		public string DusFilename {
			get { return dusFilename; }
			set { dusFilename = value; }
		}
        public string ResultFolderpath
        {
            get { return resultFolderpath; }
            set { resultFolderpath = value; }
        }
        public string TempFolderpath
        {
            get { return tempFolderpath; }
            set { tempFolderpath = value; }
        }
        /// <summary>
        /// Both flags are free to set; nothing here keeps NewFile and SavedFile consistent with
        /// each other.
        /// </summary>
        public bool NewFile
        {
            get { return newFile; }
            set { newFile = value; }
        }
        public bool SavedFile
        {
            get { return savedFile; }
            set { savedFile = value; }
        }
        public string ProjectName
        {
            get { return projectName; }
            set { projectName = value; }
        }
        /// <summary>
        /// Holds a Constants.SIM_* code; values other than 1 to 4 are stored without error.
        /// </summary>
        public int SimulOption
        {
            get { return simulOption; }
            set { simulOption = value; }
        }
        public int SimulNr
        {
            get { return simulNr; }
            set { simulNr = value; }
        }
        /// <summary>
        /// Changing this does not add or remove entries in the per-layer lists.
        /// </summary>
        public int NrLayers
        {
            get { return nrLayers; }
            set { nrLayers = value; }
        }
        public int NrPoints
        {
            get { return nrPoints; }
            set { nrPoints = value; }
        }
        public int TopLayerXtrap
        {
            get { return topLayerXtrap; }
            set { topLayerXtrap = value; }
        }
        public string InputFileTWT
        {
            get { return inputFileTWT; }
            set { inputFileTWT = value; }
        }
        public string JoinInputFile
        {
            get { return joinInputFile; }
            set { joinInputFile = value; }
        }
        public bool GridsJoined
        {
            get { return gridsJoined; }
            set { gridsJoined = value; }
        }
        public int GridsCondOption
        {
            get { return gridsCondOption; }
            set { gridsCondOption = value; }
        }
        public string JoinSingleFile
        {
            get { return joinSingleFile; }
            set { joinSingleFile = value; }
        }
        /// <summary>
        /// The setter accepts null, so after a null is set SingleSearch can be null despite its
        /// default.
        /// </summary>
        public  XYPointEntity SingleSearch
        {
            get { return singleSearch; }
            set { singleSearch = value; }
        }
        public XYPointEntity SingleFound
        {
            get { return singleFound; }
            set { singleFound = value; }
        }
        public bool SingleSelected
        {
            get { return singleSelected; }
            set { singleSelected = value; }
        }
        public int NrJoinedGrids
        {
            get { return nrJoinedGrids; }
            set { nrJoinedGrids = value; }
        }
        public string RunVelsimFile
        {
            get { return runVelsimFile; }
            set { runVelsimFile = value; }
        }
		/// <summary>
		/// CommandDone and RunDustFile are copied by the copy constructor; CommandResponse is not.
		/// </summary>
		public bool CommandDone {
			get { return commandDone; }
			set { commandDone = value; }
		}
		public string RunDustFile {
			get { return runDustFile; }
			set { runDustFile = value; }
		}
		public string CommandResponse {
			get { return commandResponse; }
			set { commandResponse = value; }
		}

        #region movements paths lists
        public ArrayList AlInputFileTWT
        {
            get { return alInputFileTWT; }
            // The setter makes a shallow copy. Later changes to the list the caller passed are not
            // seen here, while the getter hands out the internal list itself. A null value throws.
            set { alInputFileTWT = new ArrayList(value); }
        }
        /// <summary>
        /// Same setter behaviour as AlInputFileTWT: a shallow copy of the given list, with null
        /// throwing.
        /// </summary>
        public ArrayList AlInputFileV0
        {
            get { return alInputFileV0; }
            set { alInputFileV0 = new ArrayList(value); }
        }
        public ArrayList AlInputFileF
        {
            get { return alInputFileF; }
            set { alInputFileF = new ArrayList(value); }
        }
        public ArrayList AlInputFileVVNdev
        {
            get { return alInputFileVVNdev; }
            set { alInputFileVVNdev = new ArrayList(value); }
        }
        public ArrayList AlInputFileTWTdev
        {
            get { return alInputFileTWTdev; }
            set { alInputFileTWTdev = new ArrayList(value); }
        }
        public ArrayList AlLayername
        {
            get { return alLayername; }
            set { alLayername = new ArrayList(value); }
        }
        public bool GridTWTdevinseconds
        {
            get { return gridTWTdevinseconds; }
            set { gridTWTdevinseconds = value; }
        }
        #endregion
        public ArrayList AlLayerParams
        {
            get { return alLayerParams; }
            // Shallow copy: the LayerparamsEntity elements stay shared with the source list.
            set { alLayerParams = new ArrayList(value); }
        }

        public string RepFile
        {
            get { return repFile; }
            set { repFile = value; }
        }
        public string AvzFile
        {
            get { return avzFile; }
            set { avzFile = value; }
        }
        public string SdzFile
        {
            get { return sdzFile; }
            set { sdzFile = value; }
        }
        #region map
        public string MapFile
        {
            get { return mapFile; }
            set { mapFile = value; }
        }
        public string MapXyzFile
        {
            get { return mapXyzFile; }
            set { mapXyzFile = value; }
        }
        public int MapNcols
        {
            get { return mapNcols; }
            set { mapNcols = value; }
        }
        public int MapNrows
        {
            get { return mapNrows; }
            set { mapNrows = value; }
        }
        public double MapXllcenter
        {
            get { return mapXllcenter; }
            set { mapXllcenter = value; }
        }
        public double MapYllcenter
        {
            get { return mapYllcenter; }
            set { mapYllcenter = value; }
        }
        public double MapCellsize
        {
            get { return mapCellsize; }
            set { mapCellsize = value; }
        }
        /// <summary>
        /// Holds a Constants.MAP_* code, from 1 to 12; no check keeps it in that range.
        /// </summary>
        public int MapType
        {
            get { return mapType; }
            set { mapType = value; }
        }
        public int MapLayernr
        {
            get { return mapLayernr; }
            set { mapLayernr = value; }
        }
        public int MapSimLayernr
        {
            get { return mapSimLayernr; }
            set { mapSimLayernr = value; }
        }
        public int MapALayernr
        {
            get { return mapALayernr; }
            set { mapALayernr = value; }
        }
        public int MapBLayernr
        {
            get { return mapBLayernr; }
            set { mapBLayernr = value; }
        }
        public int MapASaveLayernr
        {
            get { return mapASaveLayernr; }
            set { mapASaveLayernr = value; }
        }
        public int MapBSaveLayernr
        {
            get { return mapBSaveLayernr; }
            set { mapBSaveLayernr = value; }
        }
        public bool MapAReady
        {
            get { return mapAReady; }
            set { mapAReady = value; }
        }
        public bool MapBReady
        {
            get { return mapBReady; }
            set { mapBReady = value; }
        }
        /// <summary>
        /// Unlike the list properties, this setter stores the given dictionary itself, and it
        /// accepts null.
        /// </summary>
        public Dictionary<XYPointEntity, double> MapSl
        {
            get { return mapSl; }
            set { mapSl = value; }
        }
        #endregion

        #region full sim grid params
        public double GridXMin
        {
            get { return gridXMin; }
            set { gridXMin = value; }
        }
        public double GridXMax
        {
            get { return gridXMax; }
            set { gridXMax = value; }
        }
        public double GridYMin
        {
            get { return gridYMin; }
            set { gridYMin = value; }
        }
        public double GridYMax
        {
            get { return gridYMax; }
            set { gridYMax = value; }
        }
        public double GridVMin
        {
            get { return gridVMin; }
            set { gridVMin = value; }
        }
        public double GridVMax
        {
            get { return gridVMax; }
            set { gridVMax = value; }
        }
        public double GridVMean
        {
            get { return gridVMean; }
            set { gridVMean = value; }
        }
        public double GridInterval
        {
            get { return gridInterval; }
            set { gridInterval = value; }
        }
        #endregion

        #region gridding
        /// <summary>
        /// 0 means none; 1 to 3 follow Constants.GRIDDINGTYPE_*, and other values are stored
        /// without a check.
        /// </summary>
        public int GriddingType
        {
            get { return griddingType; }
            set { griddingType = value; }
        }

        public double GriddingSearchRadius
        {
            get { return griddingSearchRadius; }
            set { griddingSearchRadius = value; }
        }
        public string GriddingInFile
        {
            get { return griddingInFile; }
            set { griddingInFile = value; }
        }
        public string GriddingOutFile
        {
            get { return griddingOutFile; }
            set { griddingOutFile = value; }
        }
        #endregion

        #region gmt script
        public string RunGmtFile
        {
            get { return runGmtFile; }
            set { runGmtFile = value; }
        }
        public string GmtLog_gr
        {
            get { return gmtLog_gr; }
            set { gmtLog_gr = value; }
        }
        #endregion

        #region gridcalculator
        public string GmtLog_gc
        {
            get { return gmtLog_gc; }
            set { gmtLog_gc = value; }
        }
        public string Gc_File1
        {
            get { return gc_File1; }
            set { gc_File1 = value; }
        }

        public string Gc_File2
        {
            get { return gc_File2; }
            set { gc_File2 = value; }
        }
        public string Gc_FileOut
        {
            get { return gc_FileOut; }
            set { gc_FileOut = value; }
        }
        /// <summary>
        /// Used as the second operand only when Gc_GridGrid is false.
        /// </summary>
        public double Gc_Constant
        {
            get { return gc_Constant; }
            set { gc_Constant = value; }
        }

        /// <summary>
        /// Any int is stored; 0 means no operator, and 1 to 4 follow Constants.CONTCALCOPER_*.
        /// </summary>
        public int Gc_Operator
        {
            get { return gc_Operator; }
            set { gc_Operator = value; }
        }
        public bool Gc_GridGrid
        {
            get { return gc_GridGrid; }
            set { gc_GridGrid = value; }
        }
        #endregion

        #region single point calculation
        public string SingleRepFile
        {
            get { return singleRepFile; }
            set { singleRepFile = value; }
        }
        public string SingleAvzFile
        {
            get { return singleAvzFile; }
            set { singleAvzFile = value; }
        }
        public string SingleSdzFile
        {
            get { return singleSdzFile; }
            set { singleSdzFile = value; }
        }
        #endregion

        #region wellcalc fields
        public string WellLayerFile
        {
            get { return wellLayerFile; }
            set { wellLayerFile = value; }
        }
        public string WellTvdMarkerFile
        {
            get { return wellTvdMarkerFile; }
            set { wellTvdMarkerFile = value; }
        }

        public string WellResidualFile
        {
            get { return wellResidualFile; }
            set { wellResidualFile = value; }
        }

        public double WellResVarioC0
        {
            get { return wellResVarioC0; }
            set { wellResVarioC0 = value; }
        }
        public double WellResVarioC1
        {
            get { return wellResVarioC1; }
            set { wellResVarioC1 = value; }
        }

        public double WellResVarioRange
        {
            get { return wellResVarioRange; }
            set { wellResVarioRange = value; }
        }

        /// <summary>
        /// 0 means no model; 1 to 3 follow Constants.VAR_MODEL_*.
        /// </summary>
        public int WellResVarioModel
        {
            get { return wellResVarioModel; }
            set { wellResVarioModel = value; }
        }

        public int WellResKrigingType
        {
            get { return wellResKrigingType; }
            set { wellResKrigingType = value; }
        }

        public string Kb2dControlPointsFile
        {
            get { return kb2dControlPointsFile; }
            set { kb2dControlPointsFile = value; }
        }
        public string Kb2dOutputFile
        {
            get { return kb2dOutputFile; }
            set { kb2dOutputFile = value; }
        }
        public string Kb2dParFile
        {
            get { return kb2dParFile; }
            set { kb2dParFile = value; }
        }
        public double Kb2dRange
        {
            get { return kb2dRange; }
            set { kb2dRange = value; }
        }

        /// <summary>
        /// Plain flag with no side effects; setting it starts nothing by itself.
        /// </summary>
        public bool Kb2dGo
        {
            get { return kb2dGo; }
            set { kb2dGo = value; }
        }

        public int NrWellLayers
        {
            get { return nrWellLayers; }
            set { nrWellLayers = value; }
        }

        #endregion

        #region shp field
        public string Shpfilename_open
        {
            get { return shpfilename_open; }
            set { shpfilename_open = value; }
        }
        public string Shpfilename_mar
        {
            get { return shpfilename_mar; }
            set { shpfilename_mar = value; }
        }

        #endregion

        #region rwf fields
       
        /// <summary>
        /// Any int is stored; 1 to 5 follow Constants.RWF_PHASE_*, from markers up to the well
        /// average depth map.
        /// </summary>
        public int Rwf_phase
        {
            get { return rwf_phase; }
            set { rwf_phase = value; }
        }

        public int File_rwf_phase
        {
            get { return file_rwf_phase; }
            set { file_rwf_phase = value; }
        }
        public double Res_mean
        {
            get { return res_mean; }
            set { res_mean = value; }
        }
        public double Res_stdev
        {
            get { return res_stdev; }
            set { res_stdev = value; }
        }
        #endregion

        /// <summary>
        /// Overwritten by each set, so only the latest error text is kept.
        /// </summary>
        public string ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value; }
        }

    }
}
