using System;
namespace FormBuilder {
	partial class PXFormBuilderDlg {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

    private System.Windows.Forms.SplitContainer splitContainer1;
    private System.Windows.Forms.TabControl tabControl1;
    private System.Windows.Forms.Panel panel1;
    private PropertyWindow propertyWindow1;
    private Toolbox toolbox1;
    private System.Windows.Forms.Label toolBox;
    private System.Windows.Forms.ToolStrip mainToolStrip;
    private System.Windows.Forms.ToolStripButton saveMainToolStripButton;
    private System.Windows.Forms.ToolStripButton loadMaintoolStripButton;
    private PXTabPage designTabPage;
    private PXTabPage previewTabPage;
    private System.Windows.Forms.ToolStripButton printPreviewButton;
    private System.Windows.Forms.ToolStripButton printButton;
    private System.Windows.Forms.ToolStripButton printerSetup;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripButton backgroundColorBtn;
    private System.Windows.Forms.ToolStripButton foregroundColorBtn;
    private System.Windows.Forms.ToolStripButton fontBtn;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStripButton exportForm;
    private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    private System.Windows.Forms.ToolStripButton printToPDF;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if ( disposing && ( components != null ) ) {
				components.Dispose();
				if (formRootPanel != null)
				formRootPanel.Controls.Clear();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PXFormBuilderDlg));
      this.splitContainer1 = new System.Windows.Forms.SplitContainer();
      this.toolBox = new System.Windows.Forms.Label();
      this.panel1 = new System.Windows.Forms.Panel();
      this.mainToolStrip = new System.Windows.Forms.ToolStrip();
      this.saveMainToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.printToPDF = new System.Windows.Forms.ToolStripButton();
      this.printPreviewButton = new System.Windows.Forms.ToolStripButton();
      this.printButton = new System.Windows.Forms.ToolStripButton();
      this.printerSetup = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.foregroundColorBtn = new System.Windows.Forms.ToolStripButton();
      this.backgroundColorBtn = new System.Windows.Forms.ToolStripButton();
      this.fontBtn = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.exportForm = new System.Windows.Forms.ToolStripButton();
      this.loadMaintoolStripButton = new System.Windows.Forms.ToolStripButton();
      this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
      this.toolbox1 = new FormBuilder.Toolbox();
      this.propertyWindow1 = new FormBuilder.PropertyWindow();
      this.tabControl1 = new System.Windows.Forms.TabControl();
      this.designTabPage = new FormBuilder.PXTabPage();
      this.previewTabPage = new FormBuilder.PXTabPage();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      this.panel1.SuspendLayout();
      this.mainToolStrip.SuspendLayout();
      this.tabControl1.SuspendLayout();
      this.SuspendLayout();
      // 
      // splitContainer1
      // 
      resources.ApplyResources(this.splitContainer1, "splitContainer1");
      this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
      this.splitContainer1.Name = "splitContainer1";
      // 
      // splitContainer1.Panel1
      // 
      this.splitContainer1.Panel1.Controls.Add(this.toolBox);
      this.splitContainer1.Panel1.Controls.Add(this.toolbox1);
      this.splitContainer1.Panel1.Controls.Add(this.propertyWindow1);
      // 
      // splitContainer1.Panel2
      // 
      this.splitContainer1.Panel2.Controls.Add(this.tabControl1);
      // 
      // toolBox
      // 
      resources.ApplyResources(this.toolBox, "toolBox");
      this.toolBox.Name = "toolBox";
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.mainToolStrip);
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Name = "panel1";
      // 
      // mainToolStrip
      // 
      this.mainToolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
      this.mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveMainToolStripButton,
            this.printToPDF,
            this.printPreviewButton,
            this.printButton,
            this.printerSetup,
            this.toolStripSeparator1,
            this.foregroundColorBtn,
            this.backgroundColorBtn,
            this.fontBtn,
            this.toolStripSeparator2,
            this.exportForm,
            this.loadMaintoolStripButton});
      this.mainToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
      resources.ApplyResources(this.mainToolStrip, "mainToolStrip");
      this.mainToolStrip.Name = "mainToolStrip";
      // 
      // saveMainToolStripButton
      // 
      this.saveMainToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.saveMainToolStripButton.DoubleClickEnabled = true;
      resources.ApplyResources(this.saveMainToolStripButton, "saveMainToolStripButton");
      this.saveMainToolStripButton.Name = "saveMainToolStripButton";
      this.saveMainToolStripButton.Tag = "save";
      this.saveMainToolStripButton.Click += new System.EventHandler(this.saveMainToolStripButton_Click);
      // 
      // printToPDF
      // 
      this.printToPDF.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      resources.ApplyResources(this.printToPDF, "printToPDF");
      this.printToPDF.Name = "printToPDF";
      this.printToPDF.Click += new System.EventHandler(this.printToPDF_Click);
      // 
      // printPreviewButton
      // 
      this.printPreviewButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      resources.ApplyResources(this.printPreviewButton, "printPreviewButton");
      this.printPreviewButton.Name = "printPreviewButton";
      this.printPreviewButton.Click += new System.EventHandler(this.printPreviewButton_Click);
      // 
      // printButton
      // 
      this.printButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      resources.ApplyResources(this.printButton, "printButton");
      this.printButton.Name = "printButton";
      this.printButton.Click += new System.EventHandler(this.printButton_Click);
      // 
      // printerSetup
      // 
      this.printerSetup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      resources.ApplyResources(this.printerSetup, "printerSetup");
      this.printerSetup.Name = "printerSetup";
      this.printerSetup.Click += new System.EventHandler(this.printerSetup_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
      // 
      // foregroundColorBtn
      // 
      this.foregroundColorBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      resources.ApplyResources(this.foregroundColorBtn, "foregroundColorBtn");
      this.foregroundColorBtn.Name = "foregroundColorBtn";
      this.foregroundColorBtn.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
      this.foregroundColorBtn.Click += new System.EventHandler(this.foregroundColorBtn_Click);
      // 
      // backgroundColorBtn
      // 
      this.backgroundColorBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      resources.ApplyResources(this.backgroundColorBtn, "backgroundColorBtn");
      this.backgroundColorBtn.Name = "backgroundColorBtn";
      this.backgroundColorBtn.Click += new System.EventHandler(this.backgroundColorBtn_Click);
      // 
      // fontBtn
      // 
      this.fontBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      resources.ApplyResources(this.fontBtn, "fontBtn");
      this.fontBtn.Name = "fontBtn";
      this.fontBtn.Click += new System.EventHandler(this.fontBtn_Click);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
      // 
      // exportForm
      // 
      this.exportForm.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      resources.ApplyResources(this.exportForm, "exportForm");
      this.exportForm.Name = "exportForm";
      this.exportForm.Click += new System.EventHandler(this.exportForm_Click);
      // 
      // loadMaintoolStripButton
      // 
      this.loadMaintoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      resources.ApplyResources(this.loadMaintoolStripButton, "loadMaintoolStripButton");
      this.loadMaintoolStripButton.Name = "loadMaintoolStripButton";
      this.loadMaintoolStripButton.Tag = "load";
      this.loadMaintoolStripButton.Click += new System.EventHandler(this.loadMaintoolStripButton_Click);
      // 
      // toolbox1
      // 
      resources.ApplyResources(this.toolbox1, "toolbox1");
      this.toolbox1.BackColor = System.Drawing.SystemColors.Control;
      this.toolbox1.GroupColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
      this.toolbox1.ItemBorderColor = System.Drawing.SystemColors.HotTrack;
      this.toolbox1.MouseOverColor = System.Drawing.SystemColors.GradientActiveCaption;
      this.toolbox1.Name = "toolbox1";
      this.toolbox1.SelectedItem = null;
      this.toolbox1.SelectedItemColor = System.Drawing.SystemColors.GradientInactiveCaption;
      this.toolbox1.SelectedMouseOverColor = System.Drawing.SystemColors.ActiveCaption;
      // 
      // propertyWindow1
      // 
      resources.ApplyResources(this.propertyWindow1, "propertyWindow1");
      this.propertyWindow1.HiddenProperties = null;
      this.propertyWindow1.Name = "propertyWindow1";
      this.propertyWindow1.VisibleProperties = new string[] {
        "Font",
        "Size",
        "BackColor",
        "Location",
        "ForeColor",
        "Enabled",
        "TabIndex",
        "Visible",
        "Anchor",
        "Dock",
        "Multiline",
        "BorderStyle",
        "MaxLength",
        "WordWrap",
        "DataField",
        "MousePressed",
        "Text",
        "TextAlign",
        "Orientation",
        "ActionCode"};
      // 
      // tabControl1
      // 
      this.tabControl1.Controls.Add(this.designTabPage);
      this.tabControl1.Controls.Add(this.previewTabPage);
      resources.ApplyResources(this.tabControl1, "tabControl1");
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.SelectedIndex = 0;
      this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
      // 
      // designTabPage
      // 
      resources.ApplyResources(this.designTabPage, "designTabPage");
      this.designTabPage.BackColor = System.Drawing.SystemColors.ControlLightLight;
      this.designTabPage.Name = "designTabPage";
      // 
      // previewTabPage
      // 
      resources.ApplyResources(this.previewTabPage, "previewTabPage");
      this.previewTabPage.BackColor = System.Drawing.SystemColors.ControlLightLight;
      this.previewTabPage.Name = "previewTabPage";
      // 
      // PXFormBuilderDlg
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.panel1);
			this.Controls.Add(this.splitContainer1);
      this.Icon = global::FormBuilder.Resources.lannoto;
      this.MinimizeBox = false;
      this.Name = "PXFormBuilderDlg";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PXFormBuilderDlg_FormClosing);
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel1.PerformLayout();
      this.splitContainer1.Panel2.ResumeLayout(false);
      this.splitContainer1.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.mainToolStrip.ResumeLayout(false);
      this.mainToolStrip.PerformLayout();
      this.tabControl1.ResumeLayout(false);
      this.ResumeLayout(false);

		}

		#endregion
	}
}
