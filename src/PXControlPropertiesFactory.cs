/*
 * Turns a control's XML element name into a new, empty properties object of the matching kind,
 * which callers then fill through SetProperties before drawing.
 */
namespace FormBuilder
{
    public class PXControlPropertiesFactory
    {
        public static IPXControlProperties GetPXControlProperties(string controlName)
        {
            // Stays null for any name not listed below, such as PXPageBreak, so every caller has
            // to cope with a null result.
            IPXControlProperties controlProps = null;

            // Names are matched exactly, case included. QuestionText shares the text box
            // properties, PXPicturePanel shares the picture control properties, and the four plain
            // panel and label names all get the base PXControlProperties.
            if (controlName == "PXQuestionPanel")
                controlProps = new PXQuestionPanelProperties();
            else if (controlName == "PXTextBox" || controlName == "QuestionText")
                controlProps = new PXTextBoxProperties();
            else if (controlName == "PXCheckBox")
                controlProps = new PXCheckBoxProperties();
            else if (controlName == "PXRadioButton")
                controlProps = new PXRadioButtonProperties();
            else if (controlName == "PXPictureControl")
                controlProps = new PXPictureControlProperties();
            else if (controlName == "PXDateControl")
                controlProps = new PXDateControlProperties();
            else if (controlName == "PXSignatureControl")
                controlProps = new PXSignatureControlProperties();
            else if (controlName == "PXRootPanel" || controlName == "PXLabel" || controlName == "PXTitlePanel" || controlName == "PXDateDisplayPanel")
                controlProps = new PXControlProperties();
            else if (controlName == "PXPicturePanel")
                controlProps = new PXPictureControlProperties();

            return controlProps;
        }
    }
}
