/*
 * A thin wrapper that owns one PXFormEditorDlg and forwards form loading and the title to it.
 */
using System.Windows.Forms;

namespace FormBuilder
{
    public class PXFormEditor
    {
        private PXFormEditorDlg _formEditorDlg;

        public PXFormEditorDlg FormEditorDlg
        {
            get { return _formEditorDlg; }
            set { _formEditorDlg = value; }
        }
    
        /// <summary>
        /// A new instance always starts with a null field, so this creates a fresh dialog, changes
        /// a minimized state to maximized and raises it. It never calls Show; the caller reaches
        /// the dialog through FormEditorDlg.
        /// </summary>
        public PXFormEditor()
        {
            // Check if an instance of PXFormEditorDlg exists or was already disposed by the user
            if (_formEditorDlg == null || _formEditorDlg.IsDisposed)
            {
                _formEditorDlg = new PXFormEditorDlg();
            }

            if (_formEditorDlg.WindowState == FormWindowState.Minimized)
            {
                _formEditorDlg.WindowState = FormWindowState.Maximized;
            }
            _formEditorDlg.BringToFront();
        }
        
        public void LoadForm(string deviceName, string formXmlString, string formID)
        {
            _formEditorDlg.LoadForm(deviceName, formXmlString, formID);            
        }

        public void SetCaption(string title)
        {
            _formEditorDlg.SetCaption(title);
        }
    }

}
