using System.Collections.Generic;
using System.Linq;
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

    /// <summary>
    /// Inserts or removes the bound row at index and keeps the inserted columns' cells (V type, grid
    /// buttons) with their rows, as .NET does; Mono leaves them at their row index. The new row's cells
    /// are the caller's to set; a cell in edit shows its row's value again.
    /// </summary>
    public static void KeepInsertedCellsWithRows(DataGridView grid, int index, System.Action insertOrRemove)
    {
        int[] inserted = grid.Columns.Cast<DataGridViewColumn>().Where(c => !c.IsDataBound).Select(c => c.Index).ToArray();
        List<object[]> rows = grid.Rows.Cast<DataGridViewRow>().Select(r => inserted.Select(c => r.Cells[c].Value).ToArray()).ToList();
        insertOrRemove();
        grid.RefreshEdit();
        if (grid.Rows.Count > rows.Count) rows.Insert(index, null); else rows.RemoveAt(index);
        for (int i = 0; i < rows.Count; i++)
            for (int k = 0; rows[i] != null && k < inserted.Length; k++)
                if (!Equals(grid.Rows[i].Cells[inserted[k]].Value, rows[i][k])) grid.Rows[i].Cells[inserted[k]].Value = rows[i][k];
    }

    /// <summary>
    /// Writes the value being edited to the bound table, as .NET has done before CellValidated; Mono
    /// writes it after.
    /// </summary>
    public static void CommitEditedCell(DataGridView grid, DataGridViewCellEventArgs e)
    {
        DataGridViewCell cell = grid.Rows[e.RowIndex].Cells[e.ColumnIndex];
        if (cell.IsInEditMode) cell.Value = cell.ParseFormattedValue(cell.EditedFormattedValue, cell.InheritedStyle, null, null);
    }
}
