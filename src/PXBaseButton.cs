/*
 * Gives button-like designer widgets an in-place text editor: entering a widget lays a borderless
 * TextBox over its ChildControl, and leaving copies the edited text back and disposes the editor.
 * While the editor exists, its mouse events are shifted into the widget's coordinates and passed
 * to the PXMouse handlers, so dragging still works, and size changes keep it aligned. Subclasses
 * assign ChildControl before calling PreInitializeComponents, and ChildControl must derive from
 * ButtonBase for PXEnter to read its alignment.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using FormBuilder.Properties;
using System.Collections.Generic;

namespace FormBuilder
{
    public class PXBaseButton : PXBaseControl
    {
        /// <summary>
        /// Exists only between PXEnter and PXLeave and is null at all other times, which the size
        /// and leave handlers test for.
        /// </summary>
        private TextBox _text;
        /// <summary>
        /// Set when the editor gains focus and cleared by the next mouse-up, which then selects all
        /// of its text.
        /// </summary>
        private bool shouldHighlight;
        /// <summary>
        /// Left inset of the editor inside ChildControl, in pixels; it is also added to the X of
        /// every forwarded mouse event.
        /// </summary>
        private int _textBoxHOffset = 17;

        public PXBaseButton()
        {
        }

        public Size SetMinimumSize()
        {
            // This method can generate a suggested minimum size based on the relative locations and sizes 
            // of the widget's internal controls. Choosing to accept this minimum size will prevent the 
            // control from becoming too small to show its child controls.

            Size minSize = new Size();
            foreach (Control x in this.Controls)
            {
                // Tracks the furthest bottom and right edge of any child; e.g. children spanning
                // 0..100 wide and 30..50 tall give 100 x 50, and no children give 0 x 0.
                minSize.Height = x.Location.Y + x.Height > minSize.Height ? x.Location.Y + x.Height : minSize.Height;
                minSize.Width = x.Location.X + x.Width > minSize.Width ? x.Location.X + x.Width : minSize.Width;
            }

            // Only the width is kept at least the current width, and the height comes from the
            // children alone; a control 150 wide with the children above yields 150 x 50.
            minSize.Width = this.Width > minSize.Width ? this.Width : minSize.Width;

            this.MinimumSize = minSize;

            return minSize;
        }
        protected override void PreInitializeComponents()
        {
            base.PreInitializeComponents();
            SizeChanged += new EventHandler(PXBaseButton_SizeChanged);
        }

        protected override void PostInitializeComponents()
        {
            ChildControl.Text = Resources.sample_text;

            base.PostInitializeComponents();
        }

        private void PXBaseButton_SizeChanged(object sender, EventArgs e)
        {
            if (_text != null)
            {
                // Keeps the editor vertically centred; a 24-pixel ChildControl with a 20-pixel
                // editor puts it at Y 2.
                _text.Size = new Size(ChildControl.Size.Width - _textBoxHOffset, ChildControl.Size.Height);
                _text.Location = new Point(_textBoxHOffset, (ChildControl.Height - _text.Height) / 2);
            }
        }

        #region Design Event Methods
        public override void PXEnter(object sender, EventArgs e)
        {
            _text = new TextBox();
            _text.BorderStyle = BorderStyle.None;
            _text.Size = new Size(ChildControl.Size.Width - _textBoxHOffset, ChildControl.Size.Height);
            _text.Location = new Point(_textBoxHOffset, (ChildControl.Height - _text.Height) / 2);
            _text.Text = ChildControl.Text;

            // Throws InvalidCastException if ChildControl is not a ButtonBase, and only the
            // horizontal part of the alignment is carried over to the editor.
            var alignment = ((System.Windows.Forms.ButtonBase)ChildControl).TextAlign;
            if (alignment == ContentAlignment.BottomCenter || alignment == ContentAlignment.MiddleCenter
                || alignment == ContentAlignment.TopCenter)
                _text.TextAlign = HorizontalAlignment.Center;
            if (alignment == ContentAlignment.BottomLeft || alignment == ContentAlignment.MiddleLeft
                || alignment == ContentAlignment.TopLeft)
                _text.TextAlign = HorizontalAlignment.Left;
            if (alignment == ContentAlignment.BottomRight || alignment == ContentAlignment.MiddleRight
                || alignment == ContentAlignment.TopRight)
                _text.TextAlign = HorizontalAlignment.Right;

            _text.MouseDown += new MouseEventHandler(_text_MouseDown);
            _text.MouseUp += new MouseEventHandler(_text_MouseUp);
            _text.MouseMove += new MouseEventHandler(_text_MouseMove);
            _text.Click += new EventHandler(_text_Click);
            _text.GotFocus += new EventHandler(_text_GotFocus);
            this.ChildControl.Controls.Add(_text);
            
            base.PXEnter(sender, e);
            // Called after base.PXEnter so the editor ends up above ChildControl's other content.
            _text.BringToFront();
        }

        public override void PXLeave(object sender, EventArgs e)
        {
            if (_text != null)
            {
                // The editor is nulled before disposal, and base.PXLeave only runs when an editor
                // existed, so a second leave does nothing.
                ChildControl.Text = _text.Text;
                this.Controls.Remove(_text);
                TextBox temp = _text;
                _text = null;
                temp.Dispose();
                base.PXLeave(sender, e);
            }
        }

        private void _text_Click(object sender, EventArgs e)
        {
        }


        private void _text_GotFocus(object sender, EventArgs e)
        {
            shouldHighlight = true;
        }

        private void _text_MouseMove(object sender, MouseEventArgs e)
        {
            // Converts editor coordinates to ChildControl coordinates by adding the same offsets
            // used to place the editor.
            MouseEventArgs newMouse = new MouseEventArgs(e.Button, e.Clicks, e.X + _textBoxHOffset, e.Y + (ChildControl.Height - _text.Height) / 2, e.Delta );
            PXMouseMove(this, newMouse);
        }

        private void _text_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                MouseEventArgs newMouse = new MouseEventArgs(e.Button, e.Clicks, e.X + _textBoxHOffset, e.Y + (ChildControl.Height - _text.Height) / 2, e.Delta);
                PXMouseUp(this, newMouse);
            }
            if (shouldHighlight)
            {
                shouldHighlight = false;
                // Selecting on the first mouse-up after focus makes one click select the whole
                // text, while later clicks place the caret normally.
                _text.SelectAll();
            }
        }

        private void _text_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                MouseEventArgs newMouse = new MouseEventArgs(e.Button, e.Clicks, e.X + _textBoxHOffset, e.Y + (ChildControl.Height - _text.Height) / 2, e.Delta);
                PXMouseDown(this, newMouse);
            }
        }
        
        

        #endregion
    }
}
