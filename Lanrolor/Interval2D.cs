/*
 * Represents an axis-aligned rectangle as the product of an X interval and a Y interval.
 * QuadTree.Query2D uses it both to test each stored point and to read the bounds it uses for
 * pruning.
 */
using System;

namespace Lanrolor {
    public class Interval2D {
        public readonly Interval IntervalX;
        public readonly Interval IntervalY;

        public Interval2D(Interval intervalX, Interval intervalY) {
            IntervalX = intervalX;
            IntervalY = intervalY;
        }
        /// <summary>
        /// Two rectangles overlap only when both their X intervals and their Y intervals overlap;
        /// if the X intervals miss, the Y test is skipped.
        /// </summary>
        public bool Intersects(Interval2D b) {
            if (!IntervalX.Intersects(b.IntervalX)) return false;
            if (!IntervalY.Intersects(b.IntervalY)) return false;
            return true;
        }

        public bool Contains(double x, double y) {
            return IntervalX.Contains(x) && IntervalY.Contains(y);
        }

        public override string ToString() {
            return IntervalX.ToString() + " x " + IntervalY.ToString();
        }
    }
}
