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
