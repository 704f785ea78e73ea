/*
 * Exercises the map viewer on a small ASCII grid: zoom, pan and full extents, the value under the
 * mouse, colour scheme and shading, the histogram and its draggable line, contour limits and
 * layers, saving as XYZ, a depth file in the residual workflow, and legend group and layer
 * commands. Viewer writes the grid and a SimulationEntity describing it into a fresh temp folder
 * and shows a FormMap on them. Tool clicks toolbar buttons by their Tag.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Lanrolor;
using Xunit;

namespace Tests
{
    /// <summary>The map viewer on a 4 x 3 grid the test writes: columns at x 100..400 hold 1025, 1125, 1225, 1325.</summary>
    public class FormMapTests
    {
        /// <summary>
        /// Viewer sets this to its fresh temp folder, ending in a slash, and tests build their own
        /// file paths on it.
        /// </summary>
        static string folder;

        /// <summary>Opens the viewer as FormMain.showMap does, on the entity's map file.</summary>
        static FormMap Viewer(bool residualWorkflow = false)
        {
            folder = Path.Combine(Path.GetTempPath(), "lanrolor_map_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(folder);
            // The lower-left cell centre is 100, 500 and the cell size is 100, giving four columns
            // at x 100 to 400 and three rows at y 500 to 700, each row running 1025 to 1325 from
            // left to right.
            File.WriteAllLines(folder + "Z_MAP.asc", new[] { "ncols 4", "nrows 3", "xllcenter 100", "yllcenter 500", "cellsize 100", "nodata_value 99999" }
                .Concat(Enumerable.Repeat("1025 1125 1225 1325", 3)));
            // The entity carries the map file, a temp folder, map type and layer, the 4 x 3 size,
            // grid bounds and one layer name.
            SimulationEntity se = new SimulationEntity();
            se.MapFile = folder + "Z_MAP.asc";
            se.TempFolderpath = folder;
            se.MapType = 5;
            se.MapLayernr = 1;
            se.MapNcols = 4;
            se.MapNrows = 3;
            se.GridXMin = 100;
            se.GridXMax = 500;
            se.GridYMin = 500;
            se.GridYMax = 800;
            se.AlLayername = new ArrayList { "Base" };
            Ui.InstallBesideProgram();
            FormMap map = new FormMap(false, residualWorkflow, null, se, "Z");
            map.Show();
            return map;
        }

        /// <summary>Clicks the button of the window's toolbar as a user does, where it is shown.</summary>
        static void Tool(FormMap map, string bar, string tag)
        {
            ToolBar toolBar = Ui.Get<ToolBar>(map, bar);
            // The toolbar must belong to this map window.
            Assert.Same(map, toolBar.FindForm());
            // The button is found by its Tag and clicked at its centre, with mouse down then up
            // sent to the toolbar itself.
            System.Drawing.Rectangle button = toolBar.Buttons.Cast<ToolBarButton>().First(b => (string)b.Tag == tag).Rectangle;
            MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, button.X + button.Width / 2, button.Y + button.Height / 2, 0);
            Ui.Call(toolBar, "OnMouseDown", click);
            Ui.Call(toolBar, "OnMouseUp", click);
        }

        [Fact]
        public void ZoomPanFullExtentAndValueUnderTheMouse()
        {
            using (FormMap map = Viewer())
            {
                AxMapWinGIS.AxMap axMap = Ui.Get<AxMapWinGIS.AxMap>(map, "axMap1");
                double x0 = 0, y0 = 0, x1 = 0, y1 = 0;
                axMap.PixelToProj(0, 0, ref x0, ref y0);
                axMap.PixelToProj(axMap.Width, axMap.Height, ref x1, ref y1);
                Tool(map, "toolBar1", "ZoomIn");
                // With the zoom-in tool, a click at the centre must halve the shown x width
                // measured before zooming.
                Ui.Call(axMap, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, axMap.Width / 2, axMap.Height / 2, 0));
                double zx0 = 0, zx1 = 0, zy = 0;
                axMap.PixelToProj(0, 0, ref zx0, ref zy);
                axMap.PixelToProj(axMap.Width, axMap.Height, ref zx1, ref zy);
                Assert.Equal((x1 - x0) / 2, zx1 - zx0, 1);

                Tool(map, "toolBar1", "Pan");
                // Dragging 10 px to the right pans the view, so the left edge must move to a
                // smaller x.
                Ui.Call(axMap, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
                Ui.Call(axMap, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 20, 10, 0));
                double px = 0, py = 0;
                axMap.PixelToProj(0, 0, ref px, ref py);
                Assert.True(px < zx0);

                Tool(map, "toolBar1", "FullExtents");
                double fx = 0, fy = 0;
                axMap.PixelToProj(axMap.Width, axMap.Height, ref fx, ref fy);
                Assert.Equal(x1, fx, 3);

                // The right-hand column (x 400) holds 1325.
                Ui.Call(axMap, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, (int)(axMap.Width * (400 - x0) / (x1 - x0)), axMap.Height / 2, 0));
                // The pixel comes from scaling x 400 into the full-extent range; the status text
                // must end with that column's value to one decimal.
                Assert.EndsWith("Value = 1325.0", Ui.Get<StatusBar>(map, "statusBar1").Panels[0].Text);
            }
        }

        [Fact]
        public void ColourSchemeAndShadingRebuildTheGridImage()
        {
            using (FormMap map = Viewer())
            {
                MapWinGIS.Image before = Ui.Get<MapWinGIS.Image>(map, "image");
                System.Drawing.Color corner = before.Picture.GetPixel(0, 0);
                // Colour scheme 2 must replace the image object and change its corner pixel.
                Ui.Get<ComboBox>(map, "cb1").SelectedIndex = 2;
                MapWinGIS.Image scheme = Ui.Get<MapWinGIS.Image>(map, "image");
                Assert.NotSame(before, scheme);
                Assert.NotEqual(corner, scheme.Picture.GetPixel(0, 0));
                // Setting the shading bar to 0 builds the image again with another corner pixel;
                // the legend map must still hold a single layer.
                Ui.Get<TrackBar>(map, "trb1").Value = 0;
                Assert.NotEqual(scheme.Picture.GetPixel(0, 0), Ui.Get<MapWinGIS.Image>(map, "image").Picture.GetPixel(0, 0));
                Assert.Single(Ui.Get<LegendControl.Legend>(map, "legend1").Map.Layers);
            }
        }

        [Fact]
        public void HistogramCountsTheGridAndItsWindowLineMoves()
        {
            using (FormMap map = Viewer())
            {
                // bu3 draws the histogram, and its counts over the 12 grid cells must add up to
                // 12.
                Ui.Click(map, "bu3");
                Assert.NotNull(Ui.Get<PictureBox>(map, "pb1").Image);
                ArrayList counts = Ui.Get<ArrayList>(map, "ary1");
                Assert.Equal(12.0, counts.Cast<object>().Sum(c => Convert.ToDouble(c)));
                float left = Ui.Get<float>(map, "leftReal");
                // Grab the left line (80 px into the plot, 20 px margin) and drag it 40 px right.
                PictureBox pb1 = Ui.Get<PictureBox>(map, "pb1");
                // A move to 100, 40 comes before the press there, and the release at 140 ends a 40
                // px drag.
                Ui.Call(pb1, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 100, 40, 0));
                Ui.Call(pb1, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 100, 40, 0));
                Ui.Call(pb1, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 140, 40, 0));
                Assert.True(Ui.Get<float>(map, "leftReal") > left);
            }
        }

        [Fact]
        public void HistogramWithoutCountsIsDrawn()
        {
            // An empty histogram is drawn on a worker task; the test fails if drawing has not
            // returned within 10 seconds.
            GraphicHistogram histogram = new GraphicHistogram { Width = 500, Height = 90, XSlice = 20, YSlice = 20, XAxisText = "Value", YAxisText = "Hist", Title = "Histogram", XrealValue = 1, YrealValue = 0 };
            System.Threading.Tasks.Task<System.Drawing.Bitmap> draw = System.Threading.Tasks.Task.Run(() => { histogram.InitializeGraph(); return histogram.GetGraph(); });
            Assert.True(draw.Wait(10000));
        }

        [Fact]
        public void ContourLimitsLeftUnchangedKeepAllTheirDecimals()
        {
            double min = 0, max = 0;
            // The callback stores the limits the form hands back; the form opens with 1100.25 and
            // 1299.125.
            using (FormContour contour = new FormContour((n, low, high) => { min = low; max = high; }, 4, 1100.25, 1299.125))
            {
                contour.Show();
                // Focus passes through both boxes without typing, and apply must still return
                // every decimal.
                Ui.Get<TextBox>(contour, "texb_min").Focus();
                Ui.Get<TextBox>(contour, "texb_max").Focus();
                Ui.Click(contour, "bu_apply");
                Assert.Equal(1100.25, min);
                Assert.Equal(1299.125, max);
            }
        }

        [Fact]
        public void ContourLinesAtTheChosenLevelsAreAddedAsALayer()
        {
            using (FormMap map = Viewer())
            {
                Ui.Click(map, "bu1");
                FormContour contour = Application.OpenForms.OfType<FormContour>().Single();
                // Limits 1100 and 1300 must give five levels, 1100 to 1300 in steps of 50, read
                // from the first field of each shape.
                Ui.Type(contour, "texb_int", "2");
                Ui.Type(contour, "texb_min", "1100");
                Ui.Type(contour, "texb_max", "1300");
                Ui.Click(contour, "bu_apply");
                contour.Close();
                MapWinGIS.Shapefile lines = Ui.Get<MapWinGIS.Shapefile>(map, "shpfile_cont");
                double[] levels = Enumerable.Range(0, lines.NumShapes).Select(i => Convert.ToDouble(lines.get_CellValue(0, i))).Distinct().OrderBy(v => v).ToArray();
                Assert.Equal(new double[] { 1100, 1150, 1200, 1250, 1300 }, levels);
                double x = 0, y = 0;
                // The 1100 line crosses three quarters of the way from column 100 (1025) to column
                // 200 (1125), at x 175.
                lines.get_Shape(Array.IndexOf(Enumerable.Range(0, lines.NumShapes).Select(i => Convert.ToDouble(lines.get_CellValue(0, i))).ToArray(), 1100.0)).get_XY(0, ref x, ref y);
                Assert.Equal(175.0, x, 3);
                Assert.True(Ui.Get<LegendControl.Legend>(map, "legend1").Layers.IsValidHandle(Ui.Get<int>(map, "handle_contour")));
                // A new colour scheme rebuilds the grid layer; the contours stay drawn on top of it.
                Ui.Get<ComboBox>(map, "cb1").SelectedIndex = 2;
                Assert.Equal(Ui.Get<int>(map, "handle_contour"), Ui.Get<LegendControl.Legend>(map, "legend1").Map.Order.Last());
            }
        }

        [Fact]
        public void SaveAsXyzWritesEveryCell()
        {
            using (FormMap map = Viewer())
            {
                string xyz = folder + "grid.xyz";
                // bu2 saves to the chosen path with one line per cell, 12 for 4 x 3, corners 100,
                // 500 and 400, 700 included.
                Dialogs.Answer(() => Ui.Click(map, "bu2"), xyz);
                string[] lines = File.ReadAllLines(xyz);
                Assert.Equal(12, lines.Length);
                Assert.Contains("400.0 700.0 1325.0", lines);
                Assert.Contains("100.0 500.0 1025.0", lines);
            }
        }

        [Fact]
        public void DepthFileOpensAsALayerAndIsSavedAsAnotherInTheResidualWorkflowMap()
        {
            using (FormMap map = Viewer(true))
            {
                // Three lines, each with x, y, a value and a name; each must become a shape in the
                // depth shapefile.
                File.WriteAllLines(folder + "wells.txt", new[] { "150 550 1100 W1", "350 650 1300 W2", "250 750 1200 W3" });
                Dialogs.Answer(() => Ui.Menu(map, "openToolStripMenuItem"), folder + "wells.txt");
                Assert.Equal(3, Ui.Get<MapWinGIS.Shapefile>(map, "shpfile_depth").NumShapes);
                // This append works only if the open left no handle on the file.
                File.AppendAllText(folder + "wells.txt", "");
                Assert.Contains("wells.txt", map.Text);
                Dialogs.Answer(() => Ui.Menu(map, "saveAsToolStripMenuItem"), folder + "saved.txt");
                string[] saved = File.ReadAllLines(folder + "saved.txt");
                Assert.Equal("SavedByLanrolor", saved[0]);
                // Three header lines come first, so index 4 is the second well, W2, written
                // tab-separated with its value repeated.
                Assert.Equal("350.0\t650.0\t1300.0\t1300.0\tW2", saved[4]);
                Assert.Contains("saved.txt", map.Text);
            }
        }

        [Fact]
        public void LegendMenuAndToolbarAddRenameMoveAndRemoveGroupsAndSetIcons()
        {
            using (FormMap map = Viewer())
            {
                LegendControl.Legend legend = Ui.Get<LegendControl.Legend>(map, "legend1");
                Ui.Menu(map, "menuAddGroup");
                // Handle 1 is used as the new group only when it sits at position 1; otherwise the
                // test uses -1.
                int group = legend.Groups.PositionOf(1) == 1 ? 1 : -1;
                // The group is right-clicked through the legend handler before the group commands
                // act on it.
                Ui.Call(map, "legend1_GroupMouseDown", group, MouseButtons.Right);
                Dialogs.Answer(() => Ui.Menu(map, "menuRenameGroup"), "Wells");
                Assert.Equal("Wells", legend.Groups.ItemByHandle(group).Text);
                // Moving down must put the group at position 0, and moving up returns it to 1.
                Tool(map, "toolBar2", "MoveGroupDown");
                Assert.Equal(0, legend.Groups.PositionOf(group));
                Tool(map, "toolBar2", "MoveGroupUp");
                Assert.Equal(1, legend.Groups.PositionOf(group));
                Dialogs.Answer(() => Ui.Menu(map, "menuRenameLayer"), "Depth grid");
                Assert.Equal("Depth grid", Ui.Get<AxMapWinGIS.AxMap>(map, "axMap1").get_LayerName(legend.SelectedLayer));
                // The first .ico file in the Icons folder beside the program is given to both icon
                // dialogs.
                string icon = Directory.GetFiles(Path.Combine(Application.StartupPath, "Icons"), "*.ico")[0];
                Dialogs.Answer(() => Tool(map, "toolBar2", "SetGroupIcon"), icon);
                Assert.NotNull(legend.Groups.ItemByHandle(group).Icon);
                Dialogs.Answer(() => Tool(map, "toolBar2", "SetLayerIcon"), icon);
                Assert.NotNull(legend.Layers.ItemByHandle(legend.SelectedLayer).Icon);
                Ui.Menu(map, "menuRemoveGroup");
                Assert.False(legend.Groups.IsValidHandle(group));
            }
        }
    }
}
