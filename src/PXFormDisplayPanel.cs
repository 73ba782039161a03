/*
 * Turns saved form XML back into a live form for answering and returns what was entered. The
 * constructor deserializes a PXRootPanel, hides its floating tool strip, moves it to the origin,
 * detaches the designer's mouse and key handlers from every nested PXBasePanel and its direct
 * children, and sizes itself to the root panel. GetAnswers, SetAnswersEnabled and SerializeForm
 * all walk the same recursive Panels enumeration and act only on the panels that are also
 * PXBaseControl. DeviceName and FormID only feed the attributes written by GetAnswers, so they
 * should be set before it is called.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace FormBuilder
{
    /// <summary>
    /// Shows a saved form as its user sees it: the form XML is read back into its panels, the
    /// designer's move, resize and select handling is taken off, and the answer fields can be
    /// filled in while the panel is editable.
    /// </summary>
    public class PXFormDisplayPanel : Panel
    {
        private PXRootPanel _rootPanel;

        public string DeviceName { get; set; }
        public string FormID { get; set; }

        public PXFormDisplayPanel(string formXml)
        {
            // Trimming drops leading whitespace, which would otherwise stand before the XML
            // declaration and make the document invalid.
            XmlTextReader reader = new XmlTextReader(new MemoryStream(Encoding.UTF8.GetBytes(formXml.Trim())));
            reader.XmlResolver = null;
            try
            {
                // Deserialize throws if the text is not a serialized PXRootPanel; the finally
                // block still closes the reader.
                _rootPanel = (PXRootPanel)new XmlSerializer(typeof(PXRootPanel)).Deserialize(reader);
            }
            finally
            {
                reader.Close();
            }
            _rootPanel.FloatingToolStrip.Hide();
            _rootPanel.Location = new System.Drawing.Point(0, 0);
            foreach (PXBasePanel panel in Panels(_rootPanel))
            {
                // Each handler being removed is a method of the owning panel, so that panel is
                // passed for its children too; removing a handler that was never attached does
                // nothing.
                RemoveDesignHandlers(panel, panel);
                foreach (Control child in panel.Controls)
                {
                    RemoveDesignHandlers(child, panel);
                }
            }
            Size = _rootPanel.Size;
            Controls.Add(_rootPanel);
        }

        public void MakeReadonly()
        {
            SetAnswersEnabled(false);
        }

        public void MakeEditable()
        {
            SetAnswersEnabled(true);
        }

        /// <summary>
        /// The entered answers, one element per answer field, as an XML string.
        /// </summary>
        public string GetAnswers()
        {
            XElement answers = new XElement("Answers",
                new XAttribute("DeviceName", DeviceName ?? ""),
                new XAttribute("FormID", FormID ?? ""));
            // Answers come out depth first, each panel before the panels nested in it, in Controls
            // order.
            foreach (PXBaseControl control in Panels(_rootPanel).OfType<PXBaseControl>())
            {
                string value;
                // Check boxes and radio buttons give "True" or "False"; text and date controls
                // give their child control's text.
                if (control is PXCheckBox)
                {
                    value = ((PXCheckBox)control).Checked.ToString();
                }
                else if (control is PXRadioButton)
                {
                    value = ((PXRadioButton)control).Checked.ToString();
                }
                else if (control is PXTextBox || control is PXDateControl)
                {
                    value = control.ChildControl.Text;
                }
                else
                {
                    // Any other control type writes no Answer element.
                    continue;
                }
                // For example, a ticked check box gives <Answer Type="PXCheckBox" ID="..."
                // ActionCode="" DataField="">True</Answer>; a null ActionCode or DataField becomes
                // an empty attribute.
                answers.Add(new XElement("Answer",
                    new XAttribute("Type", control.GetType().Name),
                    new XAttribute("ID", control.ID),
                    new XAttribute("ActionCode", control.ActionCode ?? ""),
                    new XAttribute("DataField", control.DataField ?? ""),
                    value));
            }
            return answers.ToString();
        }

        /// <summary>
        /// The form with its entered answers, as the XML that XmlToPDF takes.
        /// </summary>
        public string SerializeForm()
        {
            StringBuilder builder = new StringBuilder();
            StringWriterWithEncoding writer = new StringWriterWithEncoding(builder, Encoding.UTF8);
            new XmlSerializer(typeof(PXRootPanel)).Serialize(writer, _rootPanel);
            // Closing flushes the writer before the builder is read.
            writer.Close();
            return builder.ToString();
        }

        private void SetAnswersEnabled(bool enabled)
        {
            foreach (PXBaseControl control in Panels(_rootPanel).OfType<PXBaseControl>())
            {
                // Controls without a child control are left unchanged.
                if (control.ChildControl != null)
                {
                    control.ChildControl.Enabled = enabled;
                }
            }
        }

        private static System.Collections.Generic.IEnumerable<PXBasePanel> Panels(Control parent)
        {
            // Every child is searched, not only panels, so panels nested inside ordinary
            // containers are found too.
            foreach (Control child in parent.Controls)
            {
                PXBasePanel panel = child as PXBasePanel;
                if (panel != null)
                {
                    yield return panel;
                }
                foreach (PXBasePanel inner in Panels(child))
                {
                    yield return inner;
                }
            }
        }

        private static void RemoveDesignHandlers(Control control, PXBasePanel panel)
        {
            control.MouseMove -= panel.PXMouseMove;
            control.MouseDown -= panel.PXMouseDown;
            control.MouseUp -= panel.PXMouseUp;
            control.Click -= panel.PXMouseClick;
            control.KeyDown -= panel.PXKeyDown;
        }
    }
}
