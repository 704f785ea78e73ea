/*
 * Edits and runs a layered time-to-depth simulation project. The whole project lives in one
 * SimulationEntity, se, and the layer parameters are shown through a LayerparamsDataTable bound to
 * the lpDgv grid, which has five unbound button and combo columns. Open, Save, New and closing go
 * through DusFile and a SavedFile flag that savefileDustinDialog checks before anything discards
 * the project. The run path is Join Grids (XYPointFile writes the joined files and sets
 * GridsJoined), then for single-point options Get nearest point, then Run. Run writes an INP file
 * and a batch file and either launches the batch in the background or runs one point through a
 * CommandLineProcess whose Exited event opens the results form. Show Map reads one layer's grid,
 * can scale σZ values by factors from the native KB2D_LANROLOR routine, writes an ASCII grid file
 * and opens it in FormMap.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using twComps;

using Lanrolor;
namespace Dustin
{
	public class FormMain : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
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
		/// <summary>
		/// Table behind lpDgv; row i stands for layer i + 1 and pairs with se.AlLayerParams[i], and
		/// updateSimulationEntity copies the table back into se after every edit.
		/// </summary>
		private LayerparamsDataTable lpDt = new LayerparamsDataTable();
		/// <summary>
		/// Velocity type strings in a fixed order; the index of a string is the value stored in
		/// LayerparamsEntity.V0vintOption, and index 0 is the Constants.VEL_SELECT placeholder.
		/// </summary>
		private ArrayList alVtypes = new ArrayList();
		private System.Windows.Forms.Button exitButton;
		private System.Windows.Forms.Button saveButton;
		private System.Windows.Forms.Button runButton;
		/// <summary>
		/// The current project; handlers replace it on Open and New and reassign it from the return
		/// values of updateSimulationEntity and the XYPointFile helpers, so no other reference to
		/// it should be kept.
		/// </summary>
		private SimulationEntity se;
		private System.Windows.Forms.Button addLayerAboveButton;
		private System.Windows.Forms.Button deleteLayerButton;
		private System.Windows.Forms.Button addLayerBelowButton;
		private System.Windows.Forms.ProgressBar pBar1;
		private System.Windows.Forms.Button joinGridsButton;
		private System.Windows.Forms.ToolStripMenuItem outputToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem rEPFileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem singleREPFileToolStripMenuItem;
		private System.Windows.Forms.CheckBox gridsCheckBox;
		private System.Windows.Forms.Button showMapButton;
		private System.Windows.Forms.ComboBox maplayCb;
		/// <summary>
		/// Scaling factors per map node read from the kriging output by getSortedListKb2d;
		/// createMapFile uses them only when se.Kb2dGo is set and the map type is σZ.
		/// </summary>
		private SortedList<XYPointEntity, double> slkb2d = new SortedList<XYPointEntity, double>();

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
		private Dictionary<string, string> props = new Dictionary<string, string>();
		/// <summary>
		/// Shared process for single-point runs; cmd_Exited reads its ExitCode, while the report
		/// and file viewers each create their own local CommandLineProcess so they never touch this
		/// one.
		/// </summary>
		private twComps.CommandLineProcess cmd = new twComps.CommandLineProcess();

		/// <summary>
		/// Takes no arguments and works through files: showMapButton_Click sets the working
		/// directory to the result folder and writes the parameter file first, then
		/// getSortedListKb2d reads se.Kb2dOutputFile from that folder.
		/// </summary>
		[DllImport("kb2d_lanrolor.dll", EntryPoint = "KB2D_LANROLOR")]
		public static extern void KB2D_LANROLOR();

		/// <summary>
		/// Lets cmd_Exited, which may run off the UI thread, hand call_sire to the form's thread
		/// through Invoke.
		/// </summary>
		private delegate void call_sireCallback();

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the four tabs and wires every event handler. The simulOptionBox item order gives
		/// SimulOption = index + 1 (1 is single point time/depth only, 5 is full simulation), and
		/// maplayCb items 1 to 10 give MapLayernr = index + 1.
		/// </summary>
		private void InitializeComponent()
		{
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.outputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.rEPFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.singleREPFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.resultFolderButton = new System.Windows.Forms.Button();
			this.resultFolderTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.nrLayersTextBox = new System.Windows.Forms.TextBox();
			this.projNameTextBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.mapTypeComboBox = new System.Windows.Forms.ComboBox();
			this.maplayCb = new System.Windows.Forms.ComboBox();
			this.showMapButton = new System.Windows.Forms.Button();
			this.gridsCheckBox = new System.Windows.Forms.CheckBox();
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
			this.mapTypeLlabel = new System.Windows.Forms.Label();
			this.menuStrip1.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.lpDgv)).BeginInit();
			this.tabPage3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.tabPage4.SuspendLayout();
			this.SuspendLayout();
			// menuStrip1
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolStripMenuItem1,
				this.outputToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(988, 24);
			this.menuStrip1.TabIndex = 0;
			this.menuStrip1.Text = "menuStrip1";
			// toolStripMenuItem1
			this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.openToolStripMenuItem,
				this.saveToolStripMenuItem,
				this.saveAsToolStripMenuItem,
				this.newToolStripMenuItem,
				this.exitToolStripMenuItem});
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(35, 20);
			this.toolStripMenuItem1.Text = "File";
			// openToolStripMenuItem
			this.openToolStripMenuItem.Name = "openToolStripMenuItem";
			this.openToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
			this.openToolStripMenuItem.Text = "Open";
			this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
			// saveToolStripMenuItem
			this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
			this.saveToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
			this.saveToolStripMenuItem.Text = "Save";
			this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
			// saveAsToolStripMenuItem
			this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
			this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
			this.saveAsToolStripMenuItem.Text = "Save As";
			this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
			// newToolStripMenuItem
			this.newToolStripMenuItem.Name = "newToolStripMenuItem";
			this.newToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
			this.newToolStripMenuItem.Text = "New";
			this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
			// exitToolStripMenuItem
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
			this.exitToolStripMenuItem.Text = "Exit";
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
			// outputToolStripMenuItem
			this.outputToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.rEPFileToolStripMenuItem,
				this.singleREPFileToolStripMenuItem});
			this.outputToolStripMenuItem.Name = "outputToolStripMenuItem";
			this.outputToolStripMenuItem.Size = new System.Drawing.Size(53, 20);
			this.outputToolStripMenuItem.Text = "Output";
			// rEPFileToolStripMenuItem
			this.rEPFileToolStripMenuItem.Name = "rEPFileToolStripMenuItem";
			this.rEPFileToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.rEPFileToolStripMenuItem.Text = "REP file";
			this.rEPFileToolStripMenuItem.Click += new System.EventHandler(this.rEPFileToolStripMenuItem_Click);
			// singleREPFileToolStripMenuItem
			this.singleREPFileToolStripMenuItem.Name = "singleREPFileToolStripMenuItem";
			this.singleREPFileToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.singleREPFileToolStripMenuItem.Text = "Single REP file";
			this.singleREPFileToolStripMenuItem.Click += new System.EventHandler(this.singleREPFileToolStripMenuItem_Click);
			// tabControl1
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Controls.Add(this.tabPage4);
			this.tabControl1.Location = new System.Drawing.Point(0, 39);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(1036, 562);
			this.tabControl1.TabIndex = 6;
			// tabPage1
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
			// resultFolderButton
			this.resultFolderButton.Location = new System.Drawing.Point(418, 88);
			this.resultFolderButton.Name = "resultFolderButton";
			this.resultFolderButton.Size = new System.Drawing.Size(108, 23);
			this.resultFolderButton.TabIndex = 11;
			this.resultFolderButton.Text = "Result files Folder";
			this.resultFolderButton.UseVisualStyleBackColor = true;
			this.resultFolderButton.Click += new System.EventHandler(this.resultFolderButton_Click);
			// resultFolderTextBox
			this.resultFolderTextBox.Location = new System.Drawing.Point(89, 91);
			this.resultFolderTextBox.Name = "resultFolderTextBox";
			this.resultFolderTextBox.Size = new System.Drawing.Size(323, 20);
			this.resultFolderTextBox.TabIndex = 10;
			// label1
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(6, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(77, 15);
			this.label1.TabIndex = 2;
			this.label1.Text = "Projectname";
			// nrLayersTextBox
			this.nrLayersTextBox.Location = new System.Drawing.Point(89, 62);
			this.nrLayersTextBox.Name = "nrLayersTextBox";
			this.nrLayersTextBox.ReadOnly = true;
			this.nrLayersTextBox.Size = new System.Drawing.Size(25, 20);
			this.nrLayersTextBox.TabIndex = 5;
			this.nrLayersTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.nrLayerstextBox1_Validating);
			// projNameTextBox
			this.projNameTextBox.AcceptsReturn = true;
			this.projNameTextBox.Location = new System.Drawing.Point(89, 31);
			this.projNameTextBox.Name = "projNameTextBox";
			this.projNameTextBox.Size = new System.Drawing.Size(183, 20);
			this.projNameTextBox.TabIndex = 1;
			this.projNameTextBox.Tag = "";
			this.projNameTextBox.TextChanged += new System.EventHandler(this.projNameTextBox_TextChanged);
			// label2
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(8, 63);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(59, 15);
			this.label2.TabIndex = 4;
			this.label2.Text = "Nr Layers";
			// tabPage2
			this.tabPage2.Controls.Add(this.mapTypeLlabel);
			this.tabPage2.Controls.Add(this.mapTypeComboBox);
			this.tabPage2.Controls.Add(this.maplayCb);
			this.tabPage2.Controls.Add(this.showMapButton);
			this.tabPage2.Controls.Add(this.gridsCheckBox);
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
			// mapTypeComboBox
			this.mapTypeComboBox.FormattingEnabled = true;
			this.mapTypeComboBox.Location = new System.Drawing.Point(251, 333);
			this.mapTypeComboBox.Name = "mapTypeComboBox";
			this.mapTypeComboBox.Size = new System.Drawing.Size(88, 21);
			this.mapTypeComboBox.TabIndex = 26;
			this.mapTypeComboBox.Text = "Maptype";
			this.mapTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.mapTypeComboBox_SelectedIndexChanged);
			// maplayCb
			this.maplayCb.FormattingEnabled = true;
			this.maplayCb.Items.AddRange(new object[] {
				"1",
				"2",
				"3",
				"4",
				"5",
				"6",
				"7",
				"8",
				"9",
				"10"});
			this.maplayCb.Location = new System.Drawing.Point(354, 333);
			this.maplayCb.Name = "maplayCb";
			this.maplayCb.Size = new System.Drawing.Size(62, 21);
			this.maplayCb.TabIndex = 24;
			this.maplayCb.Text = "Layer";
			this.maplayCb.SelectedIndexChanged += new System.EventHandler(this.maplayCb_SelectedIndexChanged);
			// showMapButton
			this.showMapButton.Location = new System.Drawing.Point(434, 331);
			this.showMapButton.Name = "showMapButton";
			this.showMapButton.Size = new System.Drawing.Size(75, 23);
			this.showMapButton.TabIndex = 21;
			this.showMapButton.Text = "Show Map";
			this.showMapButton.UseVisualStyleBackColor = true;
			this.showMapButton.Click += new System.EventHandler(this.showMapButton_Click);
			// gridsCheckBox
			this.gridsCheckBox.AutoSize = true;
			this.gridsCheckBox.Location = new System.Drawing.Point(525, 288);
			this.gridsCheckBox.Name = "gridsCheckBox";
			this.gridsCheckBox.Size = new System.Drawing.Size(97, 17);
			this.gridsCheckBox.TabIndex = 20;
			this.gridsCheckBox.Text = "Grids unequal?";
			this.gridsCheckBox.UseVisualStyleBackColor = true;
			this.gridsCheckBox.CheckedChanged += new System.EventHandler(this.gridsCheckBox_CheckedChanged);
			// joinGridsButton
			this.joinGridsButton.Location = new System.Drawing.Point(434, 288);
			this.joinGridsButton.Name = "joinGridsButton";
			this.joinGridsButton.Size = new System.Drawing.Size(75, 23);
			this.joinGridsButton.TabIndex = 19;
			this.joinGridsButton.Text = "Join Grids";
			this.joinGridsButton.UseVisualStyleBackColor = true;
			this.joinGridsButton.Click += new System.EventHandler(this.joinGridsButton_Click);
			// pBar1
			this.pBar1.Location = new System.Drawing.Point(537, 500);
			this.pBar1.Name = "pBar1";
			this.pBar1.Size = new System.Drawing.Size(100, 23);
			this.pBar1.TabIndex = 18;
			// deleteLayerButton
			this.deleteLayerButton.Location = new System.Drawing.Point(275, 288);
			this.deleteLayerButton.Name = "deleteLayerButton";
			this.deleteLayerButton.Size = new System.Drawing.Size(96, 23);
			this.deleteLayerButton.TabIndex = 17;
			this.deleteLayerButton.Text = "Delete layer";
			this.deleteLayerButton.UseVisualStyleBackColor = true;
			this.deleteLayerButton.Click += new System.EventHandler(this.deleteLayerButton_Click);
			// addLayerBelowButton
			this.addLayerBelowButton.Location = new System.Drawing.Point(149, 288);
			this.addLayerBelowButton.Name = "addLayerBelowButton";
			this.addLayerBelowButton.Size = new System.Drawing.Size(96, 23);
			this.addLayerBelowButton.TabIndex = 16;
			this.addLayerBelowButton.Text = "Add layer below";
			this.addLayerBelowButton.UseVisualStyleBackColor = true;
			this.addLayerBelowButton.Click += new System.EventHandler(this.addLayerBelowButton_Click);
			// addLayerAboveButton
			this.addLayerAboveButton.Location = new System.Drawing.Point(23, 288);
			this.addLayerAboveButton.Name = "addLayerAboveButton";
			this.addLayerAboveButton.Size = new System.Drawing.Size(96, 23);
			this.addLayerAboveButton.TabIndex = 15;
			this.addLayerAboveButton.Text = "Add layer above";
			this.addLayerAboveButton.UseVisualStyleBackColor = true;
			this.addLayerAboveButton.Click += new System.EventHandler(this.addLayerAboveButton_Click);
			// exitButton
			this.exitButton.Location = new System.Drawing.Point(362, 493);
			this.exitButton.Name = "exitButton";
			this.exitButton.Size = new System.Drawing.Size(116, 34);
			this.exitButton.TabIndex = 14;
			this.exitButton.Text = "EXIT";
			this.exitButton.UseVisualStyleBackColor = true;
			this.exitButton.Click += new System.EventHandler(this.exitButton_Click);
			// saveButton
			this.saveButton.Location = new System.Drawing.Point(200, 493);
			this.saveButton.Name = "saveButton";
			this.saveButton.Size = new System.Drawing.Size(116, 34);
			this.saveButton.TabIndex = 13;
			this.saveButton.Text = "SAVE";
			this.saveButton.UseVisualStyleBackColor = true;
			this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
			// runButton
			this.runButton.Location = new System.Drawing.Point(39, 493);
			this.runButton.Name = "runButton";
			this.runButton.Size = new System.Drawing.Size(122, 34);
			this.runButton.TabIndex = 12;
			this.runButton.Text = "RUN";
			this.runButton.UseVisualStyleBackColor = true;
			this.runButton.Click += new System.EventHandler(this.runButton_Click);
			// yTextBox
			this.yTextBox.Location = new System.Drawing.Point(251, 403);
			this.yTextBox.Name = "yTextBox";
			this.yTextBox.ReadOnly = true;
			this.yTextBox.Size = new System.Drawing.Size(165, 20);
			this.yTextBox.TabIndex = 11;
			// yLabel
			this.yLabel.AutoSize = true;
			this.yLabel.Location = new System.Drawing.Point(231, 406);
			this.yLabel.Name = "yLabel";
			this.yLabel.Size = new System.Drawing.Size(14, 13);
			this.yLabel.TabIndex = 10;
			this.yLabel.Text = "Y";
			// xLabel
			this.xLabel.AutoSize = true;
			this.xLabel.Location = new System.Drawing.Point(18, 406);
			this.xLabel.Name = "xLabel";
			this.xLabel.Size = new System.Drawing.Size(14, 13);
			this.xLabel.TabIndex = 9;
			this.xLabel.Text = "X";
			// xTextBox
			this.xTextBox.Location = new System.Drawing.Point(38, 403);
			this.xTextBox.Name = "xTextBox";
			this.xTextBox.ReadOnly = true;
			this.xTextBox.Size = new System.Drawing.Size(164, 20);
			this.xTextBox.TabIndex = 8;
			// pointSellabel
			this.pointSellabel.AutoSize = true;
			this.pointSellabel.Location = new System.Drawing.Point(448, 406);
			this.pointSellabel.Name = "pointSellabel";
			this.pointSellabel.Size = new System.Drawing.Size(74, 13);
			this.pointSellabel.TabIndex = 7;
			this.pointSellabel.Text = "Point selected";
			// pointSelButton
			this.pointSelButton.Location = new System.Drawing.Point(434, 369);
			this.pointSelButton.Name = "pointSelButton";
			this.pointSelButton.Size = new System.Drawing.Size(111, 24);
			this.pointSelButton.TabIndex = 6;
			this.pointSelButton.Text = "Get nearest point";
			this.pointSelButton.UseVisualStyleBackColor = true;
			this.pointSelButton.Click += new System.EventHandler(this.pointSelButton_Click);
			// ySelLabe
			this.ySelLabe.AutoSize = true;
			this.ySelLabe.Location = new System.Drawing.Point(231, 378);
			this.ySelLabe.Name = "ySelLabe";
			this.ySelLabe.Size = new System.Drawing.Size(14, 13);
			this.ySelLabe.TabIndex = 5;
			this.ySelLabe.Text = "Y";
			// ySelTextBox
			this.ySelTextBox.Location = new System.Drawing.Point(251, 373);
			this.ySelTextBox.Name = "ySelTextBox";
			this.ySelTextBox.Size = new System.Drawing.Size(165, 20);
			this.ySelTextBox.TabIndex = 4;
			this.ySelTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.ySelTextBox_Validating);
			// xSelLabel
			this.xSelLabel.AutoSize = true;
			this.xSelLabel.Location = new System.Drawing.Point(18, 378);
			this.xSelLabel.Name = "xSelLabel";
			this.xSelLabel.Size = new System.Drawing.Size(14, 13);
			this.xSelLabel.TabIndex = 3;
			this.xSelLabel.Text = "X";
			// xSelTextBox
			this.xSelTextBox.Location = new System.Drawing.Point(38, 373);
			this.xSelTextBox.Name = "xSelTextBox";
			this.xSelTextBox.Size = new System.Drawing.Size(164, 20);
			this.xSelTextBox.TabIndex = 2;
			this.xSelTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.xSelTextBox_Validating);
			// simulOptionBox
			this.simulOptionBox.FormattingEnabled = true;
			this.simulOptionBox.Items.AddRange(new object[] {
				"Single point time/depth only",
				"Single point simulation",
				"Full set time/depth only",
				"3 points simulation",
				"Full simulation"});
			this.simulOptionBox.Location = new System.Drawing.Point(38, 448);
			this.simulOptionBox.Name = "simulOptionBox";
			this.simulOptionBox.Size = new System.Drawing.Size(164, 21);
			this.simulOptionBox.TabIndex = 1;
			this.simulOptionBox.Text = "Simulation option";
			this.simulOptionBox.SelectedIndexChanged += new System.EventHandler(this.simulOptionBox_SelectedIndexChanged);
			// lpDgv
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
			// tabPage3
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
			// pictureBox1
			this.pictureBox1.Image = global::Dustin_v3._0___GALTERIA.Properties.Resources._1287731564_info_chat;
			this.pictureBox1.Location = new System.Drawing.Point(558, 49);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(37, 34);
			this.pictureBox1.TabIndex = 26;
			this.pictureBox1.TabStop = false;
			// uncMapLabel
			this.uncMapLabel.AutoSize = true;
			this.uncMapLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.uncMapLabel.Location = new System.Drawing.Point(94, 29);
			this.uncMapLabel.Name = "uncMapLabel";
			this.uncMapLabel.Size = new System.Drawing.Size(188, 15);
			this.uncMapLabel.TabIndex = 25;
			this.uncMapLabel.Text = "** Uncertainty Map parameters **";
			// rangeLabel
			this.rangeLabel.AutoSize = true;
			this.rangeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rangeLabel.Location = new System.Drawing.Point(17, 92);
			this.rangeLabel.Name = "rangeLabel";
			this.rangeLabel.Size = new System.Drawing.Size(64, 45);
			this.rangeLabel.TabIndex = 24;
			this.rangeLabel.Text = "Range\r\nVariogram\r\n(m)\r\n";
			// rangeTextBox
			this.rangeTextBox.Location = new System.Drawing.Point(95, 92);
			this.rangeTextBox.Name = "rangeTextBox";
			this.rangeTextBox.Size = new System.Drawing.Size(64, 20);
			this.rangeTextBox.TabIndex = 23;
			this.rangeTextBox.Validated += new System.EventHandler(this.rangeTextBox_Validated);
			this.rangeTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.rangeTextBox_Validating);
			// wellLayerFileButton
			this.wellLayerFileButton.Location = new System.Drawing.Point(424, 49);
			this.wellLayerFileButton.Name = "wellLayerFileButton";
			this.wellLayerFileButton.Size = new System.Drawing.Size(128, 23);
			this.wellLayerFileButton.TabIndex = 22;
			this.wellLayerFileButton.Text = "Select Well Layer file";
			this.wellLayerFileButton.UseVisualStyleBackColor = true;
			this.wellLayerFileButton.Click += new System.EventHandler(this.wellLayerFileButton_Click);
			// wellLayerFileTextBox
			this.wellLayerFileTextBox.Location = new System.Drawing.Point(95, 52);
			this.wellLayerFileTextBox.Name = "wellLayerFileTextBox";
			this.wellLayerFileTextBox.Size = new System.Drawing.Size(323, 20);
			this.wellLayerFileTextBox.TabIndex = 21;
			this.wellLayerFileTextBox.DoubleClick += new System.EventHandler(this.wellLayerFileTextBox_DoubleClick);
			// tabPage4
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
			// legacyLabel
			this.legacyLabel.AutoSize = true;
			this.legacyLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.legacyLabel.Location = new System.Drawing.Point(31, 35);
			this.legacyLabel.Name = "legacyLabel";
			this.legacyLabel.Size = new System.Drawing.Size(152, 15);
			this.legacyLabel.TabIndex = 22;
			this.legacyLabel.Text = "** Dustin related options **";
			// gridTWTdevBox
			this.gridTWTdevBox.AutoSize = true;
			this.gridTWTdevBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.gridTWTdevBox.Location = new System.Drawing.Point(32, 95);
			this.gridTWTdevBox.Name = "gridTWTdevBox";
			this.gridTWTdevBox.Size = new System.Drawing.Size(15, 14);
			this.gridTWTdevBox.TabIndex = 21;
			this.gridTWTdevBox.UseVisualStyleBackColor = true;
			this.gridTWTdevBox.CheckedChanged += new System.EventHandler(this.gridTWTdevBox_CheckedChanged);
			// selectTWTbutton
			this.selectTWTbutton.Location = new System.Drawing.Point(361, 57);
			this.selectTWTbutton.Name = "selectTWTbutton";
			this.selectTWTbutton.Size = new System.Drawing.Size(128, 23);
			this.selectTWTbutton.TabIndex = 20;
			this.selectTWTbutton.Text = "Select Joined TWT file";
			this.selectTWTbutton.UseVisualStyleBackColor = true;
			this.selectTWTbutton.Click += new System.EventHandler(this.selectTWTbutton_Click);
			// twtFiletextBox
			this.twtFiletextBox.Location = new System.Drawing.Point(32, 60);
			this.twtFiletextBox.Name = "twtFiletextBox";
			this.twtFiletextBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.twtFiletextBox.Size = new System.Drawing.Size(323, 20);
			this.twtFiletextBox.TabIndex = 19;
			this.twtFiletextBox.TextChanged += new System.EventHandler(this.twtFiletextBox_TextChanged);
			this.twtFiletextBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.twtFiletextBox_MouseDoubleClick);
			// mapTypeLlabel
			this.mapTypeLlabel.AutoSize = true;
			this.mapTypeLlabel.Location = new System.Drawing.Point(168, 336);
			this.mapTypeLlabel.Name = "mapTypeLlabel";
			this.mapTypeLlabel.Size = new System.Drawing.Size(77, 13);
			this.mapTypeLlabel.TabIndex = 27;
			this.mapTypeLlabel.Text = "Maptype Layer";
			// FormMain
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
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		// constructor

		public FormMain()
		{
			// setup initial component stuff
			InitializeComponent();
			this.Text = "Lanrolor";
			ToolTip tt = new ToolTip();
			tt.SetToolTip(pictureBox1, "Create file in Notepad\nlines of format Layernr x,y(e.g.\"1 23456.1 12345.2\"");
			// Setting AutomaticDelay also resets InitialDelay and the other delays, so
			// InitialDelay is set after it to keep the one-millisecond delay.
			tt.AutomaticDelay = 2000;
			tt.ShowAlways = true;
			tt.ToolTipIcon = ToolTipIcon.Info;
			tt.InitialDelay = 1;
			// add the map types to the mapTypeComboBox.Items
			mapTypeComboBox.Items.Add("TWT");
			// These entries, starting with TWT, become se.MapType = index + 1 in
			// mapTypeComboBox_SelectedIndexChanged, so their order must match the Constants.MAP_*
			// values that showMapButton_Click switches on.
			mapTypeComboBox.Items.Add("σTWT");
			mapTypeComboBox.Items.Add("V");
			mapTypeComboBox.Items.Add("σV");
            mapTypeComboBox.Items.Add("Z");
            mapTypeComboBox.Items.Add("σZ");

			// intialize the simulation entity
			se = new SimulationEntity();

			// setup the layerpDgv - keep in this order
			setuplpDgv();
			// When this box is checked, joinGridsButton_Click passes a factor of 1000 to the σTWT
			// join instead of 1.
			const string tooltip =
				"Are Grid σTWT files(if any) in Sec.? (files from Linux v2.2)";
			gridTWTdevBox.Text = tooltip;

			// disable a lot of buttons
			this.addLayerAboveButton.Enabled = false;
			this.addLayerBelowButton.Enabled = false;
			this.deleteLayerButton.Enabled = false;
			this.runButton.Enabled = false;
			this.saveButton.Enabled = false;
			this.joinGridsButton.Enabled = false;
			this.showMapButton.Enabled = false;
			this.selectTWTbutton.Enabled = false;
			this.resultFolderButton.Enabled = false;
			// Only the well layer file button stays enabled before Open or New, and it writes into
			// the initial se created above.
			this.wellLayerFileButton.Enabled = true;
			this.outputToolStripMenuItem.Enabled = false;
			this.pointSelButton.Enabled = false;
			this.saveToolStripMenuItem.Enabled = false;
			this.saveAsToolStripMenuItem.Enabled = false;

		}

		/// <summary>
		/// Runs once from the constructor after se exists. It binds lpDt, inserts the five unbound
		/// columns, sizes and labels all columns, and turns off sorting, so the grid layout is
		/// fixed before any project is loaded.
		/// </summary>
		private void setuplpDgv()
		{
			// set up the Layerparams DataGridview
			lpDgv.DataSource = lpDt;

			// set up alVtypes
			alVtypes.Add(Constants.VEL_SELECT);
			alVtypes.Add(Constants.VEL_VINT);
			alVtypes.Add(Constants.VEL_VINT_GRID);
			alVtypes.Add(Constants.VEL_V0K);
			alVtypes.Add(Constants.VEL_V0_GRID_K);

			// add the twt button (column 2)
			DataGridViewButtonColumn btncol = new DataGridViewButtonColumn();
			// Each Insert counts the columns inserted before it, so 2, 5, 6, 10 and 13 are
			// positions in the grid as it grows and not positions in the data table.
			lpDgv.Columns.Insert(2, btncol);

			// add the twtdev button(column 5)
			DataGridViewButtonColumn twtdevbtncol = new DataGridViewButtonColumn();
			lpDgv.Columns.Insert(5, twtdevbtncol);

			// add the vtype combobox (column 6)
			DataGridViewComboBoxColumn cmbvcol = new DataGridViewComboBoxColumn();
			// Each item is an alVtypes string, so the combo's FormattedValue can be matched back
			// to a V0vintOption index.
			for (int i=0; i<alVtypes.Count; i++)
			{
				cmbvcol.Items.Add(alVtypes[i]);
			}
			lpDgv.Columns.Insert(6, cmbvcol);

			// add the Vn button(column 10)
			DataGridViewDisableButtonColumn vvnbtncol =
				new DataGridViewDisableButtonColumn();
			lpDgv.Columns.Insert(10, vvnbtncol);

			// add the vdev button (column 13)
			DataGridViewButtonColumn vdevbtncol = new DataGridViewButtonColumn();
			lpDgv.Columns.Insert(13, vdevbtncol);

			// turn off suopefluous DG features
			lpDgv.RowHeadersVisible = false;
			// With no add-row line, layers change only through the add and delete buttons, which
			// also keep se.NrLayers in step.
			lpDgv.AllowUserToAddRows = false;

			// adjust the columns
			lpDgv.Columns[0].Width = 30;
			// The indexes from here to the header loop are the positions produced by the Insert
			// calls above and are set before PutInsertedFirst runs. The header texts show table
			// data at 1 (Grid TWT), 3 (σTWT), 4 (Grid σTWT), 7 (K), 8 (V), 9 (Grid V), 11 (σV) and
			// 12 (Grid σV).
			lpDgv.Columns[0].ReadOnly = true;
			lpDgv.Columns[0].HeaderText = "";
			lpDgv.Columns[1].Width = 75;
			lpDgv.Columns[1].HeaderText = "Grid TWT";
			lpDgv.Columns[3].Width = 45;
			lpDgv.Columns[3].HeaderText = "σTWT    (ms)";
			lpDgv.Columns[4].Width = 75;
			lpDgv.Columns[4].HeaderText = "Grid σTWT";
			lpDgv.Columns[6].Width = 100;
			lpDgv.Columns[6].HeaderText = "V Type";
			lpDgv.Columns[7].Width = 45;
			lpDgv.Columns[7].HeaderText = "K    (1/s)";
			lpDgv.Columns[8].Width = 45;
			lpDgv.Columns[8].HeaderText = "V (m/s)";
			lpDgv.Columns[9].Width = 75;
			lpDgv.Columns[9].HeaderText = "Grid V";
			lpDgv.Columns[11].Width = 45;
			lpDgv.Columns[11].HeaderText = "σV    (m/s)";
			lpDgv.Columns[12].Width = 75;
			lpDgv.Columns[12].HeaderText = "Grid σV";
			lpDgv.Columns[2].Width = 80;
			lpDgv.Columns[2].HeaderText = "";
			lpDgv.Columns[5].Width = 90;
			lpDgv.Columns[5].HeaderText = "";
			lpDgv.Columns[10].Width = 70;
			lpDgv.Columns[10].HeaderText = "";
			lpDgv.Columns[13].Width = 70;
			lpDgv.Columns[13].HeaderText = "";

			// make Column Headers left align
			lpDgv.ColumnHeadersDefaultCellStyle.Alignment =
				DataGridViewContentAlignment.MiddleLeft;
			// Row order is layer order and row i is paired with se.AlLayerParams[i], so sorting a
			// column would break that pairing.
			for(int i=0; i<lpDgv.Columns.Count; i++)
			{
				lpDgv.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
			}

			// The cell indexes count the five inserted columns first.
			BoundGridColumns.PutInsertedFirst(lpDgv, btncol, twtdevbtncol, cmbvcol, vvnbtncol, vdevbtncol);
		}

		/// <summary>
		/// Opens a .duw or .dus project into se and refills the grid. When se.DusFilename is null
		/// the save prompt is skipped, so the open goes on only if se.SavedFile is already true.
		/// </summary>
		private void openToolStripMenuItem_Click (object sender, System.EventArgs e)
		{

			// first save if file not previously saved
			if (se.DusFilename != null)
			{
				savefileDustinDialog();
			}
			// A failed or cancelled save keeps the project.
			if (!se.SavedFile) return;

			OpenFileDialog ofd1 = new OpenFileDialog();
			ofd1.Filter =
				"Windows lanrolor files (.duw)|*.duw|" +
				"Linux dustin files (*.dus)|*.dus";
			ofd1.FilterIndex = 1;
			DialogResult dr1=ofd1.ShowDialog();
			if (dr1 != DialogResult.Cancel)
			{
				DusFile df = new DusFile();
				// readDusfile's result is wrapped in a new entity, and a failed read shows up as a
				// non-null ErrorMessage on that entity instead of an exception.
				SimulationEntity opened = new SimulationEntity(df.readDusfile(ofd1.FileName));
				// On a read error the form and se keep the previous project.
				if (opened.ErrorMessage != null)
				{
					MessageBox.Show(this, opened.ErrorMessage,
						"**Error**", MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					return;
				}
				se = opened;
				se.DusFilename = ofd1.FileName;
				// The grids-unequal option and the σTWT-in-seconds flag are reset to their
				// defaults on every open, whatever the file held. Setting the checkboxes fires
				// their CheckedChanged handlers, which write the same values back.
				se.GridsCondOption = 1;
				gridsCheckBox.Checked = se.GridsCondOption == 2;
				se.GridTWTdevinseconds = false;
				gridTWTdevBox.Checked = se.GridTWTdevinseconds;

				// These assignments fire the TextChanged handlers, which clear se.SavedFile; the
				// flag is set back to true at the end of this block.
				projNameTextBox.Text = se.ProjectName;
				nrLayersTextBox.Text = Convert.ToString(se.NrLayers);
				twtFiletextBox.Text = se.InputFileTWT;


				// Any previous single-point selection is dropped, and SingleSelected is cleared
				// below, so Get nearest point has to be run again before a single-point run.
				xSelTextBox.Text = "0.0";
				ySelTextBox.Text = "0.0";
				xTextBox.Text = "";
				yTextBox.Text = "";

				resultFolderTextBox.Text = se.ResultFolderpath;

				// The inserted columns are not bound, so after the table is refilled each row's
				// combo value and button captions are set by hand; the combo shows
				// alVtypes[V0vintOption] for that layer.
				lpDt.Clear();
				lpDt.fillLayerparamsDataTable(se);
				for (int i=0; i < lpDgv.Rows.Count; i++)
				{
					lpDgv.Rows[i].Height = 20;
					((DataGridViewComboBoxCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_VSELCOMBO]).Value =
						this.alVtypes[((LayerparamsEntity)(se.AlLayerParams[i])).V0vintOption];
					((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_TWTBUT]).Value =
						Constants.TWTBUTTONTEXT;
					((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_VBUT]).Value =
						Constants.VBUTTONTEXT;
					((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_VDEVBUT]).Value =
						Constants.VDEVBUTTONTEXT;
					((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_TWTDEVBUT]).Value =
						Constants.TWTDEVBUTTONTEXT;
				}
				// SimulOption 1 to 5 maps to list index 0 to 4, and the last layer is preselected
				// for maps. For example, 5 layers selects item "5", and the change handler sets
				// MapLayernr to 5.
				simulOptionBox.SelectedIndex=(se.SimulOption-1);
				maplayCb.SelectedIndex=se.NrLayers-1;


				this.addLayerAboveButton.Enabled = true;
				this.addLayerBelowButton.Enabled = true;
				this.deleteLayerButton.Enabled = true;
				this.runButton.Enabled = true;
				this.saveButton.Enabled = true;
				this.joinGridsButton.Enabled = true;
				this.showMapButton.Enabled = true;
				this.selectTWTbutton.Enabled = true;
				this.resultFolderButton.Enabled = true;
				this.wellLayerFileButton.Enabled = true;
				this.outputToolStripMenuItem.Enabled = true;
				this.pointSelButton.Enabled = true;

				this.Text = "Lanrolor " + se.DusFilename;
				this.saveToolStripMenuItem.Enabled = true;
				this.saveAsToolStripMenuItem.Enabled = true;

				// Set last because the text box changes above marked the project unsaved even
				// though it matches the file just read.
				se.SavedFile = true;
				se.GridsJoined = false;
				se.SingleSelected = false;
			}
		}

		/// <summary>
		/// The project name is used to build file names such as &lt;result
		/// folder&gt;\&lt;name&gt;_TZE.INP, so spaces and backslashes are refused. A refused name
		/// leaves se.ProjectName and SavedFile unchanged while the text box keeps the typed text.
		/// </summary>
		private void projNameTextBox_TextChanged(object sender, System.EventArgs e)
		{
			if(this.projNameTextBox.Text.Contains(" ") ||
				this.projNameTextBox.Text.Contains("\\"))
			{
				MessageBox.Show("Projectname may not contain " +
					"spaces or backslashes");
				return;
			}
			se.ProjectName = projNameTextBox.Text;
			se.SavedFile = false;
		}

		/// <summary>
		/// A non-empty value makes the grid join count one common TWT file instead of per-layer TWT
		/// files, and makes TWT maps read the layer's column from that file.
		/// </summary>
		private void twtFiletextBox_TextChanged(object sender, System.EventArgs e)
		{
			se.InputFileTWT = twtFiletextBox.Text;
			se.SavedFile = false;
		}

		/// <summary>
		/// A new project gets a file dialog the way Save As does; an already named project is
		/// written straight to se.DusFilename. In both cases the table is first copied into se by
		/// updateSimulationEntity, and a save error leaves SavedFile and NewFile as they were.
		/// </summary>
		private void saveToolStripMenuItem_Click(object sender, System.EventArgs e)
		{

			if (se.NewFile)
			{
				// use Save As functionality
				//
				SaveFileDialog sfd1 = new SaveFileDialog();
				sfd1.Filter =
					"Windows lanrolor files (.duw)|*.duw|" +
					"Linux dustin files (*.dus)|*.dus";
				sfd1.FilterIndex = 1;
				// Cancelling this dialog changes nothing, so the project stays new and unsaved.
				DialogResult dr1=sfd1.ShowDialog();
				DusFile df = new DusFile();
				if (dr1 != DialogResult.Cancel)
				{	// update and save se to the dus file
					se = lpDt.updateSimulationEntity(se);
					se.ErrorMessage = df.saveDusfile(se, sfd1.FileName);

					if (se.ErrorMessage != null)
					{
						MessageBox.Show(this, se.ErrorMessage,
							"Error Occurred", MessageBoxButtons.OK,
							MessageBoxIcon.Error);
						return;
					}
					else
					{
						se.NewFile = false;
						se.SavedFile = true;
						se.DusFilename = sfd1.FileName;
						this.Text = "Lanrolor " + se.DusFilename;
					}
				}
			}
			else
			{
				// do not bring up dialog - just silently save to the already named se
				// update and save extra inputs to the dus file
				se = lpDt.updateSimulationEntity(se);
				DusFile df = new DusFile();
				se.ErrorMessage = df.saveDusfile(se, se.DusFilename);

				if (se.ErrorMessage != null)
				{
					MessageBox.Show(this, se.ErrorMessage,
						"Error Occurred", MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					return;
				}
					else
					{
					se.NewFile = false;
					se.SavedFile = true;
					this.Text = "Lanrolor " + se.DusFilename;
					MessageBox.Show("se Saved to " + se.DusFilename);
					}
			}
		}

		/// <summary>
		/// Always asks for a file name, copies the table into se, writes it, and on success makes
		/// that file the project's file for later silent saves.
		/// </summary>
		private void saveAsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{

			SaveFileDialog sfd1 = new SaveFileDialog();
			sfd1.Filter =
				"Windows lanrolor files (.duw)|*.duw|" +
				"Linux dustin files (*.dus)|*.dus";
			sfd1.FilterIndex = 1;
			DialogResult dr1=sfd1.ShowDialog();
			DusFile df = new DusFile();
			if (dr1 != DialogResult.Cancel)
			{	// update and save se to the dus file
				se = lpDt.updateSimulationEntity(se);
				se.ErrorMessage = df.saveDusfile(se, sfd1.FileName);

				if (se.ErrorMessage != null)
				{
					MessageBox.Show(this, se.ErrorMessage,
						"Error Occurred", MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					return;
				}
				else
				{
					se.SavedFile = true;
					se.DusFilename = sfd1.FileName;
					this.Text = "Lanrolor " + se.DusFilename;
				}
			}
		}

		/// <summary>
		/// Offers to save the current project first and stops if it is still unsaved afterwards,
		/// for example when the save dialog was cancelled. Answering No counts as saved, so the
		/// project is discarded.
		/// </summary>
		private void newToolStripMenuItem_Click(object sender, System.EventArgs e)
		{

			savefileDustinDialog();
			if (!se.SavedFile) return;

			se = new SimulationEntity();
			projNameTextBox.Text = se.ProjectName;
			twtFiletextBox.Text = se.InputFileTWT;
			nrLayersTextBox.Text = Convert.ToString(se.NrLayers);
			// The new entity's NrLayers picks the map layer; for example, 2 layers selects item
			// "2".
			this.maplayCb.SelectedIndex = se.NrLayers-1;
			resultFolderTextBox.Text = "";
			se.GridsCondOption = 1;
			gridsCheckBox.Checked = se.GridsCondOption == 2;
			se.GridTWTdevinseconds = false;
			gridTWTdevBox.Checked = se.GridTWTdevinseconds;
			xSelTextBox.Text = "0.0";
			ySelTextBox.Text = "0.0";
			xTextBox.Text = "";
			yTextBox.Text = "";
			this.lpDt.Clear();
			this.lpDt.fillLayerparamsDataTable(se);
			// The fresh rows show the Constants.VEL_SELECT placeholder, which CellValidating rejects
			// until a real type is chosen.
			this.setComboButtonCellTexts();
			this.simulOptionBox.SelectedIndex=(se.SimulOption-1);

			this.addLayerAboveButton.Enabled = true;
			this.addLayerBelowButton.Enabled = true;
			this.deleteLayerButton.Enabled = true;
			this.runButton.Enabled = true;
			this.saveButton.Enabled = true;
			this.joinGridsButton.Enabled = true;
			this.showMapButton.Enabled = true;
			this.selectTWTbutton.Enabled = true;
			this.resultFolderButton.Enabled = true;
			this.wellLayerFileButton.Enabled = true;
			this.outputToolStripMenuItem.Enabled = true;
			this.pointSelButton.Enabled = true;
			this.saveToolStripMenuItem.Enabled = true;
			this.saveAsToolStripMenuItem.Enabled = true;
			this.Text = "Lanrolor New file";

			// These flags are set after the controls because the text box handlers above touch
			// SavedFile. NewFile makes the next Save ask for a file name.
			se.SavedFile = false;
			se.GridsJoined = false;
			se.SingleSelected = false;
			se.NewFile = true;
		}

		/// <summary>
		/// Puts the placeholder velocity type and the fixed button captions into every row; used
		/// after the table has been refilled for a new project.
		/// </summary>
		private void setComboButtonCellTexts()
		{
			// update vtypecell text and buttoncell texts
			for (int i=0; i<lpDgv.Rows.Count; i++)
			{
				lpDgv.Rows[i].Height = 20;
				((DataGridViewComboBoxCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_VSELCOMBO]).Value =
					this.alVtypes[0];	// Constants.VEL_SELECT
				((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_TWTBUT]).Value =
					Constants.TWTBUTTONTEXT;
				((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_VBUT]).Value =
					Constants.VBUTTONTEXT;
				((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_VDEVBUT]).Value =
					Constants.VDEVBUTTONTEXT;
				((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_TWTDEVBUT]).Value =
					Constants.TWTDEVBUTTONTEXT;
			}
		}

		private void exitToolStripMenuItem_Click
			(object sender, System.EventArgs e)
		{
			// Close raises FormClosing, so this path and the EXIT button both pass through the
			// save prompt in FormMain_FormClosing.
			Close();
		}

		/// <summary>
		/// Shared save prompt for Open, New and closing. Callers read se.SavedFile afterwards: true
		/// means the project may be discarded (saved now, saved before, or the user chose No), and
		/// false means keep it (dialog cancelled or save failed).
		/// </summary>
		private void savefileDustinDialog()
		{
			if(se.SavedFile)
			{
				return;
			}
			else
			{
				DialogResult dr = MessageBox.Show(this, "File not Saved, do you want to Save?",
					"Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				switch(dr)
				{
					case DialogResult.Yes:
						// A project that was never saved needs a file name, so the dialog here
						// plays the part of Save As.
						if (se.NewFile)
						{	// get the se filename(and therfore the project name)
							SaveFileDialog sfd1 = new SaveFileDialog();
							sfd1.Filter =
								"Windows dustin files (.duw)|*.duw|"+
								"Linux dustin files (*.dus)|*.dus";
							sfd1.FilterIndex = 1;
							DialogResult dr1=sfd1.ShowDialog();
							DusFile df = new DusFile();
							// Cancelling leaves SavedFile false, which makes the caller keep the
							// current project.
							if (dr1 != DialogResult.Cancel)
							{	// update and save se to the dus file
								se = lpDt.updateSimulationEntity(se);
								se.ErrorMessage = df.saveDusfile(se, sfd1.FileName);
								if (se.ErrorMessage != null)
								{
									MessageBox.Show(this, se.ErrorMessage, "Error Occurred", MessageBoxButtons.OK, MessageBoxIcon.Stop);
									return;
								}
								se.SavedFile = true;
								se.DusFilename = sfd1.FileName;
							}
						}
						else
						{	// do not bring up dialog - just silently save to the already named se
							// update and save extra inputs to the dus file
							se = lpDt.updateSimulationEntity(se);
							DusFile df = new DusFile();
							se.ErrorMessage = df.saveDusfile(se, se.DusFilename);
							if (se.ErrorMessage != null)
							{
								MessageBox.Show(this, se.ErrorMessage, "Error Occurred", MessageBoxButtons.OK, MessageBoxIcon.Stop);
								return;
							}
							se.SavedFile = true;
						}
						break;
					case DialogResult.No:
						// Choosing No marks the project as saved only so callers may go on and
						// discard it; nothing is written.
						se.SavedFile = true;
						break;
					default:
						break;
				}
			}
		}

		private void nrLayerstextBox1_Validating (object sender,
			CancelEventArgs e)
		{
		}

		/// <summary>
		/// Any way of closing the window runs the save prompt; a cancelled or failed save cancels
		/// the close.
		/// </summary>
		private void FormMain_FormClosing(object sender,
			FormClosingEventArgs e)
		{
			savefileDustinDialog();
			// A failed or cancelled save keeps the window open.
			if (!se.SavedFile) e.Cancel = true;
		}

		/// <summary>
		/// Picks the common joined TWT file; setting the text box also fires
		/// twtFiletextBox_TextChanged, which writes the same path into se.
		/// </summary>
		private void selectTWTbutton_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog ofd1 = new OpenFileDialog();
			ofd1.Filter = "TWT file (.twt)|*.twt|All files (*.*)|*.*";
			ofd1.FilterIndex = 1;
			DialogResult dr1=ofd1.ShowDialog();
			if (dr1 != DialogResult.Cancel)
			{
				se.InputFileTWT = ofd1.FileName;
				se.SavedFile = false;
				this.twtFiletextBox.Text = ofd1.FileName;
			}
		}

		private void simulOptionBox_SelectedIndexChanged
			(object sender, System.EventArgs e)
		{
			// Options 1 and 2 are the single-point runs and 3 to 5 the multi-point runs in
			// runButton_Click.
			se.SimulOption = this.simulOptionBox.SelectedIndex + 1;
		}

		/// <summary>
		/// Per-cell checks before a grid edit is accepted; setting e.Cancel keeps the user in the
		/// cell. The row's error text is cleared first, so a corrected cell also clears an earlier
		/// message.
		/// </summary>
		private void lpDgv_CellValidating(object sender,
			DataGridViewCellValidatingEventArgs e)
		{
			// validate based on column index or column name
			lpDgv.Rows[e.RowIndex].ErrorText = "";

			// don't try and validate if this is the newrow place
			if(lpDgv.Rows[e.RowIndex].IsNewRow)
			{
				return;
			}

			// check the σ, K and V numeric columns (7, 9)
			if (e.ColumnIndex==7 || e.ColumnIndex==9)
			{
				// Parsed with the current culture. Negative and non-numeric values are rejected,
				// while zero is allowed.
				double val;
				// check that they are positive numbers
				if (!Double.TryParse(e.FormattedValue.ToString(),
					out val)
					|| val<0)
				{
					e.Cancel = true;
					MessageBox.Show("Parameter must be numeric"
						+ e.ColumnIndex.ToString());
					lpDgv.Rows[e.RowIndex].ErrorText =
						"the value must be a number";
				}
			}

			// check TWTdev and VVNdev grids for free format (10, 12)
			if (e.ColumnIndex==10 || e.ColumnIndex ==12)
			{
				int val;
				// check that they are positive numbers
				if (!Int32.TryParse(e.FormattedValue.ToString(),
					out val)
					|| val<0)
				{
					e.Cancel = true;
					MessageBox.Show("Parameter must be integer"
						+ e.ColumnIndex.ToString());
					lpDgv.Rows[e.RowIndex].ErrorText =
						"the value must be a integer";
				}
			}

			// check VTypes 2-6
			if (e.ColumnIndex==2)
			{
				// The placeholder text means no type was chosen yet and is never accepted. Any
				// other text is stored as its alVtypes index; for example, choosing alVtypes[3]
				// sets that layer's V0vintOption to 3.
				if (e.FormattedValue.ToString().Equals(Constants.VEL_SELECT))
				{
					e.Cancel = true;
					MessageBox.Show("Please Select Velocity type");
				}
				else
				{	// set the V0vintOption to the list option
					for (int i=0; i< this.alVtypes.Count; i++)
					{
						if (alVtypes[i].Equals(e.FormattedValue.ToString()))
						{
							((LayerparamsEntity)(se.AlLayerParams[e.RowIndex])).V0vintOption = i;
						}
					}
				}
			}

			// check whether Users should press join files because grids
			// or velocity has been updated
			if (e.ColumnIndex==6 || e.ColumnIndex ==8
				|| e.ColumnIndex==11 || e.ColumnIndex ==13)
			{
				// An edited grid file cell invalidates the joined files, so Run and Get nearest
				// point ask for Join Grids again.
				se.GridsJoined = false;
			}
		}

		/// <summary>
		/// Fires each time a cell is left after validation, so even leaving a cell without a change
		/// marks the project unsaved. The edit is committed before the table is copied into se so
		/// the new value is included.
		/// </summary>
		private void lpDgv_CellValidated(object sender,
			DataGridViewCellEventArgs e)
		{
			se.SavedFile = false;
			BoundGridColumns.CommitEditedCell(lpDgv, e);
			se = lpDt.updateSimulationEntity(se);
		}

		/// <summary>
		/// Sets which velocity cells of a row can be edited for the chosen V type. RowIndex -1 is
		/// the header row and is skipped. The placeholder type matches no branch and leaves the
		/// cells as they were.
		/// </summary>
		private void lpDgv_CellValueChanged(object sender,
			DataGridViewCellEventArgs e)
		{

			// if a VType Cell, make corresponding σV cell blank and readonly,
			// K cell blank and readonly
			// and if Grid Vtype, make σV cell blank and editable,
			// V00 available readonly
			if (e.RowIndex>-1)
			{
				if (e.ColumnIndex==2)	// vtype dropdownlist
				{
					DataGridViewComboBoxCell vtypeCell =
						(DataGridViewComboBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_VSELCOMBO];
					// For a constant interval velocity, only V stays editable, K is forced to "0"
					// and the V grid button is disabled.
					if (Constants.VEL_VINT
						.Equals(vtypeCell.Value.ToString()))
					{	// σV cell blank and readonly, V00 and K cells readonly,
						// VintValue cell readonly, Vint enabled

						((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_VFILE]).Value = "";
						((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_VFILE]).ReadOnly = true;
						((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_K]).Value = "0";
						((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_K]).ReadOnly = true;
						((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_V]).ReadOnly = false;
						((DataGridViewDisableButtonCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_VBUT]).Enabled = false;

						// Invalidate repaints the grid so the disabled-button look and the
						// read-only changes show at once.
						lpDgv.Invalidate();
					}
					else if (Constants.VEL_VINT_GRID
						.Equals(vtypeCell.Value.ToString()))
					{	// σV cell editable,
						// V00 and K cells readonly and blank,
						// VintValue cell readonly and blank,
						// VintGrid cell enabled
						((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_VFILE]).ReadOnly = false;
						((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_K]).Value = "0";
						((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_K]).ReadOnly = true;
						((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_V]).Value = "0";
						((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_V]).ReadOnly = true;
						((DataGridViewDisableButtonCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_VBUT]).Enabled = true;
						lpDgv.Invalidate();
					}
					else if (Constants.VEL_V0K
						.Equals(vtypeCell.Value.ToString()))
					{	// σV cell blank and readonly, V00 and K cells editable,
						// VintValue cell readonly and blank,
						((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_VFILE]).Value = "";
						((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_VFILE]).ReadOnly = true;
						((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_K]).ReadOnly = false;
						((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_V]).ReadOnly = false;
						((DataGridViewDisableButtonCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_VBUT]).Enabled = false;
						lpDgv.Invalidate();
					}
					else if (Constants.VEL_V0_GRID_K
						.Equals(vtypeCell.Value.ToString()))
					{	// σV cell editable, V00 cell editable,
						// K cell readonly and blank,
						// VintValue cell readonly and blank,
						// GridVint enabled
						((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_VFILE]).ReadOnly = false;
						((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_K]).ReadOnly = false;
						((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_V]).Value = "0";
						((DataGridViewTextBoxCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_V]).ReadOnly = true;
						((DataGridViewDisableButtonCell)lpDgv.Rows[e.RowIndex].Cells[Constants.CELL_COL_VBUT]).Enabled = true;
						lpDgv.Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// A combo edit is committed as soon as it becomes dirty, so CellValueChanged and the cell
		/// locking above happen when an item is picked rather than when the cell is left.
		/// </summary>
		private void lpDgv_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			// if the current cell is dirty(has been edited) and is the
			// VTypes combobox column then CommitEdit which adds the
			// CellValueChanged event
			if (lpDgv.IsCurrentCellDirty && lpDgv.CurrentCell.ColumnIndex == 2)
			{
				lpDgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
			}
		}

		/// <summary>
		/// Inserts a layer at the selected row, pushing that row and the ones below it down; 10
		/// layers is the upper limit, matching the ten map layer entries. After the table changes
		/// and is copied into se, every row's V0vintOption is read again from its combo text,
		/// because the rows have shifted. For example, with 3 layers and row 1 selected, the old
		/// rows 1 and 2 become 2 and 3 and keep their types, while the new row 1 gets index 0.
		/// </summary>
		private void addLayerAboveButton_Click(object sender, System.EventArgs e)
		{
			// add before current selected layer cell or at end
			if (this.lpDt.Rows.Count==10)
			{
				MessageBox.Show("Nr.Layers can't be > 10");
			}
			else
			{
				int rowNr = lpDgv.SelectedCells[0].RowIndex;
				BoundGridColumns.KeepInsertedCellsWithRows(lpDgv, rowNr, () => this.lpDt.insertRow(rowNr));
				lpDgv.Rows[rowNr].Height = 20;
				((DataGridViewComboBoxCell)lpDgv.Rows[rowNr].Cells[Constants.CELL_COL_VSELCOMBO]).Value =
					this.alVtypes[0];	// Constants.VEL_SELECT
				((DataGridViewButtonCell)lpDgv.Rows[rowNr].Cells[Constants.CELL_COL_TWTBUT]).Value =
					Constants.TWTBUTTONTEXT;
				((DataGridViewButtonCell)lpDgv.Rows[rowNr].Cells[Constants.CELL_COL_VBUT]).Value =
					Constants.VBUTTONTEXT;
				((DataGridViewButtonCell)lpDgv.Rows[rowNr].Cells[Constants.CELL_COL_VDEVBUT]).Value =
					Constants.VDEVBUTTONTEXT;
				((DataGridViewButtonCell)lpDgv.Rows[rowNr].Cells[Constants.CELL_COL_TWTDEVBUT]).Value =
					Constants.TWTDEVBUTTONTEXT;
				se.NrLayers += 1;
				this.nrLayersTextBox.Text = Convert.ToString(se.NrLayers);
				se.SavedFile = false;
				// The copy into se runs after NrLayers is raised so se.AlLayerParams has an entry
				// for the new row before the loop below indexes it.
				se = lpDt.updateSimulationEntity(se);

				// set up the VOptionTypes as per the combo texts
				for (int j=0; j < this.lpDgv.RowCount; j++)
				{
					for (int i=0; i< this.alVtypes.Count; i++)
					{
						if (alVtypes[i].Equals
							(lpDgv.Rows[j].Cells[Constants.CELL_COL_VSELCOMBO].FormattedValue))
						{
							((LayerparamsEntity)
								(se.AlLayerParams[j]))
								.V0vintOption = i;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same as adding above but inserts after the selected row. For example, with 4 rows and
		/// the last row (index 3) selected, rowNr is 4 and the layer is appended at the end.
		/// </summary>
		private void addLayerBelowButton_Click(object sender,
			System.EventArgs e)
		{
			// add after current selected layer cell

			if (this.lpDt.Rows.Count==10)
			{
				MessageBox.Show("Nr.Layers can't be > 10");
			}
			else
			{
				int rowNr = lpDgv.SelectedCells[0].RowIndex + 1;
				BoundGridColumns.KeepInsertedCellsWithRows(lpDgv, rowNr, () => this.lpDt.insertRow(rowNr));
				lpDgv.Rows[rowNr].Height = 20;
				((DataGridViewComboBoxCell)lpDgv.Rows[rowNr].Cells[Constants.CELL_COL_VSELCOMBO]).Value =
					this.alVtypes[0];	// Constants.VEL_SELECT
				((DataGridViewButtonCell)lpDgv.Rows[rowNr].Cells[Constants.CELL_COL_TWTBUT]).Value =
					Constants.TWTBUTTONTEXT;
				((DataGridViewButtonCell)lpDgv.Rows[rowNr].Cells[Constants.CELL_COL_VBUT]).Value =
					Constants.VBUTTONTEXT;
				((DataGridViewButtonCell)lpDgv.Rows[rowNr].Cells[Constants.CELL_COL_VDEVBUT]).Value =
					Constants.VDEVBUTTONTEXT;
				((DataGridViewButtonCell)lpDgv.Rows[rowNr].Cells[Constants.CELL_COL_TWTDEVBUT]).Value =
					Constants.TWTDEVBUTTONTEXT;
				se.NrLayers += 1;
				this.nrLayersTextBox.Text = Convert.ToString(se.NrLayers);
				se.SavedFile = false;
				se = lpDt.updateSimulationEntity(se);

				// set up the VOptionTypes as per the combo texts
				for (int j=0; j < this.lpDgv.RowCount; j++)
				{
					for (int i=0; i< this.alVtypes.Count; i++)
					{
						if (alVtypes[i].Equals
							(lpDgv.Rows[j].Cells[Constants.CELL_COL_VSELCOMBO].FormattedValue))
						{
							((LayerparamsEntity)
								(se.AlLayerParams[j]))
								.V0vintOption = i;
						}
					}
				}
			}
		}

		/// <summary>
		/// Removes the selected layer, keeping at least 2. Afterwards the layer numbers in table
		/// column 0 are rewritten as 1..n and the V types are read again from the combo texts. For
		/// example, deleting row 1 of 4 leaves layers numbered 1, 2, 3.
		/// </summary>
		private void deleteLayerButton_Click(object sender, System.EventArgs e)
		{
			// delete selected layer cell
			if (this.lpDt.Rows.Count==2)
			{
				MessageBox.Show("Nr.Layers can't be < 2");
			}
			else
			{
				int rowNr = lpDgv.SelectedCells[0].RowIndex;
				BoundGridColumns.KeepInsertedCellsWithRows(lpDgv, rowNr, () => this.lpDt.Rows.RemoveAt(rowNr));
				se.NrLayers -= 1;
				this.nrLayersTextBox.Text = Convert.ToString(se.NrLayers);
				se.SavedFile = false;
				se = lpDt.updateSimulationEntity(se);
				// update the layer numbers
				for (int i=0; i<this.lpDt.Rows.Count; i++)
				{
					this.lpDt.Rows[i][0] = i+1;
				}
				// set up the VOptionTypes as per the combo texts
				for (int j=0; j < this.lpDgv.RowCount; j++)
				{
					for (int i=0; i< this.alVtypes.Count; i++)
					{
						if (alVtypes[i].Equals
							(lpDgv.Rows[j].Cells[Constants.CELL_COL_VSELCOMBO].FormattedValue))
						{
							((LayerparamsEntity)
								(se.AlLayerParams[j]))
								.V0vintOption = i;
						}
					}
				}
			}
		}

		/// <summary>
		/// Clicks on the four file button columns (0, 1, 3 and 4 after the inserted columns were
		/// moved first) open a file dialog; the combo column 2 is not handled here.
		/// </summary>
		private void lpDgv_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.ColumnIndex==0 || e.ColumnIndex==1
				|| e.ColumnIndex==3 || e.ColumnIndex==4)
			{
				OpenFileDialog ofd1 = new OpenFileDialog();
				// datatable column that receives the file name
				int cnamesfile = 0;
				// filter and file name column based on button
				switch (e.ColumnIndex)
				{
					case 0:
						ofd1.Filter = "Grid TWT files (.twt)|*.twt|" +
							"All files (.*)|*.*";
						// Each button writes into a different table column: TWT into 1, σTWT into
						// 3, V into 6 and σV into 8, matching the header texts set in setuplpDgv.
						cnamesfile=1;	// column 1 is Grid TWT
						break;
					case 1:
						ofd1.Filter = "Grid TWTdev files (.twtdev)|*.twtdev|" +
							"All files (.*)|*.*";
						cnamesfile=3;	// column 3 is Grid σTWT
						break;
					case 3:
						ofd1.Filter = "Grid VVN files (.vvn)|*.vvn|" +
							"All files (.*)|*.*";
						cnamesfile=6;	// column 6 is Grid V
						break;
					case 4:
						ofd1.Filter = "Grid VVNdev files (.vvndev)|*.vvndev|" +
							"All files (.*)|*.*";
						cnamesfile=8;	// column 8 is Grid σV
						break;
				}
				DialogResult dr1=ofd1.ShowDialog();
				if (dr1 != DialogResult.Cancel)
				{
					// The path goes into the table and is then copied into se. The joined files no
					// longer match it, so GridsJoined is cleared.
					this.lpDt.Rows[e.RowIndex][cnamesfile] = ofd1.FileName;
					se.SavedFile = false;
					se.GridsJoined = false;
					se = lpDt.updateSimulationEntity(se);
					lpDgv.Refresh();
				}
			}
		}

		/// <summary>
		/// Needs joined grids first. All run files are named from the result folder and project
		/// name; for example, project P gives &lt;folder&gt;\P_TZE.INP and &lt;folder&gt;\P_RUN.BAT
		/// for multi-point runs, and P_TZE_SINGLE.INP and P_RUN_SINGLE.BAT for a single point.
		/// </summary>
		private void runButton_Click(object sender, System.EventArgs e)
		{
			if (!se.GridsJoined)
			{
				MessageBox.Show("First Join Grids");
				return;
			}

			//set up the command files for the multi simulation
			const string cmdFilename = @"Dust.exe";
			string multiInpFilename =
				se.ResultFolderpath + "\\" + se.ProjectName + "_TZE.INP";
			string singleInpFilename = se.ResultFolderpath + "\\" +
				se.ProjectName + "_TZE_SINGLE.INP";
			string multiRunFilename = se.ResultFolderpath + "\\" +
				se.ProjectName + "_RUN.BAT";
			// batch_Rundust reads this path on its thread, so it is stored before the thread
			// starts.
			se.RunDustFile = multiRunFilename;
			string singleRunFilename = se.ResultFolderpath + "\\"
				+ se.ProjectName + "_RUN_SINGLE.BAT";
			// Options 3, 4 and 5 write the multi-point input and batch file and start the batch
			// without waiting for it; only option 5 shows the long-run notice.
			if (se.SimulOption == 4 || se.SimulOption==3 || se.SimulOption==5)
			{
				InpFile inp = new InpFile();
				// saveInpfile takes se by reference and may change it, and an error comes back as
				// a message string.
				se.ErrorMessage =
					inp.saveInpfile(ref se, multiInpFilename);
				if (se.ErrorMessage != null)
				{
					MessageBox.Show(this, se.ErrorMessage,
						"**Error**", MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					return;
				}
				RunDustFile rdf = new RunDustFile();
				se.ErrorMessage =
					rdf.saveRunDustFile(se, cmdFilename,
					multiInpFilename, multiRunFilename);
				if (se.ErrorMessage != null)
				{
					MessageBox.Show(this, se.ErrorMessage,
						"**Error**", MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					return;
				}
				// The thread only launches the batch through cmd and ends, so the form stays
				// usable while the run goes on outside it.
				Thread t = new Thread(batch_Rundust);
				t.IsBackground = true;
				t.Start();
				if (se.SimulOption == 5)
				{
					MessageBox.Show
						("The Simulation has been submitted in Batch\r\n" +
						"and will run typically 1.25 hours\r\n" +
						"for 5 layers and 200000 points\r\n" +
						"You may exit Dustin but do not switch of your PC");
				}
			}
			else if (se.SimulOption==1 || se.SimulOption==2)
			{
				// A single-point run needs a point picked with Get nearest point after the latest
				// join, because enableButtons clears SingleSelected after each join.
				if (!se.SingleSelected)
				{
					MessageBox.Show("First Select single point");
					return;
				}
				InpFile inp = new InpFile();
				se.ErrorMessage =
					inp.saveInpfile(ref se, singleInpFilename);
				if (se.ErrorMessage != null)
				{
					MessageBox.Show(this, se.ErrorMessage,
						"**Error**", MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					return;
				}
				RunDustFile rdf = new RunDustFile();
				se.ErrorMessage =
					rdf.saveRunDustFile(se, cmdFilename,
						singleInpFilename, singleRunFilename);
				if (se.ErrorMessage != null)
				{
					MessageBox.Show(this, se.ErrorMessage,
						"**Error**", MessageBoxButtons.OK,
						MessageBoxIcon.Error);
					return;
				}
				se.CommandResponse = "";
				cmd.Command = singleRunFilename;
				cmd.Exited += cmd_Exited;
				// CommandDone false opens the window in which cmd_Exited may act, and a failed
				// start closes it again at once.
				se.CommandDone = false;
				bool isRunning = cmd.Start();
				
				if (!isRunning)
				{
				    MessageBox.Show("Could not start Dust\nContact Support");
					se.CommandDone = true;
				}
					
			}
			else
			{
				MessageBox.Show("Invalid Simulation option");
				return;
			}
		}
		
		
		/// <summary>
		/// Handles the end of a single run, possibly on a thread other than the UI thread. Exit
		/// code 0 opens the results form; any other code reports failure. Both branches need
		/// CommandDone to be false and set it to true, so each run's exit is handled only once.
		/// </summary>
		void cmd_Exited(object sender, EventArgs e)
		{
			if (cmd.ExitCode == 0 && !se.CommandDone)
			{
				cmd.Close();
				se.CommandDone = true;
				if (this.InvokeRequired)  // execute a delegate
                {
                	call_sireCallback del1 = new call_sireCallback(call_sire);
                	this.Invoke(del1);
                }
                else // no need to have a delegate
                {
                    	 // this must be in a delegate because a lenghty run may finish while being
                    	 // painted, causing a GDI exception
                    	 call_sire();
                }
            }
			else if (!se.CommandDone)
			{
				MessageBox.Show("Single Dust run failed\r\nyour input maybe in error");
				cmd.Close();
				se.CommandDone = true;
			}
		}

		/// <summary>
		/// Opens the results window without blocking, passing se and the velocity type list so the
		/// window can show the same type names.
		/// </summary>
		private void call_sire()
		{
			FormSingleresults sirePopup = new FormSingleresults(se, alVtypes);
			sirePopup.Show();
			se.CommandDone = true;
		}

		/// <summary>
		/// Quoting the batch path keeps result folders that contain spaces working under cmd /c.
		/// </summary>
		void batch_Rundust()
		{
			Process.Start("cmd", "/c \"" + se.RunDustFile + "\"");
		}

		/// <summary>
		/// Sets the folder used for every joined, input, batch and map file; a cancelled dialog
		/// keeps the old folder.
		/// </summary>
		private void resultFolderButton_Click(object sender, EventArgs e)
			{

				FolderBrowserDialog fbd = new FolderBrowserDialog();
				DialogResult dr = fbd.ShowDialog();
				if (dr != DialogResult.Cancel)
				{
					this.resultFolderTextBox.Text = fbd.SelectedPath;
					se.ResultFolderpath = fbd.SelectedPath;
				}
			}

		/// <summary>
		/// Runs on every repaint of the Simulation tab and rewrites each row's combo from se's
		/// V0vintOption and the button captions. This keeps se as the source the combo shows, and
		/// it needs se.AlLayerParams to hold at least one entry per grid row.
		/// </summary>
		private void tabPage2_Paint(object sender, PaintEventArgs e)
		{
			// set up the V options from the dus file
			for (int i=0; i < this.lpDgv.Rows.Count; i++)
			{
				((DataGridViewComboBoxCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_VSELCOMBO]).Value =
					this.alVtypes[((LayerparamsEntity)(se.AlLayerParams[i])).V0vintOption];
				((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_TWTBUT]).Value =
					Constants.TWTBUTTONTEXT;
				((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_VBUT]).Value =
					Constants.VBUTTONTEXT;
				((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_VDEVBUT]).Value =
					Constants.VDEVBUTTONTEXT;
				((DataGridViewButtonCell)lpDgv.Rows[i].Cells[Constants.CELL_COL_TWTDEVBUT]).Value =
					Constants.TWTDEVBUTTONTEXT;
			}
		}

		/// <summary>
		/// Writes the joined grid files in four steps, common or per-layer TWT, σTWT, V0 and σV,
		/// with the controls locked meanwhile. Only a pass in which all four steps succeed sets
		/// GridsJoined; any error shows the message and unlocks the controls.
		/// </summary>
		private void joinGridsButton_Click(object sender, System.EventArgs e)
		{
			if (se.ResultFolderpath.Length==0)
			{
				MessageBox.Show("First specify Result Folder in General tab");
				return;
			}
			// define
			XYPointFile xypfile = new XYPointFile();

			Cursor.Current = Cursors.WaitCursor;

			// disable buttons during join
			this.addLayerAboveButton.Enabled = false;
			this.addLayerBelowButton.Enabled = false;
			this.deleteLayerButton.Enabled = false;
			this.runButton.Enabled = false;
			this.saveButton.Enabled = false;
			this.exitButton.Enabled = false;
			this.joinGridsButton.Enabled = false;
			this.selectTWTbutton.Enabled = false;
			this.resultFolderButton.Enabled = false;
			this.toolStripMenuItem1.Enabled = false;
			this.outputToolStripMenuItem.Enabled = false;
			this.pointSelButton.Enabled = false;
			this.lpDgv.Enabled = false;

			// get the number of files to join
			int fileCount = 0;
			try
			{
				if (!se.InputFileTWT.Equals(""))
				{
					fileCount++;
				}

			}
			catch (InvalidCastException)
			{
				se.InputFileTWT = "";
			}
			try
			{
				if (!se.InputFileTWT.Equals(""))
				{
					fileCount++;
				}
			}
			catch (InvalidCastException)
			{
				se.InputFileTWT = "";
			}

			for (int i=0; i < se.NrLayers; i++)
			{
				try
				{
					if (se.InputFileTWT.Equals("")
						&& !((string)se.AlInputFileTWT[i]).Equals(""))
					{
						fileCount++;
					}
				}
				catch (InvalidCastException)
				{
					// An entry that is not a string fails the cast and is replaced by an empty
					// string, so the join steps then see that layer as having no file.
					se.AlInputFileTWT[i] = "";
				}
				try
				{
					if (!((string)se.AlInputFileTWTdev[i]).Equals(""))
					{
						fileCount++;
					}
				}
				catch (InvalidCastException)
				{
					se.AlInputFileTWTdev[i] = "";
				}
				try
				{
					if (!((string)se.AlInputFileV0[i]).Equals(""))
					{
						fileCount++;
					}
				}
				catch (InvalidCastException)
				{
					se.AlInputFileV0[i] = "";
				}
				try
				{
					if (!((string)se.AlInputFileVVNdev[i]).Equals(""))
					{
						fileCount++;
					}
				}
				catch (InvalidCastException)
				{
					se.AlInputFileVVNdev[i] = "";
				}
			}
			this.pBar1.Enabled = true;
			this.pBar1.Minimum = 0;
			this.pBar1.Maximum = fileCount;
			this.pBar1.Value = 0;
			this.pBar1.Visible = true;
			this.pBar1.Show();

			// Starts the count at 1; after each step the value in se.NrJoinedGrids is copied into
			// the progress bar.
			se.NrJoinedGrids=1;
			se.ErrorMessage = null;
			// 	Join twt input, twtdev input, 3 V0 inputs
			se=xypfile.writeJoinedTWTFile (se);
			if (se.ErrorMessage != null)
			{
				MessageBox.Show(se.ErrorMessage);
				enableButtons();
				return;
			}
			pBar1.Value = se.NrJoinedGrids;
			double factorTWTdevms = 1.0;
			if (se.GridTWTdevinseconds)
			{
				// convert to ms
				factorTWTdevms = 1000.0;
			}
			// σTWT grids are multiplied by factorTWTdevms, which is 1000 when the σTWT-in-seconds
			// box is checked and 1 otherwise.
			se=xypfile.writeJoinedArraylistFile (se, se.AlInputFileTWTdev,
				10, factorTWTdevms);
			if (se.ErrorMessage != null)
			{
				MessageBox.Show(se.ErrorMessage);
				se.ErrorMessage = "";
				pBar1.Visible = false;
				enableButtons();
				return;
			}
			pBar1.Value = se.NrJoinedGrids;
			se=xypfile.writeJoinedArraylistFile (se, se.AlInputFileV0,
				20, 1.0);
			if (se.ErrorMessage != null)
			{
				MessageBox.Show(se.ErrorMessage);
				se.ErrorMessage = "";
				pBar1.Visible = false;
				enableButtons();
				return;
			}
			pBar1.Value = se.NrJoinedGrids;
			se=xypfile.writeJoinedArraylistFile (se, se.AlInputFileVVNdev,
				30, 1.0);
			if (se.ErrorMessage != null)
			{
				MessageBox.Show(se.ErrorMessage);
				se.ErrorMessage = "";
				pBar1.Visible = false;
				enableButtons();
				return;
			}
			pBar1.Value = se.NrJoinedGrids;

			se.GridsJoined = true;
			pBar1.Visible = false;

			Cursor.Current = Cursors.Default;
			enableButtons();
		}

		/// <summary>
		/// Restores the cursor and controls after a join, whether it failed or succeeded. It also
		/// clears the single-point selection, because the picked point came from the previous
		/// joined files.
		/// </summary>
		private void enableButtons()
		{
			Cursor.Current = Cursors.Default;

			// enable buttons after join
			this.addLayerAboveButton.Enabled = true;
			this.addLayerBelowButton.Enabled = true;
			this.deleteLayerButton.Enabled = true;
			this.runButton.Enabled = true;
			this.saveButton.Enabled = true;
			this.exitButton.Enabled = true;
			this.joinGridsButton.Enabled = true;
			this.selectTWTbutton.Enabled = true;
			this.resultFolderButton.Enabled = true;
			this.wellLayerFileButton.Enabled = true;
			this.toolStripMenuItem1.Enabled = true;
			this.outputToolStripMenuItem.Enabled = true;
			this.pointSelButton.Enabled = true;
			se.SingleSelected = false;
			this.xTextBox.Text = "";
			this.yTextBox.Text = "";
			this.lpDgv.Enabled = true;
		}

		/// <summary>
		/// Finds the joined-grid point nearest se.SingleSearch, which the X and Y validators fill.
		/// The found coordinates are shown divided by 10.0, so a stored X of 1234567 is shown as
		/// 123456.7.
		/// </summary>
		private void pointSelButton_Click(object sender, System.EventArgs e)
		{
			// XYPointFile and string to store results of grid joining
			XYPointFile xypfile = new XYPointFile();

			if (!se.GridsJoined)
			{
				MessageBox.Show("First Join Grids");
				return;
			}
			Cursor.Current = Cursors.WaitCursor;

			se=xypfile.writeSingleJoinedFile (se);
			if (se.ErrorMessage != null)
			{
				MessageBox.Show(se.ErrorMessage);
				return;
			}
			this.xTextBox.Text = (se.SingleFound.X / 10.0).ToString();
			this.yTextBox.Text = (se.SingleFound.Y / 10.0).ToString();
			se.SingleSelected = true;

			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Parsed with the current culture; only a value that parses is stored in
		/// se.SingleSearch.X, and a bad value keeps the focus in the box.
		/// </summary>
		private void xSelTextBox_Validating
			(object sender, CancelEventArgs e)
		{
			double val;
			if (!Double.TryParse(xSelTextBox.Text,
				out val))
			{
				e.Cancel = true;
				MessageBox.Show("X must be Numeric");
				return;
			}
			se.SingleSearch.X = val;
		}

		private void ySelTextBox_Validating
			(object sender, CancelEventArgs e)
		{
			double val;
			if (!Double.TryParse(ySelTextBox.Text,
				out val))
			{
				e.Cancel = true;
				MessageBox.Show("Y must be Numeric");
				return;
			}
			se.SingleSearch.Y = val;
		}

		private void gridTWTdevBox_CheckedChanged
			(object sender, System.EventArgs e)
		{
			se.GridTWTdevinseconds = gridTWTdevBox.Checked;
		}

		/// <summary>
		/// Opens the multi-run report named in se.RepFile in Notepad.
		/// </summary>
		private void rEPFileToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			CommandLineProcess cmd = new CommandLineProcess();
			cmd.Command = "notepad";
			cmd.Arguments = se.RepFile;
			bool isRunning = cmd.Start();
			if (!isRunning)
			{
				MessageBox.Show("Could not open Report file " + se.RepFile
					+ " \nContact Support");
			}
		}

		/// <summary>
		/// Opens the single-run report named in se.SingleRepFile in Notepad.
		/// </summary>
		private void singleREPFileToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			CommandLineProcess cmd = new CommandLineProcess();
			cmd.Command = "notepad";
			cmd.Arguments = se.SingleRepFile;

			bool isRunning = cmd.Start();
			if (!isRunning)
			{
				MessageBox.Show("Could not open Single Simulation Report file "
					+ se.SingleRepFile + " \nContact Support");
			}
		}

		private void saveButton_Click(object sender, System.EventArgs e)
		{
			this.saveToolStripMenuItem_Click(sender, e);
		}

		/// <summary>
		/// Goes through Close, so the save prompt in FormMain_FormClosing still applies.
		/// </summary>
		private void exitButton_Click(object sender, System.EventArgs e)
		{
			this.exitToolStripMenuItem_Click(sender, e);
		}

		private void gridsCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// 2 marks the layer grids as unequal and 1 as equal, the same values Open and New
			// reset to.
			se.GridsCondOption = gridsCheckBox.Checked ? 2 : 1;
		}

		/// <summary>
		/// Double-clicking a grid file cell (columns 6, 8, 11 and 13, which are table columns 1, 3,
		/// 6 and 8 shifted by the five inserted columns) opens that path in Notepad.
		/// </summary>
		private void lpDgv_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			// if a grid cell then open in notepad
			if (e.ColumnIndex==6 || e.ColumnIndex ==8
				|| e.ColumnIndex==11 || e.ColumnIndex ==13)
			{
				CommandLineProcess cmd = new CommandLineProcess();
				cmd.Command = "notepad.exe";
				cmd.Arguments = (string)this.lpDgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;

				bool isRunning = cmd.Start();
				if (!isRunning)
				{
					MessageBox.Show("Could not open file "
						+ cmd.Arguments + " \nContact Support");
				}
			}
		}

		private void twtFiletextBox_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			CommandLineProcess cmd = new CommandLineProcess();
			cmd.Command = "C:\\Program Files\\Windows NT\\Accessories\\wordpad.exe";
			cmd.Arguments = this.twtFiletextBox.Text.ToString();
			bool isRunning = cmd.Start();
			if (!isRunning)
			{
				MessageBox.Show("Could not open file "
					+ this.twtFiletextBox.Text.ToString() + " \nContact Support");
			}
		}

		/// <summary>
		/// Builds and shows a map of one layer. It checks the layer and map type, picks the input
		/// grid file, reads its grid geometry, optionally gets σZ scaling from kriging at well
		/// points, writes &lt;folder&gt;\&lt;project&gt;_MAP.asc, and opens FormMap.
		/// </summary>
		private void showMapButton_Click(object sender, EventArgs e)
		{
			se.ErrorMessage = null;
			se.AvzFile = se.ResultFolderpath + "\\" + se.ProjectName + ".AVZ";
			se.SdzFile = se.ResultFolderpath + "\\" + se.ProjectName + ".SDZ";
			se.MapFile = se.ResultFolderpath + "\\" + se.ProjectName + "_MAP.asc";
			XYPointFile xypfile = new XYPointFile();
			string mapInput="";
			string mapTypeText="";
			// check the layer number
			if (se.MapLayernr<1 || se.MapLayernr>se.NrLayers)
			{
				MessageBox.Show("Layernr for Map invalid");
				return;
			}
			// depending on the map type get the filename for the map layer data
			if (se.MapType<1)
			{
				MessageBox.Show("Defime Maptype first");
				return;
			}

			switch(se.MapType)
			{
				// TWT (common)
				case Constants.MAP_TWT:
					// A TWT map prefers the common joined TWT file and falls back to the layer's
					// own TWT grid. σTWT, V and σV maps always use the per-layer files, and Z and
					// σZ maps use the project's .AVZ and .SDZ result files.
					if(File.Exists(se.InputFileTWT))
					{
						mapInput = se.InputFileTWT;
					}
					else
					{
						mapInput = (string)se.AlInputFileTWT[se.MapLayernr-1];
					}
					mapTypeText = "TWT";
					break;
				// σTWT (twtdev)
				case Constants.MAP_TWTDEV:
					mapInput = (string)se.AlInputFileTWTdev[se.MapLayernr-1];
					mapTypeText = "TWTDEV";
					break;
				// V0
				case Constants.MAP_V:
					mapInput = (string)se.AlInputFileV0[se.MapLayernr-1];
					mapTypeText = "V";
					break;
				// σV
				case Constants.MAP_VDEV:
					mapInput = (string)se.AlInputFileVVNdev[se.MapLayernr-1];
					mapTypeText = "VDEV";
					break;
				// Z
				case Constants.MAP_Z:
					mapInput = se.AvzFile;
					mapTypeText = "Z";
					break;
				// σZ
				case Constants.MAP_ZDEV:
					mapInput = se.SdzFile;
					mapTypeText = "ZDEV";
					break;
			}
			// A map type with no case above leaves mapInput empty, and File.Exists rejects that
			// here.
			if (!File.Exists(mapInput))
			{
				MessageBox.Show("Map Inputgrid File " + mapInput + " does not exist");
				return;
			}
			// get the map xy params
			se = xypfile.getMapParams(se, mapInput);
			if (se.ErrorMessage != null)
			{
				MessageBox.Show(se.ErrorMessage);
				return;
			}
			// set the working directory to the resultfolder
			if (se.ResultFolderpath.Length == 0)
			{
				MessageBox.Show("First specify Result Folder in General tab");
				return;
			}
			// The kriging parameter and control files are given relative to this directory, so it
			// must be set before they are written and before the native call.
			System.IO.Directory.SetCurrentDirectory(se.ResultFolderpath);
			// Call kb2d_lanrolor.dll to get scaling for sigma map if requested
			se.Kb2dGo = false;
			se.Kb2dParFile =  System.IO.Directory.GetCurrentDirectory() + "\\kb2d.par";
			se.Kb2dControlPointsFile = "kb2dcontrol.dat";
			se.Kb2dOutputFile = "kb2d.out";
			// Without an existing well layer file no kriging runs, and a σZ map shows the unscaled
			// values.
			if (File.Exists(se.WellLayerFile))
			{
				se = xypfile.saveKb2dWellLayerFile(se);
				if (se.ErrorMessage!=null)
				{
					MessageBox.Show(se.ErrorMessage);
					return;
				}
				if (se.Kb2dGo && se.MapType==Constants.MAP_ZDEV)	// SigmaZ
				{
					// save the se to the parameterfile
					// The parameter writer knows the σZ map calibrated at the wells as map type 7,
					// with ordinary kriging, as Lanrolor's well map button sets it.
					Kb2dParFile kb2dpf = new Kb2dParFile();
					se.WellResKrigingType = Constants.KRIGINGTYPE_ORDINARY;
					se.MapType = Constants.MAP_ZDEV_WELL;
					se = kb2dpf.saveKb2dParFile(se);
					// The real map type is restored right after the parameter file is written, so
					// createMapFile and the title below still see σZ.
					se.MapType = Constants.MAP_ZDEV;
					if (se.ErrorMessage != null)
					{
						MessageBox.Show(se.ErrorMessage);
						return;
					}
					KB2D_LANROLOR();
					// Reads the kriging output into slkb2d; createMapFile multiplies σZ values by
					// these factors.
					se = getSortedListKb2d(se);
					if (se.ErrorMessage != null)
					{
						MessageBox.Show(se.ErrorMessage);
						return;
					}
				}
			}

			// write the map file for surfer
			createMapFile(se.MapFile, mapInput, se.MapLayernr);
			if (se.ErrorMessage != null)
			{
				MessageBox.Show(se.ErrorMessage);
				return;
			}

			// and view it
			// eg. "plane_lanrolor.dus TWT layer 3"
			string surfertgtitle =
				se.ProjectName + " " + mapTypeText + " layer " + se.MapLayernr;
			FormMap frmmap = new FormMap(false, false, null, se, surfertgtitle);
			frmmap.Show();
		}

		/// <summary>
		/// Reads the kriging output file from the result folder into slkb2d. It skips 4 header
		/// lines and then takes X from column 0, Y from column 1 and the value from column 3 of
		/// each line. A missing file is reported, and opening it then throws, so the error also
		/// ends up in se.ErrorMessage.
		/// </summary>
		private SimulationEntity getSortedListKb2d(SimulationEntity se)
		{
			System.IO.TextReader tr = null;
			try
			{
				System.IO.Directory.SetCurrentDirectory(se.ResultFolderpath);
				string outputFile = se.ResultFolderpath + "\\" + se.Kb2dOutputFile;
				if (!File.Exists(outputFile))
				{
					MessageBox.Show("output file " + outputFile + " does not exist");
				}

				tr = new System.IO.StreamReader(outputFile);
				SortedList<XYPointEntity, double> sl = new SortedList<XYPointEntity, double>();

				char[] whiteSpace = new char[] { ' ', '\t' };
				double sdev = 0.0;
				int nrBounded = 0;
				string inputLine = "";
				pBar1.Enabled = true;
				pBar1.Minimum = 0;
				// Sizes the bar from the well layer count and the range in cells. For example, 2
				// well layers, a range of 500 and a cell size of 50 give 2 × 10 × 10 = 200.
				pBar1.Maximum = (int) (se.NrWellLayers * (se.Kb2dRange/se.MapCellsize) * (se.Kb2dRange/se.MapCellsize));
				pBar1.Value = 0;
				pBar1.Visible = true;
				pBar1.Show();
				int checker = 0;
				int bar = 0;
				// read the 4 header lines
				tr.ReadLine();
				tr.ReadLine();
				tr.ReadLine();
				tr.ReadLine();
				while ((inputLine=tr.ReadLine())!=null)
				{
					checker++;
					bar++;
					if (bar == (int) pBar1.Maximum / 20)
					{
						bar = 0;
					}
					// Commas become dots before parsing, so values written with either decimal
					// mark are read.
					inputLine=inputLine.Replace(",", ".");
					XYPointEntity xyp = new XYPointEntity();
					string[] values = inputLine.Split
						(whiteSpace, StringSplitOptions.RemoveEmptyEntries);
					xyp.X = parseDoubleString(values[0]);
					xyp.Y = parseDoubleString(values[1]);
					sdev = parseDoubleString(values[3]);
					// Only non-negative values are kept, which also drops the -999.25 that
					// parseDoubleString returns for text it cannot parse. A repeated X,Y makes
					// SortedList.Add throw, and that error is caught below.
					if (sdev>=0.0)
					{
						sl.Add(xyp, sdev);
						nrBounded++;
					}
				}
				tr.Close();
				// Lookups in createMapFile use the map node coordinates, so a factor is found only
				// when its X,Y equal a node exactly under XYPointEntity's comparison.
				this.slkb2d = sl;
				return se;
			}
			catch (Exception ee)
			{
				if (tr != null) tr.Close();
				se.ErrorMessage = ee.ToString();
				return se;
			}
		}

		/// <summary>
		/// Turns an X,Y,value file into an ASCII grid with header lines ncols, nrows, xllcenter,
		/// yllcenter, cellsize and NODATA_value. Points are loaded into a sorted list keyed by X,Y,
		/// and then every node of the grid from getMapParams is looked up. Any exception, including
		/// a repeated X,Y on Add, ends in se.ErrorMessage.
		/// </summary>
		private void createMapFile(string mapFile, string xyFile, int nrLay)
		{
			System.IO.TextReader tr = null;
			System.IO.TextWriter tw = null;
			try
			{
				se.ErrorMessage = null;
				string inputLine = null;
				tr = new System.IO.StreamReader(xyFile);
				SortedList<XYPointEntity, double> sl = new SortedList<XYPointEntity, double>();
				char[] whiteSpace = new char[] {' ', '\t'};
				double depth = 0.0;
				bool noData = false;
				int j=0;
				int skipCount = 0;
				this.pBar1.Enabled = true;
				this.pBar1.Minimum = 0;
				this.pBar1.Maximum = se.MapNcols*se.MapNrows;
				this.pBar1.Value = 0;
				this.pBar1.Visible = true;
				this.pBar1.Show();
				int checker = 0;
				int bar = 0;
				while ((inputLine=tr.ReadLine())!=null)
				{
					checker++;
					bar++;
					if (bar == (int) pBar1.Maximum / 20)
					{
						pBar1.Value = checker;
						bar = 0;
					}
					// skipCount is 0, so j always equals it here and every input line is used.
					if(j==skipCount)
					{
						inputLine=inputLine.Replace(",", ".");
						XYPointEntity xyp = new XYPointEntity();
						string[] values = inputLine.Split(whiteSpace,
							StringSplitOptions.RemoveEmptyEntries);
						xyp.X = parseDoubleString(values[0]);
						xyp.Y = parseDoubleString(values[1]);
						noData = false;
						// Files with one column per layer (Z, σZ and the common TWT file) hold x,
						// y and then one value per layer, so layer n is at values[1 + n]; for
						// example, layer 3 is values[4]. The per-layer grids hold a single value
						// in values[2].
						if (se.MapType == Constants.MAP_Z || se.MapType == Constants.MAP_ZDEV || (se.MapType==Constants.MAP_TWT && File.Exists(se.InputFileTWT)) )
						{
							// take the column (nrLayer+1) for TWT files and Z and sigmaZ
							depth=parseDoubleString(values[1+nrLay]);
						}
						else
						{
							// else take the 3rd column
							depth=parseDoubleString(values[2]);
						}
						// Values beyond ±30000 are treated as missing and are left out of the
						// list, so their nodes are written as 99999.
						if (depth>30000.0 || depth < -30000.0)
						{
							noData = true;
						}
						if (!noData)
						{
							sl.Add(xyp, depth);
						}
						j=0;
					}
					else
					{
						j++;
					}
				}
				tw =
					new System.IO.StreamWriter (mapFile);

				tw.WriteLine("ncols " +this.se.MapNcols);
				tw.WriteLine("nrows " +this.se.MapNrows);
				tw.WriteLine("xllcenter " + se.MapXllcenter.ToString("0.0",
					System.Globalization.CultureInfo.InvariantCulture));
				tw.WriteLine("yllcenter " + se.MapYllcenter.ToString("0.0",
					System.Globalization.CultureInfo.InvariantCulture));
				tw.WriteLine("cellsize " + se.MapCellsize.ToString("0.0",
					System.Globalization.CultureInfo.InvariantCulture));
				tw.WriteLine("NODATA_value 99999");

				// write the data after construction, starting from top left
				pBar1.Minimum = 0;
				pBar1.Maximum = se.MapNcols*se.MapNrows;
				pBar1.Value = 0;
				pBar1.Visible = true;
				checker = 0;
				bar = 0;
				int cnt=0;
				// Rows are written from the top down, as the grid format expects. Node coordinates
				// are the lower-left centre plus whole cells; for example, a lower-left X of 1000
				// and a cell size of 50 give X = 1100 for column x = 3.
				for (int y=this.se.MapNrows; y > 0; y--)
				{
					inputLine ="";
					for (int x=1; x <= this.se.MapNcols; x++)
					{
						checker++;
						bar++;
						if (bar == (int) pBar1.Maximum / 20)
						{
							pBar1.Value = checker;
							bar = 0;
						}
						XYPointEntity search = new XYPointEntity();
						search.X = se.MapXllcenter + (x-1)*se.MapCellsize;
						search.Y = se.MapYllcenter + (y-1)*se.MapCellsize;
						XYPointEntity search1 = search;
						XYPointEntity search2 = search;
						noData = false;
						try
						{
							depth=sl[search];
						}
						catch (KeyNotFoundException)
						{
							noData = true;
						}
						// adjust for Sigma Z map
						if (!noData && se.Kb2dGo && se.MapType==Constants.MAP_ZDEV)	// SigmaZ
						{
							try
							{
								depth = slkb2d[search1]*depth;
								sl[search2] = depth;	// recreate the Map point list with scaled depths
								cnt++;
							}
							catch (KeyNotFoundException)
							{
								// depth unchanged
							}
						}
						if (noData)
						{
							// 99999 matches the NODATA_value in the header, so viewers show these
							// nodes as empty.
							inputLine=inputLine + " " + "99999";
						}
						else
						{
							inputLine=inputLine + " " + depth.ToString("0.0",
								System.Globalization.CultureInfo.InvariantCulture);
						}
					}
					tw.WriteLine(inputLine);
				}
				tw.Close();
				pBar1.Visible = false;
				tr.Close();
				// FormMap receives the points through se.MapSl, and only a run with no error
				// reaches this line.
				this.se.MapSl = new Dictionary<XYPointEntity, double>(sl);
			}
			catch (Exception e)
			{
				if (tr != null) tr.Close();
				if (tw != null) tw.Close();
				se.ErrorMessage=e.ToString();
			}
		}

		/// <summary>
		/// Parses a number using the installed UI culture's formats, first with "." and then with
		/// "," as the decimal separator. When neither attempt succeeds it returns -999.25, which
		/// getSortedListKb2d drops as negative.
		/// </summary>
		public double parseDoubleString(string sd)
		{
			// parse doubles for current or .<current or ,<current
			// culture
			CultureInfo culture = CultureInfo.InstalledUICulture;
			NumberFormatInfo nfi = (NumberFormatInfo) culture.NumberFormat.Clone();
			nfi.NumberDecimalSeparator = ".";
			double convertedDouble;
			bool isDouble = Double.TryParse(sd,
				NumberStyles.Any, nfi, out convertedDouble);
			if (isDouble) return convertedDouble;
			nfi.NumberDecimalSeparator = ",";
			isDouble = Double.TryParse(sd,
				NumberStyles.Any, nfi, out convertedDouble);
			if (isDouble) return convertedDouble;
			return -999.25;
		}

		private void maplayCb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Item index 0 is layer 1, so the stored number counts from 1, as showMapButton_Click
			// expects.
			se.MapLayernr = maplayCb.SelectedIndex + 1;
		}

		/// <summary>
		/// An empty range is allowed and becomes 0.0 once validated; non-numeric or negative text
		/// keeps the focus in the box.
		/// </summary>
		private void rangeTextBox_Validating(object sender, CancelEventArgs e)
		{
			double val;
			if (!Double.TryParse(rangeTextBox.Text,
				out val)
				|| val<0)
			{
				if (!rangeTextBox.Text.Equals(""))
				{
					e.Cancel = true;
					MessageBox.Show("Range must be positive number");
				}
			}
		}

		private void rangeTextBox_Validated(object sender, EventArgs e)
		{
			// Commas are turned into dots in the box itself before parsing, so the shown and
			// stored values agree.
			if (!rangeTextBox.Text.Equals(""))
			{
				rangeTextBox.Text = rangeTextBox.Text.Replace(",", ".");
				se.Kb2dRange = parseDoubleString(rangeTextBox.Text);
			}
			else
			{
				se.Kb2dRange = 0.0;
			}
		}

		/// <summary>
		/// Stores the well layer file; whether that file exists later decides if
		/// showMapButton_Click tries kriging for σZ maps.
		/// </summary>
		private void wellLayerFileButton_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog ofd1 = new OpenFileDialog();
			ofd1.Filter = "All files (*.*)|*.*";
			ofd1.FilterIndex = 1;
			DialogResult dr1=ofd1.ShowDialog();
			if (dr1 != DialogResult.Cancel)
			{
				se.WellLayerFile = ofd1.FileName;
				se.SavedFile = false;
				this.wellLayerFileTextBox.Text = ofd1.FileName;
			}
		}

		private void wellLayerFileTextBox_DoubleClick(object sender, System.EventArgs e)
		{
			CommandLineProcess cmd = new CommandLineProcess();
			cmd.Command = "C:\\Program Files\\Windows NT\\Accessories\\wordpad.exe";
			cmd.Arguments = this.wellLayerFileTextBox.Text.ToString();
			bool isRunning = cmd.Start();
			if (!isRunning)
			{
				MessageBox.Show("Could not open file " + this.wellLayerFileTextBox.Text.ToString()
					+ " \nContact Support");
			}

		}

		private void mapTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Index 0 (TWT) becomes MapType 1; while nothing is selected the index is -1, which
			// gives 0 and makes showMapButton_Click ask for a map type.
			se.MapType = mapTypeComboBox.SelectedIndex+1;
		}
	}
}
