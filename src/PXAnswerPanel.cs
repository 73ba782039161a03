using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Xml.Schema;

namespace FormBuilder
{
    #region PXAnswerPanel
    /// <summary>
    /// This panel's function is to hold the answers to a single question.
    /// This contains the add and remove buttons that can be seen in the 
    /// generated forms.
    /// </summary>
    public partial class PXAnswerPanel : Panel, IXmlSerializable
    {
        private PXAnswerPanelType _answerType;
        private PXBasePanel _answerControl;
        private List<Control> _answerControlsList;
        private Control _lastControlFocused;
        private SerializationHelper _serialize;

        public event ControlSelectedEventHandler ChildControlSelected;
        /// <summary>
        /// The control that currently has focus.
        /// </summary>
        public Control LastControlFocused
        {
            get
            {
                return _lastControlFocused;
            }
            set
            {
                _lastControlFocused = value;
            }
        }
        /// <summary>
        /// Sets this panel's type. This is used to determine what type of answer
        /// controls can be added to this panel.
        /// </summary>
        internal PXAnswerPanelType AnswerType
        {
            get
            {
                return _answerType;
            }
            set
            {
                _answerType = value;


                switch (value)
                {
                    case PXAnswerPanelType.PXTextBox:
                    case PXAnswerPanelType.PXDateControl:
                        DeleteAddRemove();
                        break;
                }
            }
        }
        /// <summary>
        /// This panel has no type set. If this constructor
        /// is used, the type of the panel must be set externally.
        /// </summary>
        public PXAnswerPanel()
        {
            InitializeComponent();
            PostInitializeComponent();
            _serialize = new SerializationHelper(this);
            this.Margin = new Padding(3);
        }

        /// <summary>
        /// This panel will have a type set according to the PXAnswerPanelType specified.
        /// </summary>
        /// <param name="answerType"></param>
        public PXAnswerPanel(PXAnswerPanelType answerType)
        {
            InitializeComponent();
            PostInitializeComponent();
            this.AnswerType = answerType;
            _serialize = new SerializationHelper(this);
        }
        /// <summary>
        /// Code that is run after the InitializeComponent() function in the constructor.
        /// This will usually run code that has a dependency on some element of the the
        /// InitializeComponent function that was run in the constructors. For example,
        /// the locations of the buttons are dependant on locations that are set when
        /// InitializeComponent is run.
        /// </summary>
        private void PostInitializeComponent()
        {
            _answerControlsList = new List<Control>();
            // position the add and remove buttons
            addButton.Location = new Point(this.Width - addButton.Width * 2 - this.Margin.Horizontal, this.Height - addButton.Height);
            removeButton.Location = new Point(this.Width - removeButton.Width - this.Margin.Right, this.Height - removeButton.Height);

            this.ControlAdded += PXAnswerPanel_ControlAdded;
            this.ParentChanged += PXAnswerPanel_ParentChanged;
        }
        /// <summary>
        /// Hooks the click of radio buttons that are added to a radio button panel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PXAnswerPanel_ControlAdded(object sender, ControlEventArgs e)
        {
            switch (_answerType)
            {
                case PXAnswerPanelType.PXTextBox:
                case PXAnswerPanelType.PXCheckBox:
                    break;
                case PXAnswerPanelType.PXRadioButton:
                    if (e.Control as PXRadioButton != null)
                    {
                        (e.Control as PXRadioButton).ChildControl.Click += new EventHandler(_radioButton_Click);
                    }
                    break;
                case PXAnswerPanelType.PXDateControl:
                    break;
                default:
                    break;
            }
        }



        /// <summary>
        /// Ensures that the ForeColor property of the panel is the same as its parent's,
        /// once its parent has been created.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PXAnswerPanel_ParentChanged(object sender, EventArgs e)
        {
            // set forecolor after form has been created.
            if (this.Parent != null && this.Parent.Created)
            {
                this.ForeColor = this.Parent.ForeColor;
            }
        }
        /// <summary>
        /// Adds a control based on the PXAnswerPanelType of this 
        /// panel when the add button is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void addButton_Click(object sender, EventArgs e)
        {
            switch (_answerType)
            {
                case PXAnswerPanelType.PXTextBox:
                    _answerControl = new PXTextBox();
                    break;
                case PXAnswerPanelType.PXCheckBox:
                    _answerControl = new PXCheckBox();
                    break;
                case PXAnswerPanelType.PXRadioButton:
                    _answerControl = new PXRadioButton();
                    break;
                case PXAnswerPanelType.PXDateControl:
                    _answerControl = new PXDateControl();
                    break;
                default:
                    _answerControl = new PXBasePanel();
                    break;
            }
            InitNewAnswerControl(_answerControl);

        }

