/*
 * Computes the circular variogram for kriging. GetValue returns the nugget C0 plus the sill C1
 * scaled by a curve that rises from 0 at distance 0 to 1 at Range, then stays flat.
 */
using System;

namespace Lanrolor
{
    public class ModelCircular : IKrigingModel
    {
        private double mrange = 1;
        private double msill = 0;
        private double mnugget = 0;

        #region IKrigingModel Members

        public double Range
        {
            get { return mrange; }
            set { mrange = value; }
        }

        public double C1
        {
            get { return msill; }
            set { msill = value; }
        }

        public double C0
        {
            get { return mnugget; }
            set { mnugget = value; }
        }


        public string Name
        {
            get
            {
                return "Circular";
            }

        }

        public double GetValue(double distance)
        {
            double a;
            // A Range of zero or below returns 0 for every distance, without the nugget, and
            // avoids dividing by that Range.
            if (mrange > 0)
            {
                a = distance / mrange;
            }
            else
            {
                return 0;
            }
            if (distance <= mrange)
            {
                // Example with C0 = 0, C1 = 1 and distance = Range/2: 0.5·√0.75 ≈ 0.433, plus
                // asin(0.5) ≈ 0.524, times 2/π ≈ 0.609. At distance = Range the curve gives
                // exactly C0 + C1, which meets the flat branch.
                return mnugget + 2 * msill / Math.PI * ((distance / mrange) * Math.Sqrt(1 - (distance * distance) / (mrange * mrange)) + Math.Asin(distance / mrange));
            }
            else
            {
                return mnugget + msill;
            }
        }


        #endregion
    }
}
