using System.Windows.Forms;

/// <summary>
/// Column order of a bound DataGridView with inserted unbound columns.
/// </summary>
public static class BoundGridColumns
{
    /// <summary>
    /// When the bound grid is shown it puts the inserted columns before the table's own: the cell
    /// indexes count them first, while DisplayIndex keeps the panel order. The same order is set here,
    /// so it holds on every runtime.
    /// </summary>
    public static void PutInsertedFirst(DataGridView grid, params DataGridViewColumn[] inserted)
    {
        DataGridViewColumn[] displayed = new DataGridViewColumn[grid.Columns.Count];
        foreach (DataGridViewColumn col in grid.Columns) displayed[col.DisplayIndex] = col;
        for (int k = 0; k < inserted.Length; k++)
        {
            grid.Columns.Remove(inserted[k]);
            grid.Columns.Insert(k, inserted[k]);
        }
        for (int k = 0; k < displayed.Length; k++) displayed[k].DisplayIndex = k;
    }
}
