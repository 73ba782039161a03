/*
 * Dialog that shows two form versions side by side in two PXHistoryPanel instances with ScreenID 1
 * and 2. Calls to LoadIDs and LoadHistoryForm are broadcast through the LoadHistoryIDs and
 * LoadHistoryFormEvent delegates to both panels. Each panel acts only on a ScreenID matching its
 * own. A panel's form request goes back out through GetHistoryForm, and scrolling either surface
 * moves the other to the same offset. PXFormHistory creates the dialog and forwards the same
 * calls.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PxUtils;

namespace FormBuilder
{
	public partial class PXFormHistoryDlg : Form
	{
		#region Public Events
        /// <summary>
        /// Public delegate fields rather than events, so assigning LoadHistoryFormEvent or
        /// LoadHistoryIDs outright would replace the panel handlers added in
        /// PostInitializeComponent.
        /// </summary>
        public GetHistoryFormEventHandler GetHistoryForm;
        public LoadHistoryFormEventHandler LoadHistoryFormEvent;
        public LoadHistoryIDsEventHandler LoadHistoryIDs;
		#endregion

		public PXFormHistoryDlg()
		{
			// The culture is set before InitializeComponent so that the localized resources it
			// applies are read in that culture.
			Resources.Culture = PxUtils.Utils.GetPPXCultureInfo();
			System.Threading.Thread.CurrentThread.CurrentCulture = Resources.Culture;
			System.Threading.Thread.CurrentThread.CurrentUICulture = Resources.Culture;

			InitializeComponent();
			PostInitializeComponent();
		}

		protected void PostInitializeComponent()
		{
			this.pxHistoryPanel1.RequestForm += new RequestFormEventHandler(OnGetHistoryForm);
            this.pxHistoryPanel1.FormSurface.Scroll += new ScrollEventHandler(this.pxHistoryPanel1_Scroll);

            this.LoadHistoryFormEvent += new LoadHistoryFormEventHandler(this.pxHistoryPanel1.LoadHistory);
            this.LoadHistoryIDs += new LoadHistoryIDsEventHandler(this.pxHistoryPanel1.LoadIDs);

            this.pxHistoryPanel2.RequestForm += new RequestFormEventHandler(OnGetHistoryForm);
            this.pxHistoryPanel2.FormSurface.Scroll += new ScrollEventHandler(this.pxHistoryPanel2_Scroll);

            this.LoadHistoryFormEvent += new LoadHistoryFormEventHandler(this.pxHistoryPanel2.LoadHistory);
            this.LoadHistoryIDs += new LoadHistoryIDsEventHandler(this.pxHistoryPanel2.LoadIDs);
		}

        /// <summary>
        /// Only the axis that scrolled is copied across; the target's other coordinate is set to 0.
        /// </summary>
        void pxHistoryPanel2_Scroll(object sender, ScrollEventArgs e)
        {
            if (e.ScrollOrientation == ScrollOrientation.VerticalScroll)
            {
                pxHistoryPanel1.FormSurface.AutoScrollPosition = new Point(0, e.NewValue);
            }
            else
            {
                pxHistoryPanel1.FormSurface.AutoScrollPosition = new Point(e.NewValue, 0);
            }
        }

        void pxHistoryPanel1_Scroll(object sender, ScrollEventArgs e)
        {
            if (e.ScrollOrientation == ScrollOrientation.VerticalScroll)
            {
                pxHistoryPanel2.FormSurface.AutoScrollPosition = new Point(0, e.NewValue);
            }
            else
            {
                pxHistoryPanel2.FormSurface.AutoScrollPosition = new Point(e.NewValue, 0);
            }
        }

		#region Event Handlers
		public void OnGetHistoryForm(object sender, HistoryFormEventArgs e)
		{
			// With no subscriber the request is dropped without notice.
			if (GetHistoryForm != null)
			{
                GetHistoryForm(sender, e);
			}
		}
		protected void OnLoadHistoryForm(object sender, LoadHistoryFormEventArgs e)
		{
			if (LoadHistoryFormEvent != null)
			{
				LoadHistoryFormEvent(sender, e);
			}
		}
        protected void OnLoadHistoryIDs(string IDsXML)
        {
            if (LoadHistoryIDs != null)
            {
                LoadHistoryIDsEventArgs e = new LoadHistoryIDsEventArgs();
                e.FormIDsXML = IDsXML;
                
				LoadHistoryIDs(this, e);
            }
        }
		#endregion

		#region Interface methods
        public void LoadIDs(string IDsXML) 
        {
            OnLoadHistoryIDs(IDsXML);
        }
		/// <summary>
		/// For example, screenID "2" reaches both panels, but only pxHistoryPanel2, whose ScreenID
		/// is 2, loads the form.
		/// </summary>
		public void LoadHistoryForm(string formID, string formXml, string screenID)
		{
			LoadHistoryFormEventArgs args = new LoadHistoryFormEventArgs();
			args.FormID = formID;
			args.FormXml = formXml;
			args.ScreenID = screenID;
			OnLoadHistoryForm(this, args);
		}

        public void SetCaption(string caption)
        {
            this.Text = caption;
        }
		#endregion

		#region Event handler
		/// <summary>
		/// Decrypts the contents of the temporary resource file and loads the same XML into both
		/// screens with an empty form ID.
		/// </summary>
		private void toolStripButton1_Click(object sender, EventArgs e)
		{
			StreamReader reader = new StreamReader(Resources.TEMPFILE);
			string formXml = ProtectData.Decrypt(reader.ReadToEnd(), Resources.TEMPPASS);
			reader.Close();
			LoadHistoryForm("", formXml, "1");
			LoadHistoryForm("", formXml, "2");
		}
		#endregion
	}
	#region Start form mechanism
	public class PXFormHistory
	{
		private PXFormHistoryDlg _formHistoryDlg;
		public PXFormHistoryDlg FormHistoryDlg
		{
			get { return _formHistoryDlg; }
			set { _formHistoryDlg = value; }
		}

		/// <summary>
		/// A minimized dialog is switched to maximized; the dialog is created here but not shown.
		/// </summary>
		public PXFormHistory()
		{
			_formHistoryDlg = new PXFormHistoryDlg();
			if (_formHistoryDlg.WindowState == FormWindowState.Minimized)
				_formHistoryDlg.WindowState = FormWindowState.Maximized;
			_formHistoryDlg.BringToFront();
		}

		public void LoadHistoryForm(string formID, string formXml, string screenID)
		{
			_formHistoryDlg.LoadHistoryForm(formID, formXml, screenID);
		}

        public void LoadIDs(string formIDs)
        {
            _formHistoryDlg.LoadIDs(formIDs);
        }

		public void SetCaption(string title)
		{
			_formHistoryDlg.SetCaption(title);
		}
	}
	#endregion
}
