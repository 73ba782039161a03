namespace FormBuilder
{
	partial class PXFormHistoryDlg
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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PXFormHistoryDlg));
			this.toolStripContainer = new System.Windows.Forms.ToolStripContainer();
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.pxHistoryPanel1 = new FormBuilder.PXHistoryPanel();
			this.pxHistoryPanel2 = new FormBuilder.PXHistoryPanel();
			this.toolStripContainer.ContentPanel.SuspendLayout();
			this.toolStripContainer.SuspendLayout();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStripContainer
			// 
			// 
			// toolStripContainer.ContentPanel
			// 
			this.toolStripContainer.ContentPanel.Controls.Add(this.splitContainer);
			resources.ApplyResources(this.toolStripContainer.ContentPanel, "toolStripContainer.ContentPanel");
			resources.ApplyResources(this.toolStripContainer, "toolStripContainer");
			this.toolStripContainer.Name = "toolStripContainer";
			// 
			// splitContainer
			// 
			resources.ApplyResources(this.splitContainer, "splitContainer");
			this.splitContainer.Name = "splitContainer";
			// 
			// splitContainer.Panel1
			// 
			this.splitContainer.Panel1.Controls.Add(this.pxHistoryPanel1);
			// 
			// splitContainer.Panel2
			// 
			this.splitContainer.Panel2.Controls.Add(this.pxHistoryPanel2);
			// 
			// pxHistoryPanel1
			// 
			resources.ApplyResources(this.pxHistoryPanel1, "pxHistoryPanel1");
			this.pxHistoryPanel1.Name = "pxHistoryPanel1";
			this.pxHistoryPanel1.ScreenID = 1;
			// 
			// pxHistoryPanel2
			// 
			resources.ApplyResources(this.pxHistoryPanel2, "pxHistoryPanel2");
			this.pxHistoryPanel2.Name = "pxHistoryPanel2";
			this.pxHistoryPanel2.ScreenID = 2;
			// 
			// PXFormHistoryDlg
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.toolStripContainer);
			this.Icon = Resources.powerptx;
			this.MinimizeBox = false;
			this.Name = "PXFormHistoryDlg";
			this.toolStripContainer.ContentPanel.ResumeLayout(false);
			this.toolStripContainer.ResumeLayout(false);
			this.toolStripContainer.PerformLayout();
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			this.splitContainer.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.ToolStripContainer toolStripContainer;
		private System.Windows.Forms.SplitContainer splitContainer;
		private PXHistoryPanel pxHistoryPanel1;
		private PXHistoryPanel pxHistoryPanel2;
	}
}
