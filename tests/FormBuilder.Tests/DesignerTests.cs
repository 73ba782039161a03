/*
 * Drives the form designer window the way a user does, through Ui's reflection helpers, and checks
 * what it keeps: panels placed from the toolbox by click or by drag, deletion and clearing, data
 * links, unreadable and exported forms, the preview tab, printing and PDF output. Each test builds
 * its own window and places panels with PlaceFromToolbox. Each then calls SaveForm before Close,
 * because closing with unsaved changes opens a message box that only the unreadable-form test
 * answers. MakeForm supplies the serialized form that the editor and history tests load.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Xml.Linq;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FormBuilder.Tests
{
    /// <summary>
    /// These tests read private fields and call private handlers by name. Renaming a field or
    /// handler in the windows therefore breaks them at run time, with a null reference or a
    /// MissingMethodException, and not at compile time.
    /// </summary>
    public class DesignerTests
    {
        // Picks the toolbox entry at y (groups and items are 20 and 19 pixels high) and draws it on
        // the design surface from (24, top) to (200, top + 36), as a user does with the mouse.
        static PXBasePanel PlaceFromToolbox(PXFormBuilderDlg dlg, int toolboxY, int top = 24)
        {
            Toolbox toolbox = Ui.Field<Toolbox>(dlg, "toolbox1");
            // A y of 22 falls on the first item, since the first heading covers 0 to 19 and that
            // item covers 20 to 38. A y of 118 is the first item under the second heading, which
            // starts at 20 + 4 × 19 = 96.
            Ui.Call(toolbox, "OnMouseDown", Ui.Mouse(40, toolboxY));
            // A mouse down and up at the same point selects the item. Drawing on the surface then
            // uses up that selection, which is why SelectedItem is checked for null below.
            Ui.Call(toolbox, "OnMouseUp", Ui.Mouse(40, toolboxY));
            PXRootPanel root = Ui.Field<PXRootPanel>(dlg, "formRootPanel");
            int before = root.Controls.Count;
            // Both handlers get the root panel as sender and points in its own coordinates, so the
            // new panel spans 176 × 36 pixels starting at (24, top).
            Ui.Call(dlg, "formRootPanel_MouseDown", root, Ui.Mouse(24, top));
            Ui.Call(dlg, "formRootPanel_MouseUp", root, Ui.Mouse(200, top + 36));
            Assert.Null(toolbox.SelectedItem);
            Assert.Equal(before + 1, root.Controls.Count);
            // The new panel is taken as the last PXBasePanel among the root's controls, which
            // holds only while the designer adds placed panels at the end of the collection.
            return root.Controls.OfType<PXBasePanel>().Last();
        }

        /// <summary>
        /// A form with one text answer, made in the designer and serialized as it saves it.
        /// </summary>
        internal static string MakeForm()
        {
            PXFormBuilderDlg dlg = new PXFormBuilderDlg();
            dlg.LoadForm("", true, false);
            dlg.Show();
            PlaceFromToolbox(dlg, 20 + 2);
            // SerializeForm is private and returns the XML string that the other test classes
            // load. The SaveForm that follows only keeps Close from prompting.
            string xml = (string)Ui.Call(dlg, "SerializeForm");
            Ui.Call(dlg, "SaveForm", new object());
            dlg.Close();
            return xml;
        }

        [Fact]
        public void PanelPlacedFromToolboxIsSavedAndHandedBackAtClose()
        {
            PXFormBuilder builder = new PXFormBuilder();
            builder.LoadForm("", true);
            // The dialog is reached through the builder, so the handler attached below is on the
            // same window the builder saves from.
            PXFormBuilderDlg dlg = builder.FormBuilderDlg;
            string saved = null;
            dlg.SaveFormEvent += (sender, e) => saved = e.formXMLString;
            dlg.Show();

            PXBasePanel panel = PlaceFromToolbox(dlg, 20 + 2);
            Assert.IsType<PXQuestionPanel>(panel);
            // The root panel's floating tool strip hosts exactly one control. It is fetched before
            // Close so that its disposal can be checked once the window is gone.
            ToolStrip floating = Ui.Field<ToolStrip>(Ui.Field<PXRootPanel>(dlg, "formRootPanel").FloatingToolStrip, "ChildControl");
            Control box = floating.Items.OfType<ToolStripControlHost>().Single().Control;
            Ui.Call(dlg, "SaveForm", new object());
            dlg.Close();

            Assert.Contains("PXQuestionPanel", saved);
            // Mono fails at exit when it finalizes a hosted box left undisposed.
            Assert.True(box.IsDisposed);
        }
    
        [Fact]
        public void SelectingAnAnswerKeepsItsDataLinkAndAClearedLinkIsFree()
        {
            PXFormBuilder builder = new PXFormBuilder();
            // Two codes are loaded: T1 of type 0 and C1 of type 1, the one the comment below ties
            // to a check box.
            builder.LoadActionCodes("<actioncodes><actioncode code=\"T1\" name=\"Name\" type=\"0\"/><actioncode code=\"C1\" name=\"Agreed\" type=\"1\"/></actioncodes>");
            builder.LoadForm("", true);
            PXFormBuilderDlg dlg = builder.FormBuilderDlg;
            dlg.Show();
            PXQuestionPanel question = (PXQuestionPanel)PlaceFromToolbox(dlg, 22);
            PXTextBox answer = Ui.Field<PXAnswerPanel>(question, "answerPanel").Controls.OfType<PXTextBox>().Single();

            // A text answer that a saved form links to a check box's code; the user clicks it.
            answer.ActionCode = "C1";
            // A click on the answer must leave its code unchanged, even though C1 belongs to
            // another kind of control.
            answer.PXMouseDown(answer, Ui.Mouse(30, 10));
            answer.PXMouseUp(answer, Ui.Mouse(30, 10));
            Assert.Equal("C1", answer.ActionCode);

            // Linked by the description the data-link box shows, then unlinked: the code is free again.
            answer.ActionCode = "T1 - Name";
            // The assigned text is "T1 - Name", yet T1 is found marked used. Clearing the code
            // with an empty string marks it free again.
            Assert.True(PXBaseControl.ActionCodes.Single(code => code.Code == "T1").IsUsed);
            answer.ActionCode = "";
            Assert.False(PXBaseControl.ActionCodes.Single(code => code.Code == "T1").IsUsed);

            // PXBaseControl.ActionCodes is static and read through the type, so it is shared with
            // every later test in the run. The codes are reloaded from an empty string before the
            // window closes.
            builder.LoadActionCodes("");
            Ui.Call(dlg, "SaveForm", new object());
            dlg.Close();
        }

        [Fact]
        public void DeletedAndClearedPanelsLeaveNothingBehind()
        {
            PXFormBuilderDlg dlg = new PXFormBuilderDlg();
            dlg.LoadForm("", true, false);
            dlg.Show();
            PXBasePanel panel = PlaceFromToolbox(dlg, 22);
            // ClickSelect adds the panel to the selection, so the Delete key acts on it.
            panel.ClickSelect();
            // Delete disposes the panel. The panel must also be gone from the static
            // _selectedControls list, which outlives the window and is read by reflection.
            panel.PXKeyDown(panel, new KeyEventArgs(Keys.Delete));
            Assert.True(panel.IsDisposed);
            var selected = (System.Collections.Generic.List<PXBasePanel>)typeof(PXBasePanel)
                .GetField("_selectedControls", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            Assert.DoesNotContain(panel, selected);

            // The third item (y 60) gives a question with one radio answer. Two AddOneAnswer calls
            // make three, and ClearAnswerControls then removes every PXBaseControl from the answer
            // panel.
            PXQuestionPanel radio = (PXQuestionPanel)PlaceFromToolbox(dlg, 60, 96);
            PXAnswerPanel answers = Ui.Field<PXAnswerPanel>(radio, "answerPanel");
            radio.AddOneAnswer();
            radio.AddOneAnswer();
            Assert.Equal(3, answers.Controls.OfType<PXRadioButton>().Count());
            radio.ClearAnswerControls();
            Assert.Empty(answers.Controls.OfType<PXBaseControl>());

            Ui.Call(dlg, "SaveForm", new object());
            dlg.Close();
        }

        [Fact]
        public void UnreadableFormLeavesAnEmptyFormAndNoAtCloseHandsBackTheSavedOne()
        {
            PXFormBuilder builder = new PXFormBuilder();
            // The dialog is taken before LoadForm, so the SaveFormEvent handler is attached before
            // the broken form is loaded.
            PXFormBuilderDlg dlg = builder.FormBuilderDlg;
            string saved = null;
            dlg.SaveFormEvent += (sender, e) => saved = e.formXMLString;
            // Every message box opened inside this block is answered No by Ui's 50 ms timer. The
            // timer still ticks while a box runs its own modal loop.
            using (Ui.AnswerMessageBoxes(DialogResult.No))
            {
                // The XML breaks off after an opening Properties element. The root panel must
                // survive this and still accept a new panel.
                builder.LoadForm("<PXRootPanel><Properties>", true);
                dlg.Show();
                PXRootPanel root = Ui.Field<PXRootPanel>(dlg, "formRootPanel");
                Assert.False(root.IsDisposed);
                PlaceFromToolbox(dlg, 22);
                Ui.Call(dlg, "SaveForm", new object());

                // A second panel, unsaved; the user closes and answers No to saving it.
                PlaceFromToolbox(dlg, 22, 96);
                dlg.Close();
            }
            // The pattern counts only opening tags, since closing tags have no trailing space. A
            // count of one means the saved form holds the first panel and not the unsaved second
            // one.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(saved, "<PXQuestionPanel "));
        }

        [Fact]
        public void ToolboxItemDraggedOntoTheSurfaceIsPlaced()
        {
            PXFormBuilderDlg dlg = new PXFormBuilderDlg();
            dlg.LoadForm("", true, false);
            dlg.Show();
            Toolbox toolbox = Ui.Field<Toolbox>(dlg, "toolbox1");
            // Signature: the last of the ten items, below both group headings.
            Ui.Call(toolbox, "OnMouseDown", Ui.Mouse(40, 20 * 2 + 19 * 9 + 2));
            PXRootPanel root = Ui.Field<PXRootPanel>(dlg, "formRootPanel");
            // DragEventArgs carries screen coordinates, so the target point is converted from
            // root-panel coordinates. The handler must convert it back, and the Location check at
            // (48, 96) confirms that it does.
            Point screen = root.PointToScreen(new Point(48, 96));
            DataObject data = new DataObject(toolbox.SelectedItem.TypeInfo);
            Ui.Call(dlg, "formRootPanel_DragDrop", root,
                new DragEventArgs(data, 0, screen.X, screen.Y, DragDropEffects.All, DragDropEffects.All));

            PXSignatureControl signature = root.Controls.OfType<PXSignatureControl>().Single();
            Assert.Equal(new Point(48, 96), signature.Location);
            Ui.Call(dlg, "SaveForm", new object());
            dlg.Close();
        }

        [Fact]
        public void ExportedFormLoadsBackIntoTheDesignerAndPreview()
        {
            string form = MakeForm();
            // ProtectData draws a random salt on each call, so the exported text differs from run
            // to run and can only be read back with the same password.
            string exported = PxUtils.ProtectData.Encrypt(form, Resources.EXPORTPASS);

            PXFormBuilder builder = new PXFormBuilder();
            // A single PXQuestionPanel on the root shows that LoadEncryptedForm decrypted and
            // loaded the exported text.
            builder.LoadEncryptedForm(exported, false);
            PXFormBuilderDlg dlg = builder.FormBuilderDlg;
            dlg.Show();
            PXRootPanel root = Ui.Field<PXRootPanel>(dlg, "formRootPanel");
            Assert.Single(root.Controls.OfType<PXQuestionPanel>());

            TabControl tabs = Ui.Field<TabControl>(dlg, "tabControl1");
            // Tab 1 holds the preview. Its first control must be a PXFormDisplayPanel that
            // serializes the same question, with both its first child and that question visible.
            tabs.SelectedIndex = 1;
            PXFormDisplayPanel preview = Assert.IsType<PXFormDisplayPanel>(tabs.SelectedTab.Controls[0]);
            Assert.Contains("PXQuestionPanel", preview.SerializeForm());
            Assert.True(preview.Controls[0].Visible && preview.Controls[0].Controls.OfType<PXQuestionPanel>().Single().Visible);
            tabs.SelectedIndex = 0;
            Ui.Call(dlg, "SaveForm", new object());
            dlg.Close();
        }
    
        [Fact]
        public void EveryToolboxItemIsPlacedAndTheFormPrintsToPdf()
        {
            PXFormBuilderDlg dlg = new PXFormBuilderDlg();
            dlg.LoadForm("", true, false);
            dlg.Show();
            // There is one y per toolbox item: four items under the first heading, then six under
            // the second, each 19 pixels apart. Tops step by 72, so the 36-pixel-high panels never
            // overlap, and the last one ends at 24 + 9 × 72 + 36 = 708.
            int[] toolboxYs = { 22, 41, 60, 79, 118, 137, 156, 175, 194, 213 };
            for (int i = 0; i < toolboxYs.Length; i++)
            {
                PlaceFromToolbox(dlg, toolboxYs[i], 24 + i * 72);
            }
            string form = (string)Ui.Call(dlg, "SerializeForm");
            Ui.Call(dlg, "SaveForm", new object());
            dlg.Close();

            // XmlToPDF.CreatePDF up to its save dialog.
            XmlToPDF converter = new XmlToPDF();
            // The steps are taken one at a time: form properties at scale 1.0 from the root's
            // Properties element, a first page in the form's back colour, then the root's children
            // drawn from offset 0, 0.
            XElement root = XDocument.Parse(form).Element("PXRootPanel");
            PdfDocument pdf = Ui.Field<PdfDocument>(converter, "pdf");
            PXControlProperties formProps = new PXControlProperties();
            formProps.SetProperties(1.0, root.Element("Properties"), new XPoint(), 0);
            Ui.Call(converter, "NewPDFPage", pdf, formProps.BackColor);
            Ui.Call(converter, "ControlToPDF", root, pdf, 0, 0, new XPoint(), 1.0);

            Assert.Equal(2, pdf.PageCount);
            MemoryStream output = new MemoryStream();
            // Content streams are left uncompressed so the saved bytes can be searched as ASCII
            // text for "Infinity".
            pdf.Options.CompressContentStreams = false;
            pdf.Save(output);
            Assert.True(output.Length > 1000);
            // A check box or radio image of infinite size stops a PDF reader before the panels below it.
            Assert.DoesNotContain("Infinity", System.Text.Encoding.ASCII.GetString(output.ToArray()));
        }

        [Fact]
        public void PreviewWithAPageBreakPrintsTwoPagesToThePrinter()
        {
            PXFormBuilderDlg dlg = new PXFormBuilderDlg();
            dlg.LoadForm("", true, false);
            dlg.Show();
            // A question, the item at y 194 and a second question are stacked at tops 24, 96 and
            // 168. The page count asserted below is two for this layout.
            PlaceFromToolbox(dlg, 22, 24);
            PlaceFromToolbox(dlg, 194, 96);
            PlaceFromToolbox(dlg, 22, 168);
            TabControl tabs = Ui.Field<TabControl>(dlg, "tabControl1");
            tabs.SelectedIndex = 1;

            // PXPrint.Print after the print dialog's OK, to the PDF printer.
            PXPrint print = Ui.Field<PXPrint>(dlg, "_print");
            PrintDocument document = Ui.Field<PrintDocument>(print, "_printDocument");
            int printed = 0;
            // This counting handler runs alongside PXPrint's own PrintPage handler, so each
            // printed page adds exactly one to printed.
            document.PrintPage += (sender, e) => printed++;
            Assert.True((bool)Ui.Call(print, "PrepareDocument"));
            document.Print();
            tabs.SelectedIndex = 0;
            Ui.Call(dlg, "SaveForm", new object());
            dlg.Close();

            Assert.Equal(2, printed);

            // A print whose printer dialog was cancelled, then one more: two pages, not four.
            Assert.True((bool)Ui.Call(print, "PrepareDocument"));
            Assert.True((bool)Ui.Call(print, "PrepareDocument"));
            // PreviewPrintController renders pages in memory without a printer, but it still
            // raises PrintPage for each page.
            document.PrintController = new PreviewPrintController();
            document.Print();
            // The preview dialog's own print button prints the same pages again.
            document.PrintController = new StandardPrintController();
            document.Print();
            Assert.Equal(2 + 2 + 2, printed);
        }

        [Fact]
        public void SectionTallerThanAPageIsPrintedToItsBottom()
        {
            Panel form = new Panel();
            form.Size = new Size(600, 3000);
            Label first = new Label();
            first.SetBounds(0, 0, 100, 20);
            Label last = new Label();
            // The second label ends at 2980 + 20 = 3000, the panel's full height, so the split
            // must reach the panel's very bottom to include it.
            last.SetBounds(0, 2980, 100, 20);
            form.Controls.AddRange(new Control[] { first, last });
            PXPrint print = new PXPrint(form);

            var pages = new System.Collections.Generic.List<Rectangle>();
            // GetPageRectangles fills the list it is given. More than one rectangle, with the last
            // ending at 3000, shows that the split covers the whole height.
            Ui.Call(print, "GetPageRectangles", pages);
            Assert.True(pages.Count > 1);
            Assert.Equal(3000, pages.Last().Bottom);
        }

        [Fact]
        public void FormColoursAndFontSurviveTheSettingsSavedAtClose()
        {
            PXFormBuilderDlg dlg = new PXFormBuilderDlg();
            dlg.LoadForm("", true, false);
            dlg.Show();
            Ui.Call(dlg, "SaveForm", new object());
            dlg.Close();
            // Reload reads the settings back from storage, so the new root panel starts from what
            // Close wrote rather than from values still held in memory.
            Properties.Settings.Default.Reload();

            PXRootPanel next = new PXRootPanel();
            Assert.Equal(255, next.ForeColor.A);
            Assert.Equal(255, next.BackColor.A);
            Assert.NotNull(next.Font);
        }
    }
}
