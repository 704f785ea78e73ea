/*
 * Gathers named integer codes and fixed strings used across the program: simulation, map, gridding
 * and color choices, table column indexes, velocity labels and button captions. Every member is a
 * compile-time const, so its value is copied into each use when that code is compiled.
 */
namespace Lanrolor
{
	public class Constants
	{
		// props file
		public const string PROPSFILE = "lanrolor.props";
		
		// gridding types
		public const int GRID_EQ = 1;
		/// <summary>
		/// GRID_* and GRIDDINGTYPE_* both use codes 1 to 3, so a stored int alone does not show
		/// which set it belongs to.
		/// </summary>
		public const int GRID_UNEQCOMREF = 2;
		public const int GRID_UNEQNNQUICK = 3;
				
		/// <summary>
		/// A symmetric range of ±30000.0, while MAP_NODATA is kept as a string rather than a
		/// number.
		/// </summary>
		public const double MAP_MAX = 30000.0;
		public const double MAP_MIN = -30000.0;
		public const string MAP_NODATA = "99999";
		
		// Simulation options
		public const int SIM_SINGLE_POINT_TD = 1;
		/// <summary>
		/// Codes run from 1 to 5; SimulationEntity starts with SIM_SINGLE_POINT_TD.
		/// </summary>
		public const int SIM_SINGLE_POINT = 2;
		public const int SIM_FULL_TD = 3;		
		public const int SIM_3POINTS = 4;
		public const int SIM_FULL = 5;
		
		// Map options
		public const int MAP_TWT = 1;
		/// <summary>
		/// Codes run from 1 to 7; SimulationEntity's mapType starts with MAP_TWT.
		/// </summary>
		public const int MAP_TWTDEV = 2;
		public const int MAP_V = 3;
		public const int MAP_VDEV = 4;
		public const int MAP_Z = 5;
		public const int MAP_ZDEV = 6;
		public const int MAP_ZDEV_WELL = 7;
		
		// gridding types
		public const int GRIDDINGTYPE_TRIANG = 1;  		// Triangulation
		public const int GRIDDINGTYPE_NEARNEIGH = 2;	// Near Neigbour Quick
		public const int GRIDDINGTYPE_CONTCURV = 3;		// Continous Curvature Splines
		
		// GMT grid color choices
		public const int COLOR_RAINBOW = 1;
		public const int COLOR_SUMMERMOUNTAINS = 2;
		public const int COLOR_DEADSEA = 3;
		public const int COLOR_DESERT = 4;
		public const int COLOR_FALLLEAVES = 5;
		public const int COLOR_GLACIERS = 6;
		public const int COLOR_VALLEYFIRES = 7;
		
		// Velocity settings
		public const string VEL_SELECT = "Select V type";
		public const string VEL_VINT = "Vint";
		public const string VEL_VINT_GRID = "Grid Vint";
		public const string VEL_V0K = "V0 and K";
		public const string VEL_V0_GRID_K = "Grid V0 and K";		
		
		// layer parms table
		public const int LPDT_COL_TWTFILE = 1;
		/// <summary>
		/// These indexes skip values (1, 3, 6, 8), so the columns between them hold other data.
		/// </summary>
		public const int LPDT_COL_TWTDEVFILE = 3;
		public const int LPDT_COL_VFILE = 6;
		public const int LPDT_COL_VDEVFILE = 8;
		
		// dust file editing
		public const int CELL_COL_TWTBUT = 0;
		/// <summary>
		/// CELL_COL_* and COL_* both cover 0 to 15 but place the columns in different orders. K,
		/// for example, is 9 in one set and 7 in the other, so the two sets can't be swapped.
		/// </summary>
		public const int CELL_COL_TWTDEVBUT = 1;
		public const int CELL_COL_VSELCOMBO = 2;
		public const int CELL_COL_VBUT = 3;
		public const int CELL_COL_VDEVBUT = 4;
		public const int CELL_COL_LAYERNR = 5;
		public const int CELL_COL_TWTFILE = 6;
		public const int CELL_COL_TWTDEV = 7;
		public const int CELL_COL_TWTDEVFILE = 8;
		public const int CELL_COL_K = 9;
		public const int CELL_COL_V = 10;
		public const int CELL_COL_VFILE = 11;
		public const int CELL_COL_VDEV = 12;
		public const int CELL_COL_VDEVFILE = 13;
		public const int CELL_COL_DEPVEL = 14;
		public const int CELL_COL_DEPV0K = 15;
		
		public const int COL_LAYERNR = 0;
		public const int COL_TWTFILE = 1;
		public const int COL_TWTBUT = 2;
		public const int COL_TWTDEV = 3;
		public const int COL_TWTDEVFILE = 4;
		public const int COL_TWTDEVBUT = 5;
		public const int COL_VSELCOMBO = 6;
		public const int COL_K = 7;
		public const int COL_V = 8;
		public const int COL_VFILE = 9;
		public const int COL_VBUT = 10;
		public const int COL_VDEV = 11;
		public const int COL_VDEVFILE = 12;
		public const int COL_VDEVBUT = 13;
		public const int COL_DEPVEL = 14;
		public const int COL_DEPV0K = 15;
		
		// grid button texts
		public const string TWTBUTTONTEXT = "Get Grid TWT";
		public const string VBUTTONTEXT = "Get Grid V";
		/// <summary>
		/// The σ in these two captions needs the source saved in an encoding that keeps it.
		/// </summary>
		public const string VDEVBUTTONTEXT = "Get Grid σV";
		public const string TWTDEVBUTTONTEXT = "Get Grid σTWT";
  
  } // end constants class definition

  // end constants.cs
}
