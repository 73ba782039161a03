namespace FormBuilder
{
	partial class PXHistoryPanel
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

		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PXHistoryPanel));
			this.formSurface = new System.Windows.Forms.Panel();
			this.historyPanelControls = new System.Windows.Forms.GroupBox();
			this.printSetupButton = new System.Windows.Forms.Button();
			this.printButton = new System.Windows.Forms.Button();
			this.printPreviewButton = new System.Windows.Forms.Button();
			this.historyFormsList = new System.Windows.Forms.ComboBox();
			this.printToPDF = new System.Windows.Forms.Button();
			this.historyPanelControls.SuspendLayout();
			this.SuspendLayout();
			// 
			// formSurface
			// 
			resources.ApplyResources(this.formSurface, "formSurface");
			this.formSurface.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.formSurface.Name = "formSurface";
			// 
			// historyPanelControls
			// 
			this.historyPanelControls.Controls.Add(this.printToPDF);
			this.historyPanelControls.Controls.Add(this.printSetupButton);
			this.historyPanelControls.Controls.Add(this.printButton);
			this.historyPanelControls.Controls.Add(this.printPreviewButton);
			this.historyPanelControls.Controls.Add(this.historyFormsList);
			resources.ApplyResources(this.historyPanelControls, "historyPanelControls");
			this.historyPanelControls.Name = "historyPanelControls";
			this.historyPanelControls.TabStop = false;
			// 
			// printSetupButton
			// 
			this.printSetupButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveBorder;
			this.printSetupButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
			this.printSetupButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
			resources.ApplyResources(this.printSetupButton, "printSetupButton");
			this.printSetupButton.Name = "printSetupButton";
			this.printSetupButton.UseVisualStyleBackColor = true;
			this.printSetupButton.Click += new System.EventHandler(this.printSetupButton_Click);
			// 
			// printButton
			// 
			this.printButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveBorder;
			this.printButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
			this.printButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
			resources.ApplyResources(this.printButton, "printButton");
			this.printButton.Name = "printButton";
			this.printButton.UseVisualStyleBackColor = true;
			this.printButton.Click += new System.EventHandler(this.printButton_Click);
			// 
			// printPreviewButton
			// 
			this.printPreviewButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveBorder;
			this.printPreviewButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
			this.printPreviewButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
			resources.ApplyResources(this.printPreviewButton, "printPreviewButton");
			this.printPreviewButton.Name = "printPreviewButton";
			this.printPreviewButton.UseVisualStyleBackColor = true;
			this.printPreviewButton.Click += new System.EventHandler(this.printPreviewButton_Click);
			// 
			// historyFormsList
			// 
			this.historyFormsList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.historyFormsList.FormattingEnabled = true;
			resources.ApplyResources(this.historyFormsList, "historyFormsList");
			this.historyFormsList.Name = "historyFormsList";
			this.historyFormsList.SelectedIndexChanged += new System.EventHandler(this.historyFormsList_SelectedIndexChanged);
			// 
			// printToPDF
			// 
			this.printToPDF.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveBorder;
			this.printToPDF.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
			this.printToPDF.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
			resources.ApplyResources(this.printToPDF, "printToPDF");
			this.printToPDF.Name = "printToPDF";
			this.printToPDF.UseVisualStyleBackColor = true;
			this.printToPDF.Click += new System.EventHandler(this.printToPDF_Click);
			// 
			// PXHistoryPanel
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.historyPanelControls);
			this.Controls.Add(this.formSurface);
			this.Name = "PXHistoryPanel";
			this.historyPanelControls.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Panel formSurface;
		private System.Windows.Forms.GroupBox historyPanelControls;
		private System.Windows.Forms.ComboBox historyFormsList;
		private System.Windows.Forms.Button printPreviewButton;
		private System.Windows.Forms.Button printSetupButton;
		private System.Windows.Forms.Button printButton;
		private System.Windows.Forms.Button printToPDF;
	}
}
