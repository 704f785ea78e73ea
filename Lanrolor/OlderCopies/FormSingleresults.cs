/*
 * Shows one simulation's single-point results. The main constructor builds a SimulationEntity from
 * the one passed in and displays its found point's X and Y. It binds a SingleresultsDataTable to
 * the grid, fills that table and shows any error message in a dialog. The parameterless
 * constructor only builds the controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lanrolor
{
  public partial class FormSingleresults : Form
  {
    private SingleresultsDataTable sireDt;
    private SimulationEntity se;
    public FormSingleresults(SimulationEntity se2)
    {
      se = new SimulationEntity(se2);
      sireDt = new SingleresultsDataTable();
      InitializeComponent();
      Text = "Single Point Results";
      // X and Y are divided by 10.0 for display, so an X of 1234 shows as 123.4.
      singleXTextBox.Text = (se.SingleFound.X / 10.0).ToString();
      singleYTextBox.Text = (se.SingleFound.Y / 10.0).ToString();
      // Binding comes before filling so the grid has the table's columns for setup. Rows added by
      // the fill then appear in the grid.
      setupsireDgv();
      se = sireDt.fillSingleresultsDataTable(se);
      if (se.ErrorMessage != null)
      {
        MessageBox.Show(this, se.ErrorMessage, "**Error**",
          MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }
    public FormSingleresults()
    {
      InitializeComponent();
    }
    /// <summary>
    /// The bound table needs at least ten columns. Columns 0 to 9 each get a fixed width, read-only
    /// and a two-line header split by CRLF.
    /// </summary>
    private void setupsireDgv()
    {
      sireDgv.DataSource = sireDt;
      sireDgv.RowHeadersVisible = false;
      sireDgv.AllowUserToAddRows = false;
      sireDgv.Columns[0].Width = 30;
      sireDgv.Columns[0].ReadOnly = true;
      sireDgv.Columns[0].HeaderText = "";
      sireDgv.Columns[1].Width = 45;
      sireDgv.Columns[1].ReadOnly = true;
      sireDgv.Columns[1].HeaderText = "Twt\r\n(ms)";
      sireDgv.Columns[2].Width = 45;
      sireDgv.Columns[2].ReadOnly = true;
      sireDgv.Columns[2].HeaderText = "σTwt\r\n(ms)";
      sireDgv.Columns[3].Width = 50;
      sireDgv.Columns[3].ReadOnly = true;
      sireDgv.Columns[3].HeaderText = "V0/Vint\r\n(m/s)";
      sireDgv.Columns[4].Width = 45;
      sireDgv.Columns[4].ReadOnly = true;
      sireDgv.Columns[4].HeaderText = "σV\r\n(m/s)";
      sireDgv.Columns[5].Width = 45;
      sireDgv.Columns[5].ReadOnly = true;
      sireDgv.Columns[5].HeaderText = "K\r\n(1/s)";
      sireDgv.Columns[6].Width = 45;
      sireDgv.Columns[6].ReadOnly = true;
      sireDgv.Columns[6].HeaderText = "DepVel\r\n(%)";
      sireDgv.Columns[7].Width = 45;
      sireDgv.Columns[7].ReadOnly = true;
      sireDgv.Columns[7].HeaderText = "DepV0k\r\n(%)";
      sireDgv.Columns[8].Width = 45;
      sireDgv.Columns[8].ReadOnly = true;
      sireDgv.Columns[8].HeaderText = "Aver Depth\r\n(m)";
      sireDgv.Columns[9].Width = 45;
      sireDgv.Columns[9].ReadOnly = true;
      sireDgv.Columns[9].HeaderText = "Std. Dev\r\n(m)";
    }
    private void closeButton_Click(object sender, EventArgs e)
    {
      Close();
    }
  }
}
