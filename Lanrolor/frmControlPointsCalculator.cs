/*
 * Collects an input XYZ file path, an output path, an arithmetic operator and a numeric constant,
 * then hands them to XYPointFile.controlfileCalculate when Calculate is clicked. The Select
 * buttons fill the read-only path boxes from file dialogs, and double-clicking a path box opens
 * that file in WordPad. The calculate handler checks the paths and constant first, and stores the
 * parsed constant in fields before calling the calculator. The Info button toggles a help label.
 */
using System;
using System.Windows.Forms;
using MapWinInterfaces;
using MapWinGeoProc;
using System.IO;
using twComps;
using TableEditor;

namespace Lanrolor
{
    public partial class frmControlPointsCalculator : Form
    {
        /// <summary>
        /// Holds the last constant parsed by runCalcButton_Click; it is assigned only after the
        /// text passes the numeric check.
        /// </summary>
        double constant;
        bool constant_valid;
        public frmControlPointsCalculator()
        {
            // Must run first, because the controls used below are created here.
            InitializeComponent();

            // Set the combo box value
            cb_oper.SelectedIndex = 0;

            // Replaces the caption set by the designer.
            this.Text = "Control points calculator 4 Lanrolor";

        }
        private void inputXYZfileSelectbutton_Click(object sender, EventArgs e)
        {
            OpenFileDialog OpenDialog = new OpenFileDialog();
            OpenDialog.Filter = "All files (*.*)|*.*";
            OpenDialog.FilterIndex = 1;

            DialogResult result = OpenDialog.ShowDialog();

            // Any result other than Cancel, such as OK, stores the chosen path in the box.
            if (result != DialogResult.Cancel)
            {
                this.inputXYZfileTextbox.Text = OpenDialog.FileName;
                XYPointFile xypf = new XYPointFile();

            }
        }
        private void outputXYZbutton_Click(object sender, EventArgs e)
        {
            SaveFileDialog OpenDialog = new SaveFileDialog();
            OpenDialog.Filter = "All files (*.*)|*.*";
            OpenDialog.FilterIndex = 1;

            DialogResult result = OpenDialog.ShowDialog();

            if (result != DialogResult.Cancel)
            {
                this.outputXYZfileTextBox.Text = OpenDialog.FileName;
            }
        }
        private void runCalcButton_Click(object sender, EventArgs e)
        {
            // The input must name an existing file, while the output only needs to be non-empty,
            // since it is the file to be written.
            if ((inputXYZfileTextbox.Text.Equals("")) || (!File.Exists(inputXYZfileTextbox.Text)) || (outputXYZfileTextBox.Text.Equals("")))
            {
                MessageBox.Show("Input for calculation incomplete");
                return;
            }

            // The two paths are compared as exact strings.
            if (inputXYZfileTextbox.Text.Equals(outputXYZfileTextBox.Text))
            {
                MessageBox.Show("Output file must not be equal to Input file");

                return;
            }


            /* validate numbers */

            double z;
            // This check reads the text as it is used below, commas as periods.
            if (!Double.TryParse(constantTextBox.Text.Replace(",", "."), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out z))
            {
                MessageBox.Show("Constant must be Numeric");
                return;
            }
            else if (constantTextBox.Text != "")
            {
                // The box is rewritten to the period form, so "2,5" becomes "2.5", which
                // parseDoubleString then reads as 2.5 on its first try.
                constantTextBox.Text = constantTextBox.Text.Replace(",", ".");
                constant = parseDoubleString(constantTextBox.Text);
                constant_valid = true;
            }
            else
            {
                MessageBox.Show("Constant must not be blank");
                return;
            }

            string new_inputXYZfile = inputXYZfileTextbox.Text;
            string new_outputXYZfile = outputXYZfileTextBox.Text;
            // Maps the combo index 0..3 for "+", "-", "*", "/" to 1..4, so "*" at index 2 is
            // passed as 3.
            int lastIndex = (cb_oper.SelectedIndex) + 1;

            XYPointFile xyp = new XYPointFile();

            // A null result means success; any other string is shown to the user as the outcome.
            string strResult = xyp.controlfileCalculate(new_inputXYZfile, new_outputXYZfile, lastIndex, constant);
            if (strResult != null)
            {
                MessageBox.Show(strResult);
                return;
            }
            MessageBox.Show("Calculation completed");


        }
        private void inputXYZfileTextBox_DoubleClick(object sender, EventArgs e)
        {
            CommandLineProcess cp = new CommandLineProcess();
            cp.Command = @"C:\Program Files\Windows NT\Accessories\wordpad.exe";
            // The path is wrapped in quotes so that a path containing spaces reaches WordPad as a
            // single argument.
            cp.Arguments = "\"" + this.inputXYZfileTextbox.Text.ToString() + "\"";
            bool x = cp.Start();
            if (!x)
            {
                MessageBox.Show("Could not open file " + this.inputXYZfileTextbox.Text.ToString() + " \nContact Support");
            }
        }

        private void outputXYZfileTextBox_DoubleClick(object sender, EventArgs e)
        {
            CommandLineProcess cp = new CommandLineProcess();
            cp.Command = @"C:\Program Files\Windows NT\Accessories\wordpad.exe";
            cp.Arguments = "\"" + this.outputXYZfileTextBox.Text.ToString() + "\"";
            bool x = cp.Start();
            if (!x)
            {
                MessageBox.Show("Could not open file " + this.outputXYZfileTextBox.Text.ToString() + " \nContact Support");
            }
        }
        private void bu_gen_moreinfo_Click(object sender, EventArgs e)
        {
            // The label's visibility and the button caption are switched together, so the caption
            // always names the next action.
            if (!lb_gen_moreinfo.Visible)
            {
                lb_gen_moreinfo.Visible = true;
                bu_gen_moreinfo.Text = "Hide Info";
            }
            else
            {
                lb_gen_moreinfo.Visible = false;
                bu_gen_moreinfo.Text = "Info";
            }
        }

        /// <summary>
        /// Clones the installed UI culture's number format so the decimal separator can be changed
        /// without altering the shared culture. It tries "." first and then ",", with
        /// NumberStyles.Any, which also allows signs, thousands separators and currency symbols.
        /// For example, "3.75" parses as 3.75 on the first try. If both attempts fail, it shows an
        /// error and returns -99999.9.
        /// </summary>
        public double parseDoubleString(string sd)
        {
            System.Globalization.CultureInfo cin = System.Globalization.CultureInfo.InstalledUICulture;
            System.Globalization.NumberFormatInfo numformat = (System.Globalization.NumberFormatInfo)cin.NumberFormat.Clone();
            double dd;

            numformat.NumberDecimalSeparator = ".";
            if (double.TryParse(sd, System.Globalization.NumberStyles.Any, numformat, out dd))
            {
                return dd;
            }
            else
            {
                // maybe not because was using period as seperator
                numformat.NumberDecimalSeparator = ",";
                if (double.TryParse(sd, System.Globalization.NumberStyles.Any, numformat, out dd))
                {
                    return dd;
                }
                else
                {
                    MessageBox.Show("**ERROR** Invalid Number");
                    return -99999.9;
                }
            }

        }

    }
}
