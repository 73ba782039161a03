/*
 * Implements the drag behaviour shared by the question panels: the panel follows the mouse, stays
 * inside its parent and raises its own events while docked and on release. A drag runs
 * PXMouseDown, then repeated PXMouseMove and MovePXControl calls, then PXMouseUp. oldLocation,
 * saved on mouse-down, is where an overlapping drop returns to. Subclasses can change the drop
 * test by overriding Overlap.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace FormBuilder
{
    [Serializable]
    public class PXBaseQuestionPanel : PXBaseDeletablePanel
    {
        /// <summary>
        /// QPMove and QPDrop carry the MouseEventArgs of the move or release that raised them, with
        /// this panel as sender.
        /// </summary>
        public event ControlSelectedEventHandler ControlSelected;
        public event QPMoveEventHandler QPMove;
        public event QPDropEventHandler QPDrop;

        public PXBaseQuestionPanel()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
        }

        protected virtual void OnQPMove(object sender, MouseEventArgs e)
        {
            if (QPMove != null)
                QPMove(sender, e);
        }

        protected virtual void OnQPDrop(object sender, MouseEventArgs e)
        {
            if (QPDrop != null)
                QPDrop(sender, e);
        }
        private System.Drawing.Point _dockingLocation;
        protected Point oldLocation;

        /// <summary>
        /// oldLocation is only refreshed when the base handler has put the panel into the Moving
        /// state, so a plain click keeps the earlier restore point.
        /// </summary>
        public override void PXMouseDown(object sender, MouseEventArgs e)
        {
            _dockingLocation = this.Location;

            base.PXMouseDown(sender, e);
            if (Moving)
                oldLocation = this.Location;
        }

        public override void PXMouseMove(object sender, MouseEventArgs e)
        {
            // QPMove fires only while a docked panel is being dragged with the button held, and
            // before the base move handling runs.
            if (this.Moving && this.MousePressed && this.Dock != DockStyle.None)
                OnQPMove(this, e);
            base.PXMouseMove(sender, e);
        }

        /// <summary>
        /// Clamping only applies to axes the dock style leaves free. Example: Location (10,20),
        /// location (15,18), Offset (5,5) gives p = (20,33). With a 200-wide parent and a 132-wide
        /// panel, X is kept in 0..68. If the panel is wider than its parent, the Min goes negative
        /// and the Max pins X to 0.
        /// </summary>
        public override void MovePXControl(Control sender, Point location)
        {
            // An empty Offset, an active resize, or a released button means there is no drag to
            // apply.
            if (this.Offset == Point.Empty || this.Resizing || !this.MousePressed)
                return;

            BringToFront();
            Point p = this.Location;
            p.X += (location.X - this.Offset.X);
            p.Y += (location.Y - this.Offset.Y);
            if (this.Parent != null)
            {
                if (this.Dock != DockStyle.Right && this.Dock != DockStyle.Left && this.Dock != DockStyle.Fill)
                    p.X = Math.Max(0, Math.Min(p.X, this.Parent.Size.Width - this.Size.Width));
                if (this.Dock != DockStyle.Top && this.Dock != DockStyle.Bottom && this.Dock != DockStyle.Fill)
                    p.Y = Math.Max(0, Math.Min(p.Y, this.Parent.Size.Height - this.Size.Height));

                this.Location = p;
            }
            else
                this.Location = p;
        }

        /// <summary>
        /// Always false here, so in this class a release while Moving always raises QPDrop and
        /// never restores oldLocation.
        /// </summary>
        protected override bool Overlap(Point location)
        {
            return false;
        }

        public override void PXMouseUp(object sender, MouseEventArgs e)
        {
            // The tested location comes from Truncate with Utils.SnapUnit, but it is only used for
            // the overlap check and is never assigned to Location.
            Point location = new Point(Truncate(this.Location.X, Utils.SnapUnit), Truncate(this.Location.Y, Utils.SnapUnit));
            if (!Overlap(location))
            {
                if (this.Moving)
                    OnQPDrop(this, e);
            }
            else
                this.Location = oldLocation;
            // QPDrop is raised before the base release handling runs.
            base.PXMouseUp(sender, e);
        }

        #region Component Designer generated code
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PXKeyDown);
        }
        #endregion
    }
}
