/*
 * Contract for placed panels: moving, resizing toward a CardinalDirection, XML export, focus
 * drawing, and input handlers shaped to attach straight to control events; also lists the answer
 * field kinds.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;

namespace FormBuilder
{
    /// <summary>
    /// Without an access modifier it is internal to the assembly, unlike the public enum below.
    /// </summary>
    interface IPXBasePanel
    {
        void ResizePXControl(Control sender, Point location, CardinalDirection direction);
        void MovePXControl(Control sender, Point location);
        XmlNode GetXmlNode();
        void PXMouseUp(object sender, MouseEventArgs e);
        void PXMouseDown(object sender, MouseEventArgs e);
        void PXMouseMove(object sender, MouseEventArgs e);
        void PXMouseClick(object sender, EventArgs e);
        void PXPaint(object sender, EventArgs e);
        void DrawFocusFrame();
        void SetFocus(object sender, EventArgs e);
        void PXDoubleClick(object sender, EventArgs e);
        void PXKeyDown(object sender, KeyEventArgs e);
    }

    public enum PXAnswerPanelType
    {
        PXTextBox,
        PXCheckBox,
        PXRadioButton,
        PXDateControl,
        PXSignaturePad
    }
}
