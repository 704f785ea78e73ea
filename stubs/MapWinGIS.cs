// Stand-in for the MapWinGIS library (outside ActiveX library, not to be had here): the members the
// code calls. Grid really reads ESRI ASCII grids; Shapefile, Shape, Point and Field really hold, save and
// open point and line shapefiles; Utils.GenerateContour computes contour lines from a grid and
// Utils.GridToImage renders a grid with its colour scheme and hill shading. Labels give each shape's text.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;

namespace MapWinGIS
{
    public interface ICallback
    {
        void Error(string KeyOfSender, string ErrorMsg);
        void Progress(string KeyOfSender, int Percent, string Message);
    }

    public enum GridDataType { ByteDataType, DoubleDataType }
    public enum GridFileType { UseExtension, Ascii, GeoTiff }
    public enum ImageType { TIFF_FILE }
    public enum ShpfileType { SHP_NULLSHAPE = 0, SHP_POINT = 1, SHP_POLYLINE = 3 }
    public enum FieldType { STRING_FIELD, INTEGER_FIELD, DOUBLE_FIELD }
    public enum tkCursorMode { cmZoomIn, cmZoomOut, cmPan, cmNone }
    public enum tkHJustification { hjLeft, hjCenter, hjRight }
    public enum tkLabelPositioning { lpNone }

    public class GridHeader
    {
        public int NumberCols;
        public int NumberRows;
        public double NodataValue = 99999;
        public double XllCenter, YllCenter, dX = 1;
    }

    /// <summary>A grid read from an ESRI ASCII grid file; row 0 is the first (northern) row of the file.</summary>
    public class Grid
    {
        private double[,] values = new double[0, 0];
        private GridHeader header = new GridHeader();

        public GridHeader Header { get { return header; } }
        public object Minimum { get { return Extreme(true); } }
        public object Maximum { get { return Extreme(false); } }

        public bool Open(string file, GridDataType dataType, bool inRam, GridFileType fileType, ICallback cb)
        {
            try
            {
                string[] lines = File.ReadAllLines(file);
                GridHeader h = new GridHeader();
                int i = 0;
                for (; i < lines.Length; i++)
                {
                    string[] kv = lines[i].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    if (kv.Length != 2 || !char.IsLetter(kv[0][0])) break;
                    double v = double.Parse(kv[1], CultureInfo.InvariantCulture);
                    switch (kv[0].ToLowerInvariant())
                    {
                        case "ncols": h.NumberCols = (int)v; break;
                        case "nrows": h.NumberRows = (int)v; break;
                        case "xllcenter": h.XllCenter = v; break;
                        case "yllcenter": h.YllCenter = v; break;
                        // An xllcorner value is stored as the centre with no half-cell shift,
                        // although the ESRI ASCII format places it at the lower-left corner of
                        // that cell, half a cell from the centre.
                        case "xllcorner": h.XllCenter = v; break;
                        case "yllcorner": h.YllCenter = v; break;
                        case "cellsize": h.dX = v; break;
                        case "nodata_value": h.NodataValue = v; break;
                    }
                }
                double[,] vals = new double[h.NumberCols, h.NumberRows];
                for (int r = 0; r < h.NumberRows; r++)
                {
                    string[] parts = r + i < lines.Length ? lines[r + i].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
                    for (int c = 0; c < h.NumberCols; c++)
                        vals[c, r] = c < parts.Length ? double.Parse(parts[c], CultureInfo.InvariantCulture) : h.NodataValue;
                }
                header = h;
                values = vals;
                return true;
            }
            catch (Exception ex)
            {
                if (cb != null) cb.Error("Grid", ex.Message);
                return false;
            }
        }

