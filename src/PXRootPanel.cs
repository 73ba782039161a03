/*
 * Acts as the design surface and root of a form: it paints a dotted grid, hosts the question
 * panels, and serializes itself and its children as XML through a SerializationHelper. It tracks
 * unsaved changes through a list of controls added since the last load or reset, a Dirty flag and
 * each child panel's own state. A floating tool strip and a property window follow the selected
 * child, and copy and paste go through ClipboardCtrlFactory. Colours and font are read from and
 * written to application settings rather than held by the panel.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Collections.Generic;
using System.Linq;
using FormBuilder.Properties;

namespace FormBuilder
{
    public class PXRootPanel : Panel, IXmlSerializable
    {
        /// <summary>
        /// Must be assigned before any child is selected, because qp_QuestionControlSelected calls
        /// it without a null check.
        /// </summary>
        private PropertyWindow _propertyWindow;
        private PXToolStrip floatingToolStrip;
        protected ContextMenuStrip copyPasteContextMenu;
        protected System.ComponentModel.IContainer components;
        protected ToolStripMenuItem copyMenuItem;
        protected ToolStripMenuItem pasteMenuItem;
        /// <summary>
        /// Screen coordinates of the last right-click, converted to client coordinates when
        /// pasting.
        /// </summary>
        protected Point _pasteLocation;
        internal PXToolStrip FloatingToolStrip
        {
            get { return floatingToolStrip; }
            set { floatingToolStrip = value; }
        }
        internal PropertyWindow PropertyWindow
        {
            get { return _propertyWindow; }
            set { _propertyWindow = value; }
        }

        private SerializationHelper _serialize;
        /// <summary>
        /// Read from the ID attribute on load and written back on save; it has no setter.
        /// </summary>
        private string _ID;

        public string ID
        {
            get { return _ID; }
        }

        public PXGrid Grid
        {
            get { return _grid; }
            set { _grid = value; }
        }

        // Should only be used when adding or removing new controls to the grid.
        // Add/Remove function in PXQuestionPanel, PXStaticTextPanel, PXSortedListPanel
        // Clear io called by the save button in PXFormBuilderDlg, and when a main
        // module wants to load a new form.
        public List<Control> _newControls;

        private PXTransparentPanel placeHolder = new PXTransparentPanel();
        private PXGrid _grid = new PXGrid();

        /// <summary>
        /// Hides the base Height, so the grid update only happens when Height is set through a
        /// PXRootPanel reference. HCells follows the assigned value divided by the cell height;
        /// e.g. 121 / 24 gives 5.
        /// </summary>
        public new int Height
        {
            get
            {
                return base.Height;
            }
            set
            {
                base.Height = value;
                Grid.HCells = value / Grid.CellSize.Height;
            }
        }

        /// <summary>
        /// Backed by application settings, so every PXRootPanel shares one value and any assignment
        /// changes the setting.
        /// </summary>
        public override Color ForeColor
        {
            get
            {
                return Properties.Settings.Default.ForeColor;
            }
            set
            {
                Properties.Settings.Default.ForeColor = value;
            }
        }

        public override Color BackColor
        {
            get
            {
                return Properties.Settings.Default.BackColor;
            }
            set
            {
                Properties.Settings.Default.BackColor = value;
            }
        }

        public override Font Font
        {
            get
            {
                return Properties.Settings.Default.Font;
            }
            set
            {
                Properties.Settings.Default.Font = value;
            }
        }

        /// <summary>
        /// Report both colours as always needing to be saved.
        /// </summary>
        public bool ShouldSerializeForeColor()
        {
            return true;
        }
        public bool ShouldSerializeBackColor()
        {
            return true;
        }

        internal bool Dirty { get; set; }

        // serializable, represents the root tree node of the form
        public PXRootPanel()
        {
            InitializeComponent();
            _serialize = new SerializationHelper(this);
        }

        #region UI Methods
        /// <summary>
        /// Sets up the grid, tool strip and paste menu; the closing Clear and Dirty reset keep
        /// anything added here from counting as an unsaved change.
        /// </summary>
        private void InitializeComponent()
        {
            _newControls = new List<Control>();
            this.AllowDrop = true;
            this.Location = new System.Drawing.Point(3, 3);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "formRootPanel";
            this.Size = new System.Drawing.Size(745, 961);
            this.MinimumSize = new System.Drawing.Size(745, 961);
            this.TabIndex = 0;
            this.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.PXRootPanel_ControlAdded);
            this.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.PXRootPanel_ControlRemoved);

            this.Grid.CellSize = new System.Drawing.Size(24, 24);
            this.Grid.HCells = 31;
            this.Grid.Origin = new System.Drawing.Point(0, 0);
            this.Grid.VCells = 40;
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            // C+P Context Menu creation
            components = new System.ComponentModel.Container();
            copyPasteContextMenu = new ContextMenuStrip(components);
            copyMenuItem = new ToolStripMenuItem();
            pasteMenuItem = new ToolStripMenuItem();

            copyPasteContextMenu.SuspendLayout();

            // floating tool strip that holds the package of default propeties for standard question props
            floatingToolStrip = new PXToolStrip();
            this.SuspendLayout();
            floatingToolStrip.ForeColor = Color.Black;
            floatingToolStrip.HiddenProperties = null;
            floatingToolStrip.Location = new System.Drawing.Point(0, 0);
            floatingToolStrip.Name = "floatingToolStrip";
            floatingToolStrip.SelectedObject = null;
            floatingToolStrip.Size = new System.Drawing.Size(240, 26);
            floatingToolStrip.TabIndex = 0;
            floatingToolStrip.Text = "floatingToolStrip";
            floatingToolStrip.VisibleProperties = new string[] { "Font", "Size", "BackColor", "Location", 
                                                                 "ForeColor", "Enabled", "TabIndex", "Visible", "Anchor", "Dock", "Multiline", 
                                                                 "BorderStyle", "MaxLength", "WordWrap", "DataField", "MousePressed", "Text",
                                                                 "TextAlign", "Orientation", "ActionCode"};
            this.Controls.Add(floatingToolStrip);

            // context menu for copy and paste
            copyPasteContextMenu.Items.AddRange(new ToolStripItem[] { pasteMenuItem });
            copyPasteContextMenu.Name = "copyPasteContextMenu";
            copyPasteContextMenu.Size = new System.Drawing.Size(169, 26);
            copyPasteContextMenu.ItemClicked += new ToolStripItemClickedEventHandler(copyPasteContextMenu_ItemClicked);

            pasteMenuItem.Name = "pasteMenuItem";
            pasteMenuItem.Size = new System.Drawing.Size(168, 22);
            pasteMenuItem.Text = Resources.menu_paste;
            pasteMenuItem.ShortcutKeyDisplayString = Resources.menu_paste_shortcut;
            pasteMenuItem.ShortcutKeys = Keys.V | Keys.Control;

            copyPasteContextMenu.ResumeLayout(false);

            this.MouseUp += new System.Windows.Forms.MouseEventHandler(PXRootPanel_MouseUp);
            this.KeyUp += new KeyEventHandler(PXRootPanel_KeyUp);

            this.ResumeLayout(false);

            _newControls.Clear();
            Dirty = false;
        }

        /// <summary>
        /// Updates the property window for any sender, but only Control senders move the tool strip
        /// and only PXBasePanel senders draw a focus frame. Hiding, retargeting and showing again
        /// makes the strip reappear on top for the new selection.
        /// </summary>
        public void qp_QuestionControlSelected(object sender, EventArgs e)
        {
            _propertyWindow.SetSelectedObject(sender);
            Control ctrl = sender as Control;
            if (ctrl != null)
            {
                floatingToolStrip.Hide();
                floatingToolStrip.SetSelectedControl(ctrl);
                floatingToolStrip.BringToFront();
                floatingToolStrip.Show();
            }
            PXBasePanel panel = sender as PXBasePanel;
            if (panel != null)
            {
                panel.DrawFocusFrame();
            }
        }

        public void qp_QuestionControlDeleted(object sender, EventArgs e)
        {
            if (floatingToolStrip != null)
            {
                floatingToolStrip.Hide();
            }
        }
        #endregion

        #region Copy and Paste Methods
        private void copyPasteContextMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            PXCopyPasteItemClicked(sender, e);
        }

        protected void PXCopyPasteItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ToolStripItem item = e.ClickedItem;
            // Both checks run independently, and a click matching neither item just closes the
            // menu.
            if (item.Equals(copyMenuItem))
            {
                PXCopyControl();
            }
            if (item.Equals(pasteMenuItem))
            {
                PXPasteControl();
            }
            this.copyPasteContextMenu.Hide();
        }

        protected void PXCopyControl()
        {
            ClipboardCtrlFactory.CopyToClipboard(this);
            this.Parent.Select();
        }

        protected void PXPasteControl()
        {
            PXPasteControl(true);
        }

        protected void PXPasteControl(bool setToCursorLocation)
        {
            // Anything on the clipboard that is not a PXBaseDeletablePanel is ignored.
            PXBaseDeletablePanel newControl = ClipboardCtrlFactory.GetCtrlFromClipboard() as PXBaseDeletablePanel;
            if (newControl != null)
            {
                if (setToCursorLocation)
                {
                    Point clientPoint = this.PointToClient(this._pasteLocation);
                    // Rounds each coordinate to the nearest snap multiple; a point 1.6 snap units
                    // in becomes 2 units, and one 1.4 units in becomes 1.
                    Point offsetPoint = new Point((int)(System.Math.Truncate(clientPoint.X / (double)Utils.SnapUnit + 0.5))*Utils.SnapUnit,
                        (int)(System.Math.Truncate(clientPoint.Y / (double)Utils.SnapUnit + 0.5))*Utils.SnapUnit);
                    // Clamps so the pasted control stays inside the panel; a 200-wide control at X
                    // 600 on a 745-wide panel moves to 744 - 200 = 544. A control wider than the
                    // panel ends up with a negative X.
                    if (newControl.Width + offsetPoint.X > this.Width - 1)
                    {
                        offsetPoint.X = this.Width - 1 - newControl.Width;
                    }

                    if (newControl.Height + offsetPoint.Y > this.Height - 1)
                    {
                        offsetPoint.Y = this.Height - 1 - newControl.Height;
                    }

                    newControl.Location = offsetPoint;
                }
                else
                {
                    // Keyboard paste offsets the copy by half a grid cell, 12 pixels each way with
                    // 24-pixel cells, so it lands diagonally down from the copied location.
                    Point offsetPoint = new Point(newControl.Location.X + this.Grid.CellSize.Width / 2,
                                                  newControl.Location.Y + this.Grid.CellSize.Height / 2);
                    if (newControl.Width + offsetPoint.X > this.Width - 1)
                    {
                        offsetPoint.X = this.Width - 1 - newControl.Width;
                    }

                    if (newControl.Height + offsetPoint.Y > this.Height - 1)
                    {
                        offsetPoint.Y = this.Height - 1 - newControl.Height;
                    }

                    newControl.Location = offsetPoint;
                }
                newControl.SuspendLayout();
                // Without this block, pasted controls are added to the Controls list but not to the zindex of the rootpanel.
                {
                    newControl.ParentChanged -= new EventHandler(newControl.PXBasePanel_ParentChanged);
                    this.Controls.Add(newControl);
                    newControl.ParentChanged += new EventHandler(newControl.PXBasePanel_ParentChanged);
                }

                newControl.BringToFront(); //without this line pasted controls do not appear on the form
                newControl.ResumeLayout(true);

                // Wired after insertion so that selecting or disposing the pasted control updates
                // the property window and tool strip like any other child.
                newControl.ControlSelected += new ControlSelectedEventHandler(qp_QuestionControlSelected);
                newControl.Disposed += new EventHandler(qp_QuestionControlDeleted);

                qp_QuestionControlSelected(newControl, new EventArgs());
            }
        }

        private void PXRootPanel_KeyUp(object sender, KeyEventArgs e)
        {
            // Ctrl+V uses the copied location plus half a cell rather than the cursor; only the
            // context menu pastes at the right-click point.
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

        protected override void OnPaint(PaintEventArgs e)
        {
            // paint the background white, then restore the back color in case it is used in designer
            Color temp = this.BackColor;
            // The swap goes through the settings-backed BackColor, so the stored value changes
            // briefly and is then restored.
            this.BackColor = Color.White;
            base.OnPaintBackground(e);
            this.BackColor = temp;

            Pen pen = new Pen(Color.DarkSeaGreen, 1);
            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            pen.DashCap = System.Drawing.Drawing2D.DashCap.Round;
            // Recomputed on each paint from the panel size; the initial 745 x 961 gives 745 / 24 =
            // 31 columns and 961 / 24 = 40 rows, the same values InitializeComponent sets.
            Grid.VCells = this.Width / Grid.CellSize.Width;
            Grid.HCells = (this.Height) / Grid.CellSize.Height;
            Grid.DrawGrid(e.Graphics, pen);
            pen.Dispose();
        }

        private void PXRootPanel_ControlRemoved(object sender, ControlEventArgs e)
        {
            // Nothing is tracked while the panel is hidden.
            if (this.Visible)
            {
                if (e.Control is PXQuestionPanel || e.Control is PXStaticTextPanel)
                {
                    // Removing a control added since the last reset only cancels that addition,
                    // while removing an older control marks the form dirty.
                    if (_newControls.Contains(e.Control))
                    {
                        _newControls.Remove(e.Control);
                    }
                    else
                    {
                        Dirty = true;
                    }
                }
            }
        }

        private void PXRootPanel_ControlAdded(object sender, ControlEventArgs e)
        {
            if (this.Visible)
            {
                if (e.Control is PXQuestionPanel || e.Control is PXStaticTextPanel)
                {
                    // Records question and static text panels added while visible; GetDirty treats
                    // any entry as an unsaved change.
                    _newControls.Add(e.Control);
                }
            }
        }

        public void AddTopControl(Control ctrl)
        {
            this.Controls.Add(ctrl);
        }

        public void SetChildIndex(Control ctrl, int index)
        {
            this.Controls.SetChildIndex(ctrl, index);
        }

        public void PXRootPanel_MouseMove(object sender, MouseEventArgs e)
        {
            PXBasePanel basePanel = sender as PXBasePanel;
            if (basePanel != null)
            {
                this.SuspendLayout();
                basePanel.Invalidate();
                Size s = basePanel.Size;
                // A new transparent placeholder takes the dragged panel's z position and docks to
                // the top. The panel itself is undocked, raised to the front and given back the
                // size it had before the dock change.
                placeHolder = new PXTransparentPanel();
                placeHolder.Size = basePanel.Size;
                int zOrder = this.Controls.GetChildIndex(basePanel);
                this.Controls.Add(placeHolder);
                this.Controls.SetChildIndex(placeHolder, zOrder);
                basePanel.Dock = DockStyle.None;
                placeHolder.Dock = DockStyle.Top;
                basePanel.BringToFront();
                basePanel.Size = s;
                this.ResumeLayout(true);
            }
        }

        public void PXRootPanel_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                this.copyPasteContextMenu.Show(this, e.Location);
                _pasteLocation = Cursor.Position;
            }
        }

        public bool GetDirty()
        {
            // The form counts as unsaved when the flag is set, when any tracked control was added,
            // or when any child PXBasePanel reports its own changes.
            if (Dirty || _newControls.Count > 0)
            {
                return true;
            }

            foreach (PXBasePanel ctrl in this.Controls.OfType<PXBasePanel>())
            {
                if (ctrl.GetDirty())
                {
                    return true;
                }
            }

            return false;
        }

        // returns the serialized version of the form
        public string SerializeForm()
        {
            string strValue = "";
            // puts objects in order (top down) before serializing
            {
                StringBuilder sb = new StringBuilder();

                // using a string writer that writes to a stringbuilder with utf-8 encoding instead of the default
                // (UTF-16)
                StringWriterWithEncoding stringWriter = new StringWriterWithEncoding(sb, System.Text.Encoding.UTF8);
                // serializes the root node, which serializes children, and so on
                XmlSerializer serializer = new XmlSerializer(this.GetType());
                // Built before any index changes, ordered top to bottom and then left to right
                // within a row.
                var controlList = Controls.Cast<Control>().OrderBy(c => c.Location.Y).ThenBy(c => c.Location.X).ToList();
                foreach (PXQuestionPanel questionPanel in this.Controls.OfType<PXQuestionPanel>())
                {
                    questionPanel.DefaultButtonCheck();
                }
                // Fit the form height to the lowest control, rounded up to the grid.
                int formHeightCorrector = 0;
                foreach (PXBaseDeletablePanel ctrl in this.Controls.OfType<PXBaseDeletablePanel>())
                {
                    if (ctrl.Bottom > formHeightCorrector)
                        formHeightCorrector = ((int)Math.Ceiling(ctrl.Bottom / 24.0))*24 + 1;
                }
                this.Height = formHeightCorrector;

                int zIndex = 0;
                int tabIndex = 0;
                foreach (Control c in controlList)
                {
                    // Child index and tab index follow the sorted order. For a control whose exact
                    // type is PXQuestionPanel, the result of SetTabOrder becomes the next tab
                    // index.
                    Controls.SetChildIndex(c, zIndex);
                    zIndex++;
                    c.TabIndex = tabIndex++;
                    if (c.GetType() == typeof(PXQuestionPanel))
                    {
                        tabIndex = ((PXQuestionPanel)c).SetTabOrder(tabIndex);
                    }
                }
                int previousZ = -1;
                int currentZ = 0;
                foreach (Control currentQuestion in controlList)
                {
                    // Splits the list at each page break and at the last control. Controls whose
                    // child index lies from the previous break up to, but not including, the
                    // current one are renumbered from previousZ + 1, with PXPicturePanel controls
                    // placed after the rest, and page breaks are not renumbered. The first segment
                    // starts at -1, so its controls are numbered from 0.
                    if (currentQuestion is PXPageBreak || currentQuestion == controlList.Last())
                    {
                        zIndex = 1;
                        currentZ = Controls.GetChildIndex(currentQuestion);
                        List<Control> movingControls = Controls.Cast<Control>().Where(c => Controls.GetChildIndex(c) < currentZ && Controls.GetChildIndex(c) >= previousZ).OrderBy(c => c is PXPicturePanel).ToList();//realize a list because we are about to set inderexes in it
                        foreach (Control mc in movingControls)
                        {
                            if (!(mc is PXPageBreak)) //exception because we don't want to lose all the page breaks except the last one
                            {
                                Controls.SetChildIndex(mc, previousZ + zIndex);
                                zIndex++;
                            }
                        }
                        previousZ = currentZ;
                    }
                }
                try
                {
                    // On failure the stack trace is shown and the builder cleared, so the method
                    // returns an empty string; the cursor is reset and the writer closed either
                    // way.
                    serializer.Serialize(stringWriter, this);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.StackTrace, ex.Message);
                    sb.Clear();
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                    stringWriter.Close();
                }

                strValue = sb.ToString();
            }
            return strValue;
        }

        XmlSchema IXmlSerializable.GetSchema()
        {
            return _serialize.GetSchema();
        }

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            // Takes the ID from the element's attribute before handing the rest to the helper.
            reader.MoveToAttribute("ID");
            _ID = reader.Value;
            this._serialize.ReadXml(reader);

            // Controls created while reading are not counted as changes.
            _newControls.Clear();
            Dirty = false;
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            // Attributes must be written before any element content, so the ID goes first.
            writer.WriteAttributeString("ID", _ID);
            _serialize.WriteXml(writer);
        }
    }
}
