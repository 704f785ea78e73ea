/*
 * Computes the exponential variogram for kriging. GetValue rises from the nugget C0 toward C0 + C1
 * but never quite reaches it, with Range acting as the practical range.
 */
using System;

namespace Lanrolor
{
    public class ModelExponential : IKrigingModel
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
                return "Exponential";
            }
        
        }
         

        public double GetValue(double distance)
        {

            // Returning C0 before the division also keeps a zero Range from producing 0/0 at the
            // origin.
            if (distance == 0)
            {
                return mnugget;
            }
            else
            {
              // The factor 3 means that at distance = Range the sill term is 1 − e⁻³, about 0.95
              // of C1. Math.Abs gives a negative lag the same value as the matching positive one.
              return mnugget+ (msill * (1 - Math.Exp(-3 * Math.Abs(distance) / mrange)));
            }
        }


        #endregion
    }
}
