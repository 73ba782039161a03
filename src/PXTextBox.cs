/*
 * Wraps a WinForms TextBox as ChildControl and passes Multiline and TextAlign through to it. The
 * wrapper itself stays transparent while the inner box shows the colour. A single-line box can be
 * resized only horizontally; a multiline one uses the base resizing. The Delete key never reaches
 * the base handler, and right-click and copy do nothing.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace FormBuilder
{
    [Serializable]
    public class PXTextBox : PXBaseControl
    {
        #region Multiline

        public bool Multiline
        {
            get { return ((TextBox)ChildControl).Multiline; }
            set { ((TextBox)ChildControl).Multiline = value; }
        }

        public bool ShouldSerializeMultiline()
        {
            return ChildControl is TextBox;
        }

        #endregion

        #region TextAlign

        public HorizontalAlignment TextAlign
        {
            get { return ((TextBox)ChildControl).TextAlign; }
            set { ((TextBox)ChildControl).TextAlign = value; }
        }

        public bool ShouldSerializeTextAlign()
        {
            return ChildControl is TextBox;
        }

        #endregion

        #region BackColor

        /// <summary>
        /// Any assignment makes the wrapper Transparent and colours the inner TextBox. The getter
        /// therefore returns Transparent, not the value that was set.
        /// </summary>
        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = Color.Transparent;
                ChildControl.BackColor = value;
            }
        }

        #endregion

        #region Constructors

        public PXTextBox()
        {
            InitializeComponent();
            // Set after InitializeComponent, so the box starts 24 px tall.
            this.Height = 24;
        }

        #endregion

        #region UI Initialization

        protected override void PreInitializeComponents()
        {
            this.SuspendLayout();
            ChildControl = new TextBox();
            base.PreInitializeComponents();
            this.ResumeLayout(false);
        }

        void InitializeComponent()
        {
            this.Padding = new Padding(2);
        }

        #endregion

        #region Customized Right Click Methods
        protected override void PXRightMouseButtonUp(object sender, MouseEventArgs e)
        {

        }

        protected override void PXCopyControl()
        {

        }
        #endregion

        # region Resizing

        /// <summary>
        /// When single-line, only the width changes, and only while the mouse is pressed with a
        /// direction. The offset is limited so the edge stays inside the parent: with Left = 50 and
        /// a parent 300 wide, X is clamped to the range −50 to 250. An east drag is accepted only
        /// if X minus the 4 px horizontal padding reaches the minimum width; with a minimum of 40,
        /// X = 43 is rejected and X = 44 gives width 44. A west drag shifts the left edge by X and
        /// shrinks the width to match.
        /// </summary>
        public override void ResizePXControl(Control sender, Point location, FormBuilder.CardinalDirection direction)
        {
            if (Multiline)
            {
                base.ResizePXControl(sender, location, direction);
                return;
            }

            if (MousePressed && direction != null)
            {

                if (this.Parent != null)
                {
                    location.X = Math.Max(-this.Left, Math.Min(location.X, this.Parent.Width - this.Left));
                }

                if (direction.E)
                {
                    Size minSize = this.MinimumSize;

                    if (minSize.Width <= location.X - this.Padding.Horizontal)
                        this.Width = location.X;
                }

                if (direction.W)
                {
                    if (this.MinimumSize.Width <= this.Width - location.X - this.Padding.Horizontal)
                    {
                        this.Location = new Point(this.Location.X + location.X, this.Location.Y);
                        this.Width -= location.X;
                    }
                }
            }
        }

        #endregion

        #region KeyDown

        /// <summary>
        /// Returning early keeps Delete from reaching the base key handling.
        /// </summary>
        public override void PXKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
              return;

            base.PXKeyDown(sender, e);
        }


        #endregion

        #region Implicit Conversion
        public static implicit operator TextBox(PXTextBox pxTextBox)
        {
            return pxTextBox.ChildControl as TextBox;
        }
        #endregion

    }
}
