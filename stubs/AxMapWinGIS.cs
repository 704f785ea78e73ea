// Stand-in for the AxMapWinGIS map control (outside ActiveX control, not to be had here). A renderer:
// it draws the layers that the legend adds to its Map plainly (grid images stretched over their extent,
// shapefile points and lines on top, with their labels), zooms and pans, and converts pixels to map coordinates.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AxMapWinGIS
{
    public class _DMapEvents_MouseMoveEvent
    {
        public short button, shift;
        public int x, y;
        public _DMapEvents_MouseMoveEvent(short button, short shift, int x, int y) { this.button = button; this.shift = shift; this.x = x; this.y = y; }
    }

    public delegate void _DMapEvents_MouseMoveEventHandler(object sender, _DMapEvents_MouseMoveEvent e);

    public class AxMap : Control, ISupportInitialize
    {
        private readonly MapWinGIS.Map map = new MapWinGIS.Map();
        private RectangleF view;
        private System.Drawing.Point dragFrom;

        public event _DMapEvents_MouseMoveEventHandler MouseMoveEvent;
        public ContainerControl ContainingControl { get; set; }
        public MapWinGIS.tkCursorMode CursorMode { get; set; }
        public bool SendMouseMove { get; set; }

        public AxMap() { DoubleBuffered = true; BackColor = Color.White; map.Changed += delegate { if (view.IsEmpty) ZoomToMaxExtents(); else Invalidate(); }; }

        public void BeginInit() { }
        public void EndInit() { }
        public object GetOcx() { return map; }
        public string get_LayerName(int handle) { return map.get_LayerName(handle); }
        public void set_LayerName(int handle, string name) { map.set_LayerName(handle, name); }
        /// <summary>
        /// This stub draws no label, unlike MapWinGIS, where AddLabel adds a text label to the
        /// layer.
        /// </summary>
        public void AddLabel(int handle, string text, uint color, double x, double y, MapWinGIS.tkHJustification justify) { }
        /// <summary>
        /// The scheme is ignored here, whereas MapWinGIS recolours the image layer with it.
        /// </summary>
        public void SetImageLayerColorScheme(int handle, MapWinGIS.GridColorScheme scheme) { }

        public void ZoomToMaxExtents()
        {
            view = map.Extents();
            Invalidate();
        }

        public void PixelToProj(double px, double py, ref double x, ref double y)
        {
            x = view.Left + px / Math.Max(Width, 1) * view.Width;
            y = view.Bottom - py / Math.Max(Height, 1) * view.Height;
        }

        private PointF ProjToPixel(double x, double y)
        {
            return new PointF((float)((x - view.Left) / view.Width * Width), (float)((view.Bottom - y) / view.Height * Height));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            double x = 0, y = 0;
            PixelToProj(e.X, e.Y, ref x, ref y);
            float f = CursorMode == MapWinGIS.tkCursorMode.cmZoomIn ? 0.5f : CursorMode == MapWinGIS.tkCursorMode.cmZoomOut ? 2f : 0;
            if (f > 0) view = new RectangleF((float)x - view.Width * f / 2, (float)y - view.Height * f / 2, view.Width * f, view.Height * f);
            dragFrom = e.Location;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (CursorMode != MapWinGIS.tkCursorMode.cmPan) return;
            view.Offset(-(e.X - dragFrom.X) * view.Width / Math.Max(Width, 1), (e.Y - dragFrom.Y) * view.Height / Math.Max(Height, 1));
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (MouseMoveEvent != null) MouseMoveEvent(this, new _DMapEvents_MouseMoveEvent((short)e.Button, 0, e.X, e.Y));
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            if (view.Width <= 0 || view.Height <= 0) return;
            foreach (int handle in map.Order)
            {
                object layer = map.Layers[handle];
                MapWinGIS.Image image = layer as MapWinGIS.Image;
                if (image != null && image.Picture != null)
                {
                    PointF a = ProjToPixel(image.Extent.Left, image.Extent.Bottom), b = ProjToPixel(image.Extent.Right, image.Extent.Top);
                    pe.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                    pe.Graphics.DrawImage(image.Picture, a.X, a.Y, b.X - a.X, b.Y - a.Y);
                }
                MapWinGIS.Shapefile sf = layer as MapWinGIS.Shapefile;
                for (int i = 0; sf != null && i < sf.NumShapes; i++)
                {
                    MapWinGIS.Shape s = sf.get_Shape(i);
                    PointF[] pts = Array.ConvertAll(s.Points.ToArray(), p => ProjToPixel(p.x, p.y));
                    if (pts.Length > 1) pe.Graphics.DrawLines(Pens.Black, pts);
                    else if (pts.Length == 1) pe.Graphics.FillEllipse(Brushes.Red, pts[0].X - 3, pts[0].Y - 3, 6, 6);
                    if (pts.Length > 0 && sf.Labels.Expression != null) pe.Graphics.DrawString(sf.Labels.Text(sf, i), Font, Brushes.Black, pts[0]);
                }
            }
        }
    }
}
