using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lanrolor
{
    /// <summary>
    /// Variogram and kriging choice of the well residual workflow: the variogram model (from the
    /// IKrigingModel classes), nugget, sill and range, the kriging type and the map to make. OK hands the
    /// residual shapefile and the settings back through the SelectDelegate.
    /// </summary>
    public class Select : Form
    {
        private SelectDelegate sd;
        private MapWinGIS.Shapefile sf;
        private SimulationEntity se;

        public Select(SelectDelegate sd1, MapWinGIS.Shapefile sf1, ref SimulationEntity se1)
        {
            sd = sd1;
            sf = sf1;
            se = se1;
            Text = "Variogram and Kriging";
        }
    }
}
