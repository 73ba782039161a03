/*
 * Checks the form editor and history windows on a form built by the designer's MakeForm. Answers
 * typed in the editor must reach GetAnswersEvent with the device and survey id passed to LoadForm.
 * An editor loaded without those values is read-only but still printable, and history loads the
 * chosen version into the panel of the screen that asked for it. Controls are found through Ui's
 * reflection helpers and the recursive Descendants walk, because the text boxes sit nested inside
 * display panels.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FormBuilder.Tests
{
    public class EditorHistoryTests
    {
        [Fact]
        public void AnswersTypedInTheEditorReachGetAnswersEventAtClose()
        {
            string form = DesignerTests.MakeForm();
            PXFormEditor editor = new PXFormEditor();
            // LoadForm takes a device name, the form XML and a survey id. With a device given, the
            // text boxes are enabled.
            editor.LoadForm("device-1", form, "42");
            PXFormEditorDlg dlg = editor.FormEditorDlg;
            AnswersEventArgs answers = null;
            // The handler returns true and keeps its arguments, whose DevName, SurveyID and
            // AnswerXml are checked after the window closes.
            dlg.GetAnswersEvent += (sender, e) => { answers = e; return true; };
            dlg.Show();

            Panel surface = Ui.Field<Panel>(dlg, "formSurface");
            TextBox box = surface.Controls.OfType<PXFormDisplayPanel>().SelectMany(p => Descendants(p)).OfType<TextBox>().First();
            Assert.True(box.Enabled);
            box.Text = "typed answer";
            Ui.Call(dlg, "SendAnswers", new object());
            dlg.Close();

            Assert.Equal("device-1", answers.DevName);
            Assert.Equal("42", answers.SurveyID);
            Assert.Contains("typed answer", answers.AnswerXml);
        }

        [Fact]
        public void EditorWithoutDeviceAndFormIsReadOnlyAndPrintable()
        {
            PXFormEditor editor = new PXFormEditor();
            // With an empty device and survey id, the text boxes are disabled, print stays enabled
            // and saveXml is disabled.
            editor.LoadForm("", DesignerTests.MakeForm(), "");
            PXFormEditorDlg dlg = editor.FormEditorDlg;
            Panel surface = Ui.Field<Panel>(dlg, "formSurface");
            Assert.False(Descendants(surface).OfType<TextBox>().First().Enabled);
            Assert.True(Ui.Field<ToolStripButton>(dlg, "print").Enabled);
            Assert.False(Ui.Field<ToolStripButton>(dlg, "saveXml").Enabled);
            dlg.Show();
            // DoEvents lets the shown tool strip lay out, so IsOnOverflow reflects its actual
            // width.
            Application.DoEvents();
            Assert.False(Ui.Field<ToolStripButton>(dlg, "printToPdf").IsOnOverflow);
            dlg.Close();
        }

        [Fact]
        public void HistoryShowsTheRequestedVersionReadOnlyOnItsScreen()
        {
            string form = DesignerTests.MakeForm();
            PXFormHistory history = new PXFormHistory();
            HistoryFormEventArgs request = null;
            history.FormHistoryDlg.GetHistoryForm += (sender, e) => request = e;
            history.LoadIDs("<history><historyrec id=\"7\" name=\"edit\"/><historyrec id=\"8\" name=\"later\"/></history>");
            PXHistoryPanel second = Ui.Field<PXHistoryPanel>(history.FormHistoryDlg, "pxHistoryPanel2");
            ComboBox list = Ui.Field<ComboBox>(second, "historyFormsList");
            // There are two records, ids 7 and 8. Index 1 picks the second, so the request carries
            // id "8" and screen "2", the screen of pxHistoryPanel2.
            list.SelectedIndex = 1;
            Assert.Equal("8", request.XmlFormID);
            Assert.Equal("2", request.ScreenID);

            // Loading for screen 2 fills only the second panel's surface. Its list then shows id
            // and name joined as "8 - later".
            history.LoadHistoryForm(request.XmlFormID, form, request.ScreenID);
            Assert.Empty(Ui.Field<PXHistoryPanel>(history.FormHistoryDlg, "pxHistoryPanel1").FormSurface.Controls);
            Assert.False(Descendants(second.FormSurface).OfType<TextBox>().First().Enabled);
            Assert.Equal("8 - later", list.Text);
            Assert.True(second.FormSurface.Top >= Ui.Field<GroupBox>(second, "historyPanelControls").Bottom);
            history.FormHistoryDlg.Close();
        }

        static System.Collections.Generic.IEnumerable<Control> Descendants(Control parent)
        {
            // Each child is yielded before its own descendants, a depth-first preorder walk, so
            // First() returns the earliest match in that order.
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control inner in Descendants(child))
                    yield return inner;
            }
        }
    }
}
