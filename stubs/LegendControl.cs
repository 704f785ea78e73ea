// Stand-in for the LegendControl library (outside library, not to be had here): the layer list beside the
// map. It keeps layers and groups with their handles, hands the layers to the map object to draw, lists
// them plainly, and is a container for the controls the map viewer places in it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MapWindow.Interfaces
{
    public enum eLayerType { Invalid, Image, Grid, LineShapefile, PointShapefile }
}

namespace LegendControl
{
    public delegate void LayerSelected(int Handle);
    public delegate void GroupMouseDown(int Handle, MouseButtons button);

    public class Layer
    {
        public MapWindow.Interfaces.eLayerType Type { get; set; }
        public Icon Icon { get; set; }
        public int GroupHandle;
        public void Refresh() { }
    }

    public class Group
    {
        public string Text { get; set; }
        public Icon Icon { get; set; }
        public bool Expanded { get; set; }
    }

    public class Layers
    {
        private readonly Legend legend;
        internal readonly Dictionary<int, Layer> items = new Dictionary<int, Layer>();
        private int next;
        internal Layers(Legend legend) { this.legend = legend; }

        public int Add(object layer, bool visible)
        {
            int handle = next++;
            if (legend.Groups.order.Count == 0) legend.Groups.Add("Data Layers");
            items[handle] = new Layer { GroupHandle = legend.Groups.order[0] };
            if (legend.Map != null) legend.Map.AddLayer(handle, layer);
            legend.SelectedLayer = handle;
            legend.Invalidate();
            return handle;
        }

        public void Remove(int handle)
        {
            items.Remove(handle);
            if (legend.Map != null) legend.Map.RemoveLayer(handle);
            legend.Invalidate();
        }

        public void Clear() { foreach (int h in new List<int>(items.Keys)) Remove(h); }
        /// <summary>
        /// Does nothing in this stub; the layers are always listed, unlike the library, which
        /// expands their entries.
        /// </summary>
        public void ExpandAll() { }
        public bool IsValidHandle(int handle) { return items.ContainsKey(handle); }
        public int GroupOf(int handle) { return items.ContainsKey(handle) ? items[handle].GroupHandle : -1; }
        public Layer ItemByHandle(int handle) { Layer l; return items.TryGetValue(handle, out l) ? l : new Layer(); }
        public void MoveLayerWithinGroup(int handle, int newPosition) { if (legend.Map != null) legend.Map.MoveLayer(handle, newPosition); }
    }

    public class Groups
    {
        private readonly Legend legend;
        internal readonly List<int> order = new List<int>();
        private readonly Dictionary<int, Group> items = new Dictionary<int, Group>();
        private int next;
        internal Groups(Legend legend) { this.legend = legend; }

        public int Add(string name)
        {
            items[next] = new Group { Text = name, Expanded = true };
            order.Add(next);
            legend.Invalidate();
            return next++;
        }

        public void Remove(int handle) { items.Remove(handle); order.Remove(handle); legend.Invalidate(); }
        public bool IsValidHandle(int handle) { return items.ContainsKey(handle); }
        public int PositionOf(int handle) { return order.IndexOf(handle); }
        public Group ItemByHandle(int handle) { Group g; return items.TryGetValue(handle, out g) ? g : new Group(); }
        public void ExpandAll() { foreach (Group g in items.Values) g.Expanded = true; legend.Invalidate(); }
        public void CollapseAll() { foreach (Group g in items.Values) g.Expanded = false; legend.Invalidate(); }

        public void MoveGroup(int handle, int newPosition)
        {
            if (!order.Remove(handle)) return;
            order.Insert(Math.Min(Math.Max(newPosition, 0), order.Count), handle);
            legend.Invalidate();
        }
    }

    public class Legend : UserControl
    {
        public Legend() { Layers = new Layers(this); Groups = new Groups(this); SelectedLayer = -1; }

        public Layers Layers { get; private set; }
        public Groups Groups { get; private set; }
        public MapWinGIS.Map Map { get; set; }
        public Color SelectedColor { get; set; }
        public int SelectedLayer { get; set; }
        public event LayerSelected LayerSelected;
        public event GroupMouseDown GroupMouseDown;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            int line = e.Y / Font.Height, i = 0;
            foreach (int g in Groups.order)
            {
                if (i++ == line && GroupMouseDown != null) GroupMouseDown(g, e.Button);
                foreach (KeyValuePair<int, Layer> l in Layers.items)
                    if (l.Value.GroupHandle == g && i++ == line)
                    {
                        SelectedLayer = l.Key;
                        if (LayerSelected != null) LayerSelected(l.Key);
                    }
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int y = 0;
            foreach (int g in Groups.order)
            {
                e.Graphics.DrawString(Groups.ItemByHandle(g).Text, Font, Brushes.Black, 2, y);
                y += Font.Height;
                foreach (KeyValuePair<int, Layer> l in Layers.items)
                {
                    if (l.Value.GroupHandle != g) continue;
                    string name = Map != null ? Map.get_LayerName(l.Key) : "";
                    e.Graphics.DrawString(name == "" ? "Layer " + l.Key : name, Font, l.Key == SelectedLayer ? Brushes.Blue : Brushes.Black, 14, y);
                    y += Font.Height;
                }
            }
        }
    }
}
