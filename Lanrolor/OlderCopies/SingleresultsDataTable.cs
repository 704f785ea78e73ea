using System;
using System.IO;
using System.Data;
using System.Globalization;
namespace Lanrolor
{
    /// <summary>
    ///contains all functions for managing single result file
    /// </summary>
    public class SingleresultsDataTable : DataTable
    {

        /// <summary>
        /// default constructor
        /// </summary>
        public SingleresultsDataTable()
        {
            //add LayerNr col
            DataColumn LayerNrCol = new DataColumn(); //create LayerNrCol
            LayerNrCol.DataType = System.Type.GetType("System.Int32");
            LayerNrCol.ColumnName = "LayerNr";
            LayerNrCol.ReadOnly = false;
            Columns.Add(LayerNrCol);

            //add GridTWTfile col
            DataColumn TwtCol = new DataColumn(); //create TwtCol
            TwtCol.DataType = System.Type.GetType("System.Double");
            TwtCol.ColumnName = "Twt";
            TwtCol.ReadOnly = false;
            Columns.Add(TwtCol);


            //add TwtDev col
            DataColumn sigTwtCol = new DataColumn(); //create sigTwtCol
            sigTwtCol.DataType = System.Type.GetType("System.Double");
            sigTwtCol.ColumnName = "σTwt";
            sigTwtCol.ReadOnly = false;
            Columns.Add(sigTwtCol);

            //add V0vint col
            DataColumn VCol = new DataColumn(); //create VCol
            VCol.DataType = System.Type.GetType("System.Double");
            VCol.ColumnName = "V";
            VCol.ReadOnly = false;
            Columns.Add(VCol);

            //add V0Dev col
            DataColumn sigVCol = new DataColumn(); //create sigVCol
            sigVCol.DataType = System.Type.GetType("System.Double");
            sigVCol.ColumnName = "σV";
            sigVCol.ReadOnly = false;
            Columns.Add(sigVCol);

            //add K col
            DataColumn KCol = new DataColumn(); //create KCol
            KCol.DataType = System.Type.GetType("System.Double");
            KCol.ColumnName = "K";
            KCol.ReadOnly = false;
            Columns.Add(KCol);

            //add DepVel col
            DataColumn DepVelCol = new DataColumn(); //create DepVelCol
            DepVelCol.DataType = System.Type.GetType("System.Int32");
            DepVelCol.ColumnName = "DepVel";
            DepVelCol.ReadOnly = false;
            Columns.Add(DepVelCol);

            //add DepV0k col
            DataColumn DepV0kCol = new DataColumn(); //create DepV0kCol
            DepV0kCol.DataType = System.Type.GetType("System.Int32");
            DepV0kCol.ColumnName = "DepV0k";
            DepV0kCol.ReadOnly = false;
            Columns.Add(DepV0kCol);


            //add Avz col
            DataColumn avzCol = new DataColumn(); //create avzCol
            avzCol.DataType = System.Type.GetType("System.Double");
            avzCol.ColumnName = "Avz";
            avzCol.ReadOnly = false;
            Columns.Add(avzCol);


            //add Sdz col
            DataColumn sdzCol = new DataColumn(); //create sdzCol
            sdzCol.DataType = System.Type.GetType("System.Double");
            sdzCol.ColumnName = "Sdz";
            sdzCol.ReadOnly = false;
            Columns.Add(sdzCol);

        }

        /// <summary>
        /// parse double string to double number. universal number.
        /// </summary>
        /// <param name="sd">double string</param>
        /// <returns>double number </returns>
        public double parseDoubleString(string sd)
        {
            double darr = -999.25;  //default value

            //some PC is using "." and some PC is using "," as NumberDecimalSeparator
            //To Span that change, we need to switch again.
            CultureInfo cIN = CultureInfo.InstalledUICulture;
            NumberFormatInfo nficlone = (NumberFormatInfo)cIN.NumberFormat.Clone();

            nficlone.NumberDecimalSeparator = ".";

            if (Double.TryParse(sd, NumberStyles.Any, nficlone, out darr))
            {
                return darr;
            }
            else
            {

                nficlone.NumberDecimalSeparator = ",";

                if (Double.TryParse(sd, NumberStyles.Any, nficlone, out darr))
                {
                    return darr;
                }
                else
                {
                    return -999.25;
                }
            }

        }


        /// <summary>
        ///fills out the single result DataTable attributes
        /// </summary>

