/*
 * A title version of the static text panel. It turns the inherited text box into a centred,
 * multiline box filling a 372×48 panel. Once the parent has been created, the text uses the
 * parent's font, 4 units larger and bold.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FormBuilder
{
    [Serializable]
    public class PXTitlePanel : PXStaticTextPanel
    {
        #region UI Initialization

        protected override void InitializeComponent()
        {
            base.InitializeComponent();

            this.SuspendLayout();
            this._pxTextBox.Multiline = true;
            this._pxTextBox.Location = new System.Drawing.Point(0, 0);
            this._pxTextBox.MinimumSize = new System.Drawing.Size(80, 32);
            this._pxTextBox.Name = "_pxText";
            this._pxTextBox.Padding = new System.Windows.Forms.Padding(3);
            this._pxTextBox.Size = new System.Drawing.Size(80, 32);
            this._pxTextBox.Dock = DockStyle.Fill;
            this._pxTextBox.TabIndex = 0;
            this._pxTextBox.TextAlign = HorizontalAlignment.Center;

            this.MinimumSize = new Size(96, 48);
            this.Size = new Size(372, 48);
            this.ResumeLayout(true);
        }

        #endregion

        #region Parent Changed

        public override void PXParentChanged()
        {
            base.PXParentChanged();

            if (this.Parent != null && this.Parent.Created)
            {
                this._pxTextBox.Font = new Font(Parent.Font.Name, Parent.Font.Size + 4, Parent.Font.Style | FontStyle.Bold);
            }
        }

        #endregion

        #region Implicit Conversion
        public static implicit operator TextBox(PXTitlePanel pxTitlePanel)
        {
            return pxTitlePanel._pxTextBox;
        }
        #endregion
    }
}
