using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Button cell that can be shown disabled (greyed text), e.g. the Grid V button of a layer whose velocity
/// type needs no V grid.
/// </summary>
public class DataGridViewDisableButtonCell : DataGridViewButtonCell
{
    public bool Enabled { get; set; }

    public DataGridViewDisableButtonCell()
    {
        Enabled = true;
    }

    public override object Clone()
    {
        DataGridViewDisableButtonCell cell = (DataGridViewDisableButtonCell)base.Clone();
        cell.Enabled = Enabled;
        return cell;
    }

    protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
        DataGridViewElementStates elementState, object value, object formattedValue, string errorText,
        DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
    {
        if (!Enabled) cellStyle.ForeColor = SystemColors.GrayText;
        base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText,
            cellStyle, advancedBorderStyle, paintParts);
    }
}
