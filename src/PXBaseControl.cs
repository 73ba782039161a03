/*
 * Wraps one child Windows Forms control inside a designer panel and binds the panel to an action
 * code picked from a static list shared by all instances. Text, Font and the colours pass through
 * to the child, and the child's mouse events reach the base panel's drag and resize handlers with
 * this panel as sender. Setting ActionCode checks the chosen code against the control's type and
 * flips IsUsed flags, so a code held by one control is refused to another; clearing it or
 * disposing the control frees it. After construction and after each XML load, the current action
 * code and text become the baseline that GetDirty compares against.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Xml.Serialization;

using System.Resources;

namespace FormBuilder
{
    [Serializable]
    public class PXBaseControl : PXBasePanel
    {
        #region Accessors
        /// <summary>
        /// Shared by every instance in the process; the IsUsed flags on its entries are how one
        /// control's choice blocks another control from taking the same code.
        /// </summary>
        static List<ActionCodeDataObject> _actionCodes;
        public static List<ActionCodeDataObject> ActionCodes
        {
            get { return _actionCodes; }
            set { _actionCodes = value; }
        }

        string _actionCode;
        /// <summary>
        /// Accepts either a description or a code. An empty string frees the current code and
        /// clears the value. Null is not treated as empty: it matches neither a description nor a
        /// code and leaves the value unchanged.
        /// </summary>
        [TypeConverter(typeof(ActionCodeConverter))]
        public string ActionCode
        {
            get { return _actionCode; }
            set
            {
                if (value != "")
                {
                    ActionCodeDataObject actionCode = null;
                    string tempValue = _actionCode;

                    // With no list loaded, any non-empty value is ignored and the old code stays.
                    if (ActionCodes != null && ActionCodes.Count > 0)
                    {
                        actionCode = _actionCodes.Find((tempActionCodes) => tempActionCodes.Description.Equals(value));
                        if (actionCode != null) // valid by description
                        {
                            // A code already taken by another control is refused with a warning
                            // and the value stays as it was; picking this control's own code again
                            // passes, because _actionCode already equals its Code.
                            if (actionCode.IsUsed == true && _actionCode != actionCode.Code)
                            {
                                MessageBox.Show(Resources.message_warning_code_used, Resources.MessageBox_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }

                            bool typeMatch = false;

                            // Compares the exact runtime type, so a class derived from one of
                            // these four would not match; a DataType not listed here fits every
                            // control.
                            switch (actionCode.DataType) // validate datatype
                            {
                                case PXAnswerPanelType.PXTextBox:
                                    if (this.GetType() == typeof(PXTextBox))
                                    {
                                        typeMatch = true;
                                    }
                                    break;
                                case PXAnswerPanelType.PXCheckBox:
                                    if (this.GetType() == typeof(PXCheckBox))
                                    {
                                        typeMatch = true;
                                    }
                                    break;
                                case PXAnswerPanelType.PXRadioButton:
                                    if (this.GetType() == typeof(PXRadioButton))
                                    {
                                        typeMatch = true;
                                    }
                                    break;
                                case PXAnswerPanelType.PXDateControl:
                                    if (this.GetType() == typeof(PXDateControl))
                                    {
                                        typeMatch = true;
                                    }
                                    break;
                                default:
                                    typeMatch = true;
                                    break;
                            }

                            if (typeMatch == true) // set attributes
                            {
                                // A DataType of -1 never marks its code as used, so several
                                // controls can share it.
                                if ((int)actionCode.DataType == -1)
                                {
                                    actionCode.IsUsed = false;
                                }
                                else
                                {
                                    actionCode.IsUsed = true;
                                }

                                _actionCode = actionCode.Code;

                                // Example: switching from code A to code B marks B used, then
                                // finds A by its code and frees it, so A becomes selectable again.
                                if (_actionCode != tempValue) // reset old one
                                {
                                    actionCode = _actionCodes.Find((tempActionCodes) => tempActionCodes.Code.Equals(tempValue));
                                    if (actionCode != null &&
                                        actionCode.IsUsed == true)
                                    {
                                        actionCode.IsUsed = false;
                                    }
                                }
                            }
                            else
                            {
                                MessageBox.Show(Resources.message_warning_code_invalid, Resources.MessageBox_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                        else // valid by code
                        {
                            // Matching by code sets the value without the used check, the type
                            // check or any change to IsUsed.
                            actionCode = _actionCodes.Find((tempActionCodes) => tempActionCodes.Code.Equals(value));
                            if (actionCode != null)
                            {
                                _actionCode = actionCode.Code;
                            }
                        }
                    }
                }
                else
                {
                    // Frees the previous code before clearing; the null test on ActionCodes skips
                    // the lookup when no list is loaded.
                    ActionCodeDataObject oldCode = ActionCodes == null ? null : _actionCodes.Find((tempActionCodes) => tempActionCodes.Code.Equals(_actionCode));
                    if (oldCode != null)
                    {
                        oldCode.IsUsed = false;
                    }
                    _actionCode = value;
                }
            }
        }

        private System.Windows.Forms.Control _childControl;
        public System.Windows.Forms.Control ChildControl
        {
            get { return _childControl; }
            set
            {
                _childControl = value;
                // Replaces the helper made in the base constructor, so later ReadXml and WriteXml
                // calls use a helper built from the new child.
                _serialize = new SerializationHelper(value);
            }
        }

        //cannot serialize control
        public bool ShouldSerializeChildControl()
        {
            return false;
        }


        /// <summary>
        /// Text and Font pass straight through to ChildControl, so both need it set before they are
        /// read or written.
        /// </summary>
        public string Text
        {
            get { return ChildControl.Text; }
            set { ChildControl.Text = value; }
        }

        public bool ShouldSerializeText()
        {
            return true;
        }

        public Font Font
        {
            get { return ChildControl.Font; }
            set { ChildControl.Font = value; }
        }

        public bool ShouldSerializeFont()
        {
            return ChildControl != null;
        }

        protected string _oldActionCode = "";
        protected string _oldText = "";

        /// <summary>
        /// Transparent is stored on the panel but not passed to the child; the getter reads the
        /// child, so after setting Transparent it returns the child's earlier colour.
        /// </summary>
        public virtual Color ForeColor
        {
            get { return ChildControl.ForeColor; }
            set
            {
                base.ForeColor = value;
                if (value != Color.Transparent)
                {
                    ChildControl.ForeColor = value;
                }
            }
        }

        public bool ShouldSerializeForeColor()
        {
            return ChildControl != null;
        }


        public virtual Color BackColor
        {
            get { return ChildControl.BackColor; }
            set
            {
                base.BackColor = value;
                if (value != Color.Transparent)
                {
                    ChildControl.BackColor = value;
                }
            }
        }

        public bool ShouldSerializeBackColor()
        {
            return ChildControl != null;
        }

        /// <summary>
        /// Sets Width and then Height as two separate assignments instead of assigning base.Size.
        /// </summary>
        public new Size Size
        {
            get { return base.Size; }
            set
            {
                Width = value.Width;
                Height = value.Height;
            }
        }

        public bool ShouldSerializeSize()
        {
            return true;
        }
        #endregion

        #region Constructors
        public PXBaseControl()
        {
             // Runs after the base constructor has already gone through its Pre and Post hooks, so
             // the 96x24 size is applied last.
             InitializeComponent();
            TabStop = true;
        }
       
        /// <summary>
        /// Frees this control's action code in the shared list, so another control can take it once
        /// this one is removed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            ActionCodeDataObject actionCode;

            if (ActionCodes != null && ActionCodes.Count > 0)
            {
                actionCode = _actionCodes.Find((tempActionCodes) => tempActionCodes.Code.Equals(ActionCode));
                if (actionCode != null && actionCode.IsUsed == true)
                {
                    actionCode.IsUsed = false;
                }
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Control Methods
        protected override void PreInitializeComponents()
        {
            base.PreInitializeComponents();
        }

        protected override void PostInitializeComponents()
        {
            // The child must be in Controls before the base call, because
            // base.PostInitializeComponents wires mouse and key forwarding only on controls
            // present at that moment.
            if (ChildControl != null)
            {
                Controls.Add(this.ChildControl);
                ChildControl.Dock = System.Windows.Forms.DockStyle.Fill;
            }

            base.PostInitializeComponents();

            // Snapshots the baseline that GetDirty compares against, and clears Dirty so building
            // the control does not count as an edit.
            _oldActionCode = ActionCode;
            _oldText = ChildControl != null ? ChildControl.Text : "";
            Dirty = false;
        }

        private void InitializeComponent()
        {
            Size = new System.Drawing.Size(96, 24);
            MinimumSize = new System.Drawing.Size(36, 24);
        }

        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            // Passes this control to the helper that ChildControl's setter built around the child.
            _serialize.WriteXml(writer, this);
        }

        public override void ReadXml(System.Xml.XmlReader reader)
        {
            _serialize.ReadXml(reader, this);
            // Loading resets the baseline, so values just read from XML are not reported as
            // unsaved edits; this needs ChildControl to be set.
            _oldActionCode = ActionCode;
            _oldText = ChildControl.Text;
            Dirty = false;
        }
        #endregion
        #region Events
        public override void PXParentChanged()
        {
            // Only ForeColor is taken from the parent here, whereas the base also copies BackColor
            // and Font.
            if (Parent != null && Parent.Created == true)
            {
                ForeColor = Parent.ForeColor;
            }
        }
        public override void PXMouseClick(Object sender, EventArgs e)
        {
            // Passes this panel instead of sender, so the base handlers treat the panel as the
            // target even when the child raised the event; the coordinates in e still belong to
            // the control that raised it.
            PXBasePanel_Click(this, e);
        }
        public override void PXMouseMove(Object sender, MouseEventArgs e)
        {
            PXBasePanel_MouseMove(this, e);
        }
        public override void PXMouseDown(Object sender, MouseEventArgs e)
        {
            PXBasePanel_MouseDown(this, e);
        }
        public override void PXMouseUp(Object sender, MouseEventArgs e)
        {
            PXBasePanel_MouseUp(this, e);
        }
        public override void PXKeyDown(object sender, KeyEventArgs e)
        {
            // Delete is handled before the base TextBox check, so pressing Delete inside a child
            // text box also removes the control. It is removed only when its parent holds more
            // than one PXBaseControl, so the last one cannot be deleted this way.
            if (e.KeyCode == Keys.Delete)
            {
                if (Parent.Controls.OfType<PXBaseControl>().Count() > 1)
                {
                    Dispose();
                }
            }
            else
            {
                base.PXKeyDown(sender, e);
            }
        }
        #endregion

        #region GetDirty Method
        public override bool GetDirty()
        {
            // Text changes count only for PXBaseButton, while the action code counts for every
            // control. Dirty is only ever set here, never cleared, so reverting an edit still
            // reports dirty until a reload or re-initialisation resets it.
            if (this is PXBaseButton)
            {
                Dirty |= _oldText != ChildControl.Text;
            }
            Dirty |= _oldActionCode != ActionCode;
            return base.GetDirty();
        }
        #endregion
    }
}