        /// <summary>Writes the grid back as an ASCII grid, whatever file type is asked for.</summary>
        public bool Save(string file, GridFileType fileType, ICallback cb)
        {
            try
            {
                using (StreamWriter w = new StreamWriter(file))
                {
                    w.WriteLine("ncols " + header.NumberCols);
                    w.WriteLine("nrows " + header.NumberRows);
                    w.WriteLine("xllcenter " + header.XllCenter.ToString("R", CultureInfo.InvariantCulture));
                    w.WriteLine("yllcenter " + header.YllCenter.ToString("R", CultureInfo.InvariantCulture));
                    w.WriteLine("cellsize " + header.dX.ToString("R", CultureInfo.InvariantCulture));
                    w.WriteLine("NODATA_value " + header.NodataValue.ToString("R", CultureInfo.InvariantCulture));
                    for (int r = 0; r < header.NumberRows; r++)
                    {
                        string[] row = new string[header.NumberCols];
                        for (int c = 0; c < header.NumberCols; c++) row[c] = values[c, r].ToString("R", CultureInfo.InvariantCulture);
                        w.WriteLine(string.Join(" ", row));
                    }
                }
                return true;
            }
            catch (Exception) { return false; }
        }

        public object get_Value(int col, int row)
        {
            if (col < 0 || row < 0 || col >= header.NumberCols || row >= header.NumberRows) return header.NodataValue;
            return values[col, row];
        }

        public void ProjToCell(double x, double y, out int col, out int row)
        {
            col = (int)Math.Round((x - header.XllCenter) / header.dX);
            row = header.NumberRows - 1 - (int)Math.Round((y - header.YllCenter) / header.dX);
        }

        public void CellToProj(int col, int row, out double x, out double y)
        {
            x = header.XllCenter + col * header.dX;
            y = header.YllCenter + (header.NumberRows - 1 - row) * header.dX;
        }

        /// <summary>
        /// Stores nothing and always reports success, unlike MapWinGIS, which attaches the
        /// projection to the grid.
        /// </summary>
        public bool AssignNewProjection(string projection) { return true; }

        private object Extreme(bool min)
        {
            double best = min ? double.MaxValue : double.MinValue;
            bool any = false;
            foreach (double v in values)
            {
                if (v == header.NodataValue) continue;
                any = true;
                best = min ? Math.Min(best, v) : Math.Max(best, v);
            }
            return any ? best : 0.0;
        }
    }

    public interface GridColorBreak
    {
        uint LowColor { get; set; }
        uint HighColor { get; set; }
        double LowValue { get; set; }
        double HighValue { get; set; }
    }

    public class GridColorBreakClass : GridColorBreak
    {
        public uint LowColor { get; set; }
        public uint HighColor { get; set; }
        public double LowValue { get; set; }
        public double HighValue { get; set; }
    }

    public class GridColorScheme
    {
        internal readonly List<GridColorBreak> Breaks = new List<GridColorBreak>();
        public double LightSourceIntensity { get; set; }
        public double LightSourceAzimuth { get; private set; }
        public double LightSourceElevation { get; private set; }
        public uint NoDataColor { get; set; }

        public GridColorScheme() { NoDataColor = 0xFFFFFF; }
        public void InsertBreak(GridColorBreak brk) { Breaks.Add(brk); }
        public void SetLightSource(double azimuth, double elevation) { LightSourceAzimuth = azimuth; LightSourceElevation = elevation; }

        /// <summary>The colour of a value: a linear gradient inside the break that holds it.</summary>
        internal Color ColorOf(double v)
        {
            foreach (GridColorBreak b in Breaks)
            {
                if (v < b.LowValue || v > b.HighValue) continue;
                double t = b.HighValue > b.LowValue ? (v - b.LowValue) / (b.HighValue - b.LowValue) : 0;
                Color lo = ColorTranslator.FromOle((int)b.LowColor), hi = ColorTranslator.FromOle((int)b.HighColor);
                return Color.FromArgb((int)(lo.R + t * (hi.R - lo.R)), (int)(lo.G + t * (hi.G - lo.G)), (int)(lo.B + t * (hi.B - lo.B)));
            }
            return ColorTranslator.FromOle((int)NoDataColor);
        }
    }

    public class Image
    {
        public Bitmap Picture;
        /// <summary>The map area the picture covers (Top is the smallest y).</summary>
        public RectangleF Extent;
        public uint TransparencyColor { get; set; }
        public bool UseTransparencyColor { get; set; }

        public bool Open(string file, ImageType type, bool inRam, ICallback cb)
        {
            try { Picture = new Bitmap(file); return true; }
            catch (Exception) { return false; }
        }
    }

    public class Point
    {
        public double x;
        public double y;
    }

    public class Shape
    {
        internal ShpfileType Type;
        internal readonly List<Point> Points = new List<Point>();

