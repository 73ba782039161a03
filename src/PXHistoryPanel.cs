/*
 * One side of the history dialog: a combo of saved form versions, a surface that renders the
 * chosen version read-only, and print, preview, setup and PDF buttons. LoadIDs fills the combo
 * from XML. Choosing an entry raises RequestForm with this panel's ScreenID, and the answer
 * returns through LoadHistory, which ignores loads meant for the other screen. _print is rebuilt
 * for each loaded form so that printing targets what is shown.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using PxUtils;
using System.Collections.Generic;

namespace FormBuilder
{
	public partial class PXHistoryPanel : UserControl
	{
		private int _screenID;
		public RequestFormEventHandler RequestForm;
		#region Properties
		public Panel FormSurface
		{
			get { return formSurface; }
			set { formSurface = value; }
		}
		public int ScreenID
		{
			get { return _screenID; }
			set { _screenID = value; }
		}
		#endregion
		private PXPrint _print;
		private PXFormDisplayPanel _displayPanel;
		private ToolTip toolTip;
		public PXHistoryPanel()
		{
			InitializeComponent();
			toolTip = new ToolTip();
			toolTip.SetToolTip(printButton, Resources.toolbar_tttext_print);
			toolTip.SetToolTip(printPreviewButton, Resources.toolbar_tttext_print_preview);
			toolTip.SetToolTip(printSetupButton, Resources.toolbar_tttext_print_settings);

			_print = new PXPrint(_displayPanel);
		}
		public void LoadHistory(object sender, LoadHistoryFormEventArgs e)
		{
			// Convert.ToInt32 maps a null ScreenID to 0 and throws on non-numeric text.
			if (Convert.ToInt32(e.ScreenID) == ScreenID)
			{
				FormSurface.Controls.Clear();
				_displayPanel = new PXFormDisplayPanel(e.FormXml);

				_displayPanel.MakeReadonly();
				this.FormSurface.Controls.Add(_displayPanel);

				// Shows the combo entry whose Value equals FormID; with no match the text is left
				// unchanged.
				foreach (PXComboboxItem item in this.historyFormsList.Items.OfType<PXComboboxItem>())
				{
					if (item.Value == e.FormID)
					{
						this.historyFormsList.Text = item.Text;
						break;
					}
				}
				_print = new PXPrint(_displayPanel);
			}
		}
        public void LoadIDs(object sender, LoadHistoryIDsEventArgs e)
        {
            string xml = e.FormIDsXML;
            List<PXComboboxItem> itemList = new List<PXComboboxItem>();
            // An empty string leaves the list empty, so binding it clears the combo.
            if (xml != string.Empty)
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                try
                {
                    doc.LoadXml(xml);

                    XmlNodeList nodeList = doc.DocumentElement.GetElementsByTagName("historyrec");
                    PXComboboxItem item;

                    foreach (XmlNode node in nodeList)
                    {
                        item = new PXComboboxItem();
                        // The first attribute is the ID and the text joins the first two:
                        // attributes "7" and "edit" give Value "7" and Text "7 - edit".
                        item.Value = node.Attributes[0].Value;
                        item.Text = node.Attributes[0].Value + " - " + node.Attributes[1].Value;
                        itemList.Add(item);
                    }
                }
                catch (Exception ex)
                {
                    // Entries read before the error stay in itemList and are still bound below.
                    MessageBox.Show(ex.Message, Resources.message_error_invalid_xml);
                }
            }

            historyFormsList.DataSource = itemList;
        }
		protected void OnRequestForm(object sender, HistoryFormEventArgs e)
		{
			if (RequestForm != null)
			{
				RequestForm(sender, e);
			}
		}

		private void printPreviewButton_Click(object sender, EventArgs e)
		{
			_print.PrintPreview();
		}

		private void printButton_Click(object sender, EventArgs e)
		{
			_print.Print();
		}

		private void printSetupButton_Click(object sender, EventArgs e)
		{
			_print.PrinterSetup();
		}

		private void historyFormsList_SelectedIndexChanged(object sender, EventArgs e)
		{
			// With nothing selected, the request still goes out, carrying an empty form ID.
			string formID = "";
			ComboBox box = sender as ComboBox;
			if (box != null && box.SelectedItem != null)
			{
				formID = ((PXComboboxItem)box.SelectedItem).Value;
			}
			HistoryFormEventArgs args = new HistoryFormEventArgs();
			args.ScreenID = this.ScreenID.ToString();
			args.XmlFormID = formID;
			OnRequestForm(this, args);

		}

		private void printToPDF_Click(object sender, EventArgs e)
		{
			// Exports the serialized markup of the displayed form, so a form must have been loaded
			// first.
			_print.PrintToPDF(_displayPanel.SerializeForm());
		}
	}
}
