namespace Lanrolor
{
    partial class frmControlPointsCalculator
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmControlPointsCalculator));
            this.inputXYZfilelabel = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.inputXYZfileTextbox = new System.Windows.Forms.TextBox();
            this.outputXYZbutton = new System.Windows.Forms.Button();
            this.outputXYZfileTextBox = new System.Windows.Forms.TextBox();
            this.outputXYZlabel = new System.Windows.Forms.Label();
            this.cb_oper = new System.Windows.Forms.ComboBox();
            this.constantLabel = new System.Windows.Forms.Label();
            this.constantTextBox = new System.Windows.Forms.TextBox();
            this.bu_calc = new System.Windows.Forms.Button();
            this.lb_gen_moreinfo = new System.Windows.Forms.Label();
            this.bu_gen_moreinfo = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // inputXYZfilelabel
            // 
            this.inputXYZfilelabel.AutoSize = true;
            this.inputXYZfilelabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.inputXYZfilelabel.Location = new System.Drawing.Point(-180, 118);
            this.inputXYZfilelabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.inputXYZfilelabel.Name = "inputXYZfilelabel";
            this.inputXYZfilelabel.Size = new System.Drawing.Size(175, 20);
            this.inputXYZfilelabel.TabIndex = 4;
            this.inputXYZfilelabel.Text = "Control points XYZ file";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(498, 53);
            this.button1.Margin = new System.Windows.Forms.Padding(4);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(77, 28);
            this.button1.TabIndex = 8;
            this.button1.Text = "Select";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.inputXYZfileSelectbutton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(13, 55);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(175, 20);
            this.label1.TabIndex = 7;
            this.label1.Text = "Control points XYZ file";
            // 
            // inputXYZfileTextbox
            // 
            this.inputXYZfileTextbox.Location = new System.Drawing.Point(207, 53);
            this.inputXYZfileTextbox.Margin = new System.Windows.Forms.Padding(4);
            this.inputXYZfileTextbox.Name = "inputXYZfileTextbox";
            this.inputXYZfileTextbox.ReadOnly = true;
            this.inputXYZfileTextbox.Size = new System.Drawing.Size(257, 22);
            this.inputXYZfileTextbox.TabIndex = 6;
            this.inputXYZfileTextbox.DoubleClick += new System.EventHandler(this.inputXYZfileTextBox_DoubleClick);
            // 
            // outputXYZbutton
            // 
            this.outputXYZbutton.Location = new System.Drawing.Point(498, 167);
            this.outputXYZbutton.Margin = new System.Windows.Forms.Padding(4);
            this.outputXYZbutton.Name = "outputXYZbutton";
            this.outputXYZbutton.Size = new System.Drawing.Size(77, 28);
            this.outputXYZbutton.TabIndex = 19;
            this.outputXYZbutton.Text = "Select";
            this.outputXYZbutton.UseVisualStyleBackColor = true;
            this.outputXYZbutton.Click += new System.EventHandler(this.outputXYZbutton_Click);
            // 
            // outputXYZfileTextBox
            // 
            this.outputXYZfileTextBox.Location = new System.Drawing.Point(207, 165);
            this.outputXYZfileTextBox.Margin = new System.Windows.Forms.Padding(4);
            this.outputXYZfileTextBox.Name = "outputXYZfileTextBox";
            this.outputXYZfileTextBox.ReadOnly = true;
            this.outputXYZfileTextBox.Size = new System.Drawing.Size(257, 22);
            this.outputXYZfileTextBox.TabIndex = 18;
            this.outputXYZfileTextBox.DoubleClick += new System.EventHandler(this.outputXYZfileTextBox_DoubleClick);
            // 
            // outputXYZlabel
            // 
            this.outputXYZlabel.AutoSize = true;
            this.outputXYZlabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.outputXYZlabel.Location = new System.Drawing.Point(28, 167);
            this.outputXYZlabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.outputXYZlabel.Name = "outputXYZlabel";
            this.outputXYZlabel.Size = new System.Drawing.Size(121, 20);
            this.outputXYZlabel.TabIndex = 17;
            this.outputXYZlabel.Text = "Output XYZ file";
            // 
            // cb_oper
            // 
            this.cb_oper.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cb_oper.FormattingEnabled = true;
            this.cb_oper.Items.AddRange(new object[] {
            "+",
            "-",
            "*",
            "/"});
            this.cb_oper.Location = new System.Drawing.Point(207, 100);
            this.cb_oper.Name = "cb_oper";
            this.cb_oper.Size = new System.Drawing.Size(46, 33);
            this.cb_oper.TabIndex = 20;
            // 
            // constantLabel
            // 
            this.constantLabel.AutoSize = true;
            this.constantLabel.Location = new System.Drawing.Point(301, 79);
            this.constantLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.constantLabel.Name = "constantLabel";
            this.constantLabel.Size = new System.Drawing.Size(64, 17);
            this.constantLabel.TabIndex = 22;
            this.constantLabel.Text = "Constant";
            // 
            // constantTextBox
            // 
            this.constantTextBox.Location = new System.Drawing.Point(275, 107);
            this.constantTextBox.Margin = new System.Windows.Forms.Padding(4);
            this.constantTextBox.Name = "constantTextBox";
            this.constantTextBox.Size = new System.Drawing.Size(132, 22);
            this.constantTextBox.TabIndex = 21;
            // 
            // bu_calc
            // 
            this.bu_calc.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bu_calc.Location = new System.Drawing.Point(275, 218);
            this.bu_calc.Name = "bu_calc";
            this.bu_calc.Size = new System.Drawing.Size(90, 33);
            this.bu_calc.TabIndex = 23;
            this.bu_calc.Text = "Calculate";
            this.bu_calc.UseVisualStyleBackColor = true;
            this.bu_calc.Click += new System.EventHandler(this.runCalcButton_Click);
            // 
            // lb_gen_moreinfo
            // 
            this.lb_gen_moreinfo.AutoSize = true;
            this.lb_gen_moreinfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_gen_moreinfo.Location = new System.Drawing.Point(131, 294);
            this.lb_gen_moreinfo.Name = "lb_gen_moreinfo";
            this.lb_gen_moreinfo.Size = new System.Drawing.Size(516, 100);
            this.lb_gen_moreinfo.TabIndex = 54;
            this.lb_gen_moreinfo.Text = resources.GetString("lb_gen_moreinfo.Text");
            this.lb_gen_moreinfo.Visible = false;
            // 
            // bu_gen_moreinfo
            // 
            this.bu_gen_moreinfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bu_gen_moreinfo.Location = new System.Drawing.Point(29, 294);
            this.bu_gen_moreinfo.Name = "bu_gen_moreinfo";
            this.bu_gen_moreinfo.Size = new System.Drawing.Size(96, 29);
            this.bu_gen_moreinfo.TabIndex = 53;
            this.bu_gen_moreinfo.Text = "Info";
            this.bu_gen_moreinfo.UseVisualStyleBackColor = true;
            this.bu_gen_moreinfo.Click += new System.EventHandler(this.bu_gen_moreinfo_Click);
            // 
            // frmControlPointsCalculator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(646, 441);
            this.Controls.Add(this.lb_gen_moreinfo);
            this.Controls.Add(this.bu_gen_moreinfo);
            this.Controls.Add(this.bu_calc);
            this.Controls.Add(this.constantLabel);
            this.Controls.Add(this.constantTextBox);
            this.Controls.Add(this.cb_oper);
            this.Controls.Add(this.outputXYZbutton);
            this.Controls.Add(this.outputXYZfileTextBox);
            this.Controls.Add(this.outputXYZlabel);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.inputXYZfileTextbox);
            this.Controls.Add(this.inputXYZfilelabel);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "frmControlPointsCalculator";
            this.Text = "frmControlPointsCalculator";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label inputXYZfilelabel;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox inputXYZfileTextbox;
        private System.Windows.Forms.Button outputXYZbutton;
        private System.Windows.Forms.TextBox outputXYZfileTextBox;
        private System.Windows.Forms.Label outputXYZlabel;
        private System.Windows.Forms.ComboBox cb_oper;
        private System.Windows.Forms.Label constantLabel;
        private System.Windows.Forms.TextBox constantTextBox;
        private System.Windows.Forms.Button bu_calc;
        private System.Windows.Forms.Label lb_gen_moreinfo;
        private System.Windows.Forms.Button bu_gen_moreinfo;
    }
}
