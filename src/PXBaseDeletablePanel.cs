/*
 * Panel with a small delete button pinned to its top-right corner that disposes the panel when
 * clicked. While the mouse is held and moving, a 100 ms timer auto-scrolls the drag. Each tick
 * compares the pointer's screen position with the parent and grandparent, then grows the parent or
 * scrolls the grandparent in 24-pixel steps. Mouse up or leave stops and drops the timer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FormBuilder
{
	[Serializable()]
	public class PXBaseDeletablePanel : PXBasePanel
	{
		protected Button deleteButton;

		public PXBaseDeletablePanel()
			: base()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The button is placed at this.Width minus its own width after the size becomes 372 by 36,
		/// so it lands at x 356, and the right anchor keeps it there on resize.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();

			this.Size = new Size(372, 36);
			
			this.ResumeLayout(false);

			deleteButton = new Button();
			deleteButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			deleteButton.BackColor = Color.LightGray;
			deleteButton.Name = "deleteButton";
			deleteButton.FlatStyle = FlatStyle.Flat;
            deleteButton.FlatAppearance.BorderSize = 0;
			deleteButton.FlatAppearance.MouseOverBackColor = Color.LightGray;
			deleteButton.FlatAppearance.MouseDownBackColor = Color.Gray;
			deleteButton.BackColor = Color.Transparent;
			deleteButton.Size = new Size(16, 16);
			deleteButton.Location = new Point(this.Width - deleteButton.Width, 0);
			deleteButton.TabIndex = 0;
			deleteButton.TextAlign = ContentAlignment.MiddleCenter;
			deleteButton.UseVisualStyleBackColor = false;
			deleteButton.Image = Resources.delete.ToBitmap();
			deleteButton.Click += new EventHandler(deleteButton_Click);
			this.Controls.Add(deleteButton);
			deleteButton.Show();
			deleteButton.BringToFront();
		}

		/// <summary>
		/// Virtual so subclasses can react to deletion; here the panel is simply disposed.
		/// </summary>
		protected virtual void deleteButton_Click(object sender, EventArgs e)
		{
			this.Dispose();
		}
		
		#region Mouse Move Handlers

        /// <summary>
        /// Non-null only during a drag; the null check in PXMouseMove keeps a second timer from
        /// being created.
        /// </summary>
        private Timer _dragTimer;

        public override void PXLeave(object sender, EventArgs e)
        {
            base.PXLeave(sender, e);

            if (_dragTimer != null)
            {
                _dragTimer.Stop();
                _dragTimer.Dispose();
                _dragTimer = null;
            }
        }

        public override void PXMouseUp(object sender, MouseEventArgs e)
        {
            base.PXMouseUp(sender, e);

            if (_dragTimer != null)
            {
                _dragTimer.Stop();
                _dragTimer.Dispose();
                _dragTimer = null;
            }
        }

        public override void PXMouseMove(object sender, MouseEventArgs e)
        {
            base.PXMouseMove(sender, e);

            Control c = sender as Control;
            if (c != null && this.MousePressed && _dragTimer == null)
            {
                _dragTimer = new Timer();
                _dragTimer.Interval = 100;
                _dragTimer.Tick += PXDragTimerTick;
                _dragTimer.Stop();
                _dragTimer.Start();
            }
        }

        public virtual void PXDragTimerTick(object sender, EventArgs e)
        {
            if (this.Parent != null && this.Parent.Parent != null)
            {
                // The grandparent's client corners and the parent's bottom-right, all in screen
                // coordinates; each test below uses a 24-pixel band from one of them.
                Point viewTopLeft = this.Parent.Parent.PointToScreen(new Point(this.Parent.Parent.ClientRectangle.Left, this.Parent.Parent.ClientRectangle.Top));
                Point viewBottomRight = this.Parent.Parent.PointToScreen(new Point(this.Parent.Parent.ClientRectangle.Right, this.Parent.Parent.ClientRectangle.Bottom));
                Point parentBottomRight = this.Parent.PointToScreen(new Point(this.Parent.Width, this.Parent.Height));

                bool nearParentBottom = (Control.MousePosition.Y > parentBottomRight.Y - 24);

                // With the pointer near the parent's bottom, the parent grows by 24 pixels so the
                // drag can continue downward.
                if (nearParentBottom)
                    this.Parent.Height += 24;

                bool nearViewTop = Control.MousePosition.Y < viewTopLeft.Y + 24;
                if (nearViewTop)
                {
                    ScrollableControl view = this.Parent.Parent as ScrollableControl;
                    if (view != null)
                        view.AutoScrollPosition = new Point(-view.AutoScrollPosition.X, -view.AutoScrollPosition.Y - 24);
                }

                bool nearViewBottom = Control.MousePosition.Y > viewBottomRight.Y - 24;
                if (nearViewBottom)
                {
                    ScrollableControl view = this.Parent.Parent as ScrollableControl;
                    if (view != null)
                        view.AutoScrollPosition = new Point(-view.AutoScrollPosition.X, -view.AutoScrollPosition.Y + 24);
                }
            }
        }

		#endregion
	}
}
