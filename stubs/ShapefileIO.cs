// Part of the MapWinGIS stand-in: writes and reads ESRI shapefiles (.shp, .shx, .dbf) for points and
// polylines, with string and number fields.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace MapWinGIS
{
    /// <summary>
    /// Writes a Shapefile's shapes to .shp and .shx files, and its fields and rows to a .dbf table,
    /// then reads all three back into an emptied Shapefile. Only point and polyline records are
    /// decoded with their coordinates.
    /// </summary>
    internal static class ShapefileIO
    {
        private static string Part(string shp, string ext) { return Path.ChangeExtension(shp, ext); }

        public static void Write(Shapefile sf, string shpPath)
        {
            double[] box = { double.MaxValue, double.MaxValue, double.MinValue, double.MinValue };
            List<byte[]> records = new List<byte[]>();
            foreach (Shape s in sf.Shapes)
            {
                MemoryStream m = new MemoryStream();
                BinaryWriter w = new BinaryWriter(m);
                w.Write((int)sf.Type);
                double[] b = { double.MaxValue, double.MaxValue, double.MinValue, double.MinValue };
                foreach (Point p in s.Points) Grow(b, p.x, p.y);
                Grow(box, b[0], b[1]); Grow(box, b[2], b[3]);
                if (sf.Type == ShpfileType.SHP_POINT)
                {
                    w.Write(s.Points.Count > 0 ? s.Points[0].x : 0.0);
                    w.Write(s.Points.Count > 0 ? s.Points[0].y : 0.0);
                }
                else
                {
                    foreach (double v in b) w.Write(v);
                    // This stub writes every non-point shape as one part that starts at point 0,
                    // whereas MapWinGIS writes each shape with its own parts.
                    w.Write(1); w.Write(s.Points.Count); w.Write(0);
                    foreach (Point p in s.Points) { w.Write(p.x); w.Write(p.y); }
                }
                records.Add(m.ToArray());
            }
            if (records.Count == 0) box = new double[4];

            using (BinaryWriter shp = new BinaryWriter(File.Create(shpPath)))
            using (BinaryWriter shx = new BinaryWriter(File.Create(Part(shpPath, ".shx"))))
            {
                int length = 50;
                foreach (byte[] r in records) length += 4 + r.Length / 2;
                Header(shp, length, (int)sf.Type, box);
                Header(shx, 50 + 4 * records.Count, (int)sf.Type, box);
                int offset = 50;
                for (int i = 0; i < records.Count; i++)
                {
                    BigEndian(shp, i + 1); BigEndian(shp, records[i].Length / 2); shp.Write(records[i]);
                    BigEndian(shx, offset); BigEndian(shx, records[i].Length / 2);
                    offset += 4 + records[i].Length / 2;
                }
            }
            WriteDbf(sf, Part(shpPath, ".dbf"));
        }

        /// <summary>Widens the box {xmin, ymin, xmax, ymax} to hold (x, y).</summary>
        internal static void Grow(double[] b, double x, double y)
        {
            b[0] = Math.Min(b[0], x); b[1] = Math.Min(b[1], y); b[2] = Math.Max(b[2], x); b[3] = Math.Max(b[3], y);
        }

        private static void Header(BinaryWriter w, int lengthInWords, int type, double[] box)
        {
            BigEndian(w, 9994);
            for (int i = 0; i < 5; i++) BigEndian(w, 0);
            BigEndian(w, lengthInWords);
            w.Write(1000); w.Write(type);
            foreach (double v in box) w.Write(v);
            for (int i = 0; i < 4; i++) w.Write(0.0);
        }

        private static void BigEndian(BinaryWriter w, int v)
        {
            byte[] b = BitConverter.GetBytes(v); Array.Reverse(b); w.Write(b);
        }

        private static int BigEndian(BinaryReader r)
        {
            byte[] b = r.ReadBytes(4); Array.Reverse(b); return BitConverter.ToInt32(b, 0);
        }

        private static void WriteDbf(Shapefile sf, string path)
        {
            int recordLength = 1;
            foreach (Field f in sf.Fields) recordLength += Width(f);
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                DateTime now = DateTime.Now;
                w.Write((byte)3); w.Write((byte)(now.Year - 1900)); w.Write((byte)now.Month); w.Write((byte)now.Day);
                w.Write(sf.Rows.Count);
                w.Write((short)(33 + 32 * sf.Fields.Count));
                w.Write((short)recordLength);
                w.Write(new byte[20]);
                foreach (Field f in sf.Fields)
                {
                    byte[] name = new byte[11];
                    Encoding.ASCII.GetBytes(f.Name ?? "", 0, Math.Min((f.Name ?? "").Length, 10), name, 0);
                    w.Write(name);
                    w.Write((byte)(f.Type == FieldType.STRING_FIELD ? 'C' : 'N'));
                    w.Write(0);
                    w.Write((byte)Width(f));
                    w.Write((byte)(f.Type == FieldType.DOUBLE_FIELD ? f.Precision : 0));
                    w.Write(new byte[14]);
                }
                w.Write((byte)0x0D);
                foreach (List<object> row in sf.Rows)
                {
                    w.Write((byte)' ');
                    for (int i = 0; i < sf.Fields.Count; i++)
                    {
                        Field f = sf.Fields[i];
                        string text = "";
                        if (row[i] != null && f.Type == FieldType.STRING_FIELD) text = row[i].ToString();
                        else if (row[i] != null)
                            text = Convert.ToDouble(row[i], CultureInfo.InvariantCulture).ToString(
                                "F" + (f.Type == FieldType.DOUBLE_FIELD ? f.Precision : 0), CultureInfo.InvariantCulture);
                        text = f.Type == FieldType.STRING_FIELD ? text.PadRight(Width(f)) : text.PadLeft(Width(f));
                        w.Write(Encoding.UTF8.GetBytes(text.Substring(0, Width(f))));
                    }
                }
                w.Write((byte)0x1A);
            }
        }

        private static int Width(Field f) { return f.Width > 0 ? f.Width : 10; }

        public static void Read(Shapefile sf, string shpPath)
        {
            byte[] shpBytes = File.ReadAllBytes(shpPath);
            byte[] dbfBytes = File.ReadAllBytes(Part(shpPath, ".dbf"));
            sf.Fields.Clear(); sf.Shapes.Clear(); sf.Rows.Clear();
            using (BinaryReader r = new BinaryReader(new MemoryStream(shpBytes)))
            {
                r.BaseStream.Position = 32;
                sf.Type = (ShpfileType)r.ReadInt32();
                r.BaseStream.Position = 100;
                while (r.BaseStream.Position + 8 <= shpBytes.Length)
                {
                    BigEndian(r);
                    long end = r.BaseStream.Position + 4 + 2L * BigEndian(r);
                    Shape s = new Shape();
                    s.Create((ShpfileType)r.ReadInt32());
                    // In this stub, records other than points and polylines are added with no
                    // points, whereas MapWinGIS reads polygons, multipoints and the other shape
                    // types with their coordinates.
                    if (s.Type == ShpfileType.SHP_POINT)
                        s.Points.Add(new Point { x = r.ReadDouble(), y = r.ReadDouble() });
                    else if (s.Type == ShpfileType.SHP_POLYLINE)
                    {
                        r.BaseStream.Position += 32;
                        int parts = r.ReadInt32(), points = r.ReadInt32();
                        // Part offsets are skipped here, so a multipart polyline comes back as one
                        // run of points, unlike MapWinGIS, which keeps the parts apart.
                        r.BaseStream.Position += 4 * parts;
                        for (int i = 0; i < points; i++) s.Points.Add(new Point { x = r.ReadDouble(), y = r.ReadDouble() });
                    }
                    sf.Shapes.Add(s);
                    r.BaseStream.Position = end;
                }
            }
            using (BinaryReader r = new BinaryReader(new MemoryStream(dbfBytes)))
            {
                r.BaseStream.Position = 4;
                int count = r.ReadInt32();
                short headerLength = r.ReadInt16();
                r.ReadInt16();
                r.BaseStream.Position = 32;
                List<char> kinds = new List<char>();
                while (r.BaseStream.Position < headerLength - 1)
                {
                    byte[] d = r.ReadBytes(32);
                    if (d[0] == 0x0D) break;
                    char kind = (char)d[11];
                    kinds.Add(kind);
                    sf.Fields.Add(new Field
                    {
                        Name = Encoding.ASCII.GetString(d, 0, 11).TrimEnd('\0'),
                        Type = kind == 'C' ? FieldType.STRING_FIELD : (d[17] > 0 ? FieldType.DOUBLE_FIELD : FieldType.INTEGER_FIELD),
                        Width = d[16],
                        Precision = d[17]
                    });
                }
                r.BaseStream.Position = headerLength;
                for (int i = 0; i < count; i++)
                {
                    r.ReadByte();
                    List<object> row = new List<object>();
                    for (int k = 0; k < sf.Fields.Count; k++)
                    {
                        string text = Encoding.UTF8.GetString(r.ReadBytes(sf.Fields[k].Width)).Trim();
                        if (sf.Fields[k].Type == FieldType.STRING_FIELD) row.Add(text);
                        else if (text == "") row.Add(null);
                        else if (sf.Fields[k].Type == FieldType.DOUBLE_FIELD) row.Add(double.Parse(text, CultureInfo.InvariantCulture));
                        else row.Add(int.Parse(text, CultureInfo.InvariantCulture));
                    }
                    sf.Rows.Add(row);
                }
            }
        }
    }
}
