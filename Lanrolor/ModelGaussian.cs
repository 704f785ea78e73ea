/*
 * Gaussian variogram model: it stores range, sill and nugget and evaluates the Gaussian curve in
 * GetValue.
 */
using System;

namespace Lanrolor
{
    public class ModelGaussian : IKrigingModel
    {
        /// <summary>
        /// With these defaults GetValue returns 0 at every distance until C1 or C0 is set.
        /// </summary>
        double mrange = 1;
        double msill = 0;
        double mnugget = 0;
        #region IKrigingModel Members

        public double Range
        {
            get
            {
                return mrange;
            }
            set
            {
                this.mrange = value;
            }
        }

        public double C1
        {
            get
            {
                return msill;
            }
            set
            {
                this.msill = value;
            }
        }

        public double C0
        {
            get
            {
                return mnugget;
            }
            set
            {
                this.mnugget = value;
            }
        }

        public string Name
        {
            get { return "Gaussian"; }
        }

        /// <summary>
        /// Computes nugget + sill·(1 − exp(−3·h²/range²)) with h = |distance|, so the curve is
        /// symmetric in distance and equals the nugget at 0. Example: range 100, sill 2, nugget 0.5
        /// and distance 100 give exp(−3) ≈ 0.0498, then 0.5 + 2·0.950 ≈ 2.40.
        /// </summary>
        public double GetValue(double distance)
        {
            double a = 0;
            
            // A non-positive range returns 0 rather than the nugget, which also avoids dividing by
            // zero.
            if (mrange <= 0)
            {
                return 0;
            }

            a = distance / mrange;            
            return mnugget + msill * (1 - Math.Exp(-3 * (Math.Abs(distance)/mrange) * (Math.Abs(distance) / mrange)));
        }
        #endregion
    }
}
