/*
 * Lays out the property window: the combo box docked at the top, the grid filling the rest. The
 * grid's selection change is wired to the handler that refills the combo box.
 */
namespace FormBuilder
{
	partial class PropertyWindow
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
	
		/// <summary>
		/// Added to Controls after the grid, so it is docked first and takes the top strip; the
		/// grid then fills what remains.
		/// </summary>
		private System.Windows.Forms.ComboBox controlsList;
		private System.Windows.Forms.PropertyGrid propertyGrid;
		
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
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.controlsList = new System.Windows.Forms.ComboBox();
			this.propertyGrid = new System.Windows.Forms.PropertyGrid();
			this.SuspendLayout();
			// 
			// controlsList
			// 
			this.controlsList.Dock = System.Windows.Forms.DockStyle.Top;
			this.controlsList.FormattingEnabled = true;
			this.controlsList.Location = new System.Drawing.Point(3, 3);
			this.controlsList.Name = "controlsList";
			this.controlsList.Size = new System.Drawing.Size(225, 21);
			this.controlsList.TabIndex = 0;
			// 
			// propertyGrid
			// 
			this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGrid.Location = new System.Drawing.Point(3, 24);
			this.propertyGrid.Name = "propertyGrid";
			this.propertyGrid.Size = new System.Drawing.Size(225, 483);
			this.propertyGrid.TabIndex = 1;
			this.propertyGrid.SelectedObjectsChanged += new System.EventHandler(this.propertyGrid_SelectedObjectsChanged);
			// 
			// PropertyWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.propertyGrid);
			this.Controls.Add(this.controlsList);
			this.Name = "PropertyWindow";
			this.Padding = new System.Windows.Forms.Padding(3);
			this.Size = new System.Drawing.Size(231, 510);
			this.ResumeLayout(false);
		}
	}
}
