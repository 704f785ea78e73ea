// **************************************************************************************
// * Choose a certain colorschemes for Matrix and Graph
// **************************************************************************************

using System;
using System.Drawing;
using System.Collections;
using MapWinGIS;

namespace Lanrolor
{
    //Color scheme list
    public class ColorSchemes_lanrolor
    {
        public ColorSchemes_lanrolor()
        {}

        //Determines which Gridshading or Histogram to produce
        public MapWinGIS.GridColorScheme setColorScheme(int cscb,  MapWinGIS.GridColorScheme gcs, bool graphCreated, float leftReal, float rightReal, double min, double max)
        {
            // The colour constants for the named schemes are read through this instance, while the
            // case labels use constants of the type itself, so both kinds of access are needed
            // here.
            Constants const_lanrolor = new Constants();

            // A cscb value that matches no case leaves gcs untouched, and it is returned as
            // passed. A matching case adds its breaks to the scheme the caller supplied rather
            // than to a new one.
            switch(cscb)
            {
                case Constants.COLOR_RAINBOW :
                    gcs = RainbowGcs(gcs , graphCreated , leftReal , rightReal ,  min , max );
                    break;
                case Constants.COLOR_SUMMERMOUNTAINS :
                    gcs = StandardGcs(gcs , graphCreated , leftReal , rightReal ,  min , max , const_lanrolor.COLOR_SUM_L , const_lanrolor.COLOR_SUM_M , const_lanrolor.COLOR_SUM_H );
                    break;
                case Constants.COLOR_DEADSEA :
                    gcs = StandardGcs(gcs , graphCreated , leftReal , rightReal ,  min , max , const_lanrolor.COLOR_DEA_L , const_lanrolor.COLOR_DEA_M , const_lanrolor.COLOR_DEA_H );
                    break;
                case Constants.COLOR_DESERT :
                    gcs = StandardGcs(gcs , graphCreated , leftReal , rightReal ,  min , max , const_lanrolor.COLOR_DES_L , const_lanrolor.COLOR_DES_M , const_lanrolor.COLOR_DES_H );
                    break;
                case Constants.COLOR_FALLLEAVES :
                    gcs = StandardGcs(gcs , graphCreated , leftReal , rightReal ,  min , max , const_lanrolor.COLOR_FAL_L , const_lanrolor.COLOR_FAL_M , const_lanrolor.COLOR_FAL_H );
                    break;
                case Constants.COLOR_GLACIERS :
                    gcs = StandardGcs(gcs , graphCreated , leftReal , rightReal ,  min , max , const_lanrolor.COLOR_GLA_L , const_lanrolor.COLOR_GLA_M , const_lanrolor.COLOR_GLA_H );
                    break;
                case Constants.COLOR_VALLEYFIRES :
                    gcs = StandardGcs(gcs , graphCreated , leftReal , rightReal ,  min , max , const_lanrolor.COLOR_VAL_L , const_lanrolor.COLOR_VAL_M , const_lanrolor.COLOR_VAL_H );
                    break;
            }
            return gcs;
        }

