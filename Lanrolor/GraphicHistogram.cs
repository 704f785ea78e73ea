/*
 * Draws a chart into an in-memory Bitmap, either as bars or as red markers. Bars span consecutive
 * X1Axis values, with Y1Axis heights and XYColor fills; markers sit at XAxis/YAxis pairs. Callers
 * set the properties and call InitializeGraph, which creates the bitmap with a white background,
 * axes, captions and title. Then CreateLines or CreateGraph plots the data, SetXAxis2 can add x
 * tick labels, and GetGraph adds y-axis ticks and returns the bitmap. Each public draw method maps
 * chart coordinates to pixels by adding XSlice to x and turning y into Height - YSlice - y, so
 * (0,0) is the lower-left axis corner. Plotting sets GraphXprop and GraphYprop, the pixels per
 * data unit that SetXAxis2 reuses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;


namespace Lanrolor
{
    public class GraphicHistogram
    {
        /// <summary>
        /// Bitmap size in pixels; the Width and Height setters ignore values of 20 or less.
        /// </summary>
        private int widthGraph = 550;
        private int heightGraph = 200;
        private ArrayList graphXAxis;
        private ArrayList graphYAxis;
        private ArrayList graphXYColor;
        /// <summary>
        /// Bar edges on x and bar heights on y; n edges give n - 1 bars.
        /// </summary>
        private ArrayList graphx1Axis;
        private ArrayList graphy1Axis;
        private Color graphColorL = Color.Red;
        /// <summary>
        /// Margins in pixels between the bitmap edge and the plot origin, used in each coordinate
        /// mapping.
        /// </summary>
        private float graphXSlice = 1;
        private float graphYSlice = 1;
        private string graphXAxisText = "Distances m";
        private string graphYAxisText = "Semivariogram";
        private string graphTitle = "Line Graph";
        private Color graphTitleBackColor = Color.White;
        private Color graphTitleForeColor = Color.Black;
        private float graphYrealValue = 10;
        private float graphXrealValue = 10;
        /// <summary>
        /// Pixels per data unit; overwritten by SetPixels and SetPoints and read by SetXAxis2.
        /// </summary>
        private float graphXprop = 1;
        private float graphYprop = 1;
        private Graphics objGraphics;
        private Bitmap objBitmap;
        /// <summary>
        /// Subtracted from bar edges and x tick values so that MinD sits on the y axis.
        /// </summary>
        private float minD;

        #region Properties
        public int Width
        {
            get { return widthGraph; }
            set { if (value > 20) { widthGraph = value; } }
        }

        public int Height
        {
            get { return heightGraph; }
            set { if (value > 20) { heightGraph = value; } }
        }

        public ArrayList XAxis
        {
            get { return graphXAxis; }
            set { graphXAxis = value; }
        }

        public ArrayList YAxis
        {
            get { return graphYAxis; }
            set { graphYAxis = value; }
        }

        public ArrayList XYColor
        {
            get { return graphXYColor; }
            set { graphXYColor = value; }
        }

        public ArrayList X1Axis
        {
            get { return graphx1Axis; }
            set { graphx1Axis = value; }
        }

        public ArrayList Y1Axis
        {
            get { return graphy1Axis; }
            set { graphy1Axis = value; }
        }

        public Color GraphColor
        {
            get { return graphColorL; }
            set { graphColorL = value; }
        }

        public float XSlice
        {
            get { return graphXSlice; }
            set { graphXSlice = value; }
        }

        public float YSlice
        {
            get { return graphYSlice; }
            set { graphYSlice = value; }
        }

        public string XAxisText
        {
            get { return graphXAxisText; }
            set { graphXAxisText = value; }
        }

        public string YAxisText
        {
            get { return graphYAxisText; }
            set { graphYAxisText = value; }
        }

        public string Title
        {
            get { return graphTitle; }
            set { graphTitle = value; }
        }

        public Color TitleBackColor
        {
            get { return graphTitleBackColor; }
            set { graphTitleBackColor = value; }
        }

        public Color TitleForeColor
        {
            get { return graphTitleForeColor; }
            set { graphTitleForeColor = value; }
        }

        public float XrealValue
        {
            get { return graphXrealValue; }
            set { graphXrealValue = value; }
        }

        public float YrealValue
        {
            get { return graphYrealValue; }
            set { graphYrealValue = value; }
        }

        public float GraphXprop
        {
            get { return graphXprop; }
            set { graphXprop = value; }
        }

        public float GraphYprop
        {
            get { return graphYprop; }
            set { graphYprop = value; }
        }

        public float MinD
        {
            get { return minD; }
            set { minD = value; }
        }

        #endregion

        /// <summary>
        /// With XSlice 1, YSlice 1 and Height 200, chart point (0,0) lands on pixel (1,199).
        /// </summary>
        public void DrawLine(float x1, float y1, float x2, float y2)
        {
            x1 = x1 + XSlice;
            x2 = x2 + XSlice;
            y1 = Height - YSlice - y1;
            y2 = Height - YSlice - y2;
            using (Pen pen = new Pen(Color.Black, 1)) objGraphics.DrawLine(pen, x1, y1, x2, y2);
        }

        public void FillRectangle(float x1, float y1, float x2, float y2, Color c1)
        {
            // The rectangle runs right from x1 for the absolute width, and its top is chart y2, so
            // callers pass the left edge and the higher y; SetPixels passes y1 = 0 so bars grow up
            // from the axis.
            float width = Math.Abs(x2 - x1);
            float height = Math.Abs(y2 - y1);
            x1 = x1 + XSlice;
            float yl = Height - YSlice - y2;
            using (SolidBrush brush = new SolidBrush(c1)) objGraphics.FillRectangle(brush, x1, yl, width, height);
        }

        public void DrawText(float x1, float y1, string text, int size)
        {
            x1 = x1 + XSlice;
            y1 = Height - YSlice - y1;
            // The position is the text's top-left corner, so labels hang below the mapped point.
            using (Font font = new Font("Verdana", size))
            using (SolidBrush brush = new SolidBrush(Color.Black)) objGraphics.DrawString(text, font, brush, x1, y1);
        }

        public void DrawPoint(float x1, float y1, int size)
        {
            x1 = x1 + XSlice;
            y1 = Height - YSlice - y1;
            // The marker's bounding box starts at the mapped point, so a size of 3 extends 3
            // pixels right and down; both fill and outline are red.
            using (SolidBrush brush = new SolidBrush(Color.Red)) objGraphics.FillEllipse(brush, x1, y1, size, size);
            using (Pen pen = new Pen(Color.Red)) objGraphics.DrawEllipse(pen, x1, y1, size, size);
        }

        public void InitializeGraph()
        {
            // A fresh bitmap on each call erases earlier drawing; the draw methods need this to
            // have run first because objGraphics starts null.
            objBitmap = new Bitmap(Width, Height);
            if (objGraphics != null) objGraphics.Dispose();
            objGraphics = Graphics.FromImage(objBitmap);
            objGraphics.FillRectangle(new SolidBrush(Color.White), 0, 0, Width, Height);
            // Axes end at Width - 2*XSlice and Height - 2*YSlice in chart units, leaving an XSlice
            // or YSlice margin on the far side too.
            DrawLine(0, 0, Width - 2 * XSlice, 0);
            DrawLine(0, 0, 0, Height - 2 * YSlice);
            // Captions and title use raw pixel coordinates, not the chart mapping.
            SetAxisText(ref objGraphics);
            CreateTitle(ref objGraphics);
        }

        public void CreateGraph(Color graphColor)
        {
            GraphColor = graphColor;
            SetPoints(ref objGraphics);
        }

        public void CreateLines()
        {
            SetPixels(ref objGraphics);
        }

        public Bitmap GetGraph()
        {
            // The y tick step is Multip(YrealValue), the same value the plotting methods divide 50
            // by, so labels 50 pixels apart match the plotted scale; YrealValue 347 gives steps of
            // 300, and a bar of 600 reaches the second label.
            SetYAxis(ref objGraphics, Multip(YrealValue));
            return objBitmap;
        }

        #region Private Methods

        /// <summary>
        /// Rounds a value to a coarse step for axis scales. Values of 1 or less are rounded to the
        /// decimal place of their first significant digit, so 0.0347 gives 0.03. Larger values keep
        /// one significant digit plus one decimal of the next power of ten, so 347 gives 300 (0.347
        /// rounds to 0.3, times 1000). A value of 0 or below skips the loop and is rounded whole.
        /// </summary>
        public float Multip(float number)
        {
            float numertemp = 0;
            int po = 0;
            int pow = 0;
            if (number <= 1)
            {
                numertemp = number;
                po = 1;
                pow = 0;

                // Each pass multiplies the original by the next power of ten until the product
                // reaches 1; pow then counts the decimals kept by the rounding.
                while (number < 1 && number > 0)
                {
                    po = po * 10;
                    pow++;
                    number = numertemp * po;
                }
                numertemp = (float)System.Math.Round(numertemp, pow);
                return numertemp;
            }
            else
            {
                numertemp = number;
                po = 1;
                pow = 0;

                // Divides by growing powers of ten until the quotient is 1 or less; 10 stops at po
                // 10 and returns 10, and 5 gives 0.5 times 10.
                while (number > 1)
                {
                    po = po * 10;
                    pow++;
                    number = numertemp / po;
                }
                numertemp = numertemp / po;
                numertemp = (float)System.Math.Round(numertemp, 1);
                return numertemp * po;
            }
        }

        private void SetXAxis(ref Graphics objGraphics, float islices)
        {
            float x1 = 0;
            float y1 = 3;
            float x2 = 0;
            float y2 = -3;
            int j = 0;
            float stext = 0;
            int ktext = 1;
            // A tick every 10 pixels; j reaches 5 at i = 50, 100, 150 and so on, where a longer
            // tick and the label MinD + islices*ktext go, so MinD 0 and islices 20 give labels 20,
            // 40, 60.
            for (float i = 0; i <= Width - 2 * XSlice; i = i + 10)
            {
                if (j == 5)
                {
                    DrawLine(x1 + i, y1, x2 + i, y2);
                    stext = MinD + (islices * ktext);
                    // Labels beyond 100 in size get one decimal, beyond 1 get three, and smaller
                    // ones use exponential form such as 5.0e-001.
                    if (stext > 100 || stext < -100)
                        DrawText(x1 + i - 10, y2, stext.ToString("0.0"), 6);
                    else if (stext > 1 || stext < -1)
                        DrawText(x1 + i - 10, y2, stext.ToString("0.000"), 6);
                    else
                        DrawText(x1 + i - 10, y2, stext.ToString("e1"), 6);
                    j = 0;
                    ktext++;
                }
                else
                    DrawLine(x1 + i, y1 - 2, x2 + i, y2 + 2);
                j++;
            }

        }

        public void SetXAxis2(List<double> ListXAxisValues)
        {
            float x1 = 0;
            float y1 = 3;
            float y2 = -3;
            float y3 = 0; // Name of staff values

            for (int i = 0; i < ListXAxisValues.Count; i++)
            {
                double dTemp = ListXAxisValues[i];
                // Values are placed as the bars place them, at (value - MinD) * graphXprop, so
                // this belongs after CreateLines has set graphXprop; before that the factor is 1.
                x1 = (float.Parse(dTemp.ToString()) - MinD) * graphXprop;
                DrawLine(x1, y1, x1, y2);
                y3 = float.Parse(ListXAxisValues[i].ToString());
                if (y3 > 100 || y3 < -100)
                    DrawText(x1 - 10, y2, y3.ToString("0.0"), 6);
                else if (y3 > 1 || y3 < -1)
                    DrawText(x1 - 10, y2, y3.ToString("0.000"), 6);
                else
                    DrawText(x1 - 10, y2, y3.ToString("e1"), 6);
            }
        }

        private void SetYAxis(ref Graphics objGraphics, float islices)
        {
            int x1 = 3;
            int y1 = 0;
            int x2 = -3;
            int y2 = 0;
            int j = 0;
            int ktext = 1;
            // Integer counter with a strict bound, so no tick falls exactly at Height - 2*YSlice;
            // labelled ticks come every 50 pixels.
            for (int i = 0; i < Height - 2 * YSlice; i = i + 10)
            {
                if (j == 5)
                {
                    DrawLine(x1, y1 + i, x2, y2 + i);
                    // The label's top-left corner sits left of the tick and 6 pixels above it.
                    DrawText(x1 - 18, y2 + i + 6, Convert.ToString(islices * ktext), 6);
                    j = 0;
                    ktext++;
                }
                else
                    DrawLine(x1 - 2, y1 + i, x2 + 2, y2 + i);
                j++;
            }

        }

        private void SetPixels(ref Graphics objGraphics)
        {
            // x uses 50 pixels per XrealValue units without Multip rounding; with MinD 100 and
            // XrealValue 10, edges 110, 120, 130 map to 50, 100, 150 pixels and give two bars.
            graphXprop = (50 / XrealValue);
            graphYprop = (50 / Multip(YrealValue));
            // Element 0 is read before the count check, so both lists need at least one entry.
            float bardistPast1 = (float.Parse(graphx1Axis[0].ToString()) - MinD) * graphXprop;
            float coorYPast = float.Parse(graphy1Axis[0].ToString());
            // Lists of different lengths draw nothing.
            if (graphx1Axis.Count == graphy1Axis.Count)
            {
                for (int i = 0, j = 0; i < graphx1Axis.Count - 1 && j < graphy1Axis.Count - 1; i++, j++)
                {
                    // A bar is drawn only when its left edge lies strictly inside the x axis, so
                    // one starting exactly at MinD is skipped; its height is the y value at its
                    // left edge, and XYColor must hold a Color for each bar.
                    if (bardistPast1 > 0 && bardistPast1 < (Width - 2 * XSlice))
                        FillRectangle(bardistPast1, 0, (float.Parse(graphx1Axis[i + 1].ToString()) - MinD) * graphXprop, float.Parse(graphy1Axis[j].ToString()) * graphYprop, (Color)graphXYColor[i]);
                    bardistPast1 = (float.Parse(graphx1Axis[i + 1].ToString()) - MinD) * graphXprop;
                    float coorYNew = float.Parse(graphy1Axis[j + 1].ToString());
                }
            }
        }

        private void SetPoints(ref Graphics objGraphics)
        {
            // Both scales use the rounded Multip step, so 50 pixels equal one axis step.
            graphXprop = (50 / Multip(XrealValue));
            graphYprop = (50 / Multip(YrealValue));
            float coorXPast = float.Parse(XAxis[0].ToString());
            float coorYPast = float.Parse(YAxis[0].ToString());
            if (XAxis.Count == YAxis.Count)
            {
                for (int i = 0; i < XAxis.Count; i++)
                {
                    // The 1.5 offsets are applied in data units before scaling, and MinD is not
                    // subtracted here, unlike for the bars.
                    DrawPoint((float.Parse(XAxis[i].ToString()) - 1.5f) * graphXprop, (float.Parse(YAxis[i].ToString()) + 1.5f) * graphYprop, 3);
                }
            }
        }

        private void SetAxisText(ref Graphics objGraphics)
        {
            // The x caption starts XSlice left of the middle and 20 pixels below the x axis.
            objGraphics.DrawString(XAxisText, new Font("Verdana", 7), new SolidBrush(Color.Black), Width / 2 - XSlice, Height - YSlice + 20);
            int x = 2;
            int y = (int)(Height / 2 - YSlice);
            // The y caption is written vertically, one character every 8 pixels from mid-height
            // down.
            for (int i = 0; i < YAxisText.Length; i++)
            {
                objGraphics.DrawString(YAxisText[i].ToString(), new Font("Verdana", 7), new SolidBrush(Color.Black), x, y);
                y = y + 8;
            }
        }

        private void CreateTitle(ref Graphics objGraphics)
        {
            // The title box starts near the horizontal middle and is Width - 2*XSlice wide, so the
            // title text begins there.
            Rectangle titleRectangle = new Rectangle((int)(Width / 2 - XSlice), 0, (int)(Width - 2 * XSlice), 20);
            objGraphics.FillRectangle(new SolidBrush(TitleBackColor), titleRectangle);
            objGraphics.DrawString(Title, new Font("Verdana", 8), new SolidBrush(TitleForeColor), titleRectangle);
        }

        #endregion
    }


}
