/*
 * Wraps a WinForms CheckBox as a designer widget and exposes its checked state and text alignment
 * for editing and serialization.
 */
using System.Windows.Forms;
using System.Drawing;
using FormBuilder.Properties;

namespace FormBuilder
{
    [System.Serializable]
    public class PXCheckBox : PXBaseButton
    {
        public bool Checked
        {
            get
            {
                // Casts ChildControl, so it throws if ChildControl is not a CheckBox.
                return ((CheckBox)ChildControl).Checked;
            }
            set
            {
                ((CheckBox)ChildControl).Checked = value;
            }
        }
        public bool ShouldSerializeChecked()
        {
            // Always true, so the state is written even when unchecked.
            return true;
        }

        public ContentAlignment TextAlign
        {
            get
            {
                return ((CheckBox)ChildControl).TextAlign;
            }
            set
            {
                ((CheckBox)ChildControl).TextAlign = value;
            }
        }
        public bool ShouldSerializeTextAlign()
        {
            // False only when ChildControl is not a CheckBox, in which case reading TextAlign
            // would throw.
            return ChildControl is CheckBox;
        }

        #region UI Methods
        public PXCheckBox()
        {
            InitializeComponent();
        }

        protected override void PreInitializeComponents()
        {
            this.SuspendLayout();
            // ChildControl is created before the base setup runs.
            ChildControl = new System.Windows.Forms.CheckBox();

            base.PreInitializeComponents();
            this.ResumeLayout(false);
        }

        private void InitializeComponent()
        {
        }
        #endregion

        /// <summary>
        /// Because the base classes for PXCheckBox and PXRadioButton are different, base classes should never be stored in arrays
        /// </summary>
        public static implicit operator CheckBox(PXCheckBox pxCheckBox)
        {
            // Returns null when ChildControl is not a CheckBox.
            return pxCheckBox.ChildControl as CheckBox;
        }
    }
}
