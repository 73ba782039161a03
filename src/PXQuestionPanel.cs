/*
 * A form-builder question panel that pairs a multiline question TextBox with an answer panel
 * inside a SplitContainer. The splitter distance is kept in pixels separately for each
 * orientation. When a stored distance is zero, it is taken from a percentage ratio instead. Dirty
 * tracking combines three things: a snapshot of the question text, a list of answer controls added
 * since the last load, and each answer control's own GetDirty. Serialization goes through a
 * SerializationHelper wrapping the question text, and ReadXml must see the elements in the order
 * WriteXml writes them. Pasting from the clipboard accepts only a control whose type matches the
 * answer type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;

namespace FormBuilder
{
    public class PXQuestionPanel : PXBaseQuestionPanel
    {
        private SplitContainer splitContainer;
        private TextBox questionText;
        private PXAnswerPanel answerPanel;

        /// <summary>
        /// Percentage of the panel's height (horizontal) or width (vertical) given to the question
        /// side when no pixel distance is stored. For a width of 366 this gives 366 × 38 / 100 =
        /// 139.08, truncated to 139.
        /// </summary>
        private double _splitDistanceRatio = 38.0;

        public string QuestionText
        {
            get { return questionText.Text; }
        }

        /// <summary>
        /// The value is forwarded to answerPanel only once that panel exists, which is why the
        /// typed constructor sets it after InitializeComponent.
        /// </summary>
        private PXAnswerPanelType _answerType;
        public PXAnswerPanelType AnswerType
        {
            get { return _answerType; }
            set 
            { 
                _answerType = value;
                if (answerPanel != null)
                {
                    answerPanel.AnswerType = value;
                }
            }
        }

        /// <summary>
        /// The child controls get the colour before the base does. The null checks cover any call
        /// made before InitializeComponent has created them.
        /// </summary>
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                if (answerPanel != null)
                {
                    answerPanel.ForeColor = value;
                }

                if (questionText != null)
                {
                    questionText.ForeColor = value;
                }

                base.ForeColor = value;
            }
        }

        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                if (answerPanel != null)
                {
                    answerPanel.BackColor = value;
                }

                if (questionText != null)
                {
                    questionText.BackColor = value;
                }

                base.BackColor = value;
            }
        }

        /// <summary>
        /// Question text as it was at the last initialization or ReadXml. GetDirty compares the
        /// current text against it.
        /// </summary>
        private string _oldText = "";
        /// <summary>
        /// Orientation in force at the last splitter adjustment. SplitterMoved snaps the splitter
        /// only while the current orientation still equals it, so moves caused by switching
        /// orientation are left alone.
        /// </summary>
        protected Orientation _oldOrientation;

        /// <summary>
        /// The setter switches the split, sets the minimum size for the new layout, and restores
        /// the stored distance for that orientation. If no distance is stored, it derives one from
        /// the ratio and stores it. For example, horizontal with HSplitDistance 0 and a height of
        /// 72 gives 38 × 72 / 100 = 27. _oldOrientation is updated only after the distance is
        /// applied, and the answer panel is then refitted.
        /// </summary>
        public Orientation Orientation
        {
            get { return splitContainer.Orientation; }
            set 
            {
                splitContainer.Orientation = value;

                if (splitContainer.Orientation == Orientation.Horizontal)
                {
                    this.MinimumSize = new Size(48, 72);
                    
                    if(HSplitDistance != 0)
                    {
                        splitContainer.SplitterDistance = HSplitDistance;
                    }
                    else
                    {
                        splitContainer.SplitterDistance = (int)((_splitDistanceRatio * this.Size.Height)/100);
                        HSplitDistance = (int)((_splitDistanceRatio * this.Size.Height) / 100);
                    }
                }
                else if (splitContainer.Orientation == Orientation.Vertical)
                {
                    this.MinimumSize = new Size(84, 36);
                    
                    if (VSplitDistance != 0)
                    {
                        splitContainer.SplitterDistance = VSplitDistance;
                    }
                    else
                    {
                        splitContainer.SplitterDistance = (int)((this.Width * _splitDistanceRatio) / 100);
                        VSplitDistance = (int)((this.Width * _splitDistanceRatio) / 100);
                    }
                }

                _oldOrientation = this.Orientation;
                answerPanel.SizeToFit();
            }
        }

        /// <summary>
        /// Pixel splitter distances, one per orientation. Zero means none is stored, and the ratio
        /// is used in its place.
        /// </summary>
        public int VSplitDistance { get; set; }
        public int HSplitDistance { get; set; }

        /// <summary>
        /// Hides the base Size, so only calls made through a PXQuestionPanel reference take this
        /// path. The stored distances are captured before resizing and reapplied afterwards. The
        /// question side therefore keeps its pixel size instead of any value the splitter handlers
        /// write while the size changes.
        /// </summary>
        public new Size Size
        {
            get { return base.Size; }
            set 
            {
                int oldHDistance = HSplitDistance;
                int oldVDistance = VSplitDistance;

                base.Size = value;

                if (this.Orientation == Orientation.Horizontal)
                {
                    HSplitDistance = oldHDistance;
                    splitContainer.SplitterDistance = HSplitDistance;
                }
                else if (this.Orientation == Orientation.Vertical)
                {
                    VSplitDistance = oldVDistance;
                    splitContainer.SplitterDistance = VSplitDistance;
                }
            }
        }

        /// <summary>
        /// The getter recomputes the ratio from the live distance and caches it in
        /// _splitDistanceRatio; for example, 139 px of a 366 px width gives 13900 / 366 ≈ 37.98.
        /// The setter multiplies, casts to int, then divides as integers: 38.0 × 72 = 2736, and
        /// 2736 / 100 = 27. It does not update HSplitDistance or VSplitDistance, so a later
        /// SizeChanged restores any non-zero stored distance.
        /// </summary>
        public double SplitterDistanceRatio
        {
            get
            {
                int splitDistance = splitContainer.SplitterDistance;

                if (this.Orientation == Orientation.Horizontal)
                {
                    _splitDistanceRatio = (double)(splitDistance * 100) / this.Size.Height;
                }
                else
                {
                    _splitDistanceRatio = (double)(splitDistance * 100) / this.Size.Width;
                }

                return _splitDistanceRatio;
            }
            set
            {
                int splitDistance = 0;

                if (this.Orientation == Orientation.Horizontal)
                {
                    splitDistance = (int)(value * this.Size.Height) / 100;
                }
                else
                {
                    splitDistance = (int)(value * this.Size.Width) / 100;
                }

                splitContainer.SplitterDistance = splitDistance;
                _splitDistanceRatio = value;
            }
        }

        /// <summary>
        /// Answer controls added since the last initialization or ReadXml. While the list is
        /// non-empty, GetDirty returns true. Removing a control that is not in the list marks the
        /// panel Dirty.
        /// </summary>
        List<Control> _newControls;
        
        #region Constructors

        /// <summary>
        /// InitializeComponent must run first, because every later step uses the controls it
        /// creates. _serialize is built last, around the finished question TextBox.
        /// </summary>
        public PXQuestionPanel()
        {
            this.InitializeComponent();
            PostInitializeComponent();
            RegisterEventHandlers(this.splitContainer.Panel1);
            RegisterEventHandlers(this.splitContainer.Panel2);
            questionText.Select();

            _serialize = new SerializationHelper(this.questionText);
        }

        /// <summary>
        /// AnswerType is assigned between the two initialization steps, once answerPanel exists, so
        /// the setter can pass the type on to it.
        /// </summary>
        public PXQuestionPanel(PXAnswerPanelType answerType)
        {
            this.InitializeComponent();
            AnswerType = answerType;
            PostInitializeComponent();
            RegisterEventHandlers(this.splitContainer.Panel1);
            RegisterEventHandlers(this.splitContainer.Panel2);
            questionText.Select();

            _serialize = new SerializationHelper(this.questionText);
        }

        #endregion


        #region UI Initialization

        /// <summary>
        /// The Orientation assignment goes through the property setter. With VSplitDistance set to
        /// 0, that setter computes the vertical distance from the ratio and stores it.
        /// HSplitDistance starts at 30, so the first switch to horizontal uses 30. The handlers on
        /// answerPanel are attached after it is placed in Panel2. At the end, _newControls is
        /// cleared and the text snapshot is taken, so a newly built panel reports itself not dirty.
        /// </summary>
        void InitializeComponent()
        {
            _newControls = new List<Control>();

            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.questionText = new System.Windows.Forms.TextBox();
            this.answerPanel = new FormBuilder.PXAnswerPanel();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();

            // splitContainer
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(3, 3);
            this.splitContainer.Name = "splitContainer";

            this.HSplitDistance = 30;
            this.VSplitDistance = 0;
            this.Orientation = System.Windows.Forms.Orientation.Vertical;
            this._oldOrientation = System.Windows.Forms.Orientation.Vertical;

            this.splitContainer.Panel1.Padding = new Padding(5);
            this.splitContainer.Panel1.Controls.Add(this.questionText);
            this.splitContainer.Panel2.Padding = new Padding(3);
            this.splitContainer.Panel2.Controls.Add(this.answerPanel);

            this.splitContainer.Size = new System.Drawing.Size(366, 30);
            this.splitContainer.SplitterDistance = (int)(this.Width * _splitDistanceRatio / 100);
            this.splitContainer.TabIndex = 0;
            this.splitContainer.SplitterMoved += new SplitterEventHandler(PXQuestionPanel_SplitterMoved);
            this.splitContainer.SplitterMoving += new SplitterCancelEventHandler(PXQuestionPanel_SplitterMoving);

            // questionText
            this.questionText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.questionText.Location = new System.Drawing.Point(0, 0);
            this.questionText.Multiline = true;
            this.questionText.Name = "questionText";
            this.questionText.Size = new System.Drawing.Size(60, 24);
            this.questionText.TabIndex = 0;

            // answerPanel
            this.answerPanel.LastControlFocused = null;
            this.answerPanel.Location = new System.Drawing.Point(3, 3);
            this.answerPanel.Name = "answerPanel";
            this.answerPanel.Size = new System.Drawing.Size(204, 24);
            this.answerPanel.TabIndex = 0;
            this.answerPanel.ChildControlSelected += new ControlSelectedEventHandler(this.answerPanel_ChildControlSelected);
            this.answerPanel.Click += new EventHandler(this.answerPanel_Click);
            this.answerPanel.ControlAdded += new ControlEventHandler(this.PXQuestionPanel_AnswerControlAdded);
            this.answerPanel.ControlRemoved += new ControlEventHandler(this.PXQuestionPanel_AnswerControlRemoved);
            this.answerPanel.Dock = DockStyle.Fill;

            // PXQuestionPanel
            this.Controls.Add(this.splitContainer);
            this.MinimumSize = new System.Drawing.Size(84, 36);
            this.DoubleClick += new EventHandler(PXDoubleClick);
            this.ControlSelected += new ControlSelectedEventHandler(PXQuestionPanel_QuestionControlSelected);
            this.SizeChanged += new EventHandler(PXQuestionPanel_SizeChanged);
            this.MouseEnter += new EventHandler(PXQuestionPanel_MouseEnter);
            this.MouseLeave += new EventHandler(PXQuestionPanel_MouseLeave);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

            _newControls.Clear();
            _oldText = questionText.Text;
            this.Dirty = false;
        }

        /// <summary>
        /// Adds the paste item to the inherited context menu, showing Ctrl+V as its shortcut.
        /// </summary>
        void PostInitializeComponent()
        {
            copyPasteContextMenu.Items.AddRange(new ToolStripItem[] { pasteMenuItem });

            this.pasteMenuItem.Name = "pasteMenuItem";
            this.pasteMenuItem.Size = new System.Drawing.Size(168, 22);
            this.pasteMenuItem.Text = FormBuilder.Resources.menu_paste;
            this.pasteMenuItem.ShortcutKeyDisplayString = FormBuilder.Resources.menu_paste_shortcut;
            this.pasteMenuItem.ShortcutKeys = (Keys.V | Keys.Control);

            copyPasteContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Copy Paste Right Click

        /// <summary>
        /// Only the copy and paste items trigger an action. The menu is hidden after any click.
        /// </summary>
        protected override void PXCopyPasteItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ToolStripItem clickedItem = e.ClickedItem;

            if (clickedItem.Equals(copyMenuItem))
            {
                PXCopyControl();
            }
            else if (clickedItem.Equals(pasteMenuItem))
            {
                PXPasteControl();
            }

            copyPasteContextMenu.Hide();
        }

        /// <summary>
        /// The parameterless overload always pastes at the stored cursor location.
        /// </summary>
        protected override void PXPasteControl()
        {
            this.PXPasteControl(true);
        }

        /// <summary>
        /// The clipboard control is added only when its class name matches the answer type:
        /// PXCheckBox for check-box answers and PXRadioButton for radio answers. Text-box and date
        /// answers choose no type name, so nothing is pasted into them.
        /// </summary>
        protected override void PXPasteControl(bool setToCursorLocation)
        {
            PXBaseControl newControl = ClipboardCtrlFactory.GetCtrlFromClipboard() as PXBaseControl;
            string controlType = "";

            if (newControl != null)
            {
                switch (this.AnswerType)
                {
                    case PXAnswerPanelType.PXCheckBox:
                        controlType = typeof(PXCheckBox).Name;
                        break;
                    case PXAnswerPanelType.PXRadioButton:
                        controlType = typeof(PXRadioButton).Name;
                        break;
                    case PXAnswerPanelType.PXTextBox:
                        break;
                    case PXAnswerPanelType.PXDateControl:
                        break;
                }

                if (controlType.Equals(newControl.GetType().Name))
                {
                    newControl.SuspendLayout();
                    // The ParentChanged handler is detached while the control is added to
                    // answerPanel, so it does not run for this add. It is reattached for later
                    // parent changes.
                    newControl.ParentChanged -= newControl.PXBasePanel_ParentChanged;

                    answerPanel.Controls.Add(newControl);

                    newControl.ParentChanged += newControl.PXBasePanel_ParentChanged;
                    newControl.BringToFront();

                    if (setToCursorLocation)
                    {
                        // The stored paste point is in screen coordinates. It is converted to
                        // answer-panel coordinates and passed through Truncate with
                        // Utils.SnapUnit.
                        Point cursorLocation = answerPanel.PointToClient(_pasteLocation);
                        Point ctrlLocation = new Point(Truncate(cursorLocation.X, Utils.SnapUnit), Truncate(cursorLocation.Y, Utils.SnapUnit));

                        // Pulls the control back so that its right and bottom edges fit inside the
                        // panel. For example, a panel 204 wide, a control 100 wide and X = 150
                        // give X = 204 − 100 = 104.
                        if (newControl.Width + ctrlLocation.X > answerPanel.Width)
                            ctrlLocation.X = answerPanel.Width - newControl.Width;

                        if (newControl.Height + ctrlLocation.Y > answerPanel.Height)
                            ctrlLocation.Y = answerPanel.Height - newControl.Height;

                        answerPanel.InitNewAnswerControl(newControl, ctrlLocation);
                    }
                    else
                        answerPanel.InitNewAnswerControl(newControl);

                    newControl.BringToFront();
                    newControl.ResumeLayout(true);                   
                }
            }
        }

        #endregion

        #region Panel Event Handlers

        /// <summary>
        /// Removing a control added since the last load only cancels that addition. Removing a
        /// control that was already loaded makes the panel dirty.
        /// </summary>
        void PXQuestionPanel_AnswerControlRemoved(object sender, ControlEventArgs e)
        {
            if (e.Control is PXBaseControl)
            {
                if (_newControls.Contains(e.Control))
                    _newControls.Remove(e.Control);
                else
                    Dirty = true;
            }
        }

        private void PXQuestionPanel_AnswerControlAdded(object sender, ControlEventArgs e)
        {
            if (e.Control is PXBaseControl)
                _newControls.Add(e.Control);
        }
        
        public void AddOneAnswer()
        {
            answerPanel.AddOneAnswer();
        }

        public void DeleteAddRemove()
        {
            answerPanel.DeleteAddRemove();
        }

        private void PXQuestionPanel_MouseEnter(object sender, EventArgs e)
        {
        }

        private void PXQuestionPanel_MouseLeave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs only when the panel is not being resized and the orientation is unchanged. The
        /// minimum sizes set while dragging are reset to 0 first, so the adjusted distance is not
        /// rejected. The new distance is Truncate of the current one minus the leading padding,
        /// never less than 30. It is then stored for the current orientation.
        /// </summary>
        private void PXQuestionPanel_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if(!Resizing && this.Orientation == _oldOrientation)
            {
                splitContainer.Panel1MinSize = 0;
                splitContainer.Panel2MinSize = 0;

                splitContainer.SplitterDistance = Math.Max(30, Truncate(splitContainer.SplitterDistance, Utils.SnapUnit)
                    - (this.Orientation == Orientation.Horizontal ? this.Padding.Top : this.Padding.Left));

                if (this.Orientation == Orientation.Horizontal)
                {
                    HSplitDistance = splitContainer.SplitterDistance;
                    _oldOrientation = Orientation.Horizontal;
                }
                else if (this.Orientation == Orientation.Vertical)
                {
                    VSplitDistance = splitContainer.SplitterDistance;
                    _oldOrientation = Orientation.Vertical;
                }
            }
        }

        /// <summary>
        /// Sets limits for the drag. The answer side is held to the answer panel's current minimum
        /// plus Panel2's trailing padding. The question side is held to 30 px when horizontal, or
        /// 48 minus Panel1's left padding (48 − 5 = 43) when vertical.
        /// </summary>
        private void PXQuestionPanel_SplitterMoving(object sender, SplitterCancelEventArgs e)
        {
            answerPanel.SetMinimumSize();

            if (this.Orientation == Orientation.Horizontal)
            {
                splitContainer.Panel1MinSize = 30;
                splitContainer.Panel2MinSize = answerPanel.MinimumSize.Height + splitContainer.Panel2.Padding.Bottom;
            }
            else if (this.Orientation == Orientation.Vertical)
            {
                splitContainer.Panel1MinSize = 48 - splitContainer.Panel1.Padding.Left;
                splitContainer.Panel2MinSize = answerPanel.MinimumSize.Width + splitContainer.Panel2.Padding.Right;
            }
        }

        /// <summary>
        /// After any resize, reapplies the stored pixel distance for the current orientation. If
        /// none is stored, it uses the ratio, and it then records the orientation as current.
        /// </summary>
        private void PXQuestionPanel_SizeChanged(object sender, EventArgs e)
        {
            if (this.Orientation == Orientation.Horizontal)
            {
                if(HSplitDistance != 0)
                {
                    splitContainer.SplitterDistance = HSplitDistance;
                }
                else
                {
                    splitContainer.SplitterDistance = (int)(this.Height * _splitDistanceRatio / 100);
                }

                _oldOrientation = Orientation.Horizontal;
            }
            else if (this.Orientation == Orientation.Vertical)
            {
                if (VSplitDistance != 0)
                {
                    splitContainer.SplitterDistance = VSplitDistance;
                }
                else
                {
                    splitContainer.SplitterDistance = (int)(this.Width * _splitDistanceRatio / 100);
                }

                _oldOrientation = Orientation.Vertical;
            }

        }

        #endregion

        #region Move, Resize and Select

        /// <summary>
        /// The answer panel's minimum size is recomputed before the base handles the press, so a
        /// drag that follows uses current limits in ResizePXControl.
        /// </summary>
        public override void PXMouseDown(object sender, MouseEventArgs e)
        {
            answerPanel.SetMinimumSize();
            base.PXMouseDown(sender, e);
        }

        /// <summary>
        /// Clamps the dragged edge so the answer panel keeps its minimum size. East and south drags
        /// use Math.Max on the new edge, while west and north drags use Math.Min against the size
        /// minus the same minimum. For example, horizontal with an answer minimum width of 100,
        /// Panel2 padding 6 and own padding 6 gives a minimum of 112, so an east drag to X = 80
        /// becomes 112. Vertical mode also counts the question side's width and padding.
        /// </summary>
        public override void ResizePXControl(Control sender, Point location, FormBuilder.CardinalDirection direction)
        {
            Point newLocation = location;
            
            if (this.Orientation == Orientation.Horizontal)
            {
                if (direction.E)
                    newLocation.X = Math.Max(location.X, answerPanel.MinimumSize.Width + splitContainer.Panel2.Padding.Horizontal + this.Padding.Horizontal);
                else if (direction.W)
                    newLocation.X = Math.Min(location.X, this.Width - (answerPanel.MinimumSize.Width + splitContainer.Panel2.Padding.Horizontal + this.Padding.Horizontal));

                if(direction.S)
                    newLocation.Y = Math.Max(location.Y, splitContainer.Panel1.Padding.Vertical + splitContainer.Panel1.Height + splitContainer.Panel2.Padding.Vertical + answerPanel.MinimumSize.Height);
                else if (direction.N)
                    newLocation.Y = Math.Min(location.Y, this.Height - (splitContainer.Panel1.Padding.Vertical + splitContainer.Panel1.Height + splitContainer.Panel2.Padding.Vertical + answerPanel.MinimumSize.Height));

            }
            else
            {
                if (direction.E)
                    newLocation.X = Math.Max(location.X, splitContainer.Panel1.Padding.Horizontal + splitContainer.Panel1.Width + splitContainer.Panel2.Padding.Horizontal + answerPanel.MinimumSize.Width);
                else if (direction.W)
                    newLocation.X = Math.Min(location.X, this.Width - (splitContainer.Panel1.Padding.Horizontal + splitContainer.Panel1.Width + splitContainer.Panel2.Padding.Horizontal + answerPanel.MinimumSize.Width));

                if(direction.S)
                    newLocation.Y = Math.Max(location.Y, answerPanel.MinimumSize.Height + splitContainer.Panel2.Padding.Vertical + this.Padding.Vertical);
                else if (direction.N)
                    newLocation.Y = Math.Min(location.Y, this.Height - (answerPanel.MinimumSize.Height + splitContainer.Panel2.Padding.Vertical + this.Padding.Vertical));
            }

            base.ResizePXControl(sender, newLocation, direction);
        }

        /// <summary>
        /// OnQPDrop is raised before the base handler runs, and only if the panel was being moved.
        /// </summary>
        public override void PXMouseUp(object sender, MouseEventArgs e)
        {
            if (Moving)
            {
                OnQPDrop(this, e);
            }

            base.PXMouseUp(sender, e);
        }
        #endregion

        #region Right click and Copy/Paste

        /// <summary>
        /// The copy/paste menu opens only when the right-click came from the answer panel. It
        /// appears at the cursor, converted to this panel's coordinates.
        /// </summary>
        protected override void PXRightMouseButtonUp(object sender, MouseEventArgs e)
        {
            PXAnswerPanel ansPanel = sender as PXAnswerPanel;

            if (ansPanel != null)
            {
                Point p = this.PointToClient(Cursor.Position);
                copyPasteContextMenu.Show(this, p);
            }
        }

        void PXQuestionPanel_QuestionControlSelected(object sender, EventArgs e)
        {
            OnControlSelected(sender, e);
        }

        void answerPanel_ChildControlSelected(object sender, EventArgs e)
        {
            OnControlSelected(sender, e);
        }

        /// <summary>
        /// Clicking empty space in the answer panel gives the focus to the panel itself.
        /// </summary>
        private void answerPanel_Click(object sender, EventArgs e)
        {
            answerPanel.Select();
        }
        #endregion


        #region DoubleClick

        /// <summary>
        /// Toggles between docking to the top and free placement. When docking, the panel moves to
        /// the end of its parent's control collection, which WinForms docks first, so it sits above
        /// the other top-docked controls.
        /// </summary>
        public override void PXDoubleClick(object sender, EventArgs e)
        {
            if (this.Dock != DockStyle.Top)
            {
                this.Dock = DockStyle.Top;
                this.Parent.Controls.SetChildIndex(this, this.Parent.Controls.Count);
            }
            else
                this.Dock = DockStyle.None;

            base.PXDoubleClick(sender, e);
        }

        #endregion

        #region Serialization Methods

        /// <summary>
        /// A text change latches Dirty, and only ReadXml clears it. After that, a pending added
        /// control, or any answer control whose own GetDirty is true, also counts as dirty.
        /// </summary>
        public override bool GetDirty()
        {
            Dirty = Dirty || _oldText != questionText.Text;

            if (Dirty || _newControls.Count > 0)
                return true;
            else
            {
                foreach (PXBaseControl ctrl in answerPanel.Controls.OfType<PXBaseControl>())
                {
                    if (ctrl.GetDirty())
                        return true;
                }
            }
            return false;
        }

        public void DefaultButtonCheck()
        {
            answerPanel.DefaultButtonCheck();
        }

        /// <summary>
        /// Writes the panel properties, then the answer controls, then the question text inside a
        /// QuestionText element. ReadXml reads them back in the same order.
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            _serialize.WriteProperties(writer, this);
            _serialize.WriteControls(writer, answerPanel);

            writer.WriteStartElement("QuestionText");
            _serialize.WriteXml(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Clearing and reloading the answer controls raises ControlRemoved and ControlAdded. That
        /// is why _newControls and Dirty are reset at the end. Each handler is removed before it is
        /// added, so repeated loads never attach it twice. Every loaded answer panel is also wired
        /// to answerPanel.SetSelectedControl.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            _serialize.ReadProperties(reader, this);

            this.ClearAnswerControls();
            _serialize.ReadControls(reader, answerPanel);

            _serialize.ReadXml(reader);
            answerPanel.ChildControlSelected -= new ControlSelectedEventHandler(answerPanel_ChildControlSelected);
            answerPanel.Click -= new EventHandler(answerPanel_Click);
            this.ControlSelected -= new ControlSelectedEventHandler(PXQuestionPanel_QuestionControlSelected);
            answerPanel.ChildControlSelected += new ControlSelectedEventHandler(answerPanel_ChildControlSelected);
            answerPanel.Click += new EventHandler(answerPanel_Click);
            this.ControlSelected += new ControlSelectedEventHandler(PXQuestionPanel_QuestionControlSelected);

            foreach (PXBasePanel ans in answerPanel.Controls.OfType<PXBasePanel>())
            {
                ans.ControlSelected += new ControlSelectedEventHandler(answerPanel.SetSelectedControl);
            }

            answerPanel.SetAnswerControlList();

            _newControls.Clear();
            _oldText = questionText.Text;
            Dirty = false;
        }

        public void ClearAnswerControls()
        {
            answerPanel.ClearAnswerControls();
        }

        #endregion

        #region SetTabOrder
        /// <summary>
        /// Numbers the answer controls row by row, ordering by Y then by X, starting at tabOrder,
        /// and returns the next free index. For example, starting at 5 with controls at (0,24),
        /// (60,0) and (0,0), they get 7, 6 and 5, and the method returns 8. With no answer panel,
        /// the input comes back unchanged.
        /// </summary>
        public int SetTabOrder(int tabOrder)
        {
            if (answerPanel != null)
            {
                List<PXBaseControl> results = answerPanel.Controls.OfType<PXBaseControl>().OrderBy(bc => bc.Location.Y).ThenBy(bc => bc.Location.X).ToList();
                
                foreach (PXBaseControl ctrl in results)
                {
                    ctrl.TabIndex = tabOrder;
                    tabOrder++;
                }
            }

            return tabOrder;
        }

        #endregion

    }
}
