/*
 * Wraps a WinForms RadioButton as ChildControl and passes Checked and TextAlign through to it. A
 * click toggles Checked both ways, which lets a radio answer be cleared, and then runs the base
 * click handling. Checked is always serialized. The implicit conversion returns the inner
 * RadioButton, or null when ChildControl is not one.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace FormBuilder
{
    [Serializable]
    public class PXRadioButton : PXBaseButton
    {
        #region Checked

        public bool Checked
        {
            get { return ((RadioButton)ChildControl).Checked; }
            set { ((RadioButton)ChildControl).Checked = value; }
        }

        /// <summary>
        /// Always true, so Checked is written even when it is false.
        /// </summary>
        public bool ShouldSerializeChecked()
        {
            return true;
        }

        #endregion

        #region TextAlign

        public ContentAlignment TextAlign
        {
            get { return ((RadioButton)ChildControl).TextAlign; }
            set { ((RadioButton)ChildControl).TextAlign = value; }
        }

        public bool ShouldSerializeTextAlign()
        {
            return ChildControl is RadioButton;
        }

        #endregion

        #region Constructors


        public PXRadioButton()
        {
            InitializeComponent();
        }

        #endregion


        #region UI Initialization

        /// <summary>
        /// ChildControl is assigned before the base step runs, so that step works on the
        /// RadioButton.
        /// </summary>
        protected override void PreInitializeComponents()
        {
            this.SuspendLayout();
            ChildControl = new RadioButton();
            base.PreInitializeComponents();
            this.ResumeLayout(false);
        }

        void InitializeComponent()
        {
        }

        #endregion

        #region Click Events

        public override void PXMouseClick(object sender, EventArgs e)
        {
            if (Checked)
            {
                Checked = false;
            }
            else
            {
                Checked = true;
            }

            base.PXMouseClick(sender, e);
        }

        #endregion

        #region Implicit Conversion
        public static implicit operator RadioButton(PXRadioButton pxRadioButton)
        {
            return pxRadioButton.ChildControl as RadioButton;
        }
        #endregion

    }
}
