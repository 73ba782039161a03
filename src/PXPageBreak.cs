using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Schema;
using System.Xml.Serialization;
using FormBuilder.Properties;

namespace FormBuilder
{
    [System.Serializable]
    public class PXPageBreak : PXBaseQuestionPanel
    {
        private Label _label;
        #region UI Methods
        public PXPageBreak()
        {
            InitializeComponent();
        }

        protected override void PreInitializeComponents()
        {
            this.SuspendLayout();

            base.PreInitializeComponents();

            _label = new Label();
            _label.Text = "< - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - Page Break - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - >";
            _label.TextAlign = ContentAlignment.MiddleCenter;
            _label.MinimumSize = new Size(732, 24);
            this.ResumeLayout(false);
        }

        protected override void PostInitializeComponents()
        {
            this.SuspendLayout();
            this.Controls.Add(_label);
            base.PostInitializeComponents();
            this.ResumeLayout(false);
        }

        private void InitializeComponent()
        {
            _label.Dock = DockStyle.Fill;
            this.SuspendLayout();
            this.Size = new Size(744, 36);
            this.BackColor = Color.LightGray;
            this.ResumeLayout(true);
        }
        #endregion

        #region QP event handlers
        public override void PXParentChanged()
        {
        }

        public override void PXMouseUp(object sender, MouseEventArgs e)
        {
            Point newLocation = this.Location;
            newLocation.Y = Truncate(this.Location.Y, Utils.SnapUnit);
            bool movingDown;
            bool movingUp;
            if (Overlap(newLocation))
            {
                this.Location = oldLocation;
            }
            else if (Moving)
            {
                movingDown = (newLocation.Y > oldLocation.Y);
                movingUp = (newLocation.Y < oldLocation.Y);
                bool shiftChildren = false;

                //check to see if there are child controls below this control
                foreach (Control c in this.Parent.Controls)
                {
                    if (c.Bottom > newLocation.Y && c.Location.Y < newLocation.Y + this.Size.Height && c != this)
                    {
                        shiftChildren = true;
                        break;
                    }
                }

                if (shiftChildren)
                {
                    if (movingDown)
                    {
                        foreach (Control c in this.Parent.Controls)
                        {
                            if (newLocation.Y + this.Size.Height >= c.Bottom && c.Bottom > oldLocation.Y && c != this)
                            {
                                Point p = c.Location;
                                p.Y = p.Y - this.Size.Height;
                                c.Location = p;
                            }
                        }
                    }
                    if (movingUp)
                    {
                        foreach (Control c in this.Parent.Controls)
                        {
                            // move controls that lie between the target location and oldLocation
                            if (newLocation.Y <= c.Location.Y)
                                if( c.Location.Y < oldLocation.Y && c != this)
                                {
                                    Point p = c.Location;
                                    p.Y = p.Y + this.Size.Height;
                                    c.Location = p;
                                }
                        }
                    }
                }
            }             
            this.BackColor = Color.FromArgb(255, BackColor);
            base.PXMouseUp(sender, e);
        }

        public override void ResizePXControl(Control sender, Point location, CardinalDirection direction)
        {
        }

        public override void MovePXControl(Control sender, Point location)
        {
            if ( !Offset.IsEmpty && !Resizing && MousePressed)
            {
                BringToFront();
                Point p = this.Location;
                p.Y = p.Y + (location.Y - Offset.Y);
                if (this.Parent != null)
                {
                    bool shouldMove = Overlap(location);
                    if (!shouldMove)
                    {
                        this.BackColor = Color.FromArgb(255, BackColor);
                        Cursor = Cursors.SizeAll;
                    }
                    else
                    {
                        this.BackColor = Color.FromArgb(50, BackColor);
                        Cursor = Cursors.No;
                    }
                    this.Location = (p.Y >= 0 && p.Y + this.Size.Height <= this.Parent.Size.Height) ? p : this.Location;
                }
                else
                {
                    this.Location = p;
                }
            }
        }
        /// <summary>
        /// Replaces PXBasePanel.Overlap.
        /// checks to see if moving the control would overlap any control above or below it.
        /// </summary>
        /// <param name="location">the location of the mouse</param>
        /// <returns>true if overlapping other controls</returns>
        protected override bool Overlap(Point location)
        {
            bool overlapping = false;
            var snapLocation = this.Location;
            snapLocation.Y = Truncate(snapLocation.Y, Utils.SnapUnit);

            //going down or moving up
            bool movingDown = snapLocation.Y > oldLocation.Y;
            bool movingUp = snapLocation.Y < oldLocation.Y;
            if (this.Parent != null)
            {
                foreach (Control c in this.Parent.Controls)
                {
                    if (movingDown)
                    {
                        if (c.Bottom <= oldLocation.Y)//control already on the form above the original location.
                            continue;
                        if (c.Location.Y >= snapLocation.Y + this.Size.Height || c == this)
                            continue;
                        if (c.Bottom - this.Size.Height <= snapLocation.Y)//if the control is higher and lands on the new spot.
                            continue;//no overlap, the control is in a new location no one is on this space
                        overlapping = true;
                        break;
                    }
                    if(movingUp)
                    {
                        //if the item below new location is going to hit the line
                        if (c.Bottom > snapLocation.Y)//if any part intersects
                            if ( c.Location.Y < oldLocation.Y+this.Size.Height && c != this )//if loc is betwen control loc and final loc(abopve it) its overlapping
                                if ( c.Location.Y+ this.Size.Height < snapLocation.Y+this.Size.Height)//if both would not be below the final location, its possible we will be above the mouse at the end 
                                {
                                    overlapping = true;
                                    break;
                                }
                    }
                }
            }
            return overlapping;
        }
        #endregion

        /// <summary>
        /// Because the base classes for Pagebreak and regular labels are different, base classes should never be stored in arrays
        /// </summary>
        public static implicit operator Label(PXPageBreak pxPageBreak)
        {
            return pxPageBreak._label;
        }
    }
}
