/*
 * Builds a panel around one PXTextBox that fills it. The text box's mouse events are routed to the
 * panel, so dragging the text drags the panel. Colour changes flow between panel and text box.
 * Changed text since the last XML load marks the panel dirty.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;

namespace FormBuilder
{
    [Serializable]
    public class PXStaticTextPanel : PXBaseQuestionPanel
    {
        public PXTextBox _pxTextBox;
        private string _oldText = "";

        public PXStaticTextPanel()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
        }

        /// <summary>
        /// InitializeComponent dereferences _pxTextBox, so the box and its SerializationHelper must
        /// be created before the constructor body runs.
        /// </summary>
        protected override void PreInitializeComponents()
        {
            _pxTextBox = new PXTextBox();
            _serialize = new SerializationHelper(_pxTextBox);
            base.PreInitializeComponents();
        }

        protected override void PostInitializeComponents()
        {
            this.Controls.Add(_pxTextBox);
            base.PostInitializeComponents();
        }

        #region Component Designer generated code
        protected virtual void InitializeComponent()
        {
            this.SuspendLayout();

            _pxTextBox.Multiline = true;
            _pxTextBox.Location = new Point(0, 0);
            _pxTextBox.MinimumSize = new Size(80, 20);
            _pxTextBox.Name = "_pxText";
            _pxTextBox.Padding = new Padding(3);
            _pxTextBox.Size = new Size(80, 20);
            _pxTextBox.Dock = DockStyle.Fill;
            _pxTextBox.TabIndex = 0;
            _pxTextBox.TextAlign = HorizontalAlignment.Left;

            this.MinimumSize = new Size(96, 36);
            this.Size = new System.Drawing.Size(132, 36);
            this.Padding = new Padding(5);
            this.ControlAdded += new ControlEventHandler(this.PXStaticTextPanel_ControlAdded);

            InitTextControl();

            this.ResumeLayout(true);
        }

        /// <summary>
        /// When another PXTextBox is added, it replaces the current one, which is first removed if
        /// present. The new box is then rewired through InitTextControl.
        /// </summary>
        private void PXStaticTextPanel_ControlAdded(object sender, ControlEventArgs e)
        {
            if (e.Control is PXTextBox)
            {
                if (_pxTextBox != null
                    && this.Controls.Contains(_pxTextBox))
                    this.Controls.Remove(_pxTextBox);

                _pxTextBox = e.Control as PXTextBox;
                InitTextControl();
            }
        }

        /// <summary>
        /// Each box's own PXMouse handlers are detached and the panel's are attached, on both the
        /// box and its ChildControl. Clicks and drags on the text therefore move the panel instead
        /// of the text box.
        /// </summary>
        private void InitTextControl()
        {
            _pxTextBox.Location = new Point(0, 0);
            _pxTextBox.Dock = DockStyle.Fill;

            _pxTextBox.MouseMove -= new MouseEventHandler(_pxTextBox.PXMouseMove);
            _pxTextBox.MouseMove += new MouseEventHandler(this.PXMouseMove);
            _pxTextBox.MouseDown -= new MouseEventHandler(_pxTextBox.PXMouseDown);
            _pxTextBox.MouseDown += new MouseEventHandler(this.PXMouseDown);
            _pxTextBox.MouseUp -= new MouseEventHandler(_pxTextBox.PXMouseUp);
            _pxTextBox.MouseUp += new MouseEventHandler(this.PXMouseUp);

            _pxTextBox.ChildControl.MouseMove -= new MouseEventHandler(_pxTextBox.PXMouseMove);
            _pxTextBox.ChildControl.MouseMove += new MouseEventHandler(this.PXMouseMove);
            _pxTextBox.ChildControl.MouseDown -= new MouseEventHandler(_pxTextBox.PXMouseDown);
            _pxTextBox.ChildControl.MouseDown += new MouseEventHandler(this.PXMouseDown);
            _pxTextBox.ChildControl.MouseUp -= new MouseEventHandler(_pxTextBox.PXMouseUp);
            _pxTextBox.ChildControl.MouseUp += new MouseEventHandler(this.PXMouseUp);

            _pxTextBox.ChildControl.BackColorChanged += new EventHandler(ChildControl_BackColorChanged);
            _pxTextBox.ChildControl.ForeColorChanged += new EventHandler(ChildControl_ForeColorChanged);
        }

        /// <summary>
        /// The panel mirrors the inner control's colours.
        /// </summary>
        private void ChildControl_BackColorChanged(object sender, EventArgs e)
        {
            this.BackColor = _pxTextBox.ChildControl.BackColor;
        }

        private void ChildControl_ForeColorChanged(object sender, EventArgs e)
        {
            this.ForeColor = _pxTextBox.ChildControl.ForeColor;
        }
        #endregion

        #region XmlSerializable members

        public override void WriteXml(XmlWriter writer)
        {
            _serialize.WriteXml(writer, this);
        }

        public override void ReadXml(XmlReader reader)
        {
            _serialize.ReadXml(reader, this);
            
            // The loaded text becomes the baseline that GetDirty compares against.
            _oldText = _pxTextBox.Text;
            Dirty = false;
        }

        public override bool GetDirty()
        {
            // Dirty is only ever ORed here, so it stays set. Example: the text loads as "Name" and
            // the user types "Names", making it dirty. Typing "Name" again does not clear it; only
            // ReadXml resets it.
            Dirty |= _oldText != _pxTextBox.Text;
            return base.GetDirty();
        }
        #endregion

        public override void PXParentChanged()
        {
            base.PXParentChanged();

            // Colours are pushed to the text box only once the new parent's handle exists.
            if (this.Parent != null && this.Parent.Created)
            {
                _pxTextBox.BackColor = this.BackColor;
                _pxTextBox.ForeColor = this.ForeColor;
            }
        }
        #region implicit operators
        /// <summary>
        /// Lets the panel be passed wherever a TextBox is expected, yielding the current inner box.
        /// </summary>
        public static implicit operator TextBox(PXStaticTextPanel pxStaticTextPanel)
        {
            return pxStaticTextPanel._pxTextBox;
        }
        #endregion

        public override void PXMouseUp(object sender, MouseEventArgs e)
        {
            // The inner ChildControl is passed as the sender rather than the sender received here.
            base.PXMouseUp(this._pxTextBox.ChildControl, e);

            //  This sets the cursor to the default upon mouse up regardless of mouse position.
            this.Cursor = Cursors.Default;
        }
    }
}
