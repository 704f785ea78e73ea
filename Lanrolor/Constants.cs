/*
 * Holds the program's shared constants. These are option codes, map and colour-scheme ids, grid
 * column indices, file names, UI texts and no-data markers. Each group of option codes is a set of
 * plain ints rather than an enum, and the groups reuse the same small numbers. MAP_TWT,
 * SIM_SINGLE_POINT_TD and GRID_EQ all equal 1, so the compiler cannot catch a code from the wrong
 * group. Every member is a const except the Color fields, which belong to each instance.
 */
using System.Drawing;

namespace Lanrolor
{
    /// <summary>
    /// The class is neither static nor sealed, and its Color fields are instance fields, so reading
    /// a colour needs a Constants object while the consts are read through the type name.
    /// </summary>
    public class Constants
    {

        public const string PROPSFILE = "lanrolor.props";

        /// <summary>
        /// Plain string consts: the literal is copied into any assembly that compiles against it,
        /// so changing the text needs those callers rebuilt.
        /// </summary>
        public const string VSWVERSION_V10 = "version1.0";
        public const string VSWVERSION_V12 = "version1.2";

        //grid equidistance types
        public const int GRID_EQ = 1;
        /// <summary>
        /// Grid equidistance codes run 1 to 3.
        /// </summary>
        public const int GRID_UNEQCOMREF = 2;
        public const int GRID_UNEQNNQUICK = 3;

        //max map values
        public const double MAP_MAX = 10000000;
        /// <summary>
        /// Symmetric map value bounds of plus and minus ten million.
        /// </summary>
        public const double MAP_MIN = -10000000;

        /// <summary>
        /// The no-data marker is kept as a string and as a double with the same value 99999, and
        /// SHP_NODATA repeats it. A real measurement of exactly 99999 cannot be told apart from
        /// missing data.
        /// </summary>
        public const string MAP_NODATA = "99999";
        public const double MAP_NODATA_DBL = 99999;

        public const double SHP_NODATA = 99999;

        #region simulation options
        /// <summary>
        /// Simulation codes 1 to 4; the names pair a single-point and a full run, each with and
        /// without a TD variant.
        /// </summary>
        public const int SIM_SINGLE_POINT_TD = 1;
        public const int SIM_SINGLE_POINT = 2;
        public const int SIM_FULL_TD = 3;
        public const int SIM_FULL = 4;
        #endregion

        #region map types
        /// <summary>
        /// Map type codes run without gaps from 1 to 12, including the later GENXYZ, ZDEV_WELL2,
        /// WELL_BULL and RES_KRIG entries.
        /// </summary>
        public const int MAP_TWT = 1;
        public const int MAP_TWTDEV = 2;
        public const int MAP_V = 3;
        public const int MAP_VDEV = 4;
        public const int MAP_Z = 5;
        public const int MAP_ZDEV = 6;
        public const int MAP_ZDEV_WELL = 7;
        public const int MAP_Z_WELL = 8;

        public const int MAP_GENXYZ = 9;

        public const int MAP_ZDEV_WELL2 = 10;

        public const int MAP_WELL_BULL = 11;
        public const int MAP_RES_KRIG = 12;
        #endregion

        #region well calculation options
        /// <summary>
        /// Variogram model codes 1 to 3, separate from the gridding and kriging codes below that
        /// also start at 1.
        /// </summary>
        public const int VAR_MODEL_SPHER = 1;
        public const int VAR_MODEL_EXP = 2;
        public const int VAR_MODEL_GAUSS = 3;
        #endregion

        #region gridding options
        public const int GRIDDINGTYPE_TRIANG = 1;
        public const int GRIDDINGTYPE_NEARNEIGH = 2;
        public const int GRIDDINGTYPE_CONTCURV = 3;
        #endregion

        #region kriging options
        public const int KRIGINGTYPE_SIMPLE = 1;
        public const int KRIGINGTYPE_ORDINARY = 2;
        #endregion

        #region contour calculator options
        public const int CONTCALCOPER_ADD = 1;
        public const int CONTCALCOPER_SUB = 2;
        public const int CONTCALCOPER_MULT = 3;
        public const int CONTCALCOPER_DIV = 4;
        #endregion

        #region color schemes
        public const int COLOR_RAINBOW = 1;
        public const int COLOR_SUMMERMOUNTAINS = 2;
        public const int COLOR_DEADSEA = 3;
        public const int COLOR_DESERT = 4;
        public const int COLOR_FALLLEAVES = 5;
        public const int COLOR_GLACIERS = 6;
        public const int COLOR_VALLEYFIRES = 7;
        #endregion

