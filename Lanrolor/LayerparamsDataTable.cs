/*
 * Holds the per-layer settings as a twelve-column DataTable that the layer grid binds to, and
 * moves them between that table and a SimulationEntity. fillLayerparamsDataTable copies the
 * entity's per-layer lists into one row per layer. updateSimulationEntity reads the rows back into
 * new lists padded to ten entries and swaps them into the entity. insertRow adds a default layer
 * and renumbers the rows. Columns are addressed both by position and by Constants names, so the
 * column order set in the constructor is relied on by every method here and by the form's cell
 * code.
 */
using System;
using System.Data;
using System.Collections;
using System.Linq;
using System.Globalization;


namespace Lanrolor
{
    /// <summary>
    /// Editable grid of per-layer settings; K and TwtDev are held as strings so the user can type
    /// either decimal separator.
    /// </summary>
    public class LayerparamsDataTable : DataTable
    {
        /// <summary>
        /// Column order fixes the indices used below: 0 LayerNr, 1 GridTWTfile, 2 TwtDev, 3
        /// GridTwtDevFile, 4 K, 5 V0vint, 6 GridVFile, 7 V0vintDev, 8 GridVDevFile, 9 DepVel, 10
        /// DepV0k, 11 Layername.
        /// </summary>
        public LayerparamsDataTable()
        {

            DataColumn column1 = new DataColumn();
            // Int32 columns hold whole numbers or DBNull, which is why updateSimulationEntity can
            // cast columns 5 and 7 straight to int.
            column1.DataType = System.Type.GetType("System.Int32");
            column1.ColumnName = "LayerNr";
            column1.ReadOnly = false;
            Columns.Add(column1);

            DataColumn column2 = new DataColumn();
            // An unset string cell holds DBNull, and casting it to string throws
            // InvalidCastException; updateSimulationEntity catches that for the file-name columns.
            column2.DataType = System.Type.GetType("System.String");
            column2.ColumnName = "GridTWTfile";
            column2.ReadOnly = false;
            Columns.Add(column2);

            DataColumn column3 = new DataColumn();
            column3.DataType = System.Type.GetType("System.String");
            column3.ColumnName = "TwtDev";
            column3.ReadOnly = false;
            Columns.Add(column3);

            DataColumn column4 = new DataColumn();
            column4.DataType = System.Type.GetType("System.String");
            column4.ColumnName = "GridTwtDevFile";
            column4.ReadOnly = false;
            Columns.Add(column4);

            DataColumn column5 = new DataColumn();
            column5.DataType = System.Type.GetType("System.String");
            column5.ColumnName = "K";
            column5.ReadOnly = false;
            Columns.Add(column5);

            DataColumn column6 = new DataColumn();
            column6.DataType = System.Type.GetType("System.Int32");
            column6.ColumnName = "V0vint";
            column6.ReadOnly = false;
            Columns.Add(column6);

            DataColumn column7 = new DataColumn();
            column7.DataType = System.Type.GetType("System.String");
            column7.ColumnName = "GridVFile";
            column7.ReadOnly = false;
            Columns.Add(column7);

            DataColumn column8 = new DataColumn();
            column8.DataType = System.Type.GetType("System.Int32");
            column8.ColumnName = "V0vintDev";
            column8.ReadOnly = false;
            Columns.Add(column8);

            DataColumn column9 = new DataColumn();
            column9.DataType = System.Type.GetType("System.String");
            column9.ColumnName = "GridVDevFile";
            column9.ReadOnly = false;
            Columns.Add(column9);

            DataColumn column10 = new DataColumn();
            column10.DataType = System.Type.GetType("System.Int32");
            column10.ColumnName = "DepVel";
            column10.ReadOnly = false;
            Columns.Add(column10);

            DataColumn column11 = new DataColumn();
            column11.DataType = System.Type.GetType("System.Int32");
            column11.ColumnName = "DepV0k";
            column11.ReadOnly = false;
            Columns.Add(column11);

            DataColumn column12 = new DataColumn();
            column12.DataType = System.Type.GetType("System.String");
            column12.ColumnName = "Layername";
            column12.ReadOnly = false;
            Columns.Add(column12);
        }