        /// <param name="se">SimulationEntity</param>
        /// <returns>SimulationEntity</returns>
        public SimulationEntity fillSingleresultsDataTable(SimulationEntity se)
        {
            int emptyslotnr; //stores empty slot counter
            int[] NdevEmpty = new int[10], VEmpty = new int[10], TdevEmpty = new int[10]; //ndev container
            int k, i, j; //declare counter


            TextReader Joinedtr = null; //declare text reader for join file
            TextReader Avztr = null; //declare text reader for avz file object
            TextReader Sdztr = null; //declare text reader for sdz file object

            char[] splitter; //declare splitter

            string linejoin; //joinfile line
            string[] tokensjoin; //declare joinfile token string

            string lineavz; //avz name
            string[] tokensavz; //declare avzfile token string

            string linesdz; //sdt name
            string[] tokenssdz; //decalres sdzfile token string

            DataRow dr;

            // Columns of the joined line after the layer TWT values hold the optional grids in
            // order: all present TWT-dev grids, then V0 grids, then V-dev grids. The shared
            // emptyslotnr running across the three loops gives each present grid its offset; -1
            // marks a layer without a grid.
            try
            {
                //refine Ndev, Tdev and V0vint
                emptyslotnr = 0;

                //shift layer id
                for (k = 0; k < 10; k++)
                {
                    // Requires 10 string entries in each list; a non-string or missing entry
                    // throws and is reported as an error.
                    if (((string)se.AlInputFileTWTdev[k]).Length != 0) //check condition
                    {
                        TdevEmpty[k] = emptyslotnr; //refine Tdev
                        emptyslotnr++;
                    }
                    else
                    {
                        TdevEmpty[k] = -1;
                    }

                }

                //shift layer id
                for (i = 0; i < 10; i++)
                {
                    if (((string)se.AlInputFileV0[i]).Length != 0) //check condition
                    {
                        VEmpty[i] = emptyslotnr; //refine v
                        emptyslotnr++;
                    }
                    else
                    {
                        VEmpty[i] = -1;
                    }

                }

                //shift layer id
                for (j = 0; j < 10; j++)
                {
                    if (((string)se.AlInputFileVVNdev[j]).Length != 0) //check condition
                    {
                        NdevEmpty[j] = emptyslotnr; //refine ndev
                        emptyslotnr++;
                    }
                    else
                    {
                        NdevEmpty[j] = -1;
                    }

                }



                //control
                if (!(File.Exists(se.JoinSingleFile)))
                {
                    se.ErrorMessage = "Cannot find Input Single Point Simulation"; //create error number
                    return se;
                }
                if (!(File.Exists(se.SingleAvzFile)))
                {
                    se.ErrorMessage = "Cannot find Results Single Point Simulation"; //create error number
                    return se;
                }
                if (!(File.Exists(se.SingleSdzFile)))
                {
                    se.ErrorMessage = "Cannot find Results Single Point Simulation"; //create error number
                    return se;
                }

                Joinedtr = new StreamReader(se.JoinSingleFile); //set text reader, chekc file exist
                Avztr = new StreamReader(se.SingleAvzFile); //set text reader, chekc file exist
                Sdztr = new StreamReader(se.SingleSdzFile); //set text reader, chekc file exist

                splitter = new char[2];
                splitter[0] = ' ';
                splitter[1] = '\t'; //set splitter


                //single.join protocol
                linejoin = Joinedtr.ReadLine();
                // A comma decimal separator becomes a point.
                linejoin = linejoin.Replace(',', '.');
                Joinedtr.Close();

                tokensjoin = linejoin.Split(splitter, System.StringSplitOptions.RemoveEmptyEntries); //set splitter

                //single.avz
                lineavz = Avztr.ReadLine();
                Avztr.Close();

                tokensavz = lineavz.Split(splitter, System.StringSplitOptions.RemoveEmptyEntries); //set splitter

                //single.sdz
                linesdz = Sdztr.ReadLine();
                Sdztr.Close();

                tokenssdz = linesdz.Split(splitter, System.StringSplitOptions.RemoveEmptyEntries); //set splitter


                //fill se.SingledDt.rows
                for (int l = 0; l < se.NrLayers; l++)
                {
                    dr = NewRow();

                    //set LayerNr value
                    dr[0] = (l + 1); //set data to LayerNr col

                    //set Twt value
                    dr[1] = parseDoubleString(tokensjoin[(2 + l)]); //set data to Twt col

                    //set TdevCol value which is from result
                    if (TdevEmpty[l] == -1)
                    {
                        // Without a grid for this layer, the constant value from the layer
                        // parameters is used instead.
                        dr[2] = ((LayerparamsEntity)se.AlLayerParams[l]).TwtDev; //set data to TdevCol col
                    }
                    else
                    {
                        // Optional grid columns follow X, Y and the NrLayers TWT values; an index
                        // past the token count throws and becomes the error message.
                        dr[2] = parseDoubleString(tokensjoin[(2 + se.NrLayers + TdevEmpty[l])]); //set data to TdevCol col
                    }

                    //set V0vint value

                    if (VEmpty[l] == -1)
                    {
                        dr[3] = ((LayerparamsEntity)se.AlLayerParams[l]).V0vint; //set data to V0vint col
                    }
                    else
                    {
                        dr[3] = parseDoubleString(tokensjoin[(2 + se.NrLayers + VEmpty[l])]); //set data to V0vint col
                    }

                    //set V0vintDev
                    if (NdevEmpty[l] == -1)
                    {
                        dr[4] = ((LayerparamsEntity)se.AlLayerParams[l]).V0vintDev; //set data to V0vintDev col
                    }
                    else
                    {
                        dr[4] = parseDoubleString(tokensjoin[(2 + se.NrLayers + NdevEmpty[l])]); //set data to V0vintDev col
                    }

                    //set Kcol value
                    dr[5] = ((LayerparamsEntity)se.AlLayerParams[l]).K; //set data to KCol col

                    //set DepVelCol value
                    dr[6] = ((LayerparamsEntity)se.AlLayerParams[l]).DepVel; //set data to DepVelCol col

                    //set DepKcol value
                    dr[7] = ((LayerparamsEntity)se.AlLayerParams[l]).DepV0K; //set data to DepKcol col

                    //set avz value
                    dr[8] = parseDoubleString(tokensavz[2 + l]); //set data to avz col

                    //set sdz value
                    dr[9] = parseDoubleString(tokenssdz[2 + l]); //set data to sdz col

                    //assign to row
                    Rows.Add(dr);


                }



            }
            catch (Exception e)
            {
                if (Joinedtr != null) Joinedtr.Close();
                if (Avztr != null) Avztr.Close();
                if (Sdztr != null) Sdztr.Close();
                //set error message
                se.ErrorMessage = e.ToString();
            }
            return se;
        }
    }


}
