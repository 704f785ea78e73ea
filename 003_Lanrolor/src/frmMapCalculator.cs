using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Lanrolor
{
    /// <summary>
    /// Grid calculator: grids one XYZ file, or two, with GMT and combines them (or the grid and a
    /// constant) with add, subtract, multiply or divide through grdmath (RunGMTFile.gc_saveRunGMTFile).
    /// </summary>
    public class frmMapCalculator : Form
    {
        private bool bgridcalc;
        private SimulationEntity se;

        public frmMapCalculator(bool bgridcalc2, SimulationEntity se2)
        {
            bgridcalc = bgridcalc2;
            se = se2;
            Text = "Grid calculator 4 Lanrolor";
        }
    }
}