        //Determines which Gridshading or Histogram to produce
        public ArrayList setHistColorScheme(int cscb,  ArrayList arX, float leftReal, float rightReal, double min, double max)
        {
            // This list starts empty, so an unmatched cscb returns an empty list instead of one
            // colour per value in arX.
            ArrayList arC = new ArrayList();
            Constants const_lanrolor = new Constants();
            // The dispatch is the same as in setColorScheme, but each branch yields one Color per
            // entry of arX, in arX order, instead of grid breaks.
            switch(cscb)
            {
                case Constants.COLOR_RAINBOW :
                    arC = rainbowHist(arX , leftReal , rightReal ,  min , max );
                    break;
                case Constants.COLOR_SUMMERMOUNTAINS :
                    arC = standardHist(arX , leftReal , rightReal ,  min , max , const_lanrolor.COLOR_SUM_L , const_lanrolor.COLOR_SUM_M , const_lanrolor.COLOR_SUM_H );
                    break;
                case Constants.COLOR_DEADSEA :
                    arC = standardHist(arX , leftReal , rightReal ,  min , max , const_lanrolor.COLOR_DEA_L , const_lanrolor.COLOR_DEA_M , const_lanrolor.COLOR_DEA_H );
                    break;
                case Constants.COLOR_DESERT :
                    arC = standardHist(arX , leftReal , rightReal ,  min , max , const_lanrolor.COLOR_DES_L , const_lanrolor.COLOR_DES_M , const_lanrolor.COLOR_DES_H );
                    break;
                case Constants.COLOR_FALLLEAVES :
                    arC = standardHist(arX , leftReal , rightReal ,  min , max , const_lanrolor.COLOR_FAL_L , const_lanrolor.COLOR_FAL_M , const_lanrolor.COLOR_FAL_H );
                    break;
                case Constants.COLOR_GLACIERS :
                    arC = standardHist(arX , leftReal , rightReal ,  min , max , const_lanrolor.COLOR_GLA_L , const_lanrolor.COLOR_GLA_M , const_lanrolor.COLOR_GLA_H );
                    break;
                case Constants.COLOR_VALLEYFIRES :
                    arC = standardHist(arX , leftReal , rightReal ,  min , max , const_lanrolor.COLOR_VAL_L , const_lanrolor.COLOR_VAL_M , const_lanrolor.COLOR_VAL_H );
                    break;
            }
            return arC;
        }

        //Rainbow gridshading color scheme
        private MapWinGIS.GridColorScheme RainbowGcs(MapWinGIS.GridColorScheme gcs, bool graphCreated, float leftReal, float rightReal, double min2, double max2)
        {
            //Range of color scheme
            double added, minadd;
            // Eight break objects are created. gcb6 and gcb17 are only filled and added when
            // graphCreated is true, and the other six always form the graded rainbow.
            MapWinGIS.GridColorBreak gcb6 = new GridColorBreakClass();
            MapWinGIS.GridColorBreak gcb11 = new GridColorBreakClass();
            MapWinGIS.GridColorBreak gcb12 = new GridColorBreakClass();
            MapWinGIS.GridColorBreak gcb13 = new GridColorBreakClass();
            MapWinGIS.GridColorBreak gcb14 = new GridColorBreakClass();
            MapWinGIS.GridColorBreak gcb15 = new GridColorBreakClass();
            MapWinGIS.GridColorBreak gcb16 = new GridColorBreakClass();
            MapWinGIS.GridColorBreak gcb17 = new GridColorBreakClass();
            // With a graph, the graded rainbow spans only leftReal..rightReal, and flat end
            // colours cover the rest of min2..max2. Without one, the rainbow spans the full
            // min2..max2.
            if(graphCreated == true)
            {
                minadd = leftReal;
                added = rightReal;

                //add color < left
                gcb6.LowColor    = Convert.ToUInt32(System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red));
                gcb6.HighColor   = Convert.ToUInt32(System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red));
                gcb6.LowValue    = rnd(min2);
			    gcb6.HighValue   = rnd(minadd);
                gcs.InsertBreak(gcb6);
            }
            else
            {
                minadd = min2;
                added = max2;
            }

