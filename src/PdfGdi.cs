using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Fonts;

namespace FormBuilder
{
    /// <summary>
    /// The GDI+ conversions that the served PDFsharp package (its core build) lacks: images go
    /// to PDFsharp as PNG streams, colours and points are copied member by member. Its own font
    /// lookup calls Windows; fonts are found through fontconfig instead.
    /// </summary>
    internal static class PdfGdi
    {
        internal static void UseSystemFonts()
        {
            if (GlobalFontSettings.FontResolver == null)
            {
                GlobalFontSettings.FontResolver = new FontConfigResolver();
            }
        }

        private class FontConfigResolver : IFontResolver
        {
            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
            {
                return new FontResolverInfo(familyName + ":fontformat=TrueType" + (isBold ? ":weight=bold" : "") + (isItalic ? ":slant=italic" : ""));
            }

            public byte[] GetFont(string faceName)
            {
                ProcessStartInfo info = new ProcessStartInfo("fc-match", "-f %{file} \"" + faceName + "\"");
                info.UseShellExecute = false;
                info.RedirectStandardOutput = true;
                using (Process fcMatch = Process.Start(info))
                {
                    string file = fcMatch.StandardOutput.ReadToEnd().Trim();
                    fcMatch.WaitForExit();
                    return File.ReadAllBytes(file);
                }
            }
        }

        internal static XImage FromGdiPlusImage(Image image)
        {
            MemoryStream stream = new MemoryStream();
            // A BMP comes back from Mono with no resolution, so PDFsharp sizes it as infinite; a PNG
            // comes back at the screen's 96 dpi.
            image.Save(stream, ImageFormat.Png);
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