        public bool Create(ShpfileType type) { Type = type; Points.Clear(); return true; }
        public bool InsertPoint(Point p, ref int pointIndex) { Points.Insert(Math.Min(Math.Max(pointIndex, 0), Points.Count), p); return true; }
        public bool get_XY(int pointIndex, ref double x, ref double y)
        {
            if (pointIndex < 0 || pointIndex >= Points.Count) return false;
            x = Points[pointIndex].x; y = Points[pointIndex].y;
            return true;
        }
    }

    public class Field
    {
        public string Name { get; set; }
        public int Precision { get; set; }
        public FieldType Type { get; set; }
        public int Width { get; set; }
    }

    public class Labels
    {
        public string Expression { get; private set; }
        public bool AvoidCollisions { get; set; }
        public double FontSize { get; set; }
        /// <summary>
        /// Only stores the expression and ignores positioning and labelAllParts; MapWinGIS builds a
        /// label for each shape and returns their count.
        /// </summary>
        public void Generate(string expression, tkLabelPositioning positioning, bool labelAllParts) { Expression = expression; }
        public void Clear() { Expression = null; }

        /// <summary>The label of a shape: the expression with each [field] replaced by its value, "+" joins removed.</summary>
        internal string Text(Shapefile sf, int shape)
        {
            string t = System.Text.RegularExpressions.Regex.Replace(Expression, @"\[(\w+)\]", m =>
                Convert.ToString(sf.get_CellValue(sf.Fields.FindIndex(f => f.Name == m.Groups[1].Value), shape), CultureInfo.InvariantCulture));
            return t.Replace("+\"", "").Replace("\"+", "");
        }
    }

    /// <summary>
    /// A point or polyline shapefile held in memory. Save, SaveAs and Open write and read a real ESRI
    /// shapefile (.shp, .shx and .dbf) through ShapefileIO; Open reads the whole file, so no file stays locked.
    /// </summary>
    public class Shapefile
    {
        internal ShpfileType Type;
        internal readonly List<Field> Fields = new List<Field>();
        internal readonly List<Shape> Shapes = new List<Shape>();
        internal readonly List<List<object>> Rows = new List<List<object>>();
        private string filename = "";
        private readonly Labels labels = new Labels();

        public Labels Labels { get { return labels; } }
        /// <summary>
        /// Always empty in this stub, whatever file was opened, while MapWinGIS returns the
        /// shapefile's projection string.
        /// </summary>
        public string Projection { get { return ""; } }
        public int NumShapes { get { return Shapes.Count; } }
        public string Filename { get { return filename; } }

        public bool CreateNew(string shapefileName, ShpfileType type)
        {
            Type = type; filename = shapefileName;
            Fields.Clear(); Shapes.Clear(); Rows.Clear();
            return true;
        }

        public bool EditInsertField(Field field, ref int fieldIndex, ICallback cb)
        {
            int at = Math.Min(Math.Max(fieldIndex, 0), Fields.Count);
            Fields.Insert(at, field);
            foreach (List<object> row in Rows) row.Insert(at, null);
            fieldIndex = at;
            return true;
        }

        public bool EditInsertShape(Shape shape, ref int shapeIndex)
        {
            int at = Math.Min(Math.Max(shapeIndex, 0), Shapes.Count);
            Shapes.Insert(at, shape);
            Rows.Insert(at, new List<object>(new object[Fields.Count]));
            shapeIndex = at;
            return true;
        }

        public bool EditCellValue(int fieldIndex, int shapeIndex, object newVal)
        {
            if (shapeIndex < 0 || shapeIndex >= Rows.Count || fieldIndex < 0 || fieldIndex >= Fields.Count) return false;
            Rows[shapeIndex][fieldIndex] = newVal;
            return true;
        }

        public Shape get_Shape(int shapeIndex) { return shapeIndex >= 0 && shapeIndex < Shapes.Count ? Shapes[shapeIndex] : null; }

        public object get_CellValue(int fieldIndex, int shapeIndex)
        {
            if (shapeIndex < 0 || shapeIndex >= Rows.Count || fieldIndex < 0 || fieldIndex >= Fields.Count) return null;
            return Rows[shapeIndex][fieldIndex];
        }

