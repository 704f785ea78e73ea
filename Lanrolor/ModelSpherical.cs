/*
 * Computes the spherical variogram for kriging. GetValue adds to the nugget C0 the sill C1 scaled
 * by 1.5a − 0.5a³, where a is distance/Range, and holds at C0 + C1 from Range onward.
 */
using System;

namespace Lanrolor
{
    public class ModelSpherical : IKrigingModel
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
                return "Spherical";
            }
           
        }
        
        public double GetValue(double distance)
        {
            // Distance 0 gives a = 0 also when Range is 0, where the formula would be 0/0.
            double a = distance == 0 ? 0 : distance/Range;
             
            // Example with Range 10, C0 0 and C1 2: distance 5 gives a = 0.5, 1.5·0.5 − 0.5·0.125
            // = 0.6875, result 1.375. Distance 10 gives a = 1 and the full 2, so both branches
            // meet at Range.
            if (distance <= Range)
            {
                return mnugget+msill*(1.5 * a - .5 * a * a * a);
            }
            else
            {
                return (mnugget + msill);
            }
        }


        #endregion
    }
}
