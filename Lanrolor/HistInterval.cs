/*
 * A histogram interval holding a from and till bound and an integer Y, sortable through
 * IComparable by its bounds alone.
 */
using System;

namespace Lanrolor
{
    public class HistInterval : IComparable
    {
        public HistInterval()
        {

        }

        public HistInterval(double xf, double xt, int y1)
        {
            this.X_from = xf;
            this.X_till = xt;
            this.Y = y1;
        }

        double x_from = 0;

        public double X_from
        {
            get { return x_from; }
            set { x_from = value; }
        }
        double x_till = 0;

        public double X_till
        {
            get { return x_till; }
            set { x_till = value; }
        }
        int y = 0;

        public int Y
        {
            get { return y; }
            set { y = value; }
        }


        /// <summary>
        /// Orders by X_from, then by X_till; Y never takes part. For example, (0,5) sorts before
        /// (0,10), giving -1, and two intervals with equal bounds compare 0 whatever their Y. A
        /// null or non-HistInterval argument makes his null, so the next line throws
        /// NullReferenceException.
        /// </summary>
        public int CompareTo(object obj)
        {
            HistInterval his = obj as HistInterval;
            if (this.X_from > his.X_from) return 1;
            if (this.X_from < his.X_from) return -1;
            if (this.X_till > his.X_till) return 1;
            if (this.X_till < his.X_till) return -1;
            return 0;
        }
    }
}
