/*
 * Builds a per-layer result table for a single-point simulation. The constructor fixes eleven
 * typed columns. fillSingleresultsDataTable reads the first line of the single-point join file and
 * of the Avz and Sdz result files, then adds one row per layer, taking each heterogeneity value
 * from the join line where an input file exists and from the layer parameters otherwise. Token
 * positions follow the index numbering InpFile writes: TWT-deviation files first, then velocity,
 * then velocity-deviation files. Numbers go through parseDoubleString, which accepts a point or a
 * comma as decimal separator.
 */
using System;
using System.Data;
using System.IO;
using System.Collections;
using System.Linq;
using System.Globalization;

namespace Lanrolor
{
    public class SingleresultsDataTable : DataTable
    {
        /// <summary>
        /// fillSingleresultsDataTable stores values by column position 0 to 10, so adding or moving
        /// a column here shifts every value it writes.
        /// </summary>
        public SingleresultsDataTable()
        {
            DataColumn column1 = new DataColumn();
            column1.DataType = System.Type.GetType("System.String");
            column1.ColumnName = "LayerName";
            column1.ReadOnly = false;
            Columns.Add(column1);

            DataColumn column2 = new DataColumn();
            column2.DataType = System.Type.GetType("System.Double");
            column2.ColumnName = "Twt";
            column2.ReadOnly = false;
            Columns.Add(column2);

            DataColumn column3 = new DataColumn();
            column3.DataType = System.Type.GetType("System.Double");
            column3.ColumnName = "σTwt";
            column3.ReadOnly = false;
            Columns.Add(column3);

            DataColumn column4 = new DataColumn();
            column4.DataType = System.Type.GetType("System.String");
            column4.ColumnName = "Vel.model";
            column4.ReadOnly = false;
            Columns.Add(column4);

            DataColumn column5 = new DataColumn();
            column5.DataType = System.Type.GetType("System.Double");
            column5.ColumnName = "V";
            column5.ReadOnly = false;
            Columns.Add(column5);

            DataColumn column6 = new DataColumn();
            column6.DataType = System.Type.GetType("System.Double");
            column6.ColumnName = "σV";
            column6.ReadOnly = false;
            Columns.Add(column6);

            DataColumn column7 = new DataColumn();
            column7.DataType = System.Type.GetType("System.Double");
            column7.ColumnName = "K";
            column7.ReadOnly = false;
            Columns.Add(column7);

            DataColumn column8 = new DataColumn();
            column8.DataType = System.Type.GetType("System.Int32");
            column8.ColumnName = "DepVel";
            column8.ReadOnly = false;
            Columns.Add(column8);

            DataColumn column9 = new DataColumn();
            column9.DataType = System.Type.GetType("System.Int32");
            column9.ColumnName = "DepV0k";
            column9.ReadOnly = false;
            Columns.Add(column9);

            DataColumn column10 = new DataColumn();
            column10.DataType = System.Type.GetType("System.Double");
            column10.ColumnName = "Avz";
            column10.ReadOnly = false;
            Columns.Add(column10);

            DataColumn column11 = new DataColumn();
            column11.DataType = System.Type.GetType("System.Double");
            column11.ColumnName = "Sdz";
            column11.ReadOnly = false;
            Columns.Add(column11);
        }

        /// <summary>
        /// Tries to parse with a point as decimal separator first and a comma second, each time on
        /// a copy of the installed UI culture's number format so the shared culture is not changed.
        /// NumberStyles.Any also allows signs, exponents, thousands separators and currency
        /// symbols. Text that fails both tries returns -999.25 instead of throwing.
        /// </summary>
        public double parseDoubleString(string sd)
        {
            // check for either , or . as decimal separator. might be a problem when the data in the list
            // comes from an other place with a different culture setup.....
            CultureInfo curCulture = CultureInfo.InstalledUICulture;
            NumberFormatInfo numberformat = (NumberFormatInfo)curCulture.NumberFormat.Clone();
            numberformat.NumberDecimalSeparator = ".";

            double parsedNr;
            bool returnbool = double.TryParse(sd, System.Globalization.NumberStyles.Any, numberformat, out parsedNr);
            if (returnbool)
                return parsedNr;

            numberformat.NumberDecimalSeparator = ",";
            returnbool = double.TryParse(sd, System.Globalization.NumberStyles.Any, numberformat, out parsedNr);
            if (returnbool)
                return parsedNr;

            return -999.25;

        }

