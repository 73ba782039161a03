using System;
using System.Linq;
using PdfSharp.Drawing;
using System.IO;
using System.Xml.Linq;
using PdfSharp;
using PdfSharp.Drawing.Layout;

namespace FormBuilder
{
    public class PXPictureControlProperties : PXControlProperties
    {
        #region Properties
        /// <summary>
	    /// Image
	    /// </summary>
	    public XImage Image { get; set; }

        /// <summary>
	    /// Image Size
	    /// </summary>
	    public XSize ImageSize { get; set; }
        #endregion

        #region Secondary methods
        /// <summary>
        /// Fills a new control depending on the selected PageElement.
        /// </summary>
        /// <param name="conversionRatio">
        /// The ratio that relates the points in the TextBuilder coordinate system (points) and the points in the utils coordinate system (points).
        /// </param>
        /// <param name="propElement">The XML element containing the setting.</param>
        /// <param name="locOffset">Location offset of the control in the PDF document (expressed in TextBuilder points)</param>
        /// <param name="pageOffset">PDF source document page offset.</param>
        /// <returns></returns>
        public override bool SetProperties(double conversionRatio, XElement propElement, XPoint locOffset, int pageOffset)
        {
            bool res = base.SetProperties(conversionRatio, propElement, locOffset, pageOffset);

            if (propElement.HasElements)
            {
                foreach (XElement prop in propElement.Elements())
                {
                    ReadImage(prop);
                }

                res = true;
            }

            return res;
        }

        /// <summary>
        /// Reads Image property from the element
        /// </summary>
        /// <param name="prop">XML element holding the property</param>
        protected void ReadImage(XElement prop)
        {
            if (prop.Name == "Image")
            {
                System.Drawing.Image img =
                    System.Drawing.Image.FromStream(new MemoryStream(Convert.FromBase64String(prop.Value)));

                double wRatio = this.Rectangle.Width / img.Size.Width;
                double hRatio = this.Rectangle.Height / img.Size.Height;
                double minRatio = Math.Min(wRatio, hRatio);
                int wDown = (int)(img.Size.Width * minRatio);
                int hDown = (int)(img.Size.Height * minRatio);

                System.Drawing.Bitmap bmpDown = new System.Drawing.Bitmap(wDown, hDown);
                System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bmpDown);
                graphics.DrawImage(img, 0, 0, wDown, hDown);
                graphics.Dispose();
                img.Dispose();

                this.Image = PdfGdi.FromGdiPlusImage(bmpDown);
                this.ImageSize = new XSize(bmpDown.Width, bmpDown.Height);
                bmpDown.Dispose();
            }
        }
        #endregion
    }
}
