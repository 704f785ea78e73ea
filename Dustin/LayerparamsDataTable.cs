/*
 * Holds one editable row per model layer: its layer number, TWT deviation, K, V0vint and its
 * deviation, and four grid file paths. fillLayerparamsDataTable loads rows from a
 * SimulationEntity's layer lists, insertRow can add rows, and updateSimulationEntity writes the
 * first NrLayers rows back into new lists on that entity. Numbers are read and written by column
 * position and file paths through Constants indices, so the other methods all depend on the column
 * order set in the constructor.
 */
using System;
using System.Data;
using System.Collections;

using Lanrolor;
namespace Dustin
{
    public class LayerparamsDataTable : DataTable
    {
        /// <summary>
        /// Columns get ordinals 0 to 8 in the order they are added. The positions 2, 4, 5 and 7
        /// used below mean TwtDev, K, V0vint and V0vintDev, so reordering these blocks breaks fill,
        /// update and insert.
        /// </summary>
        public LayerparamsDataTable()
            : base()
        {
            //--------------------------------------------------------------
            // Declare DataColumn variable.
            DataColumn column;
            //--------------------------------------------------------------
            // Create new DataColumn, set DataType, ColumnName, and ReadOnly and add to DataTable.
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.Int32");
            column.ColumnName = "LayerNr";
            column.ReadOnly = false;
            // Add the Column to the DataColumnCollection.
            this.Columns.Add(column);

            // Create second column.
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "GridTWTfile";
            column.ReadOnly = false;
            this.Columns.Add(column);

            // Create third column.
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.Double");
            column.ColumnName = "TwtDev";
            column.ReadOnly = false;
            this.Columns.Add(column);

            // Create fourth column.
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "GridTwtDevFile";
            column.ReadOnly = false;
            this.Columns.Add(column);

            // Create fifth column.
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.Double");
            column.ColumnName = "K";
            column.ReadOnly = false;
            this.Columns.Add(column);

            // Create sixth column.
            column = new DataColumn();
            // V0vint and V0vintDev are Int32 while K and TwtDev are Double. updateSimulationEntity
            // unboxes each one with exactly that type, so changing a DataType here makes those
            // casts throw.
            column.DataType = System.Type.GetType("System.Int32");
            column.ColumnName = "V0vint";
            column.ReadOnly = false;
            this.Columns.Add(column);

            // Create seventh column.
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "GridVFile";
            column.ReadOnly = false;
            this.Columns.Add(column);

            // Create eighth column.
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.Int32");
            column.ColumnName = "V0vintDev";
            column.ReadOnly = false;
            this.Columns.Add(column);

            // Create ninth column.
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "GridVDevFile";
            column.ReadOnly = false;
            this.Columns.Add(column);
        }

        /// <summary>
        /// Appends one row per layer without clearing the table first; row i gets LayerNr i + 1, so
        /// NrLayers 3 gives rows numbered 1, 2 and 3. Each list must hold at least NrLayers
        /// entries, and AlLayerParams entries must be LayerparamsEntity, or the index or cast
        /// throws.
        /// </summary>
        public void fillLayerparamsDataTable(SimulationEntity se)
        {
            DataRow aRow;
            for (int i = 0; i < se.NrLayers; i++)
            {
                aRow = this.NewRow();
                aRow[0] = i + 1;
                aRow[Constants.LPDT_COL_TWTFILE] = (string)se.AlInputFileTWT[i];
                aRow[2] = ((LayerparamsEntity)se.AlLayerParams[i]).TwtDev;
                aRow[Constants.LPDT_COL_TWTDEVFILE] = (string)se.AlInputFileTWTdev[i];
                aRow[4] = ((LayerparamsEntity)se.AlLayerParams[i]).K;
                aRow[5] = ((LayerparamsEntity)se.AlLayerParams[i]).V0vint;
                aRow[Constants.LPDT_COL_VFILE] = (string)se.AlInputFileV0[i];
                aRow[7] = ((LayerparamsEntity)se.AlLayerParams[i]).V0vintDev;
                aRow[Constants.LPDT_COL_VDEVFILE] = (string)se.AlInputFileVVNdev[i];
                this.Rows.Add(aRow);
            }
        }

