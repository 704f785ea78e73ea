/*
 * Starts the Windows Forms app on an STA thread, and defines a button grid column whose cells all
 * come from a DataGridViewDisableButtonCell template.
 */
using System;
using System.Windows.Forms;
using MapWinInterfaces;
using MapWinGeoProc;

public class DataGridViewDisableButtonColumn : DataGridViewButtonColumn
{
    public DataGridViewDisableButtonColumn()
    {
        // Every cell of this column is created from this template.
        this.CellTemplate = new DataGridViewDisableButtonCell();
    }
}

namespace Lanrolor
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Run blocks until FormMain closes, which ends the program.
            Application.Run(new FormMain());
        }
    }
}