        /// <summary>
        /// These enter no edit mode and always return true, so edits succeed without them, whereas
        /// MapWinGIS refuses shape and table edits outside edit mode.
        /// </summary>
        public bool StartEditingTable(ICallback cb = null) { return true; }
        public bool StartEditingShapes(bool startEditTable = true, ICallback cb = null) { return true; }

        public bool Save(ICallback cb = null)
        {
            return filename != "" && SaveAs(filename, cb);
        }

        public bool SaveAs(string shapefileName, ICallback cb = null)
        {
            try
            {
                ShapefileIO.Write(this, shapefileName);
                filename = shapefileName;
                return true;
            }
            catch (Exception ex)
            {
                if (cb != null) cb.Error("Shapefile", ex.Message);
                return false;
            }
        }

        public bool Open(string shapefileName, ICallback cb = null)
        {
            try
            {
                ShapefileIO.Read(this, shapefileName);
                filename = shapefileName;
                return true;
            }
            catch (Exception ex)
            {
                if (cb != null) cb.Error("Shapefile", ex.Message);
                return false;
            }
        }
    }

    /// <summary>The map object behind the map control; it keeps the layers to draw and their names.</summary>
    public class Map
    {
        private readonly Dictionary<int, string> names = new Dictionary<int, string>();
        public readonly SortedDictionary<int, object> Layers = new SortedDictionary<int, object>();
        /// <summary>The drawing order of the layer handles, bottom (position 0) first.</summary>
        public readonly List<int> Order = new List<int>();
        public event EventHandler Changed;
        public void AddLayer(int handle, object layer) { Layers[handle] = layer; Order.Add(handle); Changed?.Invoke(this, EventArgs.Empty); }
        public void RemoveLayer(int handle) { Layers.Remove(handle); Order.Remove(handle); Changed?.Invoke(this, EventArgs.Empty); }

        public void MoveLayer(int handle, int position)
        {
            if (Order.Remove(handle)) Order.Insert(Math.Min(Math.Max(position, 0), Order.Count), handle);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The extent of all layers, for zooming to the full map.</summary>
        public RectangleF Extents()
        {
            double[] b = { double.MaxValue, double.MaxValue, double.MinValue, double.MinValue };
            foreach (object layer in Layers.Values)
            {
                Image image = layer as Image;
                if (image != null && !image.Extent.IsEmpty)
                {
                    ShapefileIO.Grow(b, image.Extent.Left, image.Extent.Top);
                    ShapefileIO.Grow(b, image.Extent.Right, image.Extent.Bottom);
                }
                Shapefile sf = layer as Shapefile;
                if (sf != null)
                    foreach (Shape s in sf.Shapes)
                        foreach (Point p in s.Points) ShapefileIO.Grow(b, p.x, p.y);
            }
            if (b[0] > b[2]) return RectangleF.Empty;
            double w = Math.Max(b[2] - b[0], 1), h = Math.Max(b[3] - b[1], 1);
            return new RectangleF((float)(b[0] - w * 0.05), (float)(b[1] - h * 0.05), (float)(w * 1.1), (float)(h * 1.1));
        }
        public void set_LayerName(int handle, string name) { names[handle] = name; }
        public string get_LayerName(int handle) { string n; return names.TryGetValue(handle, out n) ? n : ""; }
    }

    public class Utils
    {
        public Image GridToImage(Grid grid, GridColorScheme scheme, ICallback cb)
        {
            int nc = Math.Max(grid.Header.NumberCols, 1), nr = Math.Max(grid.Header.NumberRows, 1);
            Bitmap bmp = new Bitmap(nc, nr);
            for (int c = 0; c < grid.Header.NumberCols; c++)
                for (int r = 0; r < grid.Header.NumberRows; r++)
                {
                    double v = Convert.ToDouble(grid.get_Value(c, r));
                    Color col = scheme.ColorOf(v);
                    double f = 1 - scheme.LightSourceIntensity * (1 - Lit(grid, scheme, c, r));
                    bmp.SetPixel(c, r, v == grid.Header.NodataValue ? ColorTranslator.FromOle((int)scheme.NoDataColor) : Color.FromArgb((int)(col.R * f), (int)(col.G * f), (int)(col.B * f)));
                }
            Image image = new Image();
            image.Picture = bmp;
            double half = grid.Header.dX / 2;
            image.Extent = new RectangleF((float)(grid.Header.XllCenter - half), (float)(grid.Header.YllCenter - half),
                (float)(grid.Header.NumberCols * grid.Header.dX), (float)(grid.Header.NumberRows * grid.Header.dX));
            return image;
        }

