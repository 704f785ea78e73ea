namespace Lanrolor
{
    partial class FormContour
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
            this.lb_nrint = new System.Windows.Forms.Label();
            this.lb_min = new System.Windows.Forms.Label();
            this.lb_max = new System.Windows.Forms.Label();
            this.texb_int = new System.Windows.Forms.TextBox();
            this.texb_min = new System.Windows.Forms.TextBox();
            this.texb_max = new System.Windows.Forms.TextBox();
            this.bu_apply = new System.Windows.Forms.Button();
            this.lb_head = new System.Windows.Forms.Label();
            this.bu_close = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lb_nrint
            // 
            this.lb_nrint.AutoSize = true;
            this.lb_nrint.Location = new System.Drawing.Point(12, 43);
            this.lb_nrint.Name = "lb_nrint";
            this.lb_nrint.Size = new System.Drawing.Size(80, 17);
            this.lb_nrint.TabIndex = 0;
            this.lb_nrint.Text = "Nr.Intervals";
            // 
            // lb_min
            // 
            this.lb_min.AutoSize = true;
            this.lb_min.Location = new System.Drawing.Point(12, 75);
            this.lb_min.Name = "lb_min";
            this.lb_min.Size = new System.Drawing.Size(63, 17);
            this.lb_min.TabIndex = 1;
            this.lb_min.Text = "Minimum";
            // 
            // lb_max
            // 
            this.lb_max.AutoSize = true;
            this.lb_max.Location = new System.Drawing.Point(12, 109);
            this.lb_max.Name = "lb_max";
            this.lb_max.Size = new System.Drawing.Size(66, 17);
            this.lb_max.TabIndex = 2;
            this.lb_max.Text = "Maximum";
            // 
            // texb_int
            // 
            this.texb_int.Location = new System.Drawing.Point(98, 43);
            this.texb_int.Name = "texb_int";
            this.texb_int.Size = new System.Drawing.Size(36, 22);
            this.texb_int.TabIndex = 3;
            this.texb_int.Validated += new System.EventHandler(this.texb_int_Validated);
            this.texb_int.Validating += new System.ComponentModel.CancelEventHandler(this.texb_int_Validating);
            // 
            // texb_min
            // 
            this.texb_min.Location = new System.Drawing.Point(98, 75);
            this.texb_min.Name = "texb_min";
            this.texb_min.Size = new System.Drawing.Size(76, 22);
            this.texb_min.TabIndex = 4;
            this.texb_min.Validated += new System.EventHandler(this.texb_min_Validated);
            this.texb_min.Validating += new System.ComponentModel.CancelEventHandler(this.texb_min_Validating);
            // 
            // texb_max
            // 
            this.texb_max.Location = new System.Drawing.Point(98, 109);
            this.texb_max.Name = "texb_max";
            this.texb_max.Size = new System.Drawing.Size(76, 22);
            this.texb_max.TabIndex = 5;
            this.texb_max.Validated += new System.EventHandler(this.texb_max_Validated);
            this.texb_max.Validating += new System.ComponentModel.CancelEventHandler(this.texb_max_Validating);
            // 
            // bu_apply
            // 
            this.bu_apply.Location = new System.Drawing.Point(16, 146);
            this.bu_apply.Name = "bu_apply";
            this.bu_apply.Size = new System.Drawing.Size(59, 34);
            this.bu_apply.TabIndex = 6;
            this.bu_apply.Text = "Apply";
            this.bu_apply.UseVisualStyleBackColor = true;
            this.bu_apply.Click += new System.EventHandler(this.bu_apply_Click);
            // 
            // lb_head
            // 
            this.lb_head.AutoSize = true;
            this.lb_head.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_head.Location = new System.Drawing.Point(11, 9);
            this.lb_head.Name = "lb_head";
            this.lb_head.Size = new System.Drawing.Size(180, 20);
            this.lb_head.TabIndex = 7;
            this.lb_head.Text = "Contouring parameters";
            // 
            // bu_close
            // 
            this.bu_close.Location = new System.Drawing.Point(111, 146);
            this.bu_close.Name = "bu_close";
            this.bu_close.Size = new System.Drawing.Size(63, 34);
            this.bu_close.TabIndex = 8;
            this.bu_close.Text = "Close";
            this.bu_close.UseVisualStyleBackColor = true;
            this.bu_close.Click += new System.EventHandler(this.bu_close_Click);
            // 
            // FormContour
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(208, 192);
            this.Controls.Add(this.bu_close);
            this.Controls.Add(this.lb_head);
            this.Controls.Add(this.bu_apply);
            this.Controls.Add(this.texb_max);
            this.Controls.Add(this.texb_min);
            this.Controls.Add(this.texb_int);
            this.Controls.Add(this.lb_max);
            this.Controls.Add(this.lb_min);
            this.Controls.Add(this.lb_nrint);
            this.Name = "FormContour";
            this.Text = "FormContour";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lb_nrint;
        private System.Windows.Forms.Label lb_min;
        private System.Windows.Forms.Label lb_max;
        private System.Windows.Forms.TextBox texb_int;
        private System.Windows.Forms.TextBox texb_min;
        private System.Windows.Forms.TextBox texb_max;
        private System.Windows.Forms.Button bu_apply;
        private System.Windows.Forms.Label lb_head;
        private System.Windows.Forms.Button bu_close;
    }
}
