/*
 * Shows a read-only results window for one point. The main constructor builds a new
 * SimulationEntity from the caller's and shows its SingleFound X and Y divided by ten. It then
 * binds an empty SingleresultsDataTable to the grid and styles the columns. Finally it lets the
 * table fill itself, keeps the entity the fill returns and reports its ErrorMessage. Binding and
 * styling come before the fill, so the grid shows whatever the fill puts in the bound table.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Lanrolor
{
    public partial class FormSingleresults : Form
    {
        SimulationEntity se;
        /// <summary>
        /// Grid data source; stays null when the parameterless constructor is used.
        /// </summary>
        SingleresultsDataTable sireDt = null;

        ///<summary>
        ///The constructor.
        ///</summary>
        ///
        public FormSingleresults(SimulationEntity se2, ArrayList alVtypes)
        {
            this.se = new SimulationEntity(se2);
            this.sireDt = new SingleresultsDataTable();

            InitializeComponent();

            this.Text = "Single Point Results";
            // Division by 10.0 is floating point, so a value of 1234 shows as 123.4.
            singleXTextBox.Text = (this.se.SingleFound.X / 10.0).ToString();
            singleYTextBox.Text = (this.se.SingleFound.Y / 10.0).ToString();
            // setupsireDgv indexes columns 0 to 10, so the bound table must already define at
            // least eleven columns here.
            setupsireDgv();
            // The fill returns the entity to keep from now on; its ErrorMessage, when not null, is
            // shown with this form as owner.
            this.se = this.sireDt.fillSingleresultsDataTable(this.se, alVtypes);
            if (this.se.ErrorMessage != null)
            {
                MessageBox.Show(this,
                    this.se.ErrorMessage,
                    "**Error**",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        ///<summary>
        ///The constructor.
        ///</summary>
        ///
        public FormSingleresults()
        {
            // Builds only the designer layout; se and sireDt stay unset and the grid is unbound.
            InitializeComponent();
        }


        ///<summary>
        ///Prepare the Value DataGridView.
        ///</summary>
        private void setupsireDgv()
        {
            // Binding generates the grid columns from the table, which the index-based settings
            // below rely on.
            sireDgv.DataSource = this.sireDt;

            sireDgv.RowHeadersVisible = false;
            sireDgv.AllowUserToAddRows = false;

            sireDgv.Columns[0].Width = 80;
            sireDgv.Columns[0].ReadOnly = true;
            sireDgv.Columns[0].HeaderText = "";

            sireDgv.Columns[1].Width = 60;
            sireDgv.Columns[1].ReadOnly = true;
            sireDgv.Columns[1].HeaderText = "Twt\r\n(ms)";

            sireDgv.Columns[2].Width = 45;
            sireDgv.Columns[2].ReadOnly = true;
            sireDgv.Columns[2].HeaderText = "σTwt\r\n(ms)";

            sireDgv.Columns[3].Width = 100;
            sireDgv.Columns[3].ReadOnly = true;
            sireDgv.Columns[3].HeaderText = "Vel model";

            sireDgv.Columns[4].Width = 60;
            sireDgv.Columns[4].ReadOnly = true;
            sireDgv.Columns[4].HeaderText = "V(m/s) F(m/s)";

            sireDgv.Columns[5].Width = 60;
            sireDgv.Columns[5].ReadOnly = true;
            sireDgv.Columns[5].HeaderText = "σV(m/s) σF(m/s)";

            sireDgv.Columns[6].Width = 45;
            sireDgv.Columns[6].ReadOnly = true;
            sireDgv.Columns[6].HeaderText = "K(1/s) G(m)";

            sireDgv.Columns[7].Width = 45;
            sireDgv.Columns[7].ReadOnly = true;
            sireDgv.Columns[7].HeaderText = "DepVel\r\n(%)";

            sireDgv.Columns[8].Width = 45;
            sireDgv.Columns[8].ReadOnly = true;
            sireDgv.Columns[8].HeaderText = "DepV0k\r\n(%)";

            // Columns 7 and 8 stay in the table but are hidden from view.
            sireDgv.Columns[7].Visible = false;
            sireDgv.Columns[8].Visible = false;

            sireDgv.Columns[9].Width = 60;
            sireDgv.Columns[9].ReadOnly = true;
            sireDgv.Columns[9].HeaderText = "Aver Depth\r\n(m)";

            sireDgv.Columns[10].Width = 60;
            sireDgv.Columns[10].ReadOnly = true;
            sireDgv.Columns[10].HeaderText = "Std. Dev\r\n(m)";
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

    }
}
