using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FormBuilder.Tests
{
    public class DesignerTests
    {
        // Picks the toolbox entry at y (groups and items are 20 and 19 pixels high) and draws it on
        // the design surface from (24, 24) to (200, 60), as a user does with the mouse.
        static PXBasePanel PlaceFromToolbox(PXFormBuilderDlg dlg, int toolboxY)
        {
            Toolbox toolbox = Ui.Field<Toolbox>(dlg, "toolbox1");
            Ui.Call(toolbox, "OnMouseDown", Ui.Mouse(40, toolboxY));
            Ui.Call(toolbox, "OnMouseUp", Ui.Mouse(40, toolboxY));
            PXRootPanel root = Ui.Field<PXRootPanel>(dlg, "formRootPanel");
            int before = root.Controls.Count;
            Ui.Call(dlg, "formRootPanel_MouseDown", root, Ui.Mouse(24, 24));
            Ui.Call(dlg, "formRootPanel_MouseUp", root, Ui.Mouse(200, 60));
            Assert.Null(toolbox.SelectedItem);
            Assert.Equal(before + 1, root.Controls.Count);
            return root.Controls.OfType<PXBasePanel>().Last();
        }

        [Fact]
        public void PanelPlacedFromToolboxIsSavedAndHandedBackAtClose()
        {
            PXFormBuilder builder = new PXFormBuilder();
            builder.LoadForm("", true);
            PXFormBuilderDlg dlg = builder.FormBuilderDlg;
            string saved = null;
            dlg.SaveFormEvent += (sender, e) => saved = e.formXMLString;
            dlg.Show();

            PXBasePanel panel = PlaceFromToolbox(dlg, 20 + 2);
            Assert.IsType<PXQuestionPanel>(panel);
            Ui.Call(dlg, "SaveForm", new object());
            Ui.Close(dlg);

            Assert.Contains("PXQuestionPanel", saved);
        }
    }
}
