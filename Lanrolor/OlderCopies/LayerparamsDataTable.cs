using System;
using System.Data;
using System.Collections;


namespace Lanrolor
{
    /// <summary>
    /// contains all functions for managing layer parameter dialog box.
    /// </summary>
    public class LayerparamsDataTable : DataTable
    {
        /// <summary>
        /// constructor
        /// </summary>
        public LayerparamsDataTable()
        {
            //add LayerNr col
            DataColumn LayerNrCol = new DataColumn(); //create LayerNrCol
            LayerNrCol.DataType = System.Type.GetType("System.Int32");
            LayerNrCol.ColumnName = "LayerNr";
            LayerNrCol.ReadOnly = false;
            Columns.Add(LayerNrCol);


            //add gridTWTfile col
            DataColumn gridTWTfileCol = new DataColumn(); //create gridTWTfileCol
            gridTWTfileCol.DataType = System.Type.GetType("System.String");
            gridTWTfileCol.ColumnName = "GridTWTfile";
            gridTWTfileCol.ReadOnly = false;
            Columns.Add(gridTWTfileCol);
            //add TdevCol col
            DataColumn TwtDevCol = new DataColumn(); //create TwtDevCol
            TwtDevCol.DataType = System.Type.GetType("System.Double");
            TwtDevCol.ColumnName = "TwtDev";
            TwtDevCol.ReadOnly = false;
            Columns.Add(TwtDevCol);

            //add gridTWTdevFile col
            DataColumn gridTWTdevFileCol = new DataColumn(); //create gridTWTdevFileCol
            gridTWTdevFileCol.DataType = System.Type.GetType("System.String");
            gridTWTdevFileCol.ColumnName = "GridTwtDevFile";
            gridTWTdevFileCol.ReadOnly = false;
            Columns.Add(gridTWTdevFileCol);
            //add KCol col
            DataColumn KCol = new DataColumn(); //create KCol
            KCol.DataType = System.Type.GetType("System.Double");
            KCol.ColumnName = "K";
            KCol.ReadOnly = false;
            Columns.Add(KCol);

            //add V0vintCol col
            DataColumn V0vintCol = new DataColumn(); //create V0vintCol
            V0vintCol.DataType = System.Type.GetType("System.Int32");
            V0vintCol.ColumnName = "V0vint";
            V0vintCol.ReadOnly = false;
            Columns.Add(V0vintCol);

            //add gridVfile col
            DataColumn gridV0fileCol = new DataColumn(); //create gridV0fileCol
            gridV0fileCol.DataType = System.Type.GetType("System.String");
            gridV0fileCol.ColumnName = "GridVFile";
            gridV0fileCol.ReadOnly = false;
            Columns.Add(gridV0fileCol);

            //add V0vintDevCol col
            DataColumn V0vintDevCol = new DataColumn(); //create V0vintDevCol
            V0vintDevCol.DataType = System.Type.GetType("System.Int32");
            V0vintDevCol.ColumnName = "V0vintDev";
            V0vintDevCol.ReadOnly = false;
            Columns.Add(V0vintDevCol);

            //add gridVdevfile col
            DataColumn gridVddevFileCol = new DataColumn(); //create gridVddevFileCol
            gridVddevFileCol.DataType = System.Type.GetType("System.String");
            gridVddevFileCol.ColumnName = "GridVDevFile";
            gridVddevFileCol.ReadOnly = false;
            Columns.Add(gridVddevFileCol);

            //add DepVelCol col
            DataColumn DepVelCol = new DataColumn(); //create DepVelCol
            DepVelCol.DataType = System.Type.GetType("System.Int32");
            DepVelCol.ColumnName = "DepVel";
            DepVelCol.ReadOnly = false;
            Columns.Add(DepVelCol);

            //add DepV0kCol col
            DataColumn DepV0kCol = new DataColumn(); //create DepV0kCol
            DepV0kCol.DataType = System.Type.GetType("System.Int32");
            DepV0kCol.ColumnName = "DepV0k";
            DepV0kCol.ReadOnly = false;
            Columns.Add(DepV0kCol);
        }