        /// <summary>
        /// read the Avz, Sdz and one entry from join_single.dat and fills the singleresultsdataset
        /// with all necessary data to fill the datagrid
        /// </summary>
        /// <param name="se"></param>
        /// <returns></returns>
        public SimulationEntity fillSingleresultsDataTable(SimulationEntity se, ArrayList alVtypes)
        {
            // The readers are declared outside the try so the catch can close whichever ones were
            // opened before a failure.
            TextReader tr2 = null, tr3 = null, tr4 = null;
            try
            {
                // indexCount is shared across the three loops and gives the same numbering as
                // InpFile: TWT-deviation slots first, then velocity, then velocity-deviation. A
                // slot's number is its offset among the heterogeneity tokens of the join line, and
                // -1 means the value comes from the layer parameters. The row loop reads these
                // arrays by layer number, so NrLayers must be at most ten.
                int indexCount = 0;
                int[] V0indexinsimfile = new int[10];
                int[] TWTindexinsimfile = new int[10];
                int[] dIndexinsimfile = new int[10];
                // first find the indices in join_single.dat for the 3 different types of heterogeneities
                // TWT heterogeneity
                for (int i = 0; i < 10; i++)
                {
                    if (((string)se.AlInputFileTWTdev[i]).Length == 0)
                        dIndexinsimfile[i] = -1;
                    else
                    {
                        dIndexinsimfile[i] = indexCount;
                        indexCount++;
                    }
                }

                // V0int heterogeneity
                for (int i = 0; i < 10; i++)
                {
                    if (((string)se.AlInputFileV0[i]).Length == 0)
                        V0indexinsimfile[i] = -1;
                    else
                    {
                        V0indexinsimfile[i] = indexCount;
                        indexCount++;
                    }
                }

                // V0int deviation
                for (int i = 0; i < 10; i++)
                {
                    if (((string)se.AlInputFileVVNdev[i]).Length == 0)
                        TWTindexinsimfile[i] = -1;
                    else
                    {
                        TWTindexinsimfile[i] = indexCount;
                        indexCount++;
                    }
                }


                // retrieve the 2 and 3 column string from join_single.dat
                if (!File.Exists(se.JoinSingleFile))
                {
                    se.ErrorMessage = "Cannot find Input Single Point Simulation";
                    return se;
                }
                if (!File.Exists(se.SingleAvzFile))
                {
                    se.ErrorMessage = "Cannot find Results Single Point Simulation";
                    return se;
                }
                if (!File.Exists(se.SingleSdzFile))
                {
                    se.ErrorMessage = "Cannot find Results Single Point Simulation";
                    return se;
                }



                tr2 = new StreamReader(se.JoinSingleFile);
                tr3 = new StreamReader(se.SingleAvzFile);
                tr4 = new StreamReader(se.SingleSdzFile);

                char[] splitChar = { ' ', '\t' };
                string simfileJoinstring;                   // 0 .... n-3 : TWT ; n-2 : Avz ; n-1 : Sdz ; n : V0 int
                string AvzString;
                string SdzString;
                // Only the first line of each file is read; a decimal comma becomes a point.
                simfileJoinstring = tr2.ReadLine();
                // An empty join file makes ReadLine return null, so Replace throws and control
                // goes to the catch.
                simfileJoinstring = simfileJoinstring.Replace(',', '.');
                tr2.Close();

                // RemoveEmptyEntries lets any run of spaces or tabs separate tokens, so token
                // positions count values, not separators.
                string[] splitArrayJoin = simfileJoinstring.Split(splitChar, StringSplitOptions.RemoveEmptyEntries);

                AvzString = tr3.ReadLine();
                tr3.Close();
                string[] splitArrayAvz = AvzString.Split(splitChar, StringSplitOptions.RemoveEmptyEntries);

                SdzString = tr4.ReadLine();
                tr4.Close();
                string[] splitArraySdz = SdzString.Split(splitChar, StringSplitOptions.RemoveEmptyEntries);

                // Rows are appended after any rows already in the table; the method does not clear
                // the table first.
                for (int i = 0; i < se.NrLayers; i++)
                {
                    DataRow newRow;
                    newRow = this.NewRow();

                    // A layer without a name shows its 1-based number instead.
                    if (!((string)se.AlLayername[i]).Equals(""))
                        newRow[0] = (string)se.AlLayername[i];
                    else
                        newRow[0] = (i + 1);
                    // The join line has two leading tokens, then one TWT value per layer, then the
                    // heterogeneity values. With three layers, for example, layer 0's TWT is token
                    // 2 and the file numbered 0 in the index arrays is token 2+3+0 = 5.
                    newRow[1] = parseDoubleString(splitArrayJoin[i + 2]);


                    // twt deviation
                    if (dIndexinsimfile[i] == -1)
                    {
                        // Without a TWT-deviation file for this layer, the constant TwtDev from
                        // the layer parameters is shown.
                        newRow[2] = ((LayerparamsEntity)se.AlLayerParams[i]).TwtDev;
                    }
                    else
                    {
                        newRow[2] = parseDoubleString(splitArrayJoin[2 + se.NrLayers + dIndexinsimfile[i]]);
                    }

                    // velocity type
                    newRow[3] = alVtypes[((LayerparamsEntity)se.AlLayerParams[i]).V0vintOption].ToString();
                    // v
                    if (V0indexinsimfile[i] == -1)
                    {
                        // Velocity follows the same rule: the constant V0vint is used unless a
                        // velocity file gives this layer a token on the join line.
                        newRow[4] = ((LayerparamsEntity)se.AlLayerParams[i]).V0vint;
                    }
                    else
                    {
                        newRow[4] = parseDoubleString(splitArrayJoin[2 + se.NrLayers + V0indexinsimfile[i]]);
                    }

                    // Vint deviation
                    if (TWTindexinsimfile[i] == -1)
                    {
                        // TWTindexinsimfile was filled from AlInputFileVVNdev, so a layer with a
                        // velocity-deviation file reads σV from the join line; otherwise V0vintDev
                        // is used.
                        newRow[5] = ((LayerparamsEntity)se.AlLayerParams[i]).V0vintDev;
                    }
                    else
                    {
                        newRow[5] = parseDoubleString(splitArrayJoin[2 + se.NrLayers + TWTindexinsimfile[i]]);
                    }

                    // K
                    newRow[6] = ((LayerparamsEntity)se.AlLayerParams[i]).K;
                    // dep
                    newRow[7] = ((LayerparamsEntity)se.AlLayerParams[i]).DepVel;
                    // K, DepVel and DepV0K come only from the layer parameters, never from the
                    // read files.
                    newRow[8] = ((LayerparamsEntity)se.AlLayerParams[i]).DepV0K;

                    // Avz and Sdz from the SINGLE files
                    newRow[9] = parseDoubleString(splitArrayAvz[i + 2]);
                    // The Avz and Sdz lines hold the value for layer i at token i+2. These lines
                    // get no comma replacement, so a decimal comma there is handled by
                    // parseDoubleString's second attempt.
                    newRow[10] = parseDoubleString(splitArraySdz[i + 2]);

                    Rows.Add(newRow);
                }

                // On success ErrorMessage is left unchanged.
                return se;

            }
            catch (Exception e)
            {
                // Each reader is normally closed right after its single ReadLine, so only a
                // failure before that point leaves one open for these calls to close.
                if (tr2 != null) tr2.Close();
                if (tr3 != null) tr3.Close();
                if (tr4 != null) tr4.Close();
                se.ErrorMessage = e.ToString();
                return se;
            }
        }
    }
}
