/*
 * Builds the dialog's controls: a tool strip container whose top panel holds the toolbar and whose
 * content panel holds formSurface. Texts, images and layout come from the form's resource file
 * through ApplyResources. Each button's Click is wired to its handler in the main file.
 */
namespace FormBuilder
{
    partial class PXFormEditorDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton loadXml;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        /// <summary>
        /// Hosts the PXFormDisplayPanel that LoadForm adds and the closing handler clears.
        /// </summary>
        private System.Windows.Forms.Panel formSurface;
        private System.Windows.Forms.ToolStripButton saveXml;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton printPreview;
        private System.Windows.Forms.ToolStripButton print;
        private System.Windows.Forms.ToolStripButton printerSetup;

        private System.Windows.Forms.ToolStripButton printToPdf;
    

         /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Nothing is ever added to components, so it stays null and only the base form's
            // disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PXFormEditorDlg));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.formSurface = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.saveXml = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.printPreview = new System.Windows.Forms.ToolStripButton();
            this.print = new System.Windows.Forms.ToolStripButton();
            this.printerSetup = new System.Windows.Forms.ToolStripButton();
            this.printToPdf = new System.Windows.Forms.ToolStripButton();
            this.loadXml = new System.Windows.Forms.ToolStripButton();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.formSurface);
            resources.ApplyResources(this.toolStripContainer1.ContentPanel, "toolStripContainer1.ContentPanel");
            resources.ApplyResources(this.toolStripContainer1, "toolStripContainer1");
            this.toolStripContainer1.Name = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // formSurface
            // 
            resources.ApplyResources(this.formSurface, "formSurface");
            this.formSurface.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.formSurface.Name = "formSurface";
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveXml,
            this.toolStripSeparator1,
            this.printPreview,
            this.print,
            this.printerSetup,
            this.printToPdf
            });
            this.toolStrip1.Name = "toolStrip1";
            // 
            // saveXml
            // 
            this.saveXml.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.saveXml, "saveXml");
            this.saveXml.Name = "saveXml";
            this.saveXml.MouseEnter += new System.EventHandler(this.saveXml_MouseEnter);
            this.saveXml.Click += new System.EventHandler(this.saveXml_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // printPreview
            // 
            this.printPreview.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.printPreview, "printPreview");
            this.printPreview.Name = "printPreview";
            this.printPreview.Click += new System.EventHandler(this.printPreview_Click);
            // 
            // print
            // 
            this.print.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.print, "print");
            this.print.Name = "print";
            this.print.Click += new System.EventHandler(this.print_Click);
            // 
            // printerSetup
            // 
            this.printerSetup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.printerSetup, "printerSetup");
            this.printerSetup.Name = "printerSetup";
            this.printerSetup.Click += new System.EventHandler(this.printerSetup_Click);
            // 
            // printToPdf
            // 
            this.printToPdf.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.printToPdf, "printToPdf");
            this.printToPdf.Name = "printToPdf";
            this.printToPdf.Click += new System.EventHandler(this.printToPdf_Click);
            // 
            // loadXml
            // 
            this.loadXml.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.loadXml, "loadXml");
            this.loadXml.Name = "loadXml";
            this.loadXml.Click += new System.EventHandler(this.loadXml_Click);
           
            // 
            // PXFormEditorDlg
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStripContainer1);
            this.Icon = Resources.powerptx;
            this.Name = "PXFormEditorDlg";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PXFormEditorDlg_FormClosing);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
