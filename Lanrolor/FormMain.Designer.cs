namespace Lanrolor
{
    partial class FormMain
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
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.components = new System.ComponentModel.Container();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker2 = new System.ComponentModel.BackgroundWorker();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gridCalculatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.controlPointCalculatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.onLineDocumentationToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.lb_gen_moreinfo = new System.Windows.Forms.Label();
            this.bu_gen_moreinfo = new System.Windows.Forms.Button();
            this.bu_gridinfo = new System.Windows.Forms.Button();
            this.wellTvdMarkerLabel = new System.Windows.Forms.Label();
            this.wellTvdMarkerTextBox = new System.Windows.Forms.TextBox();
            this.wellTvdMarkerFileButton = new System.Windows.Forms.Button();
            this.well_tied_layer_comboboxb = new System.Windows.Forms.ComboBox();
            this.Well_residuals_workflow_button = new System.Windows.Forms.Button();
            this.lb_rwf_moreinfo = new System.Windows.Forms.Label();
            this.bu_rwf_moreinfo = new System.Windows.Forms.Button();
            this.lb_wellunc_moreinfo = new System.Windows.Forms.Label();
            this.bu_wellunc_moreinfo = new System.Windows.Forms.Button();
            this.gmtlogButton = new System.Windows.Forms.Button();
            this.lb_grid_moreinfo = new System.Windows.Forms.Label();
            this.bu_grid_moreinfo = new System.Windows.Forms.Button();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.outputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rEPFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.singleREPFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.resultFolderButton = new System.Windows.Forms.Button();
            this.resultFolderTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.nrLayersTextBox = new System.Windows.Forms.TextBox();
            this.projNameTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.simulnr_Label = new System.Windows.Forms.Label();
            this.simulnr_textBox = new System.Windows.Forms.TextBox();
            this.editLabel = new System.Windows.Forms.Label();
            this.simulLabel = new System.Windows.Forms.Label();
            this.singleLabel = new System.Windows.Forms.Label();
            this.joinUnequalButton = new System.Windows.Forms.Button();
            this.condtionLabel = new System.Windows.Forms.Label();
            this.mapTypeLlabel = new System.Windows.Forms.Label();
            this.mapTypeComboBox = new System.Windows.Forms.ComboBox();
            this.maplayCb = new System.Windows.Forms.ComboBox();
            this.showMapButton = new System.Windows.Forms.Button();
            this.joinGridsButton = new System.Windows.Forms.Button();
            this.pBar1 = new System.Windows.Forms.ProgressBar();
            this.deleteLayerButton = new System.Windows.Forms.Button();
            this.addLayerBelowButton = new System.Windows.Forms.Button();
            this.addLayerAboveButton = new System.Windows.Forms.Button();
            this.exitButton = new System.Windows.Forms.Button();
            this.saveButton = new System.Windows.Forms.Button();
            this.runButton = new System.Windows.Forms.Button();
            this.yTextBox = new System.Windows.Forms.TextBox();
            this.yLabel = new System.Windows.Forms.Label();
            this.xLabel = new System.Windows.Forms.Label();
            this.xTextBox = new System.Windows.Forms.TextBox();
            this.pointSellabel = new System.Windows.Forms.Label();
            this.pointSelButton = new System.Windows.Forms.Button();
            this.ySelLabe = new System.Windows.Forms.Label();
            this.ySelTextBox = new System.Windows.Forms.TextBox();
            this.xSelLabel = new System.Windows.Forms.Label();
            this.xSelTextBox = new System.Windows.Forms.TextBox();
            this.simulOptionBox = new System.Windows.Forms.ComboBox();
            this.lpDgv = new System.Windows.Forms.DataGridView();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.pBar2 = new System.Windows.Forms.ProgressBar();
            this.layerwell_Label = new System.Windows.Forms.Label();
            this.maplayerwell_ComboBox = new System.Windows.Forms.ComboBox();
            this.showmapfilewell_Button = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.uncMapLabel = new System.Windows.Forms.Label();
            this.rangeLabel = new System.Windows.Forms.Label();
            this.rangeTextBox = new System.Windows.Forms.TextBox();
            this.wellLayerFileButton = new System.Windows.Forms.Button();
            this.wellLayerFileTextBox = new System.Windows.Forms.TextBox();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.legacyLabel = new System.Windows.Forms.Label();
            this.gridTWTdevBox = new System.Windows.Forms.CheckBox();
            this.selectTWTbutton = new System.Windows.Forms.Button();
            this.twtFiletextBox = new System.Windows.Forms.TextBox();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.pBar3 = new System.Windows.Forms.ProgressBar();
            this.gmtURLButton = new System.Windows.Forms.Button();
            this.griddingHeaderLabel = new System.Windows.Forms.Label();
            this.runGriddingButton = new System.Windows.Forms.Button();
            this.griddingTypeLabel = new System.Windows.Forms.Label();
            this.searchRadiuslabel = new System.Windows.Forms.Label();
            this.searchRadiusTextBox = new System.Windows.Forms.TextBox();
            this.griddingTypeCB = new System.Windows.Forms.ComboBox();
            this.outputXYZviewButton = new System.Windows.Forms.Button();
            this.outputXYZbutton = new System.Windows.Forms.Button();
            this.outputXYZfileTextBox = new System.Windows.Forms.TextBox();
            this.outputXYZlabel = new System.Windows.Forms.Label();
            this.gridRefLabel = new System.Windows.Forms.Label();
            this.selGridRefButton = new System.Windows.Forms.Button();
            this.intervalLabel = new System.Windows.Forms.Label();
            this.yMinMaxLabel = new System.Windows.Forms.Label();
            this.xMinMaxlabel = new System.Windows.Forms.Label();
            this.intervalTextBox = new System.Windows.Forms.TextBox();
            this.yMaxTextBox = new System.Windows.Forms.TextBox();
            this.yMinTextBox = new System.Windows.Forms.TextBox();
            this.xMaxTextBox = new System.Windows.Forms.TextBox();
            this.xMinTextBox = new System.Windows.Forms.TextBox();
            this.inputXYZfileViewButton = new System.Windows.Forms.Button();
            this.inputXYZfileSelectbutton = new System.Windows.Forms.Button();
            this.inputXYZfilelabel = new System.Windows.Forms.Label();
            this.inputXYZfileTextbox = new System.Windows.Forms.TextBox();
            this.directoryEntry1 = new System.DirectoryServices.DirectoryEntry();
            this.xmaxLabel = new System.Windows.Forms.Label();
            this.ymaxLabel = new System.Windows.Forms.Label();
            this.menuStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lpDgv)).BeginInit();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.outputToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(988, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.newToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(35, 20);
            this.toolStripMenuItem1.Text = "File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.saveAsToolStripMenuItem.Text = "Save As";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.newToolStripMenuItem.Text = "New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // outputToolStripMenuItem
            // 
            this.outputToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.rEPFileToolStripMenuItem,
            this.singleREPFileToolStripMenuItem});
            this.outputToolStripMenuItem.Name = "outputToolStripMenuItem";
            this.outputToolStripMenuItem.Size = new System.Drawing.Size(53, 20);
            this.outputToolStripMenuItem.Text = "Output";
            // 
            // rEPFileToolStripMenuItem
            // 
            this.rEPFileToolStripMenuItem.Name = "rEPFileToolStripMenuItem";
            this.rEPFileToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.rEPFileToolStripMenuItem.Text = "REP file";
            this.rEPFileToolStripMenuItem.Click += new System.EventHandler(this.rEPFileToolStripMenuItem_Click);
            // 
            // singleREPFileToolStripMenuItem
            // 
            this.singleREPFileToolStripMenuItem.Name = "singleREPFileToolStripMenuItem";
            this.singleREPFileToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.singleREPFileToolStripMenuItem.Text = "Single REP file";
            this.singleREPFileToolStripMenuItem.Click += new System.EventHandler(this.singleREPFileToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem1,
            this.onLineDocumentationToolStripMenuItem1});
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.aboutToolStripMenuItem.Text = "Info";
            // 
            // aboutToolStripMenuItem1
            // 
            this.aboutToolStripMenuItem1.Name = "aboutToolStripMenuItem1";
            this.aboutToolStripMenuItem1.Size = new System.Drawing.Size(114, 22);
            this.aboutToolStripMenuItem1.Text = "About";
            this.aboutToolStripMenuItem1.Click += new System.EventHandler(this.aboutToolStripMenuItem1_Click);
            // 
            // onLineDocumentationToolStripMenuItem1
            // 
            this.onLineDocumentationToolStripMenuItem1.Name = "onLineDocumentationToolStripMenuItem1";
            this.onLineDocumentationToolStripMenuItem1.Size = new System.Drawing.Size(186, 22);
            this.onLineDocumentationToolStripMenuItem1.Text = "Online documentation";
            this.onLineDocumentationToolStripMenuItem1.Click += new System.EventHandler(this.onLineDocumentationToolStripMenuItem1_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.gridCalculatorToolStripMenuItem,
            this.controlPointCalculatorToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // gridCalculatorToolStripMenuItem
            // 
            this.gridCalculatorToolStripMenuItem.Name = "gridCalculatorToolStripMenuItem";
            this.gridCalculatorToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.gridCalculatorToolStripMenuItem.Text = "Grid calculator";
            this.gridCalculatorToolStripMenuItem.Click += new System.EventHandler(this.gridCalculatorToolStripMenuItem_Click);
            // 
            // controlPointCalculatorToolStripMenuItem
            // 
            this.controlPointCalculatorToolStripMenuItem.Name = "controlPointCalculatorToolStripMenuItem";
            this.controlPointCalculatorToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
            this.controlPointCalculatorToolStripMenuItem.Text = "Control points calculator";
            this.controlPointCalculatorToolStripMenuItem.Click += new System.EventHandler(this.controlPointCalculatorToolStripMenuItem_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Location = new System.Drawing.Point(0, 39);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1036, 562);
            this.tabControl1.TabIndex = 6;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.lb_gen_moreinfo);
            this.tabPage1.Controls.Add(this.bu_gen_moreinfo);
            this.tabPage1.Controls.Add(this.resultFolderButton);
            this.tabPage1.Controls.Add(this.resultFolderTextBox);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.nrLayersTextBox);
            this.tabPage1.Controls.Add(this.projNameTextBox);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(1028, 536);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "General";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // resultFolderButton
            // 
            this.resultFolderButton.Location = new System.Drawing.Point(418, 88);
            this.resultFolderButton.Name = "resultFolderButton";
            this.resultFolderButton.Size = new System.Drawing.Size(108, 23);
            this.resultFolderButton.TabIndex = 11;
            this.resultFolderButton.Text = "Result files Folder";
            this.resultFolderButton.UseVisualStyleBackColor = true;
            this.resultFolderButton.Click += new System.EventHandler(this.resultFolderButton_Click);
            // 
            // resultFolderTextBox
            // 
            this.resultFolderTextBox.Location = new System.Drawing.Point(89, 91);
            this.resultFolderTextBox.Name = "resultFolderTextBox";
            this.resultFolderTextBox.Size = new System.Drawing.Size(323, 20);
            this.resultFolderTextBox.TabIndex = 10;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(6, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 15);
            this.label1.TabIndex = 2;
            this.label1.Text = "Projectname";
            // 
            // nrLayersTextBox
            // 
            this.nrLayersTextBox.Location = new System.Drawing.Point(89, 62);
            this.nrLayersTextBox.Name = "nrLayersTextBox";
            this.nrLayersTextBox.ReadOnly = true;
            this.nrLayersTextBox.Size = new System.Drawing.Size(25, 20);
            this.nrLayersTextBox.TabIndex = 5;
            this.nrLayersTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.nrLayerstextBox1_Validating);
            // 
            // projNameTextBox
            // 
            this.projNameTextBox.AcceptsReturn = true;
            this.projNameTextBox.Location = new System.Drawing.Point(89, 31);
            this.projNameTextBox.Name = "projNameTextBox";
            this.projNameTextBox.Size = new System.Drawing.Size(183, 20);
            this.projNameTextBox.TabIndex = 1;
            this.projNameTextBox.Tag = "";
            this.projNameTextBox.TextChanged += new System.EventHandler(this.projNameTextBox_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(8, 63);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 15);
            this.label2.TabIndex = 4;
            this.label2.Text = "Nr Layers";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.bu_gridinfo);
            this.tabPage2.Controls.Add(this.simulnr_Label);
            this.tabPage2.Controls.Add(this.simulnr_textBox);
            this.tabPage2.Controls.Add(this.editLabel);
            this.tabPage2.Controls.Add(this.simulLabel);
            this.tabPage2.Controls.Add(this.singleLabel);
            this.tabPage2.Controls.Add(this.joinUnequalButton);
            this.tabPage2.Controls.Add(this.condtionLabel);
            this.tabPage2.Controls.Add(this.mapTypeLlabel);
            this.tabPage2.Controls.Add(this.mapTypeComboBox);
            this.tabPage2.Controls.Add(this.maplayCb);
            this.tabPage2.Controls.Add(this.showMapButton);
            this.tabPage2.Controls.Add(this.joinGridsButton);
            this.tabPage2.Controls.Add(this.pBar1);
            this.tabPage2.Controls.Add(this.deleteLayerButton);
            this.tabPage2.Controls.Add(this.addLayerBelowButton);
            this.tabPage2.Controls.Add(this.addLayerAboveButton);
            this.tabPage2.Controls.Add(this.exitButton);
            this.tabPage2.Controls.Add(this.saveButton);
            this.tabPage2.Controls.Add(this.runButton);
            this.tabPage2.Controls.Add(this.yTextBox);
            this.tabPage2.Controls.Add(this.yLabel);
            this.tabPage2.Controls.Add(this.xLabel);
            this.tabPage2.Controls.Add(this.xTextBox);
            this.tabPage2.Controls.Add(this.pointSellabel);
            this.tabPage2.Controls.Add(this.pointSelButton);
            this.tabPage2.Controls.Add(this.ySelLabe);
            this.tabPage2.Controls.Add(this.ySelTextBox);
            this.tabPage2.Controls.Add(this.xSelLabel);
            this.tabPage2.Controls.Add(this.xSelTextBox);
            this.tabPage2.Controls.Add(this.simulOptionBox);
            this.tabPage2.Controls.Add(this.lpDgv);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(1028, 536);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Simulation";
            this.tabPage2.UseVisualStyleBackColor = true;
            this.tabPage2.Paint += new System.Windows.Forms.PaintEventHandler(this.tabPage2_Paint);
            // 
            // simulnr_Label
            // 
            this.simulnr_Label.AutoSize = true;
            this.simulnr_Label.Location = new System.Drawing.Point(435, 451);
            this.simulnr_Label.Name = "simulnr_Label";
            this.simulnr_Label.Size = new System.Drawing.Size(116, 26);
            this.simulnr_Label.TabIndex = 34;
            this.simulnr_Label.Text = "Number of Realisations\r\nper Simulation (2-2000)";
            // 
            // simulnr_textBox
            // 
            this.simulnr_textBox.Location = new System.Drawing.Point(354, 457);
            this.simulnr_textBox.Name = "simulnr_textBox";
            this.simulnr_textBox.Size = new System.Drawing.Size(75, 20);
            this.simulnr_textBox.TabIndex = 33;
            this.simulnr_textBox.Validating += new System.ComponentModel.CancelEventHandler(this.simulnr_textBox_Validating);
            // 
            // editLabel
            // 
            this.editLabel.AutoSize = true;
            this.editLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.editLabel.Location = new System.Drawing.Point(20, 290);
            this.editLabel.Name = "editLabel";
            this.editLabel.Size = new System.Drawing.Size(76, 16);
            this.editLabel.TabIndex = 32;
            this.editLabel.Text = "Edit Table :";
            // 
            // simulLabel
            // 
            this.simulLabel.AutoSize = true;
            this.simulLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.simulLabel.Location = new System.Drawing.Point(20, 458);
            this.simulLabel.Name = "simulLabel";
            this.simulLabel.Size = new System.Drawing.Size(105, 16);
            this.simulLabel.TabIndex = 31;
            this.simulLabel.Text = "Simulation type :";
            // 
            // singleLabel
            // 
            this.singleLabel.AutoSize = true;
            this.singleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.singleLabel.Location = new System.Drawing.Point(20, 400);
            this.singleLabel.Name = "singleLabel";
            this.singleLabel.Size = new System.Drawing.Size(85, 16);
            this.singleLabel.TabIndex = 30;
            this.singleLabel.Text = "Select Point :";
            // 
            // joinUnequalButton
            // 
            this.joinUnequalButton.Location = new System.Drawing.Point(164, 355);
            this.joinUnequalButton.Name = "joinUnequalButton";
            this.joinUnequalButton.Size = new System.Drawing.Size(88, 35);
            this.joinUnequalButton.TabIndex = 29;
            this.joinUnequalButton.Text = "Prepare\r\nSimulation Grid\r\n";
            this.joinUnequalButton.UseVisualStyleBackColor = true;
            this.joinUnequalButton.Click += new System.EventHandler(this.joinUnequalButton_Click);
            // 
            // condtionLabel
            // 
            this.condtionLabel.AutoSize = true;
            this.condtionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.condtionLabel.Location = new System.Drawing.Point(20, 362);
            this.condtionLabel.Name = "condtionLabel";
            this.condtionLabel.Size = new System.Drawing.Size(84, 16);
            this.condtionLabel.TabIndex = 28;
            this.condtionLabel.Text = "Preparation :";
            // 
            // mapTypeLlabel
            // 
            this.mapTypeLlabel.AutoSize = true;
            this.mapTypeLlabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mapTypeLlabel.Location = new System.Drawing.Point(20, 327);
            this.mapTypeLlabel.Name = "mapTypeLlabel";
            this.mapTypeLlabel.Size = new System.Drawing.Size(95, 16);
            this.mapTypeLlabel.TabIndex = 27;
            this.mapTypeLlabel.Text = "Display Grids :";
            // 
            // mapTypeComboBox
            // 
            this.mapTypeComboBox.FormattingEnabled = true;
            this.mapTypeComboBox.Location = new System.Drawing.Point(164, 326);
            this.mapTypeComboBox.Name = "mapTypeComboBox";
            this.mapTypeComboBox.Size = new System.Drawing.Size(88, 21);
            this.mapTypeComboBox.TabIndex = 26;
            this.mapTypeComboBox.Text = "Maptype";
            this.mapTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.mapTypeComboBox_SelectedIndexChanged);
            // 
            // maplayCb
            // 
            this.maplayCb.FormattingEnabled = true;
            this.maplayCb.Location = new System.Drawing.Point(267, 326);
            this.maplayCb.Name = "maplayCb";
            this.maplayCb.Size = new System.Drawing.Size(62, 21);
            this.maplayCb.TabIndex = 24;
            this.maplayCb.Text = "Layer";
            this.maplayCb.SelectedIndexChanged += new System.EventHandler(this.maplayCb_SelectedIndexChanged);
            // 
            // showMapButton
            // 
            this.showMapButton.Location = new System.Drawing.Point(354, 326);
            this.showMapButton.Name = "showMapButton";
            this.showMapButton.Size = new System.Drawing.Size(75, 23);
            this.showMapButton.TabIndex = 21;
            this.showMapButton.Text = "Show Map";
            this.showMapButton.UseVisualStyleBackColor = true;
            this.showMapButton.Click += new System.EventHandler(this.showMapButton_Click);
            // 
            // joinGridsButton
            // 
            this.joinGridsButton.Location = new System.Drawing.Point(314, 359);
            this.joinGridsButton.Name = "joinGridsButton";
            this.joinGridsButton.Size = new System.Drawing.Size(75, 23);
            this.joinGridsButton.TabIndex = 19;
            this.joinGridsButton.Text = "Equal Grids";
            this.joinGridsButton.UseVisualStyleBackColor = true;
            this.joinGridsButton.Click += new System.EventHandler(this.joinGridsButton_Click);
            // 
            // pBar1
            // 
            this.pBar1.Location = new System.Drawing.Point(644, 500);
            this.pBar1.Name = "pBar1";
            this.pBar1.Size = new System.Drawing.Size(100, 23);
            this.pBar1.TabIndex = 18;
            // 
            // deleteLayerButton
            // 
            this.deleteLayerButton.Location = new System.Drawing.Point(471, 283);
            this.deleteLayerButton.Name = "deleteLayerButton";
            this.deleteLayerButton.Size = new System.Drawing.Size(96, 23);
            this.deleteLayerButton.TabIndex = 17;
            this.deleteLayerButton.Text = "Delete layer";
            this.deleteLayerButton.UseVisualStyleBackColor = true;
            this.deleteLayerButton.Click += new System.EventHandler(this.deleteLayerButton_Click);
            // 
            // addLayerBelowButton
            // 
            this.addLayerBelowButton.Location = new System.Drawing.Point(314, 277);
            this.addLayerBelowButton.Name = "addLayerBelowButton";
            this.addLayerBelowButton.Size = new System.Drawing.Size(115, 34);
            this.addLayerBelowButton.TabIndex = 16;
            this.addLayerBelowButton.Text = "Add layer below selected layer";
            this.addLayerBelowButton.UseVisualStyleBackColor = true;
            this.addLayerBelowButton.Click += new System.EventHandler(this.addLayerBelowButton_Click);
            // 
            // addLayerAboveButton
            // 
            this.addLayerAboveButton.Location = new System.Drawing.Point(164, 277);
            this.addLayerAboveButton.Name = "addLayerAboveButton";
            this.addLayerAboveButton.Size = new System.Drawing.Size(116, 34);
            this.addLayerAboveButton.TabIndex = 15;
            this.addLayerAboveButton.Text = "Add layer above selected layer";
            this.addLayerAboveButton.UseVisualStyleBackColor = true;
            this.addLayerAboveButton.Click += new System.EventHandler(this.addLayerAboveButton_Click);
            // 
            // exitButton
            // 
            this.exitButton.Location = new System.Drawing.Point(501, 493);
            this.exitButton.Name = "exitButton";
            this.exitButton.Size = new System.Drawing.Size(116, 34);
            this.exitButton.TabIndex = 14;
            this.exitButton.Text = "EXIT";
            this.exitButton.UseVisualStyleBackColor = true;
            this.exitButton.Click += new System.EventHandler(this.exitButton_Click);
            // 
            // saveButton
            // 
            this.saveButton.Location = new System.Drawing.Point(338, 493);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(116, 34);
            this.saveButton.TabIndex = 13;
            this.saveButton.Text = "SAVE";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // runButton
            // 
            this.runButton.Location = new System.Drawing.Point(164, 493);
            this.runButton.Name = "runButton";
            this.runButton.Size = new System.Drawing.Size(122, 34);
            this.runButton.TabIndex = 12;
            this.runButton.Text = "RUN";
            this.runButton.UseVisualStyleBackColor = true;
            this.runButton.Click += new System.EventHandler(this.runButton_Click);
            // 
            // yTextBox
            // 
            this.yTextBox.Location = new System.Drawing.Point(355, 424);
            this.yTextBox.Name = "yTextBox";
            this.yTextBox.ReadOnly = true;
            this.yTextBox.Size = new System.Drawing.Size(165, 20);
            this.yTextBox.TabIndex = 11;
            // 
            // yLabel
            // 
            this.yLabel.AutoSize = true;
            this.yLabel.Location = new System.Drawing.Point(335, 428);
            this.yLabel.Name = "yLabel";
            this.yLabel.Size = new System.Drawing.Size(14, 13);
            this.yLabel.TabIndex = 10;
            this.yLabel.Text = "Y";
            // 
            // xLabel
            // 
            this.xLabel.AutoSize = true;
            this.xLabel.Location = new System.Drawing.Point(145, 425);
            this.xLabel.Name = "xLabel";
            this.xLabel.Size = new System.Drawing.Size(14, 13);
            this.xLabel.TabIndex = 9;
            this.xLabel.Text = "X";
            // 
            // xTextBox
            // 
            this.xTextBox.Location = new System.Drawing.Point(165, 422);
            this.xTextBox.Name = "xTextBox";
            this.xTextBox.ReadOnly = true;
            this.xTextBox.Size = new System.Drawing.Size(164, 20);
            this.xTextBox.TabIndex = 8;
            // 
            // pointSellabel
            // 
            this.pointSellabel.AutoSize = true;
            this.pointSellabel.Location = new System.Drawing.Point(526, 424);
            this.pointSellabel.Name = "pointSellabel";
            this.pointSellabel.Size = new System.Drawing.Size(74, 13);
            this.pointSellabel.TabIndex = 7;
            this.pointSellabel.Text = "Point selected";
            // 
            // pointSelButton
            // 
            this.pointSelButton.Location = new System.Drawing.Point(526, 392);
            this.pointSelButton.Name = "pointSelButton";
            this.pointSelButton.Size = new System.Drawing.Size(111, 24);
            this.pointSelButton.TabIndex = 6;
            this.pointSelButton.Text = "Get nearest point";
            this.pointSelButton.UseVisualStyleBackColor = true;
            this.pointSelButton.Click += new System.EventHandler(this.pointSelButton_Click);
            // 
            // ySelLabe
            // 
            this.ySelLabe.AutoSize = true;
            this.ySelLabe.Location = new System.Drawing.Point(335, 398);
            this.ySelLabe.Name = "ySelLabe";
            this.ySelLabe.Size = new System.Drawing.Size(14, 13);
            this.ySelLabe.TabIndex = 5;
            this.ySelLabe.Text = "Y";
            // 
            // ySelTextBox
            // 
            this.ySelTextBox.Location = new System.Drawing.Point(355, 395);
            this.ySelTextBox.Name = "ySelTextBox";
            this.ySelTextBox.Size = new System.Drawing.Size(165, 20);
            this.ySelTextBox.TabIndex = 4;
            this.ySelTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.ySelTextBox_Validating);
            // 
            // xSelLabel
            // 
            this.xSelLabel.AutoSize = true;
            this.xSelLabel.Location = new System.Drawing.Point(145, 399);
            this.xSelLabel.Name = "xSelLabel";
            this.xSelLabel.Size = new System.Drawing.Size(14, 13);
            this.xSelLabel.TabIndex = 3;
            this.xSelLabel.Text = "X";
            // 
            // xSelTextBox
            // 
            this.xSelTextBox.Location = new System.Drawing.Point(165, 396);
            this.xSelTextBox.Name = "xSelTextBox";
            this.xSelTextBox.Size = new System.Drawing.Size(164, 20);
            this.xSelTextBox.TabIndex = 2;
            this.xSelTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.xSelTextBox_Validating);
            // 
            // simulOptionBox
            // 
            this.simulOptionBox.FormattingEnabled = true;
            this.simulOptionBox.Items.AddRange(new object[] {
            "Single point time/depth only",
            "Single point simulation",
            "Full set time/depth only",
            "Full simulation"});
            this.simulOptionBox.Location = new System.Drawing.Point(165, 457);
            this.simulOptionBox.Name = "simulOptionBox";
            this.simulOptionBox.Size = new System.Drawing.Size(164, 21);
            this.simulOptionBox.TabIndex = 1;
            this.simulOptionBox.Text = "Simulation option";
            this.simulOptionBox.SelectedIndexChanged += new System.EventHandler(this.simulOptionBox_SelectedIndexChanged);
            // 
            // lpDgv
            // 
            this.lpDgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.lpDgv.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.lpDgv.Location = new System.Drawing.Point(6, 19);
            this.lpDgv.Name = "lpDgv";
            this.lpDgv.Size = new System.Drawing.Size(966, 252);
            this.lpDgv.TabIndex = 0;
            this.lpDgv.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.lpDgv_CellValueChanged);
            this.lpDgv.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.lpDgv_CellValidated);
            this.lpDgv.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.lpDgv_CellValidating);
            this.lpDgv.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.lpDgv_CellClick);
            this.lpDgv.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.lpDgv_CellMouseDoubleClick);
            this.lpDgv.CurrentCellDirtyStateChanged += new System.EventHandler(this.lpDgv_CurrentCellDirtyStateChanged);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.wellTvdMarkerLabel);
            this.tabPage3.Controls.Add(this.wellTvdMarkerTextBox);
            this.tabPage3.Controls.Add(this.wellTvdMarkerFileButton);
            this.tabPage3.Controls.Add(this.well_tied_layer_comboboxb);
            this.tabPage3.Controls.Add(this.Well_residuals_workflow_button);
            this.tabPage3.Controls.Add(this.lb_rwf_moreinfo);
            this.tabPage3.Controls.Add(this.bu_rwf_moreinfo);
            this.tabPage3.Controls.Add(this.lb_wellunc_moreinfo);
            this.tabPage3.Controls.Add(this.bu_wellunc_moreinfo);
            this.tabPage3.Controls.Add(this.pBar2);
            this.tabPage3.Controls.Add(this.layerwell_Label);
            this.tabPage3.Controls.Add(this.maplayerwell_ComboBox);
            this.tabPage3.Controls.Add(this.showmapfilewell_Button);
            this.tabPage3.Controls.Add(this.pictureBox1);
            this.tabPage3.Controls.Add(this.uncMapLabel);
            this.tabPage3.Controls.Add(this.rangeLabel);
            this.tabPage3.Controls.Add(this.rangeTextBox);
            this.tabPage3.Controls.Add(this.wellLayerFileButton);
            this.tabPage3.Controls.Add(this.wellLayerFileTextBox);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(1028, 536);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Well data";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // pBar2
            // 
            this.pBar2.Location = new System.Drawing.Point(338, 156);
            this.pBar2.Name = "pBar2";
            this.pBar2.Size = new System.Drawing.Size(100, 23);
            this.pBar2.TabIndex = 30;
            // 
            // layerwell_Label
            // 
            this.layerwell_Label.AutoSize = true;
            this.layerwell_Label.Location = new System.Drawing.Point(97, 137);
            this.layerwell_Label.Name = "layerwell_Label";
            this.layerwell_Label.Size = new System.Drawing.Size(33, 13);
            this.layerwell_Label.TabIndex = 29;
            this.layerwell_Label.Text = "Layer";
            // 
            // maplayerwell_ComboBox
            // 
            this.maplayerwell_ComboBox.FormattingEnabled = true;
            this.maplayerwell_ComboBox.Location = new System.Drawing.Point(97, 156);
            this.maplayerwell_ComboBox.Name = "maplayerwell_ComboBox";
            this.maplayerwell_ComboBox.Size = new System.Drawing.Size(62, 21);
            this.maplayerwell_ComboBox.TabIndex = 28;
            this.maplayerwell_ComboBox.Text = "Layer";
            this.maplayerwell_ComboBox.SelectedIndexChanged += new System.EventHandler(this.maplayerwell_ComboBox_SelectedIndexChanged);
            // 
            // showmapfilewell_Button
            // 
            this.showmapfilewell_Button.Location = new System.Drawing.Point(189, 144);
            this.showmapfilewell_Button.Name = "showmapfilewell_Button";
            this.showmapfilewell_Button.Size = new System.Drawing.Size(117, 42);
            this.showmapfilewell_Button.TabIndex = 27;
            this.showmapfilewell_Button.Text = "Show Well calibrated\r\nUncertainty Map\r\n";
            this.showmapfilewell_Button.UseVisualStyleBackColor = true;
            this.showmapfilewell_Button.Click += new System.EventHandler(this.showmapfilewell_Button_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Lanrolor_v1._0___HIC.Properties.Resources._1287731564_info_chat;
            this.pictureBox1.Location = new System.Drawing.Point(558, 49);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(37, 34);
            this.pictureBox1.TabIndex = 26;
            this.pictureBox1.TabStop = false;
            // 
            // uncMapLabel
            // 
            this.uncMapLabel.AutoSize = true;
            this.uncMapLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uncMapLabel.Location = new System.Drawing.Point(94, 29);
            this.uncMapLabel.Name = "uncMapLabel";
            this.uncMapLabel.Size = new System.Drawing.Size(272, 15);
            this.uncMapLabel.TabIndex = 25;
            this.uncMapLabel.Text = "** Well calibrated Uncertainty map parameters **";
            // 
            // rangeLabel
            // 
            this.rangeLabel.AutoSize = true;
            this.rangeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rangeLabel.Location = new System.Drawing.Point(17, 92);
            this.rangeLabel.Name = "rangeLabel";
            this.rangeLabel.Size = new System.Drawing.Size(64, 45);
            this.rangeLabel.TabIndex = 24;
            this.rangeLabel.Text = "Range\r\nVariogram\r\n(m)\r\n";
            // 
            // rangeTextBox
            // 
            this.rangeTextBox.Location = new System.Drawing.Point(95, 92);
            this.rangeTextBox.Name = "rangeTextBox";
            this.rangeTextBox.Size = new System.Drawing.Size(64, 20);
            this.rangeTextBox.TabIndex = 23;
            this.rangeTextBox.Validated += new System.EventHandler(this.rangeTextBox_Validated);
            this.rangeTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.rangeTextBox_Validating);
            // 
            // wellLayerFileButton
            // 
            this.wellLayerFileButton.Location = new System.Drawing.Point(424, 49);
            this.wellLayerFileButton.Name = "wellLayerFileButton";
            this.wellLayerFileButton.Size = new System.Drawing.Size(128, 23);
            this.wellLayerFileButton.TabIndex = 22;
            this.wellLayerFileButton.Text = "Select Well Layer file";
            this.wellLayerFileButton.UseVisualStyleBackColor = true;
            this.wellLayerFileButton.Click += new System.EventHandler(this.wellLayerFileButton_Click);
            // 
            // wellLayerFileTextBox
            // 
            this.wellLayerFileTextBox.Location = new System.Drawing.Point(95, 52);
            this.wellLayerFileTextBox.Name = "wellLayerFileTextBox";
            this.wellLayerFileTextBox.Size = new System.Drawing.Size(323, 20);
            this.wellLayerFileTextBox.TabIndex = 21;
            this.wellLayerFileTextBox.DoubleClick += new System.EventHandler(this.wellLayerFileTextBox_DoubleClick);
            this.wellLayerFileTextBox.TextChanged += new System.EventHandler(this.wellLayerFileTextBox_TextChanged);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.legacyLabel);
            this.tabPage4.Controls.Add(this.gridTWTdevBox);
            this.tabPage4.Controls.Add(this.selectTWTbutton);
            this.tabPage4.Controls.Add(this.twtFiletextBox);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tabPage4.Size = new System.Drawing.Size(1028, 536);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Legacy options";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // legacyLabel
            // 
            this.legacyLabel.AutoSize = true;
            this.legacyLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.legacyLabel.Location = new System.Drawing.Point(31, 35);
            this.legacyLabel.Name = "legacyLabel";
            this.legacyLabel.Size = new System.Drawing.Size(115, 15);
            this.legacyLabel.TabIndex = 22;
            this.legacyLabel.Text = "** Legacy options **";
            // 
            // gridTWTdevBox
            // 
            this.gridTWTdevBox.AutoSize = true;
            this.gridTWTdevBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridTWTdevBox.Location = new System.Drawing.Point(32, 95);
            this.gridTWTdevBox.Name = "gridTWTdevBox";
            this.gridTWTdevBox.Size = new System.Drawing.Size(15, 14);
            this.gridTWTdevBox.TabIndex = 21;
            this.gridTWTdevBox.UseVisualStyleBackColor = true;
            this.gridTWTdevBox.CheckedChanged += new System.EventHandler(this.gridTWTdevBox_CheckedChanged);
            // 
            // selectTWTbutton
            // 
            this.selectTWTbutton.Location = new System.Drawing.Point(361, 57);
            this.selectTWTbutton.Name = "selectTWTbutton";
            this.selectTWTbutton.Size = new System.Drawing.Size(128, 23);
            this.selectTWTbutton.TabIndex = 20;
            this.selectTWTbutton.Text = "Select Joined TWT file";
            this.selectTWTbutton.UseVisualStyleBackColor = true;
            this.selectTWTbutton.Click += new System.EventHandler(this.selectTWTbutton_Click);
            // 
            // twtFiletextBox
            // 
            this.twtFiletextBox.Location = new System.Drawing.Point(32, 60);
            this.twtFiletextBox.Name = "twtFiletextBox";
            this.twtFiletextBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.twtFiletextBox.Size = new System.Drawing.Size(323, 20);
            this.twtFiletextBox.TabIndex = 19;
            this.twtFiletextBox.TextChanged += new System.EventHandler(this.twtFiletextBox_TextChanged);
            this.twtFiletextBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.twtFiletextBox_MouseDoubleClick);
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.gmtlogButton);
            this.tabPage5.Controls.Add(this.lb_grid_moreinfo);
            this.tabPage5.Controls.Add(this.bu_grid_moreinfo);
            this.tabPage5.Controls.Add(this.ymaxLabel);
            this.tabPage5.Controls.Add(this.xmaxLabel);
            this.tabPage5.Controls.Add(this.pBar3);
            this.tabPage5.Controls.Add(this.gmtURLButton);
            this.tabPage5.Controls.Add(this.griddingHeaderLabel);
            this.tabPage5.Controls.Add(this.runGriddingButton);
            this.tabPage5.Controls.Add(this.griddingTypeLabel);
            this.tabPage5.Controls.Add(this.searchRadiuslabel);
            this.tabPage5.Controls.Add(this.searchRadiusTextBox);
            this.tabPage5.Controls.Add(this.griddingTypeCB);
            this.tabPage5.Controls.Add(this.outputXYZviewButton);
            this.tabPage5.Controls.Add(this.outputXYZbutton);
            this.tabPage5.Controls.Add(this.outputXYZfileTextBox);
            this.tabPage5.Controls.Add(this.outputXYZlabel);
            this.tabPage5.Controls.Add(this.gridRefLabel);
            this.tabPage5.Controls.Add(this.selGridRefButton);
            this.tabPage5.Controls.Add(this.intervalLabel);
            this.tabPage5.Controls.Add(this.yMinMaxLabel);
            this.tabPage5.Controls.Add(this.xMinMaxlabel);
            this.tabPage5.Controls.Add(this.intervalTextBox);
            this.tabPage5.Controls.Add(this.yMaxTextBox);
            this.tabPage5.Controls.Add(this.yMinTextBox);
            this.tabPage5.Controls.Add(this.xMaxTextBox);
            this.tabPage5.Controls.Add(this.xMinTextBox);
            this.tabPage5.Controls.Add(this.inputXYZfileViewButton);
            this.tabPage5.Controls.Add(this.inputXYZfileSelectbutton);
            this.tabPage5.Controls.Add(this.inputXYZfilelabel);
            this.tabPage5.Controls.Add(this.inputXYZfileTextbox);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(1028, 536);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "Gridding";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // pBar3
            // 
            this.pBar3.Location = new System.Drawing.Point(441, 354);
            this.pBar3.Name = "pBar3";
            this.pBar3.Size = new System.Drawing.Size(100, 23);
            this.pBar3.TabIndex = 31;
            // 
            // gmtURLButton
            // 
            this.gmtURLButton.Location = new System.Drawing.Point(470, 18);
            this.gmtURLButton.Name = "gmtURLButton";
            this.gmtURLButton.Size = new System.Drawing.Size(107, 23);
            this.gmtURLButton.TabIndex = 24;
            this.gmtURLButton.Text = "go to GMT website";
            this.gmtURLButton.UseVisualStyleBackColor = true;
            this.gmtURLButton.Click += new System.EventHandler(this.gmtURLButton_Click);
            // 
            // griddingHeaderLabel
            // 
            this.griddingHeaderLabel.AutoSize = true;
            this.griddingHeaderLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.griddingHeaderLabel.Location = new System.Drawing.Point(140, 18);
            this.griddingHeaderLabel.Name = "griddingHeaderLabel";
            this.griddingHeaderLabel.Size = new System.Drawing.Size(294, 16);
            this.griddingHeaderLabel.TabIndex = 23;
            this.griddingHeaderLabel.Text = "Gridding using GMT (www.soest.hawaii.edu/gmt)";
            // 
            // runGriddingButton
            // 
            this.runGriddingButton.Location = new System.Drawing.Point(226, 314);
            this.runGriddingButton.Name = "runGriddingButton";
            this.runGriddingButton.Size = new System.Drawing.Size(100, 23);
            this.runGriddingButton.TabIndex = 22;
            this.runGriddingButton.Text = "Run Gridding";
            this.runGriddingButton.UseVisualStyleBackColor = true;
            this.runGriddingButton.Click += new System.EventHandler(this.runGriddingButton_Click);
            // 
            // griddingTypeLabel
            // 
            this.griddingTypeLabel.AutoSize = true;
            this.griddingTypeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.griddingTypeLabel.Location = new System.Drawing.Point(17, 229);
            this.griddingTypeLabel.Name = "griddingTypeLabel";
            this.griddingTypeLabel.Size = new System.Drawing.Size(94, 16);
            this.griddingTypeLabel.TabIndex = 21;
            this.griddingTypeLabel.Text = "Gridding Type";
            // 
            // searchRadiuslabel
            // 
            this.searchRadiuslabel.AutoSize = true;
            this.searchRadiuslabel.Location = new System.Drawing.Point(115, 272);
            this.searchRadiuslabel.Name = "searchRadiuslabel";
            this.searchRadiuslabel.Size = new System.Drawing.Size(94, 13);
            this.searchRadiuslabel.TabIndex = 20;
            this.searchRadiuslabel.Text = "Search Radius (m)";
            // 
            // searchRadiusTextBox
            // 
            this.searchRadiusTextBox.Location = new System.Drawing.Point(226, 269);
            this.searchRadiusTextBox.Name = "searchRadiusTextBox";
            this.searchRadiusTextBox.Size = new System.Drawing.Size(83, 20);
            this.searchRadiusTextBox.TabIndex = 19;
            this.searchRadiusTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.searchRadiusTextBox_Validating);
            // 
            // griddingTypeCB
            // 
            this.griddingTypeCB.FormattingEnabled = true;
            this.griddingTypeCB.Location = new System.Drawing.Point(226, 229);
            this.griddingTypeCB.Name = "griddingTypeCB";
            this.griddingTypeCB.Size = new System.Drawing.Size(134, 21);
            this.griddingTypeCB.TabIndex = 18;
            this.griddingTypeCB.Text = "Select";
            this.griddingTypeCB.SelectedIndexChanged += new System.EventHandler(this.griddingTypeCB_SelectedIndexChanged);
            // 
            // outputXYZviewButton
            // 
            this.outputXYZviewButton.Location = new System.Drawing.Point(226, 354);
            this.outputXYZviewButton.Name = "outputXYZviewButton";
            this.outputXYZviewButton.Size = new System.Drawing.Size(100, 23);
            this.outputXYZviewButton.TabIndex = 17;
            this.outputXYZviewButton.Text = "View result grid";
            this.outputXYZviewButton.UseVisualStyleBackColor = true;
            this.outputXYZviewButton.Click += new System.EventHandler(this.outputXYZviewButton_Click);
            // 
            // outputXYZbutton
            // 
            this.outputXYZbutton.Location = new System.Drawing.Point(441, 183);
            this.outputXYZbutton.Name = "outputXYZbutton";
            this.outputXYZbutton.Size = new System.Drawing.Size(58, 23);
            this.outputXYZbutton.TabIndex = 16;
            this.outputXYZbutton.Text = "Select";
            this.outputXYZbutton.UseVisualStyleBackColor = true;
            this.outputXYZbutton.Click += new System.EventHandler(this.outputXYZbutton_Click);
            // 
            // outputXYZfileTextBox
            // 
            this.outputXYZfileTextBox.Location = new System.Drawing.Point(226, 185);
            this.outputXYZfileTextBox.Name = "outputXYZfileTextBox";
            this.outputXYZfileTextBox.ReadOnly = true;
            this.outputXYZfileTextBox.Size = new System.Drawing.Size(194, 20);
            this.outputXYZfileTextBox.TabIndex = 15;
            // 
            // outputXYZlabel
            // 
            this.outputXYZlabel.AutoSize = true;
            this.outputXYZlabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.outputXYZlabel.Location = new System.Drawing.Point(17, 188);
            this.outputXYZlabel.Name = "outputXYZlabel";
            this.outputXYZlabel.Size = new System.Drawing.Size(94, 16);
            this.outputXYZlabel.TabIndex = 14;
            this.outputXYZlabel.Text = "Output XYZ file";
            // 
            // gridRefLabel
            // 
            this.gridRefLabel.AutoSize = true;
            this.gridRefLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridRefLabel.Location = new System.Drawing.Point(17, 126);
            this.gridRefLabel.Name = "gridRefLabel";
            this.gridRefLabel.Size = new System.Drawing.Size(91, 16);
            this.gridRefLabel.TabIndex = 13;
            this.gridRefLabel.Text = "Grid Definition";
            // 
            // selGridRefButton
            // 
            this.selGridRefButton.Location = new System.Drawing.Point(493, 120);
            this.selGridRefButton.Name = "selGridRefButton";
            this.selGridRefButton.Size = new System.Drawing.Size(139, 23);
            this.selGridRefButton.TabIndex = 12;
            this.selGridRefButton.Text = "Get Grid def from xyz file";
            this.selGridRefButton.UseVisualStyleBackColor = true;
            this.selGridRefButton.Click += new System.EventHandler(this.selGridRefButton_Click);
            // 
            // intervalLabel
            // 
            this.intervalLabel.AutoSize = true;
            this.intervalLabel.Location = new System.Drawing.Point(150, 152);
            this.intervalLabel.Name = "intervalLabel";
            this.intervalLabel.Size = new System.Drawing.Size(59, 13);
            this.intervalLabel.TabIndex = 11;
            this.intervalLabel.Text = "Interval (m)";
            // 
            // yMinMaxLabel
            // 
            this.yMinMaxLabel.AutoSize = true;
            this.yMinMaxLabel.Location = new System.Drawing.Point(177, 126);
            this.yMinMaxLabel.Name = "yMinMaxLabel";
            this.yMinMaxLabel.Size = new System.Drawing.Size(32, 13);
            this.yMinMaxLabel.TabIndex = 10;
            this.yMinMaxLabel.Text = "y Min";
            // 
            // xMinMaxlabel
            // 
            this.xMinMaxlabel.AutoSize = true;
            this.xMinMaxlabel.Location = new System.Drawing.Point(177, 100);
            this.xMinMaxlabel.Name = "xMinMaxlabel";
            this.xMinMaxlabel.Size = new System.Drawing.Size(32, 13);
            this.xMinMaxlabel.TabIndex = 9;
            this.xMinMaxlabel.Text = "x Min";
            // 
            // intervalTextBox
            // 
            this.intervalTextBox.Location = new System.Drawing.Point(226, 149);
            this.intervalTextBox.Name = "intervalTextBox";
            this.intervalTextBox.Size = new System.Drawing.Size(100, 20);
            this.intervalTextBox.TabIndex = 8;
            this.intervalTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.intervalTextBox_Validating);
            // 
            // yMaxTextBox
            // 
            this.yMaxTextBox.Location = new System.Drawing.Point(376, 123);
            this.yMaxTextBox.Name = "yMaxTextBox";
            this.yMaxTextBox.Size = new System.Drawing.Size(100, 20);
            this.yMaxTextBox.TabIndex = 7;
            this.yMaxTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.yMaxTextBox_Validating);
            // 
            // yMinTextBox
            // 
            this.yMinTextBox.Location = new System.Drawing.Point(226, 123);
            this.yMinTextBox.Name = "yMinTextBox";
            this.yMinTextBox.Size = new System.Drawing.Size(100, 20);
            this.yMinTextBox.TabIndex = 6;
            this.yMinTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.yMinTextBox_Validating);
            // 
            // xMaxTextBox
            // 
            this.xMaxTextBox.Location = new System.Drawing.Point(376, 95);
            this.xMaxTextBox.Name = "xMaxTextBox";
            this.xMaxTextBox.Size = new System.Drawing.Size(100, 20);
            this.xMaxTextBox.TabIndex = 5;
            this.xMaxTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.xMaxTextBox_Validating);
            // 
            // xMinTextBox
            // 
            this.xMinTextBox.Location = new System.Drawing.Point(226, 97);
            this.xMinTextBox.Name = "xMinTextBox";
            this.xMinTextBox.Size = new System.Drawing.Size(100, 20);
            this.xMinTextBox.TabIndex = 4;
            this.xMinTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.xMinTextBox_Validating);
            // 
            // inputXYZfileViewButton
            // 
            this.inputXYZfileViewButton.Location = new System.Drawing.Point(518, 57);
            this.inputXYZfileViewButton.Name = "inputXYZfileViewButton";
            this.inputXYZfileViewButton.Size = new System.Drawing.Size(52, 23);
            this.inputXYZfileViewButton.TabIndex = 3;
            this.inputXYZfileViewButton.Text = "View";
            this.inputXYZfileViewButton.UseVisualStyleBackColor = true;
            this.inputXYZfileViewButton.Click += new System.EventHandler(this.inputXYZfileViewButton_Click);
            // 
            // inputXYZfileSelectbutton
            // 
            this.inputXYZfileSelectbutton.Location = new System.Drawing.Point(441, 58);
            this.inputXYZfileSelectbutton.Name = "inputXYZfileSelectbutton";
            this.inputXYZfileSelectbutton.Size = new System.Drawing.Size(58, 23);
            this.inputXYZfileSelectbutton.TabIndex = 2;
            this.inputXYZfileSelectbutton.Text = "Select";
            this.inputXYZfileSelectbutton.UseVisualStyleBackColor = true;
            this.inputXYZfileSelectbutton.Click += new System.EventHandler(this.inputXYZfileSelectbutton_Click);
            // 
            // inputXYZfilelabel
            // 
            this.inputXYZfilelabel.AutoSize = true;
            this.inputXYZfilelabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.inputXYZfilelabel.Location = new System.Drawing.Point(17, 62);
            this.inputXYZfilelabel.Name = "inputXYZfilelabel";
            this.inputXYZfilelabel.Size = new System.Drawing.Size(84, 16);
            this.inputXYZfilelabel.TabIndex = 1;
            this.inputXYZfilelabel.Text = "Input XYZ file";
            // 
            // inputXYZfileTextbox
            // 
            this.inputXYZfileTextbox.Location = new System.Drawing.Point(226, 60);
            this.inputXYZfileTextbox.Name = "inputXYZfileTextbox";
            this.inputXYZfileTextbox.ReadOnly = true;
            this.inputXYZfileTextbox.Size = new System.Drawing.Size(194, 20);
            this.inputXYZfileTextbox.TabIndex = 0;
            // 
            // xmaxLabel
            // 
            this.xmaxLabel.AutoSize = true;
            this.xmaxLabel.Location = new System.Drawing.Point(332, 98);
            this.xmaxLabel.Name = "xmaxLabel";
            this.xmaxLabel.Size = new System.Drawing.Size(35, 13);
            this.xmaxLabel.TabIndex = 32;
            this.xmaxLabel.Text = "x Max";
            // 
            // ymaxLabel
            // 
            this.ymaxLabel.AutoSize = true;
            this.ymaxLabel.Location = new System.Drawing.Point(332, 125);
            this.ymaxLabel.Name = "ymaxLabel";
            this.ymaxLabel.Size = new System.Drawing.Size(35, 13);
            this.ymaxLabel.TabIndex = 33;
            this.ymaxLabel.Text = "y Max";
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            // 
            // backgroundWorker2
            // 
            this.backgroundWorker2.WorkerReportsProgress = true;
            this.backgroundWorker2.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker2_DoWork);
            this.backgroundWorker2.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker2_ProgressChanged);
            // 
            // bu_gen_moreinfo
            // 
            this.bu_gen_moreinfo.Location = new System.Drawing.Point(880, 20);
            this.bu_gen_moreinfo.Name = "bu_gen_moreinfo";
            this.bu_gen_moreinfo.Size = new System.Drawing.Size(75, 23);
            this.bu_gen_moreinfo.TabIndex = 20;
            this.bu_gen_moreinfo.Text = "Info";
            this.bu_gen_moreinfo.UseVisualStyleBackColor = true;
            this.bu_gen_moreinfo.Click += new System.EventHandler(this.bu_gen_moreinfo_Click);
            // 
            // lb_gen_moreinfo
            // 
            this.lb_gen_moreinfo.Location = new System.Drawing.Point(560, 50);
            this.lb_gen_moreinfo.Name = "lb_gen_moreinfo";
            this.lb_gen_moreinfo.Size = new System.Drawing.Size(400, 120);
            this.lb_gen_moreinfo.TabIndex = 21;
            this.lb_gen_moreinfo.Text = "Give the project a name (no spaces or backslashes) and choose the folder\r\nthe results are written to. The number of layers follows the layer table\r\non the Simulation tab.";
            this.lb_gen_moreinfo.Visible = false;
            // 
            // bu_gridinfo
            // 
            this.bu_gridinfo.Location = new System.Drawing.Point(440, 326);
            this.bu_gridinfo.Name = "bu_gridinfo";
            this.bu_gridinfo.Size = new System.Drawing.Size(75, 23);
            this.bu_gridinfo.TabIndex = 40;
            this.bu_gridinfo.Text = "Grid info";
            this.bu_gridinfo.UseVisualStyleBackColor = true;
            this.bu_gridinfo.Click += new System.EventHandler(this.bu_gridinfo_Click);
            // 
            // wellTvdMarkerLabel
            // 
            this.wellTvdMarkerLabel.AutoSize = true;
            this.wellTvdMarkerLabel.Location = new System.Drawing.Point(94, 240);
            this.wellTvdMarkerLabel.Name = "wellTvdMarkerLabel";
            this.wellTvdMarkerLabel.Size = new System.Drawing.Size(220, 13);
            this.wellTvdMarkerLabel.TabIndex = 30;
            this.wellTvdMarkerLabel.Text = "** Well residuals workflow (well TVD marker file) **";
            // 
            // wellTvdMarkerTextBox
            // 
            this.wellTvdMarkerTextBox.Location = new System.Drawing.Point(95, 262);
            this.wellTvdMarkerTextBox.Name = "wellTvdMarkerTextBox";
            this.wellTvdMarkerTextBox.Size = new System.Drawing.Size(323, 20);
            this.wellTvdMarkerTextBox.TabIndex = 31;
            this.wellTvdMarkerTextBox.TextChanged += new System.EventHandler(this.wellTvdMarkerFile_textbox_TextChanged);
            this.wellTvdMarkerTextBox.DoubleClick += new System.EventHandler(this.wellTvdMarkerFileTextBox_DoubleClick);
            // 
            // well_tied_layer_comboboxb
            // 
            this.well_tied_layer_comboboxb.FormattingEnabled = true;
            this.well_tied_layer_comboboxb.Location = new System.Drawing.Point(97, 300);
            this.well_tied_layer_comboboxb.Name = "well_tied_layer_comboboxb";
            this.well_tied_layer_comboboxb.Size = new System.Drawing.Size(62, 21);
            this.well_tied_layer_comboboxb.TabIndex = 33;
            this.well_tied_layer_comboboxb.Text = "Layer";
            this.well_tied_layer_comboboxb.SelectedIndexChanged += new System.EventHandler(this.well_tied_layer_comboboxb_SelectedIndexChanged);
            // 
            // wellTvdMarkerFileButton
            // 
            this.wellTvdMarkerFileButton.Location = new System.Drawing.Point(424, 260);
            this.wellTvdMarkerFileButton.Name = "wellTvdMarkerFileButton";
            this.wellTvdMarkerFileButton.Size = new System.Drawing.Size(160, 23);
            this.wellTvdMarkerFileButton.TabIndex = 32;
            this.wellTvdMarkerFileButton.Text = "Select Well TVD marker file";
            this.wellTvdMarkerFileButton.UseVisualStyleBackColor = true;
            this.wellTvdMarkerFileButton.Click += new System.EventHandler(this.wellTvdMarkerFileButton_Click);
            // 
            // Well_residuals_workflow_button
            // 
            this.Well_residuals_workflow_button.Location = new System.Drawing.Point(189, 290);
            this.Well_residuals_workflow_button.Name = "Well_residuals_workflow_button";
            this.Well_residuals_workflow_button.Size = new System.Drawing.Size(117, 42);
            this.Well_residuals_workflow_button.TabIndex = 34;
            this.Well_residuals_workflow_button.Text = "Well residuals workflow";
            this.Well_residuals_workflow_button.UseVisualStyleBackColor = true;
            this.Well_residuals_workflow_button.Click += new System.EventHandler(this.Well_residuals_workflow_button_Click);
            // 
            // bu_wellunc_moreinfo
            // 
            this.bu_wellunc_moreinfo.Location = new System.Drawing.Point(620, 49);
            this.bu_wellunc_moreinfo.Name = "bu_wellunc_moreinfo";
            this.bu_wellunc_moreinfo.Size = new System.Drawing.Size(75, 23);
            this.bu_wellunc_moreinfo.TabIndex = 35;
            this.bu_wellunc_moreinfo.Text = "Info";
            this.bu_wellunc_moreinfo.UseVisualStyleBackColor = true;
            this.bu_wellunc_moreinfo.Click += new System.EventHandler(this.bu_wellunc_moreinfo_Click);
            // 
            // lb_wellunc_moreinfo
            // 
            this.lb_wellunc_moreinfo.Location = new System.Drawing.Point(620, 80);
            this.lb_wellunc_moreinfo.Name = "lb_wellunc_moreinfo";
            this.lb_wellunc_moreinfo.Size = new System.Drawing.Size(380, 100);
            this.lb_wellunc_moreinfo.TabIndex = 36;
            this.lb_wellunc_moreinfo.Text = "Select a file with well layer points and the variogram range. The map shows\r\nthe depth uncertainty of a layer reduced near the wells by kriging.";
            this.lb_wellunc_moreinfo.Visible = false;
            // 
            // bu_rwf_moreinfo
            // 
            this.bu_rwf_moreinfo.Location = new System.Drawing.Point(620, 260);
            this.bu_rwf_moreinfo.Name = "bu_rwf_moreinfo";
            this.bu_rwf_moreinfo.Size = new System.Drawing.Size(75, 23);
            this.bu_rwf_moreinfo.TabIndex = 37;
            this.bu_rwf_moreinfo.Text = "Info";
            this.bu_rwf_moreinfo.UseVisualStyleBackColor = true;
            this.bu_rwf_moreinfo.Click += new System.EventHandler(this.bu_rwf_moreinfo_Click);
            // 
            // lb_rwf_moreinfo
            // 
            this.lb_rwf_moreinfo.Location = new System.Drawing.Point(620, 290);
            this.lb_rwf_moreinfo.Name = "lb_rwf_moreinfo";
            this.lb_rwf_moreinfo.Size = new System.Drawing.Size(380, 100);
            this.lb_rwf_moreinfo.TabIndex = 38;
            this.lb_rwf_moreinfo.Text = "Select a well TVD marker file (x y depth wellname) and the layer tied to it.\r\nThe workflow shows the markers, the residuals against the simulated depth\r\nand the depth map corrected by kriging the residuals.";
            this.lb_rwf_moreinfo.Visible = false;
            // 
            // gmtlogButton
            // 
            this.gmtlogButton.Location = new System.Drawing.Point(340, 314);
            this.gmtlogButton.Name = "gmtlogButton";
            this.gmtlogButton.Size = new System.Drawing.Size(75, 23);
            this.gmtlogButton.TabIndex = 40;
            this.gmtlogButton.Text = "GMT log";
            this.gmtlogButton.UseVisualStyleBackColor = true;
            this.gmtlogButton.Click += new System.EventHandler(this.gmtlogBbutton_Click);
            // 
            // bu_grid_moreinfo
            // 
            this.bu_grid_moreinfo.Location = new System.Drawing.Point(600, 18);
            this.bu_grid_moreinfo.Name = "bu_grid_moreinfo";
            this.bu_grid_moreinfo.Size = new System.Drawing.Size(75, 23);
            this.bu_grid_moreinfo.TabIndex = 41;
            this.bu_grid_moreinfo.Text = "Info";
            this.bu_grid_moreinfo.UseVisualStyleBackColor = true;
            this.bu_grid_moreinfo.Click += new System.EventHandler(this.bu_grid_moreinfo_Click);
            // 
            // lb_grid_moreinfo
            // 
            this.lb_grid_moreinfo.Location = new System.Drawing.Point(600, 50);
            this.lb_grid_moreinfo.Name = "lb_grid_moreinfo";
            this.lb_grid_moreinfo.Size = new System.Drawing.Size(400, 120);
            this.lb_grid_moreinfo.TabIndex = 42;
            this.lb_grid_moreinfo.Text = "Select an XYZ input file and the grid definition, choose the gridding type\r\nand the output XYZ file, then Run Gridding. The gridding runs with GMT.";
            this.lb_grid_moreinfo.Visible = false;
            this.projNameTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.projNameTextBox_KeyPress);
            this.projNameTextBox.Validated += new System.EventHandler(this.projNameTextBox_Validated);
            this.xSelTextBox.Validated += new System.EventHandler(this.xSelTextBox_Validated);
            this.ySelTextBox.Validated += new System.EventHandler(this.ySelTextBox_Validated);
            this.xMinTextBox.Validated += new System.EventHandler(this.xMinTextBox_Validated);
            this.xMaxTextBox.Validated += new System.EventHandler(this.xMaxTextBox_Validated);
            this.yMinTextBox.Validated += new System.EventHandler(this.yMinTextBox_Validated);
            this.yMaxTextBox.Validated += new System.EventHandler(this.yMaxTextBox_Validated);
            this.intervalTextBox.Validated += new System.EventHandler(this.intervalTextBox_Validated);
            this.searchRadiusTextBox.Validated += new System.EventHandler(this.searchRadiusTextBox_Validated);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(988, 596);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FormMain";
            this.Text = "Form1";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lpDgv)).EndInit();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.ComboBox simulOptionBox;
        private System.Windows.Forms.DataGridView lpDgv;
        private System.Windows.Forms.TextBox ySelTextBox;
        private System.Windows.Forms.Label xSelLabel;
        private System.Windows.Forms.TextBox xSelTextBox;
        private System.Windows.Forms.Label ySelLabe;
        private System.Windows.Forms.Label pointSellabel;
        private System.Windows.Forms.Button pointSelButton;
        private System.Windows.Forms.TextBox yTextBox;
        private System.Windows.Forms.Label yLabel;
        private System.Windows.Forms.Label xLabel;
        private System.Windows.Forms.TextBox xTextBox;
        private System.Windows.Forms.Button exitButton;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.Button runButton;
        private System.Windows.Forms.Button addLayerAboveButton;
        private System.Windows.Forms.Button deleteLayerButton;
        private System.Windows.Forms.Button addLayerBelowButton;
        private System.Windows.Forms.ProgressBar pBar1;
        private System.Windows.Forms.Button joinGridsButton;
        private System.Windows.Forms.ToolStripMenuItem outputToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rEPFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem singleREPFileToolStripMenuItem;
        private System.Windows.Forms.Button showMapButton;
        private System.Windows.Forms.ComboBox maplayCb;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Button resultFolderButton;
        private System.Windows.Forms.TextBox resultFolderTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox nrLayersTextBox;
        private System.Windows.Forms.TextBox projNameTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label uncMapLabel;
        private System.Windows.Forms.Label rangeLabel;
        private System.Windows.Forms.TextBox rangeTextBox;
        private System.Windows.Forms.Button wellLayerFileButton;
        private System.Windows.Forms.TextBox wellLayerFileTextBox;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.Label legacyLabel;
        private System.Windows.Forms.CheckBox gridTWTdevBox;
        private System.Windows.Forms.Button selectTWTbutton;
        private System.Windows.Forms.TextBox twtFiletextBox;
        private System.Windows.Forms.ComboBox mapTypeComboBox;
        private System.Windows.Forms.Label mapTypeLlabel;
        private System.Windows.Forms.Label condtionLabel;
        private System.Windows.Forms.Button joinUnequalButton;
        private System.Windows.Forms.Label singleLabel;
        private System.Windows.Forms.Label simulLabel;
        private System.DirectoryServices.DirectoryEntry directoryEntry1;
        private System.Windows.Forms.Label editLabel;
        private System.Windows.Forms.Label simulnr_Label;
        private System.Windows.Forms.TextBox simulnr_textBox;
        private System.Windows.Forms.Button showmapfilewell_Button;
        private System.Windows.Forms.ComboBox maplayerwell_ComboBox;
        private System.Windows.Forms.Label layerwell_Label;
        private System.Windows.Forms.ProgressBar pBar2;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem1;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.Button inputXYZfileSelectbutton;
        private System.Windows.Forms.Label inputXYZfilelabel;
        private System.Windows.Forms.TextBox inputXYZfileTextbox;
        private System.Windows.Forms.Button inputXYZfileViewButton;
        private System.Windows.Forms.Label intervalLabel;
        private System.Windows.Forms.Label yMinMaxLabel;
        private System.Windows.Forms.Label xMinMaxlabel;
        private System.Windows.Forms.TextBox intervalTextBox;
        private System.Windows.Forms.TextBox yMaxTextBox;
        private System.Windows.Forms.TextBox yMinTextBox;
        private System.Windows.Forms.TextBox xMaxTextBox;
        private System.Windows.Forms.TextBox xMinTextBox;
        private System.Windows.Forms.Button selGridRefButton;
        private System.Windows.Forms.Label gridRefLabel;
        private System.Windows.Forms.Button outputXYZbutton;
        private System.Windows.Forms.TextBox outputXYZfileTextBox;
        private System.Windows.Forms.Label outputXYZlabel;
        private System.Windows.Forms.Button outputXYZviewButton;
        private System.Windows.Forms.ComboBox griddingTypeCB;
        private System.Windows.Forms.Label searchRadiuslabel;
        private System.Windows.Forms.TextBox searchRadiusTextBox;
        private System.Windows.Forms.Label griddingTypeLabel;
        private System.Windows.Forms.Button runGriddingButton;
        private System.Windows.Forms.Label griddingHeaderLabel;
        private System.Windows.Forms.Button gmtURLButton;
        private System.Windows.Forms.ProgressBar pBar3;
        private System.Windows.Forms.Label xmaxLabel;
        private System.Windows.Forms.Label ymaxLabel;
        private System.ComponentModel.BackgroundWorker backgroundWorker2;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gridCalculatorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem controlPointCalculatorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem onLineDocumentationToolStripMenuItem1;
        private System.Windows.Forms.Button bu_gridinfo;
        private System.Windows.Forms.Label wellTvdMarkerLabel;
        private System.Windows.Forms.TextBox wellTvdMarkerTextBox;
        private System.Windows.Forms.Button wellTvdMarkerFileButton;
        private System.Windows.Forms.ComboBox well_tied_layer_comboboxb;
        private System.Windows.Forms.Button Well_residuals_workflow_button;
        private System.Windows.Forms.Label lb_rwf_moreinfo;
        private System.Windows.Forms.Button bu_rwf_moreinfo;
        private System.Windows.Forms.Label lb_wellunc_moreinfo;
        private System.Windows.Forms.Button bu_wellunc_moreinfo;
        private System.Windows.Forms.Button gmtlogButton;
        private System.Windows.Forms.Label lb_grid_moreinfo;
        private System.Windows.Forms.Button bu_grid_moreinfo;
        private cBack cbgen;
        private MapWinGIS.Shapefile sf;
        private string gridFile;
        private string gridType;
        private bool resWorkflow;
        private System.Collections.Generic.Dictionary<System.Drawing.Point, double> dictMapA;
        private System.Collections.Generic.Dictionary<System.Drawing.Point, double> dictMapB;
    }
}