        /// <summary>
        /// fills out the LayerParams DataTable attributes
        /// </summary>

        /// <param name="se">SimulationEntity</param>
        public void fillLayerparamsDataTable(SimulationEntity se)
        {
            //fill twtlayerparams.dt.rows
            {
                // Assumes the ArrayLists hold at least NrLayers entries of the cast types; a
                // mismatch throws since no catch is present.
                for (int i = 0; i < se.NrLayers; i++) //count for number of layers
                {
                    DataRow dr = NewRow();

                    //set LayerNr value
                    dr[0] = (i + 1); //set data to LayerNr col

                    //set gridtwtfile value
                    dr[1] = (string)se.AlInputFileTWT[i]; //set data to gridtwtfile col

                    //set TdevCol value
                    dr[2] = ((LayerparamsEntity)se.AlLayerParams[i]).TwtDev; //set data to TdevCol col

                    //set gridtwtfiledev value
                    dr[3] = (string)se.AlInputFileTWTdev[i]; //set data to gridtwtfileDef col

                    //set KCol value
                    dr[4] = ((LayerparamsEntity)se.AlLayerParams[i]).K; //set data to KCol col

                    //set V0vintCol value
                    dr[5] = ((LayerparamsEntity)se.AlLayerParams[i]).V0vint; //set data to V0vintCol col

                    //set gridV0file value
                    dr[6] = (string)se.AlInputFileV0[i]; //set data to gridV0filecol col

                    //set V0vintDevCol value
                    dr[7] = ((LayerparamsEntity)se.AlLayerParams[i]).V0vintDev; //set data to V0vintDeCOl col

                    //set gridV0filedev value
                    dr[8] = (string)se.AlInputFileVVNdev[i]; //set data to gridV0filedev col

                    //set DepVelCol value
                    dr[9] = ((LayerparamsEntity)se.AlLayerParams[i]).DepVel; //set data to DepVelCol 

                    //set DepV0kCol value
                    dr[10] = ((LayerparamsEntity)se.AlLayerParams[i]).DepV0K; //set data to DepV0kCol col

                    //assign to row
                    Rows.Add(dr);

                }

            }
        }