        /// <summary>
        /// The same writable format copy is used for two parses, first with '.' and then with ',',
        /// and the first one that succeeds wins.
        /// </summary>
        public double parseDoubleString(string sd)
        {
            // check for either , or . as decimal separator. might be a problem when the data in the list
            // comes from an other place with a different culture setup.....
            CultureInfo curCulture = CultureInfo.InstalledUICulture;
            // Clone returns a writable copy, so the decimal separator can be changed without
            // touching the culture's own format object, which may be read-only.
            NumberFormatInfo numberformat = (NumberFormatInfo)curCulture.NumberFormat.Clone();
            numberformat.NumberDecimalSeparator = ".";

            double parsedNr;
            // NumberStyles.Any also lets signs, thousands separators, an exponent, currency
            // symbols and surrounding white space through.
            bool returnbool = double.TryParse(sd, System.Globalization.NumberStyles.Any, numberformat, out parsedNr);
            if (returnbool)
                return parsedNr;

            // The second attempt reuses the copy from the first, with only the separator switched
            // to ','.
            numberformat.NumberDecimalSeparator = ",";
            returnbool = double.TryParse(sd, System.Globalization.NumberStyles.Any, numberformat, out parsedNr);
            if (returnbool)
                return parsedNr;

            // Failure sentinel; differs from the -999.25 used by SingleresultsDataTable.
            return -999.9;

        }


        /// <summary>
        /// Assumes the table is empty; calling it again appends a second set of rows.
        /// </summary>
        public void fillLayerparamsDataTable(SimulationEntity se)
        {
            // There is one row per layer for indices 0..NrLayers-1, so every per-layer list in se
            // must hold at least NrLayers entries, or ArrayList indexing throws.
            DataRow newRow;
            for (int i = 0; i < se.NrLayers; i++)
            {
                newRow = this.NewRow();
                // LayerNr is 1-based while the list index is 0-based, so list entry 0 shows as
                // layer 1.
                newRow[0] = (i + 1);
                newRow[Constants.LPDT_COL_TWTFILE] = (string)se.AlInputFileTWT[i];
                // ToString formats with the current culture, so the separator shown follows the
                // machine settings; updateSimulationEntity turns a comma back into a dot before
                // parsing.
                newRow[2] = (((LayerparamsEntity)se.AlLayerParams[i]).TwtDev).ToString();
                newRow[Constants.LPDT_COL_TWTDEVFILE] = (string)se.AlInputFileTWTdev[i];
                newRow[4] = (((LayerparamsEntity)se.AlLayerParams[i]).K).ToString();
                newRow[5] = ((LayerparamsEntity)se.AlLayerParams[i]).V0vint;
                newRow[Constants.LPDT_COL_VFILE] = (string)se.AlInputFileV0[i];
                newRow[7] = ((LayerparamsEntity)se.AlLayerParams[i]).V0vintDev;
                newRow[Constants.LPDT_COL_VDEVFILE] = (string)se.AlInputFileVVNdev[i];
                newRow[9] = ((LayerparamsEntity)se.AlLayerParams[i]).DepVel;
                newRow[10] = ((LayerparamsEntity)se.AlLayerParams[i]).DepV0K;
                newRow[Constants.LPDT_COL_LAYERNAME] = (string)se.AlLayername[i];
                this.Rows.Add(newRow);
            }
        }



