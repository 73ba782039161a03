/*
 * Hosts one survey panel built from form XML in a dialog and sends its answers out when the dialog
 * closes. LoadForm builds the panel, records its answers as the saved baseline, and picks
 * read-only or editable mode. The save button copies the current answers into that baseline on a
 * pool thread, then signals a reset event. On closing, the handler waits for every pending save
 * and asks about any changes made since the baseline. It then passes the chosen answers to
 * GetAnswersEvent. Read-only mode instead enables printing through one shared PXPrint object.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using PxUtils;

namespace FormBuilder
{
    public partial class PXFormEditorDlg : Form
    {
        /// <summary>
        /// Called once each time an editable form closes, through OnGetAnswers; the closing handler
        /// does not use its bool result.
        /// </summary>
        public GetAnswersEventHandler GetAnswersEvent;
        private PXFormDisplayPanel _surveyForm;
        private ManualResetEvent _saveAnswersManualResetEvent;
        /// <summary>
        /// Holds one event per save click. The closing handler waits on all of them, so a running
        /// save has finished writing _savedAnswers before the comparison. The list is emptied after
        /// the answers are sent.
        /// </summary>
        private List<ManualResetEvent> _resetEvents;
        private PXPrint _print;
        private bool _saveClicked;
        /// <summary>
        /// Holds the answers as last saved, or as first loaded. The closing handler compares the
        /// live answers with this value to decide whether to ask about unsaved changes.
        /// </summary>
        private string _savedAnswers = "";
        /// <summary>
        /// When true the closing handler does nothing, so read-only forms never send answers.
        /// </summary>
        private bool _readOnly;

        public PXFormEditorDlg()
        {
            // Turns off the cross-thread check so SendAnswers, which runs on a pool thread, can
            // read the panel and set saveXml.Enabled without an exception.
            Control.CheckForIllegalCrossThreadCalls = false;

            // Set before InitializeComponent so the designer's ApplyResources calls, which follow
            // the thread's UI culture, load texts and images in this culture.
            Resources.Culture = PxUtils.Utils.GetPPXCultureInfo();
            System.Threading.Thread.CurrentThread.CurrentCulture = Resources.Culture;
            System.Threading.Thread.CurrentThread.CurrentUICulture = Resources.Culture;

            _resetEvents = new List<ManualResetEvent>();
            _print = new PXPrint();
            
            InitializeComponent();
        }

        /// <summary>
        /// Does nothing until LoadForm has created a panel. Otherwise it locks the panel, disables
        /// save and enables the three print buttons; MakeEditable reverses each of these. Neither
        /// method touches printToPdf.
        /// </summary>
        public void MakeReadonly()
        {
            if (_surveyForm != null)
            {
                _surveyForm.MakeReadonly();
                _readOnly = true;
                saveXml.Enabled = false;
                printPreview.Enabled = true;
                print.Enabled = true;
                printerSetup.Enabled = true;
            }
        }

        public void MakeEditable()
        {
            if (_surveyForm != null)
            {
                _surveyForm.MakeEditable();
                _readOnly = false;
                saveXml.Enabled = true;
                printPreview.Enabled = false;
                print.Enabled = false;
                printerSetup.Enabled = false;
            }
        }

        public void LoadForm(string deviceName, string xmlForm, string formID)
        {
            SuspendLayout();
            
            _surveyForm = new PXFormDisplayPanel(xmlForm);
            _surveyForm.DeviceName = deviceName;
            _surveyForm.FormID = formID;
            // Points the printer object at this panel, so preview, print and PDF export all act on
            // the form just loaded.
            _print.PrintedControl = _surveyForm;

            formSurface.Controls.Add(_surveyForm);
            
            ResumeLayout(true);
            Update();
            AutoScrollPosition = new System.Drawing.Point(0, 0);

            // Important: The empty deviceName and surveyID is used to test the xmlfile and don't expect
            // any answers to process therefore the XML document should not be editable. 

            if (deviceName == "" && formID == "")
            {
                // Test mode needs both the device name and the form ID to be empty; ("", xml, "7")
                // still opens editable.
                MakeReadonly();
            }
            else
            {
                MakeEditable();
                // Taken right after loading, so closing without any edits finds equal strings and
                // shows no prompt.
                _savedAnswers = _surveyForm.GetAnswers();
                this.MinimizeBox = false;
            }
        }

        private void loadXml_Click(object sender, EventArgs e)
        {
            // Reads the whole temp file, passes it through ProtectData.Decrypt and loads the
            // result with empty IDs, so it opens read-only.
            StreamReader r = new StreamReader(Resources.TEMPFILE);
            string xmlString = ProtectData.Decrypt(r.ReadToEnd(), Resources.TEMPPASS);   
            r.Close();
            LoadForm("", xmlString, "");
        }


        #region Events

        /// <summary>
        /// Spawned by the Save button
        /// </summary>
        /// <param name="state"></param>
        protected void SendAnswers(object state)
        {
            _saveClicked = true;
            
            _saveAnswersManualResetEvent = new ManualResetEvent(false);
            _resetEvents.Add(_saveAnswersManualResetEvent);

            // Written before the event is set, so a closing handler released by Set sees the new
            // baseline. The button is turned back on here because saveXml_Click turned it off.
            _savedAnswers = _surveyForm.GetAnswers();

            saveXml.Enabled = true;
            _saveAnswersManualResetEvent.Set();
        }


        protected bool OnGetAnswers(object sender, AnswersEventArgs e)
        {
            bool result = false;
            if (GetAnswersEvent != null)
            {
                result = GetAnswersEvent(sender, e);
            }

            return result;
        }


        public void SetCaption(string title)
        {
            Text = title;
        }


        # endregion Events

        #region UI Events
        private void saveXml_Click(object sender, EventArgs e)
        {
            if (saveXml.Enabled)
            {
                // Disabled before queuing, so further clicks fail the Enabled check until
                // SendAnswers re-enables it; only one save can be pending at a time.
                saveXml.Enabled = false;
                ThreadPool.QueueUserWorkItem(new WaitCallback(SendAnswers), new object());
             }
        }

        private void saveXml_MouseEnter(object sender, EventArgs e)
        {
            Focus();
        }

        private void PXFormEditorDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // If the save request is completed
                if (!_readOnly)
                {

                    // Blocks the UI thread until every save started so far has set its event.
                    foreach (ManualResetEvent saveEvent in _resetEvents)
                    {
                        saveEvent.WaitOne();
                    }

                    string answers = _surveyForm.GetAnswers();
                    AnswersEventArgs args = new AnswersEventArgs();
                    args.AnswerXml = _savedAnswers;
                                        
                    // if the form is changed after the save click then show a Confirm Dialog to ask if the user
                    // wants to discard changes or not
                    if (_savedAnswers != answers)
                    {
                        // Example: loaded with answers A, saved as B, then edited to C. Yes sends
                        // C; No sends B and drops the edits; Cancel keeps the dialog open and
                        // sends nothing.
                        DialogResult result = MessageBox.Show(Resources.message_unsaved, Resources.MessageBox_Warning, MessageBoxButtons.YesNoCancel);
                        if (result == DialogResult.Cancel)
                        {
                            e.Cancel = true;
                            return;
                        }
                        else if (result == DialogResult.Yes)
                        {
                            // if the user does save the answers store it in args
                            args.AnswerXml = answers;
                        }
                    }

                    args.DevName = _surveyForm.DeviceName;
                    args.SurveyID = _surveyForm.FormID;

                    // While the form is going to be closed invoke the event responsible for sending out the answers
                    OnGetAnswers(this, args);

                    // After sending, the panel is removed and the buttons return to the editable
                    // state. The event list is emptied so a later close does not wait on old
                    // events.
                    formSurface.Controls.Clear();
                    MakeEditable();
                    _resetEvents.Clear();
                }
            }
            catch (Exception ex)
            {
                // Any exception is only shown; e.Cancel stays false, so the dialog still closes,
                // and the answers may not have been sent.
                MessageBox.Show(ex.Message);
            }

        }


        # endregion UI Events


        private void printPreview_Click(object sender, EventArgs e)
        {
            _print.PrintPreview();
        }

        private void print_Click(object sender, EventArgs e)
        {
            _print.Print();
        }

        private void printerSetup_Click(object sender, EventArgs e)
        {
            _print.PrinterSetup();
        }

        private void printToPdf_Click(object sender, EventArgs e)
        {
            if (_surveyForm != null)
            {
                // Exports the panel's serialized form rather than the control itself, and only
                // once a form is loaded.
                _print.PrintToPDF(_surveyForm.SerializeForm());
            }
        }
    }
}