        /// <summary>
        /// Contour lines of the grid at the given levels (marching squares over the cell centres), written as
        /// a polyline shapefile with the field Grid_value. Cells with a no-data corner give no line.
        /// </summary>
        public bool GenerateContour(string srcGrid, string dstShp, double interval, double nodata, bool is3D, object fixedLevels, ICallback cb)
        {
            Grid g = new Grid();
            Shapefile sf = new Shapefile();
            sf.CreateNew(dstShp, ShpfileType.SHP_POLYLINE);
            int fi = 0;
            sf.EditInsertField(new Field { Name = "Grid_value", Type = FieldType.DOUBLE_FIELD, Width = 12, Precision = 3 }, ref fi, cb);
            bool ok = g.Open(srcGrid, GridDataType.DoubleDataType, true, GridFileType.UseExtension, cb);
            List<double> levels = new List<double>();
            foreach (double l in (double[])fixedLevels) if (!levels.Contains(l)) levels.Add(l);
            int nc = g.Header.NumberCols, nr = g.Header.NumberRows;
            for (int c = 0; ok && c < nc - 1; c++)
                for (int r = 0; r < nr - 1; r++)
                {
                    double[] z = { V(g, c, r), V(g, c + 1, r), V(g, c + 1, r + 1), V(g, c, r + 1) };
                    int[,] corner = { { c, r }, { c + 1, r }, { c + 1, r + 1 }, { c, r + 1 } };
                    if (Array.Exists(z, v => v == g.Header.NodataValue || v == nodata)) continue;
                    foreach (double level in levels)
                    {
                        List<Point> cross = new List<Point>();
                        for (int e = 0; e < 4; e++)
                        {
                            int f = (e + 1) % 4;
                            if ((z[e] < level) == (z[f] < level)) continue;
                            double t = (level - z[e]) / (z[f] - z[e]);
                            double x0, y0, x1, y1;
                            g.CellToProj(corner[e, 0], corner[e, 1], out x0, out y0);
                            g.CellToProj(corner[f, 0], corner[f, 1], out x1, out y1);
                            cross.Add(new Point { x = x0 + t * (x1 - x0), y = y0 + t * (y1 - y0) });
                        }
                        for (int k = 0; k + 1 < cross.Count; k += 2)
                        {
                            Shape s = new Shape();
                            s.Create(ShpfileType.SHP_POLYLINE);
                            int p0 = 0, p1 = 1, si = sf.NumShapes;
                            s.InsertPoint(cross[k], ref p0);
                            s.InsertPoint(cross[k + 1], ref p1);
                            sf.EditInsertShape(s, ref si);
                            sf.EditCellValue(0, si, level);
                        }
                    }
                }
            return sf.SaveAs(dstShp, cb) && ok;
        }

        /// <summary>Hill shading: how squarely the cell's slope faces the light (azimuth from north, elevation, degrees), 0..1.</summary>
        private static double Lit(Grid g, GridColorScheme s, int c, int r)
        {
            int c0 = Math.Max(c - 1, 0), c1 = Math.Min(c + 1, g.Header.NumberCols - 1), r0 = Math.Max(r - 1, 0), r1 = Math.Min(r + 1, g.Header.NumberRows - 1);
            double dzdx = c1 > c0 ? (V(g, c1, r) - V(g, c0, r)) / ((c1 - c0) * g.Header.dX) : 0;
            double dzdy = r1 > r0 ? (V(g, c, r0) - V(g, c, r1)) / ((r1 - r0) * g.Header.dX) : 0;
            double az = s.LightSourceAzimuth * Math.PI / 180, el = s.LightSourceElevation * Math.PI / 180;
            double lit = (-dzdx * Math.Sin(az) * Math.Cos(el) - dzdy * Math.Cos(az) * Math.Cos(el) + Math.Sin(el)) / Math.Sqrt(dzdx * dzdx + dzdy * dzdy + 1);
            return Math.Max(0, lit);
        }

        private static double V(Grid g, int c, int r) { return Convert.ToDouble(g.get_Value(c, r)); }
    }
}
