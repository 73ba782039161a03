using System.Drawing;
using System.Windows.Forms;

namespace FormBuilder
{
    public partial class PXAnswerPanel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Button addButton;
        private Button removeButton;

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
            this.SuspendLayout();
            this.addButton = new Button();
            this.removeButton = new Button();
            // 
            // addButton
            // 
            this.addButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.addButton.ForeColor = Color.White;
            this.addButton.Location = new Point(0, 0);
            this.addButton.Name = "addButton";
            this.addButton.Size = new Size(16, 16);
            this.addButton.Font = new Font(this.addButton.Font.Name, 8F, this.addButton.Font.Style, this.addButton.Font.Unit, this.addButton.Font.GdiCharSet, this.addButton.Font.GdiVerticalFont);
            this.addButton.TabIndex = 0;
            this.addButton.TextAlign = ContentAlignment.MiddleCenter;
            this.addButton.UseVisualStyleBackColor = false;
            this.addButton.Image = Resources.add.ToBitmap();
            this.addButton.ImageAlign = ContentAlignment.MiddleCenter;
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            this.addButton.FlatStyle = FlatStyle.Flat;
            this.addButton.FlatAppearance.BorderSize = 0;
            this.addButton.FlatAppearance.MouseOverBackColor = Color.LightGray;
            this.addButton.FlatAppearance.MouseDownBackColor = Color.Gray;
            // 
            // removeButton
            // 
            this.removeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.removeButton.ForeColor = Color.White;
            this.removeButton.Location = new Point(0, 0);
            this.removeButton.Name = "removeButton";
            this.removeButton.Size = new Size(16, 16);
            this.removeButton.Font = new Font(this.removeButton.Font.Name, 8F, this.removeButton.Font.Style, this.removeButton.Font.Unit, this.removeButton.Font.GdiCharSet, this.removeButton.Font.GdiVerticalFont);
            this.removeButton.TabIndex = 0;
            this.removeButton.TextAlign = ContentAlignment.MiddleCenter;
            this.removeButton.UseVisualStyleBackColor = false;
            this.removeButton.Image = Resources.remove.ToBitmap();
            this.removeButton.ImageAlign = ContentAlignment.MiddleCenter;
            this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
            this.removeButton.FlatStyle = FlatStyle.Flat;
            this.removeButton.FlatAppearance.BorderSize = 0;
            this.removeButton.FlatAppearance.MouseOverBackColor = Color.LightGray;
            this.removeButton.FlatAppearance.MouseDownBackColor = Color.Gray;
            // 
            // PXAnswerPanel
            // 
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.removeButton);
            this.MinimumSize = new Size(48, 24);
            this.Size = new Size(100, 24);
            this.ResumeLayout(false);
        }
    }
}