        /// <summary>
        /// copy Datatable value to simulation entitiy value.
        /// </summary>
        /// <param name="se">SimulationEntity</param>
        /// <returns>SimulationEntity</returns>
        public SimulationEntity updateSimulationEntity(SimulationEntity se)
        {
            //set arraylistdest fot later convient
            ArrayList tmpLayerparams = new ArrayList();
            for (int i = 0; i < se.NrLayers; i++) //to layer no
            {
                //if empty include.grd exist, -1 will be save

                LayerparamsEntity tmp = new LayerparamsEntity();
                // V0vintOption is taken from the previous parameters because the table has no
                // column for it.
                tmp.V0vintOption = ((LayerparamsEntity)se.AlLayerParams[i]).V0vintOption; //assing as single
                // Casts match column types: V0vint, V0vintDev, DepVel and DepV0k are Int32
                // columns, K and TwtDev Double, so changing a column type breaks these unboxing
                // casts.
                tmp.V0vint = (int)Rows[i][5];//using V0vinter(1965, single) in singlem.cmd
                tmp.V0vintDev = (int)Rows[i][7]; //using unused dvdz in singlem.cmd
                tmp.K = (double)Rows[i][4]; //using unused p in singlem.cmd
                tmp.KDev = 0.0; //using unused epsilon in singlem.cmd
                tmp.F = 1.0; //using unused g in singlem.cmd
                tmp.DepV0K = (int)Rows[i][10]; //using Depth in singlem.cmd
                tmp.TwtDev = (double)Rows[i][2];//using unused hsurf in single.cmd
                tmp.DepVel = (int)Rows[i][9]; //using DepVel in singlem.cmd
                tmpLayerparams.Add(tmp);


            }

            // Lists are padded to exactly 10 entries with default objects, which other code
            // indexes with fixed loops of 10.
            for (int i = se.NrLayers; i < 10; i++) //to layer no
            {
                //if empty include.grd exist, -1 will be save

                LayerparamsEntity tmp = new LayerparamsEntity();

                tmpLayerparams.Add(tmp);
            }

            ArrayList strtmpInput = new ArrayList();
            ArrayList strtmpV0 = new ArrayList();
            ArrayList strtmpVvNdev = new ArrayList();
            ArrayList strtmpTwtdev = new ArrayList();

            //set last arylist
            for (int i = 0; i < se.NrLayers; i++) //to layer no
            {
                //if Input.grd doesn't exist, "" will be save when string doesn't exist in datatable
                try
                {
                    // A DBNull cell in a row fails the string cast; the catch turns it into "" so
                    // an unset grid counts as absent.
                    string input = (string)Rows[i][Constants.LPDT_COL_TWTFILE];
                    strtmpInput.Add(input); //set value
                }
                catch (InvalidCastException)
                {
                    strtmpInput.Add(""); //initialize empty value
                }

                //if V0.grd doesn's exist, "" will be save when string doesn't exist in Datatable
                try
                {
                    string tmpV0 = (string)Rows[i][Constants.LPDT_COL_VFILE];
                    strtmpV0.Add(tmpV0); //set value
                }
                catch (InvalidCastException)
                {
                    strtmpV0.Add(""); //initialize empty value
                }

                //if VvNdev doesn's exist, "" will be save when string doesn't exist in Datatable
                try
                {
                    string tmpvvndev = (string)Rows[i][Constants.LPDT_COL_VDEVFILE];
                    strtmpVvNdev.Add(tmpvvndev); //set value
                }
                catch (InvalidCastException)
                {
                    strtmpVvNdev.Add(""); //initialize empty value
                }
                //if Tdev doesn's exist, "" will be save when string doesn't exist in Datatable
                try
                {
                    string tmptwtdev = (string)Rows[i][Constants.LPDT_COL_TWTDEVFILE];
                    strtmpTwtdev.Add(tmptwtdev); //set value
                }
                catch (InvalidCastException)
                {
                    strtmpTwtdev.Add(""); //initialize empty value
                }

            }

            for (int i = se.NrLayers; i < 10; i++) //to layer no
            {
                strtmpInput.Add(""); //initialize empty value
                strtmpV0.Add(""); //initialize empty value
                strtmpVvNdev.Add(""); //initialize empty value
                strtmpTwtdev.Add(""); //initialize empty value
            }

            //assign to tmpc
            se.AlLayerParams = tmpLayerparams;
            se.AlInputFileTWT = strtmpInput;
            se.AlInputFileV0 = strtmpV0;
            se.AlInputFileVVNdev = strtmpVvNdev;
            se.AlInputFileTWTdev = strtmpTwtdev;


            return se;
        }

        /// <summary>
        /// insert into DataTable current index
        /// </summary>
        /// <param name="insertatindex">insert at index</param>

        public void insertRow(int insertatindex)
        {
            LayerparamsEntity tmprow = new LayerparamsEntity(); //declare temporary layerparamsEntity

            DataRow dr = NewRow(); //declare DataRow

            //set DataRow
            dr[0] = insertatindex; //layerNr
            // Defaults come from a fresh LayerparamsEntity so a new row starts with the same
            // values as an unused layer.
            dr[5] = tmprow.V0vint; //V0vintCol
            dr[7] = tmprow.V0vintDev; //V0vintDevCol
            dr[4] = tmprow.K; //KCol
            dr[2] = tmprow.TwtDev; //TdevCol
            dr[1] = ""; //gridTwtFilecol
            dr[3] = ""; //gridTwtDevFileCol
            dr[6] = ""; //gridV0file col
            dr[8] = ""; //gridV0devFile
            dr[9] = tmprow.DepVel; //DepVelCol
            dr[10] = tmprow.DepV0K; //DepV0kCol

            // InsertAt with an index beyond the row count appends the row at the end.
            Rows.InsertAt(dr, insertatindex); //insert dataRow

            // After insertion every LayerNr is rewritten as position + 1, which also overwrites
            // the index stored in dr[0].
            for (int i = 0; i < Rows.Count; i++)
            {
                Rows[i][0] = i + 1; //set row
            }
        }
    }

}
