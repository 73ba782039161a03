using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PdfSharp.Drawing;

namespace FormBuilder
{
    /// <summary>
    /// The GDI+ conversions that the served PDFsharp package (its core build) lacks: images go
    /// to PDFsharp as BMP streams, colours and points are copied member by member.
    /// </summary>
    internal static class PdfGdi
    {
        internal static XImage FromGdiPlusImage(Image image)
        {
            MemoryStream stream = new MemoryStream();
            image.Save(stream, ImageFormat.Bmp);
            stream.Position = 0;
            return XImage.FromStream(stream);
        }

        internal static Color ToGdiColor(this XColor color)
        {
            return Color.FromArgb((int)(color.A * 255), color.R, color.G, color.B);
        }

        internal static XPoint ToXPoint(this Point point)
        {
            return new XPoint(point.X, point.Y);
        }
    }
}
