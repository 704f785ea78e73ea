/*
 * Linear variogram model: it rises in a straight line from the nugget and is capped at nugget plus
 * sill once the distance reaches the range.
 */
using System;

namespace Lanrolor
{
    public class ModelLineal : IKrigingModel
    {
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
            get { return "Lineal"; }
        }

        /// <summary>
        /// Below the range the value grows by sill/range per unit distance. Example: range 100,
        /// sill 2, nugget 0.5 and distance 50 give 0.5 + 0.02·50 = 1.5.
        /// </summary>
        public double GetValue(double distance)
        {
            if (distance < mrange)
            {
                return mnugget + msill/mrange * Math.Abs(distance);
            }
            else
            {
                // At or beyond the range the value is flat at nugget + sill. For example, distance
                // 100 gives 2.5, the same value the line reaches at its end, so the curve has no
                // jump.
                return mnugget + msill;
            }
        }
        
        #endregion
    }
}
