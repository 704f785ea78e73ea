/*
 * Holds one set of layer parameters as mutable fields behind plain get/set properties, with no
 * validation, so any value a caller assigns is stored as given.
 */
namespace Lanrolor
{
    public class LayerparamsEntity
    {
        private int v0vintOption=0;

        /// <summary>
        /// V0vint and V0vintDev are ints while K, KDev and TwtDev are doubles, so values assigned
        /// to the V0vint pair must be whole numbers.
        /// </summary>
        private int v0vint=0;

        private int v0vintDev=0;

        private double k=0;

        private double kDev=0;

        /// <summary>
        /// F starts at 1 and every other field starts at 0; the constructor adds nothing, so a new
        /// instance carries exactly these defaults.
        /// </summary>
        private double f=1;

        private int depV0K=0;

        private double twtDev=0;

        private int depVel=0;

        public LayerparamsEntity()
        {
        }

        public int V0vintOption
        {
            get { return v0vintOption; }
            set { v0vintOption = value; }
        }

        public int V0vint
        {
            get { return v0vint; }
            set { v0vint = value; }
        }

        public int V0vintDev
        {
            get { return v0vintDev; }
            set { v0vintDev = value; }
        }

        public double K
        {
            get { return k; }
            set { k = value; }
        }

        public double KDev
        {
            get { return kDev; }
            set { kDev = value; }
        }

        public double F
        {
            get { return f; }
            set { f = value; }
        }

        public int DepV0K
        {
            get { return depV0K; }
            set { depV0K = value; }
        }

        public double TwtDev
        {
            get { return twtDev; }
            set { twtDev = value; }
        }

        public int DepVel
        {
            get { return depVel; }
            set { depVel = value; }
        }
    }
}
