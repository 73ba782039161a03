/*
 * A thin wrapper that owns one PXFormHistoryDlg and forwards the version IDs, the loaded
 * versions and the title to it. The calling program answers FormHistoryDlg.GetHistoryForm
 * with LoadHistoryForm.
 */
using System.Windows.Forms;

namespace FormBuilder
{
    public class PXFormHistory
    {
        private PXFormHistoryDlg _formHistoryDlg;

        public PXFormHistoryDlg FormHistoryDlg
        {
            get { return _formHistoryDlg; }
            set { _formHistoryDlg = value; }
        }

        public PXFormHistory()
        {
            if (_formHistoryDlg == null || _formHistoryDlg.IsDisposed)
            {
                _formHistoryDlg = new PXFormHistoryDlg();
            }

            if (_formHistoryDlg.WindowState == FormWindowState.Minimized)
            {
                _formHistoryDlg.WindowState = FormWindowState.Maximized;
            }
            _formHistoryDlg.BringToFront();
        }

        public void LoadIDs(string IDsXML)
        {
            _formHistoryDlg.LoadIDs(IDsXML);
        }

        public void LoadHistoryForm(string formID, string formXml, string screenID)
        {
            _formHistoryDlg.LoadHistoryForm(formID, formXml, screenID);
        }

        public void SetCaption(string title)
        {
            _formHistoryDlg.SetCaption(title);
        }
    }
}