        /// <summary>
        /// Reads rows 0 to NrLayers - 1 by position, so the table needs at least that many rows;
        /// extra rows, such as one added by insertRow, are ignored unless NrLayers is raised. Each
        /// new entity keeps only V0vintOption from the old one, takes its four values from the row,
        /// and resets KDev, F, DepV0K and DepVel. An empty numeric cell holds DBNull, and its cast
        /// throws out of this method.
        /// </summary>
        public SimulationEntity updateSimulationEntity(SimulationEntity se)
        {
            ArrayList myAL = new ArrayList();
            LayerparamsEntity lpe;
            int i;
            for (i = 0; i < se.NrLayers; i++)
            {
                lpe = new LayerparamsEntity();
                lpe.V0vintOption = ((LayerparamsEntity)se.AlLayerParams[i]).V0vintOption;
                lpe.V0vint = (int)this.Rows[i][5];
                lpe.V0vintDev = (int)this.Rows[i][7];
                lpe.K = (double)this.Rows[i][4];
                lpe.KDev = 0.0;
                lpe.F = 1.0;
                lpe.DepV0K = 0;
                lpe.TwtDev = (double)this.Rows[i][2];
                lpe.DepVel = 0;
                myAL.Add(lpe);
            }
            // Pads the list with default entities up to ten entries; NrLayers 3 adds seven, and
            // ten or more adds none.
            for (i = se.NrLayers; i < 10; i++)
            {
                lpe = new LayerparamsEntity();
                myAL.Add(lpe);
            }
            // update the arrayLists for File input
            ArrayList alInputFileTWT = new ArrayList();
            ArrayList alInputFileV0 = new ArrayList();
            ArrayList alInputFileVVNdev = new ArrayList();
            ArrayList alInputFileTWTdev = new ArrayList();
            for (int i2 = 0; i2 < se.NrLayers; i2++)
            {
                // An empty file cell holds DBNull, and casting it to string throws
                // InvalidCastException. Each catch stores an empty path instead, so the four lists
                // stay equal in length and aligned by layer.
                try
                {
                    string strTwt = (string)this.Rows[i2][Constants.LPDT_COL_TWTFILE];
                    alInputFileTWT.Add(strTwt);
                }
                catch (InvalidCastException)
                {
                    alInputFileTWT.Add("");
                }
                try
                {
                    string strV0 = (string)this.Rows[i2][Constants.LPDT_COL_VFILE];
                    alInputFileV0.Add(strV0);
                }
                catch (InvalidCastException)
                {
                    alInputFileV0.Add("");
                }
                try
                {
                    string strV0dev = (string)this.Rows[i2][Constants.LPDT_COL_VDEVFILE];
                    alInputFileVVNdev.Add(strV0dev);
                }
                catch (InvalidCastException)
                {
                    alInputFileVVNdev.Add("");
                }
                try
                {
                    string strTwtdev = (string)this.Rows[i2][Constants.LPDT_COL_TWTDEVFILE];
                    alInputFileTWTdev.Add(strTwtdev);
                }
                catch (InvalidCastException)
                {
                    alInputFileTWTdev.Add("");
                }
            }
            // Pads the path lists with empty strings to ten entries, matching the parameter list.
            for (int i3 = se.NrLayers; i3 < 10; i3++)
            {
                alInputFileTWT.Add("");
                alInputFileV0.Add("");
                alInputFileVVNdev.Add("");
                alInputFileTWTdev.Add("");
            }
            // sum up all parameters updates in se
            se.AlLayerParams = myAL;
            se.AlInputFileTWT = alInputFileTWT;
            se.AlInputFileV0 = alInputFileV0;
            se.AlInputFileVVNdev = alInputFileVVNdev;
            se.AlInputFileTWTdev = alInputFileTWTdev;

            return se;
        }

        /// <summary>
        /// Inserts a row of default LayerparamsEntity values with empty paths, then renumbers
        /// LayerNr for every row as its position + 1, which overwrites the insertatindex written
        /// below. Inserting at 1 into rows numbered 1 to 3 gives rows 1 to 4, with the new row as
        /// 2. se.NrLayers is not changed.
        /// </summary>
        public void insertRow(int insertatindex)
        {
            LayerparamsEntity lpe = new LayerparamsEntity();
            DataRow aRow = this.NewRow();
            aRow[0] = insertatindex;
            aRow[5] = lpe.V0vint;
            aRow[7] = lpe.V0vintDev;
            aRow[4] = lpe.K;
            aRow[2] = lpe.TwtDev;
            aRow[Constants.LPDT_COL_TWTFILE] = "";
            aRow[Constants.LPDT_COL_TWTDEVFILE] = "";
            aRow[Constants.LPDT_COL_VFILE] = "";
            aRow[Constants.LPDT_COL_VDEVFILE] = "";
            this.Rows.InsertAt(aRow, insertatindex);
            for (int i = 0; i < this.Rows.Count; i++)
            {
                this.Rows[i][0] = i + 1;
            }
        }
    }
}