            // The span is cut into six equal steps, rounded by rnd. For example, minadd 0 and
            // added 7 give 7/6 = 1.1667, which rounds to 1.17, so the inner bounds are 1.17, 2.34,
            // 3.51, 4.68 and 5.85.
            double div = rnd((added-minadd)/6);
            //color scheme
            gcb11.LowColor  = Convert.ToUInt32(System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Red));
            gcb11.HighColor = Convert.ToUInt32(System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Orange));
            gcb11.LowValue  = rnd(minadd);
            // Each boundary is passed through rnd again, so a break's HighValue and the next
            // break's LowValue are computed identically and meet exactly.
            gcb11.HighValue = rnd(minadd + (1)*div);

            gcb12.LowColor  = Convert.ToUInt32(System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Orange));
            gcb12.HighColor = Convert.ToUInt32(System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Yellow));
            gcb12.LowValue  = rnd(minadd + (1)*div);
            gcb12.HighValue = rnd(minadd + (2)*div);

            gcb13.LowColor  = Convert.ToUInt32(System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.Yellow));
            gcb13.HighColor = Convert.ToUInt32(System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.LightGreen));
            gcb13.LowValue  = rnd(minadd + (2)*div);
            gcb13.HighValue = rnd(minadd + (3)*div);

            gcb14.LowColor  = Convert.ToUInt32(System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.LightGreen));
            gcb14.HighColor = Convert.ToUInt32(System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.LightBlue));
            gcb14.LowValue  = rnd(minadd + (3)*div);
            gcb14.HighValue = rnd(minadd + (4)*div);

            gcb15.LowColor  = Convert.ToUInt32(System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.LightBlue));
            gcb15.HighColor = Convert.ToUInt32(System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.DodgerBlue));
            gcb15.LowValue  = rnd(minadd + (4)*div);
            gcb15.HighValue = rnd(minadd + (5)*div);

            gcb16.LowColor  = Convert.ToUInt32(System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.DodgerBlue));
            gcb16.HighColor = Convert.ToUInt32(System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.DarkBlue));
            gcb16.LowValue  = rnd(minadd + (5)*div);
            // This break ends at added rather than at minadd + 6*div, so in the example above the
            // last break runs from 5.85 to 7.
            gcb16.HighValue = rnd(added);

            // The graded breaks are added lowest first, after gcb6 and before gcb17, so the
            // scheme's breaks are added in ascending value order.
            gcs.InsertBreak(gcb11);
            gcs.InsertBreak(gcb12);
            gcs.InsertBreak(gcb13);
            gcs.InsertBreak(gcb14);
            gcs.InsertBreak(gcb15);
            gcs.InsertBreak(gcb16);

            if(graphCreated == true)
            {
                //add color to right
                gcb17.LowColor   = Convert.ToUInt32(System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.DarkBlue));
                gcb17.HighColor  = Convert.ToUInt32(System.Drawing.ColorTranslator.ToOle(System.Drawing.Color.DarkBlue));
                gcb17.LowValue   = rnd(added);
                gcb17.HighValue  = rnd(max2);
                gcs.InsertBreak(gcb17);
            }
            return gcs;
        }

        //Rainbow histogram color scheme
        public ArrayList rainbowHist(ArrayList arX, float leftReal, float rightReal, double min2, double max2)
        {
            // These parallel lists describe each colour range by index. colI holds its lower
            // bound, colM its upper bound, cliH the colour at the lower bound and clmH the colour
            // at the upper bound.
            ArrayList arC = new ArrayList();
            ArrayList colI = new ArrayList();
            ArrayList colM = new ArrayList();
            ArrayList cliH = new ArrayList();
            ArrayList clmH = new ArrayList();
            double leftRealH = leftReal;
            double rightRealH = rightReal;
            //Colors and range values
            cliH.Add(Color.Red);
            clmH.Add(Color.Red);
            colI.Add(rnd(min2));
            colM.Add(rnd(leftRealH));
            // This is the same six-step division as in RainbowGcs, but it is always taken over
            // leftReal..rightReal.
            double div = rnd((rightRealH-leftRealH)/6);
            cliH.Add(Color.Red);
            clmH.Add(Color.Orange);
            colI.Add(rnd(leftRealH));
            colM.Add(rnd(leftRealH + (1)*div));

            cliH.Add(Color.Orange);
            clmH.Add(Color.Yellow);
            colI.Add(rnd(leftRealH + (1)*div));
            colM.Add(rnd(leftRealH + (2)*div));

            cliH.Add(Color.Yellow);
            clmH.Add(Color.LightGreen);
            colI.Add(rnd(leftRealH + (2)*div));
            colM.Add(rnd(leftRealH + (3)*div));

            cliH.Add(Color.LightGreen);
            clmH.Add(Color.LightBlue);
            colI.Add(rnd(leftRealH + (3)*div));
            colM.Add(rnd(leftRealH + (4)*div));

            cliH.Add(Color.LightBlue);
            clmH.Add(Color.DodgerBlue);
            colI.Add(rnd(leftRealH + (4)*div));
            colM.Add(rnd(leftRealH + (5)*div));

            cliH.Add(Color.DodgerBlue);
            clmH.Add(Color.DarkBlue);
            colI.Add(rnd(leftRealH + (5)*div));
            colM.Add(rnd(rightRealH));
            // The last range is flat DarkBlue from rightReal to max2, which gives eight ranges in
            // all.
            cliH.Add(Color.DarkBlue);
            clmH.Add(Color.DarkBlue);
            colI.Add(rnd(rightRealH));
            colM.Add(rnd(max2));

            bool done = false;
            // Each entry of arX must be a boxed double, or the casts throw. A value takes the
            // first range with lower <= value < upper. For example, with min2 0, leftReal 10,
            // rightReal 70 and max2 80, div is 10, and 35 falls in 30..40, halfway from Yellow to
            // LightGreen.
            for(int j=0; j<arX.Count; j++)
            {
                done = false;

                for(int i=0; i<colI.Count;i++)
                {
                    if(done == false && (double)arX[j] >= (double)colI[i] && (double)arX[j] < (double)colM[i])
                    {
                        arC.Add(graduateColor((double)arX[j],(double)colI[i],(double)colM[i],(Color)cliH [i],(Color)clmH[i]));
                        done = true;
                    }
                }
                // Values outside every range get Black. This includes a value equal to the rounded
                // max2, because each range excludes its upper bound.
                if(done == false)
                {
                    arC.Add(Color.Black);
                }
            }
            return arC;
        }

        //Standard color scheme for gridshading
        private MapWinGIS.GridColorScheme StandardGcs(MapWinGIS.GridColorScheme gcs, bool graphCreated, float leftReal, float rightReal, double min2, double max2, Color lowCol, Color midCol, Color higCol)
        {
            //Range of color scheme
            double added, minadd;
            MapWinGIS.GridColorBreak gcb6 = new GridColorBreakClass();
            MapWinGIS.GridColorBreak gcb11 = new GridColorBreakClass();
            MapWinGIS.GridColorBreak gcb12 = new GridColorBreakClass();
            MapWinGIS.GridColorBreak gcb17 = new GridColorBreakClass();
            if(graphCreated == true)
            {
                minadd = leftReal;
                added = rightReal;

                //add color < left
                gcb6.LowColor    = Convert.ToUInt32(System.Drawing.ColorTranslator.ToOle(lowCol));
                gcb6.HighColor   = Convert.ToUInt32(System.Drawing.ColorTranslator.ToOle(lowCol));
                gcb6.LowValue    = rnd(min2);
			    gcb6.HighValue   = rnd(minadd);
                gcs.InsertBreak(gcb6);
            }
            else
            {
                minadd = min2;
                added = max2;
            }
            // The span is split into two equal steps instead of six. For example, minadd 2 and
            // added 8 give div 3, so the breaks are 2..5 (low to mid colour) and 5..8 (mid to high
            // colour).
            double div = rnd((added-minadd)/2);
            //color scheme
            gcb11.LowColor  = Convert.ToUInt32(System.Drawing.ColorTranslator.ToOle(lowCol));
            gcb11.HighColor = Convert.ToUInt32(System.Drawing.ColorTranslator.ToOle(midCol));
            gcb11.LowValue  = rnd(minadd);
            gcb11.HighValue = rnd(minadd + (1)*div);

            gcb12.LowColor  = Convert.ToUInt32(System.Drawing.ColorTranslator.ToOle(midCol));
            gcb12.HighColor = Convert.ToUInt32(System.Drawing.ColorTranslator.ToOle(higCol));
            gcb12.LowValue  = rnd(minadd + (1)*div);
            // The last break ends at added itself, so rounding of div cannot leave a gap at the top.
            gcb12.HighValue = rnd(added);

            gcs.InsertBreak(gcb11);
            gcs.InsertBreak(gcb12);

            if(graphCreated == true)
            {
                //add color to right
                gcb17.LowColor   = Convert.ToUInt32(System.Drawing.ColorTranslator.ToOle(higCol));
                gcb17.HighColor  = Convert.ToUInt32(System.Drawing.ColorTranslator.ToOle(higCol));
                gcb17.LowValue   = rnd(added);
                gcb17.HighValue  = rnd(max2);
                gcs.InsertBreak(gcb17);
            }
            return gcs;
        }

        //Standard histogram color scheme
        public ArrayList standardHist(ArrayList arX, float leftReal, float rightReal, double min2, double max2, Color lowCol, Color midCol, Color higCol)
        {
            ArrayList arC = new ArrayList();
            ArrayList colI = new ArrayList();
            ArrayList colM = new ArrayList();
            ArrayList cliH = new ArrayList();
            ArrayList clmH = new ArrayList();
            double leftRealH = leftReal;
            double rightRealH = rightReal;
            //Colors and range values
            cliH.Add(lowCol);
            clmH.Add(lowCol);
            colI.Add(rnd(min2));
            colM.Add(rnd(leftRealH));
            double div = rnd((rightRealH-leftRealH)/2);
            cliH.Add(lowCol);
            clmH.Add(midCol);
            colI.Add(rnd(leftRealH));
            colM.Add(rnd(leftRealH + (1)*div));

            cliH.Add(midCol);
            clmH.Add(higCol);
            colI.Add(rnd(leftRealH + (1)*div));
            colM.Add(rnd(rightRealH));

            cliH.Add(higCol);
            clmH.Add(higCol);
            colI.Add(rnd(rightRealH));
            colM.Add(rnd(max2));
            bool done = false;
            for(int j=0; j<arX.Count; j++)
            {
                done = false;

                for(int i=0; i<colI.Count;i++)
                {
                    if(done == false && (double)arX[j] >= (double)colI[i] && (double)arX[j] < (double)colM[i])
                    {
                        arC.Add(graduateColor((double)arX[j],(double)colI[i],(double)colM[i],(Color)cliH [i],(Color)clmH[i]));
                        done = true;
                    }
                }
                if(done == false)
                {
                    arC.Add(Color.Black);
                }
            }
            return arC;
        }

        //Graduate color pattern
        private Color graduateColor(double v, double vlow, double vhigh, Color clow, Color chigh)
        {
            // Both callers only pass values that already passed this same test, so White is not
            // produced through them. The test also means that equal vlow and vhigh return White
            // before the division below could divide by zero.
            if(v < vlow || v >= vhigh)
            {
                return Color.White;
            }
            byte alphalow = clow.A;
            byte redlow = clow.R;
            byte greenlow = clow.G;
            byte bluelow = clow.B;

            byte alphahigh = chigh.A;
            byte redhigh = chigh.R;
            byte greenhigh = chigh.G;
            byte bluehigh = chigh.B;

            byte red;
            byte green;
            byte blue;
            Color cl;

            // perc is the value's fraction of the way from vlow to vhigh, in the range [0, 1).
            double perc = (v-vlow)/(vhigh-vlow);

            // Each channel is interpolated linearly, and the cast truncates the result. For
            // example, going from Red (255,0,0) to Orange (255,165,0) at perc 0.5, green is 82.5,
            // which truncates to 82.
            red = (byte) (redlow + perc*(redhigh-redlow));
            green = (byte) (greenlow + perc*(greenhigh-greenlow));
            blue = (byte) (bluelow + perc*(bluehigh-bluelow));

            cl = System.Drawing.Color.FromArgb(red,green,blue);
            return cl;
        }

        //Rounding off values function
        private double rnd(double v)
        {
            double retV = 0;
            // Precision shrinks as magnitude grows: beyond ±100 the value rounds to a whole
            // number, beyond ±10 to one decimal, beyond ±1 to two, and otherwise to three. For
            // example, 123.456 gives 123 and 0.12345 gives 0.123. Exactly 100 or 10 falls to the
            // finer branch, and Math.Round's default rounds midpoints to even.
            if(v>100 || v<-100)
            {
                retV = System.Math.Round(v,0);
            }
            else if(v>10 || v<-10)
            {
                retV = System.Math.Round(v,1);
            }
            else if(v>1||v<-1)
            {
                retV = System.Math.Round(v,2);
            }
            else
            {
                retV = System.Math.Round(v,3);
            }
            return retV;
        }


    }
}