        /// <summary>
        /// Rebuilds all per-layer lists from the grid, always padding to 10 entries, since the file
        /// writers index 0..9.
        /// </summary>
        public SimulationEntity updateSimulationEntity(SimulationEntity se)
        {
            // Fresh lists are built and only assigned to se at the end, so the entity's old lists
            // are replaced rather than edited in place.
            ArrayList alLP = new ArrayList();
            ArrayList alInputFileTWT = new ArrayList();
            ArrayList alInputFileV0 = new ArrayList();
            ArrayList alInputFileVVNdev = new ArrayList();
            ArrayList alInputFileTWTdev = new ArrayList();
            ArrayList alLayername = new ArrayList();
            LayerparamsEntity le;
            string sd; // this is a string in which a ',' decimal separator is replaced by the correct ones onthe basis of the 
            // regional settings
            for (int i = 0; i < se.NrLayers; i++)    // i is the layernr
            {
                // Each row gets a new entity. Only V0vintOption is copied from the old entry,
                // because the table has no column for it.
                le = new LayerparamsEntity();
                le.V0vintOption = ((LayerparamsEntity)se.AlLayerParams[i]).V0vintOption;
                // These casts throw if the cell is DBNull; only the file-name columns below are
                // guarded.
                le.V0vint = (int)Rows[i][5];
                le.V0vintDev = (int)Rows[i][7];
                // A comma becomes a dot first, so text typed with either separator reaches
                // parseDoubleString in the same form.
                sd = ((string)Rows[i][4]).Replace(',', '.');
                le.K = parseDoubleString(sd); // is -999.9 if the parser fails
                // KDev, F, DepV0K and DepVel are reset to fixed values here, not read from the
                // grid, so edits to the DepVel/DepV0k columns are dropped.
                le.KDev = 0;
                le.F = 1.0;
                le.DepV0K = 0;

                sd = ((string)Rows[i][2]).Replace(',', '.');
                le.TwtDev = parseDoubleString(sd);
                le.DepVel = 0;

                alLP.Add(le);
            }
            // Pads the parameter list with default entities. For example, NrLayers 3 adds 7
            // entries (indices 3..9), and NrLayers 10 adds none.
            for (int i = se.NrLayers; i < 10; i++)    // i is the layernr
            {
                le = new LayerparamsEntity();
                alLP.Add(le);
            }

            // File names are read in a second pass. A DBNull cell makes the string cast throw, and
            // the entry becomes "", so each list still gets exactly one entry per layer.
            for (int i = 0; i < se.NrLayers; i++)    
            {
                try
                {
                    string newFilename = (string)Rows[i][Constants.LPDT_COL_TWTFILE];
                    alInputFileTWT.Add(newFilename);
                }
                catch (InvalidCastException)
                {
                    alInputFileTWT.Add("");
                }

                try
                {
                    string newFilename = (string)Rows[i][Constants.LPDT_COL_VFILE];
                    alInputFileV0.Add(newFilename);
                }
                catch (InvalidCastException)
                {
                    alInputFileV0.Add("");
                }

                try
                {
                    string newFilename = (string)Rows[i][Constants.LPDT_COL_VDEVFILE];
                    alInputFileVVNdev.Add(newFilename);
                }
                catch (InvalidCastException)
                {
                    alInputFileVVNdev.Add("");
                }

                try
                {
                    string newFilename = (string)Rows[i][Constants.LPDT_COL_TWTDEVFILE];
                    alInputFileTWTdev.Add(newFilename);
                }
                catch (InvalidCastException)
                {
                    alInputFileTWTdev.Add("");
                }

                try
                {
                    string newFilename = (string)Rows[i][Constants.LPDT_COL_LAYERNAME];
                    alLayername.Add(newFilename);
                }
                catch (InvalidCastException)
                {
                    alLayername.Add("");
                }

            }
            // Pads the five name lists to 10 entries with empty strings, matching the length of
            // the parameter list.
            for (int i = se.NrLayers; i < 10; i++)    // i is the layernr
            {
                alInputFileTWT.Add("");
                alInputFileV0.Add("");
                alInputFileVVNdev.Add("");
                alInputFileTWTdev.Add("");
                alLayername.Add("");
            }

            // All six lists are assigned together. se is changed and also returned, and the form
            // assigns the return value back to its own field.
            se.AlLayerParams = alLP;
            se.AlInputFileTWT = alInputFileTWT;
            se.AlInputFileV0 = alInputFileV0;
            se.AlInputFileVVNdev = alInputFileVVNdev;
            se.AlInputFileTWTdev = alInputFileTWTdev;
            se.AlLayername = alLayername;

            return se;

        }

        /// <summary>
        /// Adds a default layer and then renumbers every row 1..Count, so LayerNr always matches
        /// position.
        /// </summary>
        public void insertRow(int insertatindex)
        {
            // A new LayerparamsEntity supplies the starting values of the new layer's number
            // cells.
            LayerparamsEntity le = new LayerparamsEntity();
            DataRow newRow;
            newRow = this.NewRow();
            // This LayerNr is temporary; the renumbering loop below overwrites it.
            newRow[0] = insertatindex;
            newRow[5] = le.V0vint;
            newRow[7] = le.V0vintDev;
            // K and TwtDev are assigned as numbers into string columns and converted by the
            // DataTable.
            newRow[4] = le.K;
            newRow[2] = le.TwtDev;
            newRow[Constants.LPDT_COL_TWTFILE] = "";
            newRow[Constants.LPDT_COL_TWTDEVFILE] = "";
            newRow[Constants.LPDT_COL_VFILE] = "";
            newRow[Constants.LPDT_COL_VDEVFILE] = "";
            newRow[9] = le.DepVel;
            newRow[10] = le.DepV0K;
            newRow[Constants.LPDT_COL_LAYERNAME] = "";
            // DataRowCollection.InsertAt appends the row when the position is at or past the end,
            // so inserting below the last row works.
            this.Rows.InsertAt(newRow, insertatindex);

            // Example: inserting at index 1 into rows numbered 1,2,3 gives 1,1,2,3 before this
            // loop and 1,2,3,4 after it.
            for (int i = 0; i < Rows.Count; i++)
            {
                Rows[i][0] = i + 1;
            }
        }

    }
}
