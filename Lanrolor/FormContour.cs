using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;

namespace Lanrolor
{
    public partial class FormContour : Form
    {
        /// <summary>
        /// Working copies of the three settings; the text boxes write to them only after validation
        /// succeeds.
        /// </summary>
        ContourDelegate contDel;
        int contNrInt;
        double contMin, contMax;

        public FormContour()
        {
            InitializeComponent();
        }

        public FormContour(ContourDelegate cd, int contNrInt2, double contMin2, double contMax2)
        {
            InitializeComponent();
            contDel = cd;
            contNrInt = contNrInt2;
            contMin = contMin2;
            contMax = contMax2;

            texb_int.Text = contNrInt.ToString();
            // Invariant culture always shows a point decimal, which parseDoubleString reads back
            // on either culture; every decimal is shown, so leaving a box keeps the value.
            texb_min.Text = contMin.ToString(CultureInfo.InvariantCulture);
            texb_max.Text = contMax.ToString(CultureInfo.InvariantCulture);
        }   // CONSTRUCTOR

        private void bu_close_Click(object sender, EventArgs e)
        {
            Close();
        }   // bu_close_Click

        private void bu_apply_Click(object sender, EventArgs e)
        {
            // Cross-field checks run here, not in Validating, because min and max are edited one
            // box at a time.
            if (contMax <= contMin)
            {
                MessageBox.Show("**ERROR** Maximum must be greater then Minimum");
                return;
            }   // if
            if (contNrInt < 1)
            {
                MessageBox.Show("**ERROR** Nr of Intervals must be > 0");
                return;
            }   // if
            
            // Sends the values to the owner without closing, so the user can apply repeatedly.
            contDel(contNrInt, contMin, contMax);
        }   // bu_apply_Click

        private void texb_int_Validating(object sender, CancelEventArgs e)
        {
            int k = 0;
            // Zero passes here and is rejected only on Apply.
            if ((!Int32.TryParse(texb_int.Text, out k)) || (k < 0))
            {
                MessageBox.Show("NrIntervals must be integer");
                e.Cancel = true;
            }   // if
        }   // texb_int_Validating

        private void texb_int_Validated(object sender, EventArgs e)
        {
            contNrInt = Convert.ToInt32(texb_int.Text);
        }   // texb_int_Validated

        private void texb_min_Validating(object sender, CancelEventArgs e)
        {
            double k;
            // The check reads the text as Validated does, commas as points, so what passes here
            // is what is stored.
            if (!Double.TryParse(texb_min.Text.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out k))
            {
                e.Cancel = true;
                MessageBox.Show("Minimum must be numeric");
            }   // if
        }   // texb_min_Validating

        private void texb_min_Validated(object sender, EventArgs e)
        {
            // Commas become points so both "1,5" and "1.5" give 1.5.
            contMin = parseDoubleString(texb_min.Text.Replace(',', '.'));
        }   // texb_min_Validated

        private void texb_max_Validating(object sender, CancelEventArgs e)
        {
            double k;
            if (!Double.TryParse(texb_max.Text.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out k))
            {
                e.Cancel = true;
                MessageBox.Show("Maximum must be numeric");
            }   // if
        }   // texb_max_Validating

        private void texb_max_Validated(object sender, EventArgs e)
        {
            contMax = parseDoubleString(texb_max.Text.Replace(',', '.'));
        }   // texb_max_Validated

        public double parseDoubleString(string sd)
        {
            bool isParsed;
            // The clone keeps the culture's other symbols while the decimal separator is forced.
            CultureInfo ci = System.Globalization.CultureInfo.InstalledUICulture;
            NumberFormatInfo nfi = (NumberFormatInfo)ci.NumberFormat.Clone();
            
            // First try to parse string using System.Globalization.CultureInfo.InstalledUICulture
            nfi.NumberDecimalSeparator = ".";
            double dres;
            isParsed = Double.TryParse(sd, NumberStyles.Any, nfi, out dres);
            if (isParsed)
                return dres;
            // Second try the "," format
            nfi.NumberDecimalSeparator = ",";
            isParsed = Double.TryParse(sd, NumberStyles.Any, nfi, out dres);
            if (isParsed)
                return dres;
            // Sentinel when neither separator parses; the Validating checks keep such text out.
            return -999.9;
        }   // parseDoubleString
    }   // Class FormContour
}   // Lanrolor
