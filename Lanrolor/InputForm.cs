// *****************************************************************************************
// * Name/title input form helper class. 
// *****************************************************************************************
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Lanrolor
{
	/// <summary>
	/// This is a small dialog with one text box. OK and Cancel carry DialogResult values, so when
	/// the form is shown with ShowDialog, either button closes it and reports which one was
	/// pressed.
	/// </summary>
	public class InputForm : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox txtText;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// caption becomes the title bar text and name pre-fills the text box. InitializeComponent
		/// must run first so that txtText exists.
		/// </summary>
		public InputForm(string caption, string name)
		{
			InitializeComponent();
			txtText.Text = name;
            this.Text = caption;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if(components != null)
                {
					components.Dispose();
                }
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtText = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(168, 48);
            this.btnOK.Name = "btnOK";
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(252, 48);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            // 
            // txtText
            // 
            this.txtText.Location = new System.Drawing.Point(8, 16);
            this.txtText.Name = "txtText";
            this.txtText.Size = new System.Drawing.Size(316, 20);
            this.txtText.TabIndex = 2;
            this.txtText.Text = "";
            // 
            // InputForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(330, 80);
            this.Controls.Add(this.txtText);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "InputForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "InputForm";
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// This returns whatever the box holds when it is read, whichever button closed the dialog,
        /// so callers check the dialog result first.
        /// </summary>
        public string InputName
        {
            get
            {
                return txtText.Text;
            }
        }
	}
}
