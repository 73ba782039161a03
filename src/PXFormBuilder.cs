/*
 * Offers a small entry point to the form builder dialog: constructing it creates the dialog,
 * restores it from minimized to maximized and raises it, and the load and caption methods pass
 * straight through to that dialog.
 */
using System.Windows;
using System.Windows.Forms;
using PxUtils;
using FormBuilder.Properties;

namespace FormBuilder
{
    public class PXFormBuilder
    {
        /// <summary>
        /// Created by the constructor; callers may replace it through FormBuilderDlg.
        /// </summary>
        private PXFormBuilderDlg _formBuilderDlg;

        public PXFormBuilderDlg FormBuilderDlg
        {
            get
            {
                return this._formBuilderDlg;
            }
            set
            {
                this._formBuilderDlg = value;
            }
        }

        public PXFormBuilder()
        {
            if (this._formBuilderDlg == null || this._formBuilderDlg.IsDisposed)
            {
                this._formBuilderDlg = new PXFormBuilderDlg();
            }
            if (this._formBuilderDlg.WindowState == System.Windows.Forms.FormWindowState.Minimized)
            {
                this._formBuilderDlg.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            }
            this._formBuilderDlg.BringToFront();
        }

        public void LoadForm(string formXmlString, bool canExport)
        {
            this._formBuilderDlg.LoadForm(formXmlString, canExport, false);
        }

        public void LoadEncryptedForm(string formXmlString, bool canExport)
        {
            // Decrypts with a passphrase from resources before loading, and passes true as the
            // third argument where LoadForm passes false.
            this._formBuilderDlg.LoadForm(ProtectData.Decrypt(formXmlString, Resources.EXPORTPASS), canExport, true);
        }

        public void LoadActionCodes(string actionCodeXmlString)
        {
            this._formBuilderDlg.LoadActionCodes(actionCodeXmlString);
        }

        public void SetCaption(string title)
        {
            this._formBuilderDlg.SetCaption(title);
        }
    }
}
