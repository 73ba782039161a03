/*
 * Provides a Panel base for form-designer elements that the user can select, drag, resize with
 * snapping to a grid, copy, delete and save as XML. A left press decides from its position
 * relative to Padding whether to resize or move, mouse moves apply that change, and the release
 * snaps size or location to Utils.SnapUnit and raises ControlSelected. Selection lives in a static
 * list shared by every panel, and selected panels get a frame drawn straight onto their window.
 * The constructor runs the PreInitializeComponents, InitializeComponent and
 * PostInitializeComponents steps in that order, so subclasses can add children before the post
 * step forwards their mouse and key events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.Linq;
using System.IO;

namespace FormBuilder
{
    public class PXBasePanel : Panel, IPXBasePanel, IXmlSerializable
	{
        #region Control Selected Event
        public event ControlSelectedEventHandler ControlSelected;
        /// <summary>
        /// Static, so one selection spans every panel in the process; the Disposed handler added in
        /// the constructor removes entries so disposed panels are not drawn.
        /// </summary>
        private static List<PXBasePanel> _selectedControls = new List<PXBasePanel>();
        #endregion

        #region Accessors
        /// <summary>
        /// Change flag checked first by GetDirty; while it is false, GetDirty searches the child
        /// panels instead.
        /// </summary>
        internal bool Dirty { get; set; }
        bool _mousePressed;
        bool _resizing;
        bool _moving;
        bool _mouseMoved;
        /// <summary>
        /// Edges grabbed at mouse down, kept until mouse up to decide which coordinates of Location
        /// get snapped.
        /// </summary>
        CardinalDirection _direction;
        int _ID;
        string _dataField;
        protected SerializationHelper _serialize;
        private Size _oldSize;

        //this sets the location where the panel was right-clicked
        protected Point _pasteLocation;

        internal int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        internal bool Moving
        {
            get { return _moving; }
            set { _moving = value; }
        }

        internal bool Resizing
        {
            get { return _resizing; }
            set { _resizing = value; }
        }

        internal bool MousePressed
        {
            get { return _mousePressed; }
            set { _mousePressed = value; }
        }

        internal bool MouseMoved
        {
            get { return _mouseMoved; }
            set { _mouseMoved = value; }
        }

        /// <summary>
        /// Point where the left button went down, relative to the control that raised the event;
        /// Point.Empty means no drag is in progress.
        /// </summary>
        Point _offset = System.Drawing.Point.Empty;
        internal Point Offset
        {
            get { return _offset; }
            set { _offset = value; }
        }

        public string DataField
        {
            get { return _dataField; }
            set { _dataField = value; }
        }

        #endregion

        #region Constructor
        public PXBasePanel()
        {
            // These virtual hooks run from the base constructor, so derived overrides run before
            // derived constructor bodies. _serialize is created last, and a derived class may
            // replace it.
            PreInitializeComponents();
            InitializeComponent();
            PostInitializeComponents();
            _serialize = new SerializationHelper(this);
            // Keeps the static selection list from holding panels that no longer exist.
            Disposed += (sender, e) => _selectedControls.Remove(this);
        }
        #endregion

        #region Methods

        public virtual void ResizePXControl(Control sender, Point location, CardinalDirection direction)
        {
            // Resizes only while the left button is held down.
            if (MousePressed == true && direction != null)
            {
                Select();

                if (Parent != null)
                {
                    // Clamps the pointer so the moved edges stay within the parent. Example: with
                    // Left 50 and a parent width of 300, X is kept within -50..250.
                    location.X = Math.Max(-Left, Math.Min(location.X, Parent.Width - Left));
                    location.Y = Math.Max(-Top, Math.Min(location.Y, Parent.Height - Top));
                }

                if (direction.E == true
                    && MinimumSize.Width <= location.X
                    && Dock != System.Windows.Forms.DockStyle.Right
                    && Dock != System.Windows.Forms.DockStyle.Fill)
                {
                    // On the east edge, the pointer X, relative to the control, becomes the new
                    // width.
                    Width = location.X;
                }

                // A MaximumSize of 0 or less counts as no limit here.
                if (direction.W == true
                    && MinimumSize.Width <= this.Width - location.X
                    && (MaximumSize.Width <= 0 || MaximumSize.Width >= this.Width - location.X)
                    && Dock != System.Windows.Forms.DockStyle.Left
                    && Dock != System.Windows.Forms.DockStyle.Fill)
                {
                    // On the west edge, a negative X moves the left edge outward and grows the
                    // width by the same amount. Example: width 100 and X -20 give Location.X - 20
                    // and width 120.
                    Location = new Point(Location.X + location.X, Location.Y);
                    Width -= location.X;
                }

                if (direction.S == true
                    && MinimumSize.Height <= location.Y
                    && Dock != System.Windows.Forms.DockStyle.Bottom
                    && Dock != System.Windows.Forms.DockStyle.Fill)
                {
                    Height = location.Y;
                }

                if (direction.N == true
                    && MinimumSize.Height <= this.Height - location.Y
                    && (MaximumSize.Height <= 0 || MaximumSize.Height >= this.Height - location.Y)
                    && Dock != System.Windows.Forms.DockStyle.Top
                    && Dock != System.Windows.Forms.DockStyle.Fill)
                {
                    // Same as the west edge, applied to Top and Height.
                    Location = new Point(Location.X, Location.Y + location.Y);
                    Height -= location.Y;
                }
            }
        }

        public virtual void MovePXControl(Control sender, Point location)
        {
            // A press at exactly (0,0) leaves Offset empty, so that drag does not move the
            // control.
            if (!Offset.IsEmpty && Resizing == false && MousePressed == true)
            {
                BringToFront();
                Point p = this.Location;
                // Keeps the grab point under the pointer: location minus Offset is how far the
                // pointer has moved since the press.
                p.X += location.X - Offset.X;
                p.Y += location.Y - Offset.Y;

                if (Parent != null)
                {
                    if (this.Dock != System.Windows.Forms.DockStyle.Right
                        && this.Dock != System.Windows.Forms.DockStyle.Left
                        && this.Dock != System.Windows.Forms.DockStyle.Fill)
                    {
                        // Keeps the whole control inside the parent, except on an axis where
                        // docking fixes the position. Example: with a parent width of 400 and a
                        // width of 100, X is held within 0..300.
                        p.X = Math.Max(0, Math.Min(p.X, Parent.Size.Width - this.Size.Width));
                    }

                    if (this.Dock != System.Windows.Forms.DockStyle.Top
                        && this.Dock != System.Windows.Forms.DockStyle.Bottom
                        && this.Dock != System.Windows.Forms.DockStyle.Fill)
                    {
                        p.Y = Math.Max(0, Math.Min(p.Y, Parent.Size.Height - this.Size.Height));
                    }

                    this.Location = p;
                }
                else
                {
                    this.Location = p;
                }
            }

        }

        public virtual XmlNode GetXmlNode()
        {
            XmlDocument xmlDoc = new XmlDocument();
            return xmlDoc.DocumentElement;
        }
        #endregion

        #region Controls

        #region Events
        protected virtual void PreInitializeComponents()
        {
        }

        protected virtual void PostInitializeComponents()
        {
            // Wires forwarding on the children that derived overrides added before calling this
            // base method.
            RegisterEventHandlers(this);
            this.Select();//this will allow the text box to listen to critical events such as Backspace
        }
        #endregion

        #region Methods
        public virtual void ClickSelect()
        {
            // Without Ctrl, the previous selection is cleared and each of those panels is
            // invalidated to erase its frame; with Ctrl, the selection is kept and this panel is
            // toggled.
            if ((Control.ModifierKeys & Keys.Control) != Keys.Control)
            {
                // Copied before clearing, so the old panels can still be invalidated.
                List<PXBasePanel> selectedControls = new List<PXBasePanel>(_selectedControls);
                _selectedControls.Clear();

                foreach (PXBasePanel control in selectedControls)
                {
                    control.Invalidate();
                }
            }

            // After a plain click the list is empty, so this panel is always added; with Ctrl, a
            // second click deselects it.
            if (_selectedControls.Contains(this))
            {
                _selectedControls.Remove(this);
            }
            else
            {
                _selectedControls.Add(this);
            }

            // Draws frames straight away instead of waiting for the next Paint.
            foreach (PXBasePanel control in _selectedControls)
            {
                control.DrawFocusFrame();
            }
        }

        //fields for copy and paste
        protected System.ComponentModel.IContainer components;
        protected ContextMenuStrip copyPasteContextMenu;
        protected ToolStripMenuItem copyMenuItem;
        protected ToolStripMenuItem pasteMenuItem;
        
        /// <summary>
        /// Wires the panel's own events to the virtual handlers; children are wired later by
        /// RegisterEventHandlers. The Padding of 3 sets the edge band that MouseDown treats as a
        /// resize grip, and the context menu holds only the copy item.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            
            MinimumSize = new System.Drawing.Size(36, 24);
            Padding = new Padding(3);

            //Set up event handlers
            MouseLeave += new EventHandler(PXBasePanel_MouseLeave);
            Paint += new PaintEventHandler(PXBasePanel_Paint);
            MouseMove += new MouseEventHandler(PXMouseMove);
            MouseDown += new MouseEventHandler(PXMouseDown);
            MouseUp += new MouseEventHandler(PXMouseUp);
            Click += new EventHandler(PXMouseClick);
            Leave += new EventHandler(PXBasePanel_Leave);
            Enter += new EventHandler(PXBasePanel_Enter);
            KeyDown += new KeyEventHandler(PXKeyDown);
            KeyUp += new KeyEventHandler(PXKeyUp);
            ParentChanged += new EventHandler(PXBasePanel_ParentChanged);

            ResumeLayout(false);
            
            BackColor = System.Drawing.Color.Transparent;
            Dirty = false;

            components = new System.ComponentModel.Container();
            this.copyPasteContextMenu = new ContextMenuStrip(this.components);
            this.copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();

            // Context Properties
            copyPasteContextMenu.SuspendLayout();
            SuspendLayout();
            
            //copyPasteContextMenu
            copyPasteContextMenu.Items.AddRange(new ToolStripItem[] { this.copyMenuItem });
            copyPasteContextMenu.Name = "copyPasteContextMenu";
            copyPasteContextMenu.Size = new System.Drawing.Size(169, 26);
            copyPasteContextMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(copyPasteContextMenu_ItemClicked);
            //
            // copyMenuItem
            //
            this.copyMenuItem.Name = "copyMenuItem";
            this.copyMenuItem.Size = new System.Drawing.Size(168, 22);
            this.copyMenuItem.Text = Resources.menu_copy;
            this.copyMenuItem.ShortcutKeyDisplayString = Resources.menu_copy_shortcut;
            this.copyMenuItem.ShortcutKeys = Keys.Control | Keys.C;

            // Context Properties
            copyPasteContextMenu.ResumeLayout(false);

            ResumeLayout(false);
        }

        public void PXBasePanel_ParentChanged(object sender, EventArgs e)
        {
            PXParentChanged();
        }

        //Context Menu Methods
        #region Context Menus
        private void copyPasteContextMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            PXCopyPasteItemClicked(sender, e);
        }

        /// <summary>
        /// Only Copy is acted on; any other item just closes the menu.
        /// </summary>
        protected virtual void PXCopyPasteItemClicked(Object sender, ToolStripItemClickedEventArgs e)
        {
            //Gets the clicked item from the e argument
            ToolStripItem clickedItem = e.ClickedItem;

            //if the user clicked Copy
            if (clickedItem.Equals(this.copyMenuItem))
            {
                PXCopyControl();
            }

            //hide the context menu
            copyPasteContextMenu.Hide();
        }

        protected virtual void PXCopyControl()
        {
            // After copying, focus moves to the parent, which fires Leave here, so the panel is
            // repainted and its frame shows the unfocused style.
            ClipboardCtrlFactory.CopyToClipboard(this);
            this.Parent.Select();
        }

        protected virtual void PXPasteControl()
        {

        }

        /// <summary>
        /// Empty in this class; PXKeyUp calls this overload on Ctrl+V, so pasting does nothing
        /// unless a subclass overrides it.
        /// </summary>
        protected virtual void PXPasteControl(bool setToCursorLocation)
        {

        }
        #endregion

        #region Tools
        protected virtual void RegisterEventHandlers(Control ctrl)
        {
            if (ctrl != null)
            {
                // Only direct children are wired; controls nested deeper do not forward their
                // events to this panel.
                foreach (Control childControl in ctrl.Controls)
                {
                    childControl.Click += new EventHandler(PXMouseClick);
                    childControl.MouseMove += new MouseEventHandler(PXMouseMove);
                    childControl.MouseDown += new MouseEventHandler(PXMouseDown);
                    childControl.MouseUp += new MouseEventHandler(PXMouseUp);
                    childControl.KeyDown += new KeyEventHandler(PXKeyDown);
                    childControl.KeyUp += new KeyEventHandler(PXKeyUp);
                }
            }
        }

        /// <summary>
        /// Rounds to the nearest multiple of gridSize, with halves going up. Example: 47 with a
        /// grid of 10 gives 4.7+0.5=5.2, truncated to 5, times 10 = 50; 44 gives 4.9, then 4, then
        /// 40.
        /// </summary>
        protected int Truncate(int value, int gridSize)
        {
            return (int)(Math.Truncate((double)value / gridSize + 0.5) * (double)gridSize);
        }

        /// <summary>
        /// The base reports no overlap, so a move always snaps; subclasses can override this to
        /// refuse a snapped location.
        /// </summary>
        protected virtual bool Overlap(Point location)
        {
            return false;
        }
        #endregion
        #endregion

        #endregion
        #region Panel Events

        protected void PXBasePanel_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Clearing Offset ends the drag, since MovePXControl acts only while it is
                // non-empty.
                Offset = System.Drawing.Point.Empty;
                Cursor = Cursors.Default;
                MousePressed = false;

                if (MouseMoved == true)
                {
                    if (Resizing == true)
                    {
                        Size size = new Size(
                                            Truncate(Size.Width, Utils.SnapUnit),
                                            Truncate(Size.Height, Utils.SnapUnit));

                        Size = size;

                        Point pt = Location;

                        // Location is snapped only on the west or north edge, the edges whose
                        // resize moved the origin; east and south resizes keep the origin.
                        if (_direction.W)
                        {
                            pt.X = Truncate(Location.X, Utils.SnapUnit);
                        }

                        if (_direction.N)
                        {
                            pt.Y = Truncate(Location.Y, Utils.SnapUnit);
                        }

                        Location = pt;

                        Resizing = false;
                    }

                    if (Moving == true)
                    {
                        Point location = new Point(
                                            Truncate(Location.X, Utils.SnapUnit),
                                            Truncate(Location.Y, Utils.SnapUnit));

                        // If the snapped spot overlaps, the control stays where the drag left it,
                        // unsnapped.
                        if (Overlap(location) == false)
                        {
                            Location = location;
                        }
                    }
                }

                // An unfocused sender gets its frame drawn now; a focused one is invalidated so
                // Paint redraws it.
                if (((Control)sender).Focused == false)
                {
                    DrawFocusFrame();
                }
                else
                {
                    Invalidate();
                }

                // Raised on every left release, including a plain click with no movement.
                OnControlSelected(sender, e);
            }
            else if (e.Button == MouseButtons.Right)
            {
                // The menu is shown first, then the pointer position is stored; Cursor.Position is
                // in screen coordinates, not panel coordinates.
                PXRightMouseButtonUp(sender, e);
                //storing the position when right clicked
                _pasteLocation = Cursor.Position;
            }
        }

        protected virtual void PXRightMouseButtonUp(Object sender, MouseEventArgs e)
        {
            //shows the context menu item
            copyPasteContextMenu.Show(this, e.Location);
        }

        protected void PXBasePanel_MouseDown(object sender, MouseEventArgs e)
        {
            // Reset on each press, so a release without motion does not snap.
            MouseMoved = false;

            if (e.Button == MouseButtons.Left)
            {
                Offset = new System.Drawing.Point(e.X, e.Y);

                Control target = sender as Control;

                if (target != null)
                {
                    _direction = new CardinalDirection();
                    // A press inside the padding band marks that edge; a press in the interior
                    // marks none, which leads to a move.
                    _direction.N = e.Y <= target.Padding.Top;
                    _direction.S = e.Y >= target.Height - target.Padding.Bottom;
                    _direction.W = e.X <= target.Padding.Left;
                    _direction.E = e.X >= target.Width - target.Padding.Right;

                    // Either of these starts a resize; anything else starts a move.
                    if (_direction.NS || _direction.EW)
                    {
                        Resizing = true;
                        Moving = false;
                        _oldSize = Size;

                        //Fix Mouse Up Event not fired after resizing from the edge of the control
                        Select();
                    }
                    else
                    {
                        Moving = true;
                        Resizing = false;
                    }

                    MousePressed = true;

                    // Selection is updated on every left press, before any movement.
                    ClickSelect();
                }
            }
        }

        protected void PXBasePanel_MouseMove(object sender, MouseEventArgs e)
        {
            Control target = sender as Control;
            // Set even with no button held, so hovering also counts as movement until the next
            // MouseDown resets it.
            MouseMoved = true;

            if (target != null)
            {
                // The cursor shape is updated on every move, whether or not a button is pressed.
                SetCursor(target, e.Location);

                if (this.Resizing == true)
                {
                    ResizePXControl(target, new Point(e.X, e.Y), _direction);
                    // Repaints so the frame follows the new size.
                    Invalidate();
                }
                else if (Moving == true)
                {
                    MovePXControl(target, new Point(e.X, e.Y));
                }
            }
        }

        protected void PXBasePanel_Click(object sender, EventArgs e)
        {
        }

        public virtual void PXEnter(Object sender, EventArgs e)
        {
            DrawFocusFrame();
        }

        public virtual void PXLeave(Object sender, EventArgs e)
        {
            Invalidate();
            Cursor = Cursors.Default;
            // Clearing MousePressed stops a drag or resize from continuing after focus has left.
            MousePressed = false;
        }

        public virtual void DrawFocusFrame()
        {
            // Draws directly on the window handle rather than inside Paint, so the frame vanishes
            // on the next repaint unless PXBasePanel_Paint draws it again, which it does for
            // selected panels.
            using (Graphics g = Graphics.FromHwnd(Handle))
            using (Pen pen = new Pen(Color.DarkOrange))
            using (System.Drawing.Drawing2D.GraphicsPath path = RoundedFrame.Create(new Rectangle(0, 0, Width - 1, Height - 1), 6))
            {
                // A red 3-pixel dashed frame appears when focus is in the panel or one of its
                // children; otherwise the frame is a 1-pixel dashed orange.
                if (ContainsFocus)
                {
                    pen.Color = Color.Red;
                    pen.Width = 3f;
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                }
                else
                {
                    pen.Color = Color.DarkOrange;
                    pen.Width = 1f;
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                }

                g.DrawPath(pen, path);
            }
        }

        public virtual void PXPaint(Object sender, EventArgs e)
        {
            if (_selectedControls.Contains(this))
                DrawFocusFrame();
        }

        public virtual void SetFocus(Object sender, EventArgs e)
        {
            Select();
        }

        public virtual void PXParentChanged()
        {
            // Copies only once the parent's handle has been created.
            if (Parent != null && Parent.Created == true)
            {
                this.BackColor = Parent.BackColor;
                this.ForeColor = Parent.ForeColor;
                this.Font = Parent.Font;
            }
        }

        public virtual void PXMouseUp(Object sender, MouseEventArgs e)
        {
            PXBasePanel_MouseUp(sender, e);
            // Resets the cursor after the base handler has run.
            Cursor = Cursors.Default;
        }
        public virtual void PXMouseDown(Object sender, MouseEventArgs e)
        {
            PXBasePanel_MouseDown(sender, e);
        }
        public virtual void PXMouseMove(Object sender, MouseEventArgs e)
        {
            PXBasePanel_MouseMove(sender, e);
        }
        private void PXBasePanel_MouseLeave(object sender, System.EventArgs e)
        {
            Cursor = Cursors.Default;
        }
        public virtual void PXMouseClick(Object sender, EventArgs e)
        {
            PXBasePanel_Click(sender, e);
        }
        protected void PXBasePanel_Enter(object sender, System.EventArgs e)
        {
            PXEnter(sender, e);
        }
        protected void PXBasePanel_Leave(object sender, System.EventArgs e)
        {
            PXLeave(sender, e);
        }
        internal void PXBasePanel_Paint(object sender, PaintEventArgs e)
        {
            if (_selectedControls.Contains(this))
                DrawFocusFrame();
        }
        public virtual void PXDoubleClick(Object sender, EventArgs e)
        {
        }
        public virtual void PXBaseControl_DoubleClick(Object sender, EventArgs e)
        {
            PXDoubleClick(sender, e);
        }

        #region Event Handlers
        protected virtual void OnControlSelected(object sender, EventArgs e)
        {
            if (ControlSelected != null)
            {
                #region Make the Panel always selected when you select components from the PXAnswerPanel
                // When a PXAnswerPanel or Label raised the event, this panel is reported as the
                // selected control and takes focus, so the panel is selected rather than its part.
                if ((sender as PXAnswerPanel) != null || (sender as Label) != null)
                {
                    ControlSelected(this, new EventArgs());
                    Select();
                }
                else
                {
                    ControlSelected(sender, e);
                }
                // Runs only when ControlSelected has a handler.
                BringToFront();
                #endregion
            }
        }
        #endregion

        private void SetCursor(Control target, Point point)
        {
            CardinalDirection dir = new CardinalDirection();
            // Uses a fixed 3-pixel band and ignores edges fixed by docking; this only chooses the
            // cursor, while MouseDown decides resizing from Padding.
            dir.N = point.Y <= 3 && target.Dock != System.Windows.Forms.DockStyle.Top && target.Dock != System.Windows.Forms.DockStyle.Fill;
            dir.S = point.Y >= target.Height - 3 && target.Dock != System.Windows.Forms.DockStyle.Bottom && target.Dock != System.Windows.Forms.DockStyle.Fill;
            dir.W = point.X <= 3 && target.Dock != System.Windows.Forms.DockStyle.Left && target.Dock != System.Windows.Forms.DockStyle.Fill;
            dir.E = point.X >= target.Width - 3 && target.Dock != System.Windows.Forms.DockStyle.Right && target.Dock != System.Windows.Forms.DockStyle.Fill;

            // The diagonal cursors are checked before the straight ones.
            if (dir.NWSE)
            {
                target.Cursor = Cursors.SizeNWSE;
            }
            else if (dir.NESW)
            {
                target.Cursor = Cursors.SizeNESW;
            }
            else if (dir.EW)
            {
                target.Cursor = Cursors.SizeWE;
            }
            else if (dir.NS)
            {
                target.Cursor = Cursors.SizeNS;
            }
            else
            {
                if (MousePressed == true && Resizing != true)//Fix Moving error setting a different resizing cursor while moving the control
                {
                    target.Cursor = Cursors.SizeAll;
                }
                else
                {
                    target.Cursor = Cursors.Default;
                }
            }
        }

        public virtual void PXKeyDown(object sender, KeyEventArgs e)
        {
            // Keys typed in a TextBox are left to it, so Delete edits text instead of removing the
            // panel.
            if (sender is TextBox)
            {
                return;
            }

            if (e.KeyCode == Keys.Delete)
            {
                // Disposing removes the panel from its parent and, through the Disposed handler,
                // from the selection.
                Dispose();
            }
        }

        private void PXKeyUp(Object sender, KeyEventArgs e)
        {
            // Handled on key up: Ctrl+C copies this panel, and Ctrl+V calls the paste overload
            // with false.
            if (e.Control)
            {
                if (e.KeyCode == Keys.C)
                {
                    PXCopyControl();
                }
                else if (e.KeyCode == Keys.V)
                {
                    PXPasteControl(false);
                }
            }
        }
        #endregion

        #region GetDirty Method
        public virtual bool GetDirty()
        {
            // Returns true at the first dirty child, searching depth-first through nested
            // PXBasePanel children; child controls of other types are not searched.
            if (Dirty == true)
            {
                return Dirty;
            }
            else
            {
                foreach (PXBasePanel child in Controls.OfType<PXBasePanel>())
                {
                    if (child.GetDirty() == true)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        #endregion

        #region IXmlSerializable Members

        public virtual XmlSchema GetSchema()
        {
            // Delegates to the helper, which PXBaseControl replaces with one built around its
            // child control.
            return _serialize.GetSchema();
        }

        public virtual void ReadXml(XmlReader reader)
        {
            _serialize.ReadXml(reader);
        }
        public virtual void WriteXml(XmlWriter writer)
        {
            _serialize.WriteXml(writer);
        }
        #endregion
    }
}
