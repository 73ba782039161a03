/*
 * A static-text panel that can be used directly as its inner TextBox.
 */
using System;
using System.Windows.Forms;

namespace FormBuilder
{
    [Serializable]
    public class PXLabel : PXStaticTextPanel
    {
        #region implicit operators
        public static implicit operator TextBox(PXLabel pxLabel)
        {
            return pxLabel._pxTextBox;
        }
        #endregion
    }
}
