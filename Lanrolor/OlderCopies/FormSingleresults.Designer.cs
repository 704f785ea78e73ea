namespace Lanrolor
{
  partial class FormSingleresults
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
      this.closeButton = new System.Windows.Forms.Button();
      this.sireDgv = new System.Windows.Forms.DataGridView();
      this.singleXTextBox = new System.Windows.Forms.TextBox();
      this.singleYTextBox = new System.Windows.Forms.TextBox();
      this.singleXLlabel = new System.Windows.Forms.Label();
      this.singleYLlabel = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.sireDgv)).BeginInit();
      this.SuspendLayout();
      // 
      // closeButton
      // 
      this.closeButton.Location = new System.Drawing.Point(13, 221);
      this.closeButton.Name = "closeButton";
      this.closeButton.Size = new System.Drawing.Size(58, 23);
      this.closeButton.TabIndex = 1;
      this.closeButton.Text = "Close";
      this.closeButton.UseVisualStyleBackColor = true;
      this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
      // 
      // sireDgv
      // 
      this.sireDgv.AllowUserToAddRows = false;
      this.sireDgv.AllowUserToDeleteRows = false;
      this.sireDgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.sireDgv.Location = new System.Drawing.Point(13, 12);
      this.sireDgv.Name = "sireDgv";
      this.sireDgv.Size = new System.Drawing.Size(449, 194);
      this.sireDgv.TabIndex = 2;
      // 
      // singleXTextBox
      // 
      this.singleXTextBox.Location = new System.Drawing.Point(173, 221);
      this.singleXTextBox.Name = "singleXTextBox";
      this.singleXTextBox.ReadOnly = true;
      this.singleXTextBox.Size = new System.Drawing.Size(100, 20);
      this.singleXTextBox.TabIndex = 3;
      // 
      // singleYTextBox
      // 
      this.singleYTextBox.Location = new System.Drawing.Point(173, 248);
      this.singleYTextBox.Name = "singleYTextBox";
      this.singleYTextBox.ReadOnly = true;
      this.singleYTextBox.Size = new System.Drawing.Size(100, 20);
      this.singleYTextBox.TabIndex = 4;
      // 
      // singleXLlabel
      // 
      this.singleXLlabel.AutoSize = true;
      this.singleXLlabel.Location = new System.Drawing.Point(144, 226);
      this.singleXLlabel.Name = "singleXLlabel";
      this.singleXLlabel.Size = new System.Drawing.Size(14, 13);
      this.singleXLlabel.TabIndex = 5;
      this.singleXLlabel.Text = "X";
      // 
      // singleYLlabel
      // 
      this.singleYLlabel.AutoSize = true;
      this.singleYLlabel.Location = new System.Drawing.Point(144, 251);
      this.singleYLlabel.Name = "singleYLlabel";
      this.singleYLlabel.Size = new System.Drawing.Size(14, 13);
      this.singleYLlabel.TabIndex = 6;
      this.singleYLlabel.Text = "Y";
      // 
      // FormSingleresults
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(482, 298);
      this.Controls.Add(this.singleYLlabel);
      this.Controls.Add(this.singleXLlabel);
      this.Controls.Add(this.singleYTextBox);
      this.Controls.Add(this.singleXTextBox);
      this.Controls.Add(this.sireDgv);
      this.Controls.Add(this.closeButton);
      this.Name = "FormSingleresults";
      this.Text = "FormSingleresults";
      this.TopMost = true;
      ((System.ComponentModel.ISupportInitialize)(this.sireDgv)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    private System.Windows.Forms.Button closeButton;
    private System.Windows.Forms.DataGridView sireDgv;
    private System.Windows.Forms.TextBox singleXTextBox;
    private System.Windows.Forms.TextBox singleYTextBox;
    private System.Windows.Forms.Label singleXLlabel;
    private System.Windows.Forms.Label singleYLlabel;
  }
}
