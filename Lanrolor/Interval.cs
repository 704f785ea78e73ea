using System;

namespace Lanrolor {
    /// <summary>
    /// Closed interval [Low, High] on one axis; Interval2D combines two of them.
    /// </summary>
    public class Interval {
        public readonly double Low;
        public readonly double High;

        public Interval(double low, double high) {
            Low = Math.Min(low, high);
            High = Math.Max(low, high);
        }

        public bool Intersects(Interval b) {
            return b.High >= Low && b.Low <= High;
        }

        public bool Contains(double x) {
            return Low <= x && x <= High;
        }

        public override string ToString() {
            return "[" + Low + ", " + High + "]";
        }
    }
}