        #region velocity functions
        /// <summary>
        /// Velocity function labels are text constants, so any match against them depends on the
        /// exact characters, including the spaces and the formula text.
        /// </summary>
        public const string VEL_SELECT = "Select V type";
        public const string VEL_VINT = "Vint";
        public const string VEL_VINT_GRID = "Grid Vint";
        public const string VEL_V0K = "V0 and K";
        public const string VEL_V0_GRID_K = "Grid V0 and K";
        public const string VEL_LINREG = "dZ=F.dT+G";
        #endregion

        //column names

        #region files column names (odd numbers)
        public const int LPDT_COL_TWTFILE = 1;
        /// <summary>
        /// These column numbers are not contiguous (1, 3, 6, 8, 11), so they cannot be produced by
        /// stepping a counter.
        /// </summary>
        public const int LPDT_COL_TWTDEVFILE = 3;
        public const int LPDT_COL_VFILE = 6;
        public const int LPDT_COL_VDEVFILE = 8;
        public const int LPDT_COL_LAYERNAME = 11;
        #endregion

        #region cell column names (< 20)
        /// <summary>
        /// Seventeen cell column indices cover 0 to 16 once each.
        /// </summary>
        public const int CELL_COL_TWTBUT = 0;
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
        public const int CELL_COL_LAYERNAME = 16;
        #endregion

        #region layerparameters panel column ids
        /// <summary>
        /// The same seventeen names as the CELL_COL set, with the same 0 to 16 range but in a
        /// different order. Only DEPVEL (14), DEPV0K (15) and LAYERNAME (16) share an index, so one
        /// set cannot be converted to the other by an offset.
        /// </summary>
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
        public const int COL_LAYERNAME = 16;
        #endregion

        #region buttontexts
        /// <summary>
        /// Two of these texts contain the non-ASCII character σ, so the source and any text
        /// compared with them must keep that character intact.
        /// </summary>
        public const string TWTBUTTONTEXT = "Get Grid TWT";
        public const string VBUTTONTEXT = "Get Grid V";
        public const string VDEVBUTTONTEXT = "Get Grid σV";
        public const string TWTDEVBUTTONTEXT = "Get Grid σTWT";
        #endregion

        /// <summary>
        /// Each of six schemes gets three Color fields suffixed L, M and H, matched by prefix (SUM,
        /// DEA, DES, FAL, GLA, VAL); COLOR_RAINBOW has no triple here.
        /// </summary>
        public Color COLOR_SUM_L = Color.FromArgb(10, 100, 10);
        public Color COLOR_SUM_M = Color.FromArgb(153, 125, 25);
        public Color COLOR_SUM_H = Color.FromArgb(255, 255, 255);

        public Color COLOR_DEA_L = Color.FromArgb(51, 137, 208);
        public Color COLOR_DEA_M = Color.FromArgb(226, 227, 166);
        public Color COLOR_DEA_H = Color.FromArgb(151, 146, 117);

        public Color COLOR_DES_L = Color.FromArgb(211, 206, 97);
        public Color COLOR_DES_M = Color.FromArgb(139, 120, 112);
        public Color COLOR_DES_H = Color.FromArgb(255, 255, 255);

        public Color COLOR_FAL_L = Color.FromArgb(10, 100, 10);
        public Color COLOR_FAL_M = Color.FromArgb(199, 130, 61);
        public Color COLOR_FAL_H = Color.FromArgb(241, 220, 133);

        public Color COLOR_GLA_L = Color.FromArgb(105, 171, 224);
        public Color COLOR_GLA_M = Color.FromArgb(162, 234, 240);
        public Color COLOR_GLA_H = Color.FromArgb(255, 255, 255);

        public Color COLOR_VAL_L = Color.FromArgb(164, 0, 0);
        public Color COLOR_VAL_M = Color.FromArgb(255, 128, 64);
        public Color COLOR_VAL_H = Color.FromArgb(255, 255, 191);

        //rwf filters
        public const int RWF_PHASE_MARKERS = 1;
        /// <summary>
        /// Phase codes run 1 to 5.
        /// </summary>
        public const int RWF_PHASE_RESID = 2;
        public const int RWF_PHASE_VARIOGRAM = 3;
        public const int RWF_PHASE_RESMAP = 4;
        public const int RWF_PHASE_WELLAVZMAP = 5;

        //depthview
        public const string SAVED_DEPTH_FILE_STRING = "SavedByLanrolor";
    }
}
