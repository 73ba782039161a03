// Stand-in for the maker's PxUtils library (not served): the signature-pad types that
// PXSignatureControl uses. The enum values follow DockStyle and HorizontalAlignment, which the
// control's getters return as ints.
using System.Drawing;
using System.Windows.Forms;

namespace PxUtils
{
    public interface ISigPadControl
    {
        Size Size { get; set; }
        Point Location { get; set; }
    }

    public enum ControlDock
    {
        None = 0,
        Top = 1,
        Bottom = 2,
        Left = 3,
        Right = 4,
        Fill = 5
    }

    public enum ControlTextAlign
    {
        Left = 0,
        Right = 1,
        Center = 2
    }

    /// <summary>
    /// A straight line drawn on a control, such as the line under a signature.
    /// </summary>
    public class Line
    {
        public Line()
        {
            Color = Color.Black;
            Thickness = 1;
        }

        public Color Color { get; set; }
        public int Thickness { get; set; }
        public Point Origin { get; set; }
        public Point End { get; set; }

        public void DrawLine(Control control)
        {
            using (Graphics graphics = control.CreateGraphics())
            using (Pen pen = new Pen(Color, Thickness))
            {
                graphics.DrawLine(pen, Origin, End);
            }
        }
    }
}