        public void InitNewAnswerControl(PXBasePanel ctrl)
        {
            InitNewAnswerControl(ctrl, Point.Empty);
        }

        public void InitNewAnswerControl(PXBasePanel ctrl, Point location)
        {
            ctrl.ControlSelected += new ControlSelectedEventHandler(SetSelectedControl);
            Point loc = new Point();
            // the first radio button and only the first radio button should be checked when it's added
            if (_answerControlsList.Count == 0 && ctrl is PXRadioButton)
            {
                (ctrl as PXRadioButton).Checked = true;
            }
            if (location.IsEmpty)
            {
                if (_answerControlsList.Count > 0)
                {
                    loc = new Point(_answerControlsList[_answerControlsList.Count - 1].Left, _answerControlsList[_answerControlsList.Count - 1].Bottom);
                }
                else
                    loc = new Point(0, 0);
                if (loc.X < 0 || loc.Y < 0)
                {
                    loc = new Point(0, 0);
                }
                ctrl.Location = new Point(loc.X, loc.Y);
            }
            else
            {
                ctrl.Location = location;
            }
            Controls.Add(ctrl);
            _answerControlsList.Add(ctrl);
            Controls.SetChildIndex(ctrl, 0);
            SizeToFit();
            addButton.BringToFront();
            removeButton.BringToFront();
        }

        public void AddOneAnswer()
        {
            addButton_Click(this, new EventArgs());
        }
        /// <summary>
        /// Removes the add and remove buttons from the panel.
        /// </summary>
        public void DeleteAddRemove()
        {
            if (addButton != null && Controls.Contains(addButton))
            {
                Controls.Remove(addButton);
            }

            if (removeButton != null && Controls.Contains(removeButton))
            {
                Controls.Remove(removeButton);
            }
        }

        /// <summary>
        /// This function attempts to ensure that the PXQuestionPanel will
        /// always have a reasonable size.
        /// </summary>
        public void SizeToFit()
        {
            Size parent;
            if (Parent != null)
            {
                parent = new Size(Parent.Size.Width - Parent.Padding.Horizontal, Parent.Size.Height - Parent.Padding.Vertical);
            }
            else
            {
                parent = Size;
            }
            Size inner = parent;
            Size outer = SetMinimumSize();
            outer.Width = parent.Width > outer.Width ? parent.Width : outer.Width;
            outer.Height = parent.Height > outer.Height ? parent.Height : outer.Height;
            Size diff = outer - inner;
            diff.Height = diff.Height < 0 ? 0 : diff.Height;
            diff.Width = diff.Width < 0 ? 0 : diff.Width;
            if (diff.Width > 0 || diff.Height > 0)
            {
                parent += diff;
                Control ctrl = Parent;
                while (ctrl != null && !(ctrl is PXQuestionPanel))
                {
                    ctrl = ctrl.Parent;
                }
                if (ctrl != null)
                {
                    outer = ctrl.Size + diff;
                    (ctrl as PXQuestionPanel).Size = new Size(((outer.Width + (diff.Width > 0 ? 6 : 0)) / Utils.SnapUnit) * Utils.SnapUnit, (((outer.Height + (diff.Height > 0 ? 6 : 0)) / Utils.SnapUnit) * Utils.SnapUnit));
                }
            }

            OnControlSelected(this, new EventArgs());
        }
        /// <summary>
        /// Removes the control that is currently selected in the answer panel. Also cleans up the
        /// _answerControlsList, by removing the control, and then sets the "currently selected" control,
        /// to the next control available.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void removeButton_Click(object sender, EventArgs e)
        {
            if (LastControlFocused != null && Controls.OfType<PXBaseControl>().Count() > 1)
            {
                if (_answerControlsList.Contains(LastControlFocused))
                {
                    _answerControlsList.Remove(LastControlFocused);
                }
                LastControlFocused.Dispose();
                if (_answerControlsList.Count > 0)
                {
                    LastControlFocused = _answerControlsList[_answerControlsList.Count - 1];
                }
                LastControlFocused.Select();
            }
            this.Size = SetMinimumSize();
        }
        /// <summary>
        /// Called whenever a child control of the answer panel gets focus.
        /// Sets the _lastControlFocused field. This way we know which control
        /// needs to be removed when the user hits the remove button. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void SetSelectedControl(object sender, EventArgs e)
        {
            LastControlFocused = (Control)sender;
            OnControlSelected(LastControlFocused, e);
        }

