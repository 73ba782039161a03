using System;
using System.Linq;
using System.Windows.Forms;
using PdfSharp.Drawing;
using System.Drawing;
using System.Xml.Linq;
using PdfSharp.Drawing.Layout;

namespace FormBuilder
{
    public class PXCheckBoxProperties : PXTextBoxProperties
    {
        #region Properties
        /// <summary>
	    /// Image size
	    /// </summary>
	    private int imageSize = 12;

        /// <summary>
        /// Text align
        /// </summary>
        public new System.Drawing.ContentAlignment TextAlign { get; set; }

        /// <summary>
        /// String format
        /// </summary>
        public new XStringFormat StringFormat
        {
            get
            {
                //Aligns vertically to the middle by default
                XStringFormat format = new XStringFormat();
                format.LineAlignment = XLineAlignment.Center;
                
                //Aligns horizontally
                if (TextAlign == System.Drawing.ContentAlignment.MiddleCenter)
                {
                    format.Alignment = XStringAlignment.Center;
                }
                else if (TextAlign == System.Drawing.ContentAlignment.MiddleLeft)
                {
                    format.Alignment = XStringAlignment.Near;
                }
                else if (TextAlign == System.Drawing.ContentAlignment.MiddleRight)
                {
                    format.Alignment = XStringAlignment.Far;
                }

                return format;
            }
        }

        /// <summary>
	    /// Checked
	    /// </summary>
	    public bool Checked { get; set; }

        /// <summary>
	    /// Image location
	    /// </summary>
        public XPoint ImageLocation
        {
            get
            {
                XPoint pt = this.Location;

                return new XPoint(pt.X, this.Location.Y + (this.Size.Height / 2 - imageSize / 2));
            }
        }

        /// <summary>
        /// Control image
        /// </summary>
        public XImage ControlImage
        {
            get
            {
                using (Bitmap image = GetControlImage())
                    return PdfGdi.FromGdiPlusImage(image);
            }
        }

        /// <summary>
        /// Contains the text portion rectangle.
        /// </summary>
        public XRect TextRectangle
        {
            get
            {
                XPoint pt = this.Rectangle.Location;

                return new XRect(pt.X + imageSize, this.Rectangle.Location.Y,
                                 this.Rectangle.Size.Width - imageSize, this.Rectangle.Size.Height);
            }
        }
        #endregion

        #region Secondary methods
        /// <summary>
        /// Takes a snapshot of the control.
        /// </summary>
        /// <returns></returns>
        private Bitmap GetControlImage()
        {
            Control control = InitControl();

            control.Size = new System.Drawing.Size(imageSize, imageSize);

            Bitmap aux = new Bitmap(imageSize, imageSize);

            control.DrawToBitmap(aux,
                                 new System.Drawing.Rectangle(0, 0, imageSize, imageSize));

            aux.MakeTransparent(control.BackColor);
            control.Dispose();
            return aux;
        }

        /// <summary>
	    /// Creates a new control that s specific for a particular control
	    /// </summary>
	    /// <returns></returns>
        public virtual Control InitControl()
        {
            return new CheckBox()
            {
                Checked = this.Checked
            };
        }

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
                    ReadContentAlignment(prop);
                    ReadChecked(prop);
                }

                res = true;
            }

            return res;
        }

        protected void ReadContentAlignment(XElement prop)
        {
            if (prop.Name == "TextAlign")
            {
                if (prop.Value == "MiddleLeft")
                {
                    this.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                }
                else if (prop.Value == "MiddleCenter")
                {
                    this.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                }
                else if (prop.Value == "MiddleRight")
                {
                    this.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                }
            }
        }

        /// <summary>
        /// Reads Checked property from the element
        /// </summary>
        /// <param name="prop">XML element holding the property</param>
        protected void ReadChecked(XElement prop)
        {
            if (prop.Name == "Checked")
            {
                this.Checked = Convert.ToBoolean(prop.Value);
            }
        }
        #endregion
    }
}