        protected virtual void OnControlSelected(object sender, EventArgs e)
        {
            if (ChildControlSelected != null)
                ChildControlSelected(sender, new EventArgs());
        }
        /// <summary>
        /// Sets the MinimumSize of the control to the minimum space required to keep all
        /// child controls readable.
        /// </summary>
        public Size SetMinimumSize()
        {
            Size retSize = new Size();
            foreach (PXBasePanel ctrl in Controls.OfType<PXBasePanel>())
            {
                retSize.Height = ctrl.Location.Y + ctrl.Height > retSize.Height ? ctrl.Location.Y + ctrl.Height : retSize.Height;
                retSize.Width = ctrl.Location.X + ctrl.Width > retSize.Width ? ctrl.Location.X + ctrl.Width : retSize.Width;
            }
            MinimumSize = retSize;
            return retSize;
        }

        /// <summary>
        /// Adds the user-defined answer controls to the master list of answer controls.
        /// </summary>
        public void SetAnswerControlList()
        {
            if (_answerControlsList.Count > 0)
            {
                _answerControlsList.Clear();
            }
            _answerControlsList.AddRange(Controls.OfType<PXBaseControl>().OrderBy(c => c.Location.X).ThenBy(c => c.Location.Y));
        }
        /// <summary>
        /// Removes answer controls from the panel.
        /// </summary>
        public void ClearAnswerControls()
        {
            foreach (PXBaseControl ctrl in Controls.OfType<PXBaseControl>().ToList())
            {
                ctrl.Dispose();
            }
            _answerControlsList.Clear();
        }
        /// <summary>
        /// This function makes sure that only one radio button has a checked value of "true"
        /// per answerpanel that has a PXAnswerPanelType of radiobutton. If the default value for a
        /// radio button is not set, it will check the first radiobutton in the reading order.
        /// </summary>
        public void DefaultButtonCheck()
        {
            switch (_answerType)
            {
                case PXAnswerPanelType.PXTextBox:
                case PXAnswerPanelType.PXCheckBox:
                    break;
                case PXAnswerPanelType.PXRadioButton:
                    bool foundSetting = false;
                    foreach (PXRadioButton rb in Controls.OfType<PXRadioButton>())
                    {
                        if (rb.Checked)
                        {
                            foundSetting = true;
                            break;
                        }
                    }
                    if (!foundSetting)
                    {
                        PXRadioButton selectedRb = Controls.OfType<PXRadioButton>().OrderBy(pxrb => pxrb.Location.Y).ThenBy(pxrb => pxrb.Location.X).FirstOrDefault();
                        if (selectedRb != null)
                        {
                            selectedRb.Checked = true;
                        }
                    }
                    break;
                case PXAnswerPanelType.PXDateControl:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// This function replaces the default behavior of the radio button so that
        /// only one radiobutton is checked per group of radio buttons.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _radioButton_Click(object sender, EventArgs e)
        {
            foreach (PXRadioButton ctrl in Controls.OfType<PXRadioButton>())
            {
                if (ctrl.ChildControl != sender)
                {
                    ctrl.Checked = false;
                }
                else
                {
                    ctrl.Checked = true;
                }
            }
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return _serialize.GetSchema();
        }

        public void ReadXml(XmlReader reader)
        {
            _serialize.ReadXml(reader);
        }

        public void WriteXml(XmlWriter writer)
        {
            _serialize.WriteXml(writer);
        }
    }
    #endregion

    #region PXDateTimePicker
    /// <summary>
    /// This class was created to get around a bug where the Date Time Picker would always return a 
    /// date value equal to "now". Text always returns an empty string, and NoDate tells whether a
    /// date has been set.
    /// </summary>
    [Serializable]
    internal class PXDateTimePicker : DateTimePicker
    {
        public PXDateTimePicker()
        {
            this.NoDate = true;
        }
        public new string Text
        {
            get
            {
                return "";
            }
            set
            {
                DateTime outDate = new DateTime();
                // "MM/dd/yyyy"
                if (DateTime.TryParseExact(value, "MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out outDate))
                {
                    this.Value = outDate;
                    NoDate = false;
                }
                else
                {
                    this.Value = DateTime.Now;
                    NoDate = true;
                }
            }
        }
        internal bool NoDate
        {
            get;
            set;
        }
    }
    #endregion
}
