using System;
using System.Linq;
using PdfSharp.Drawing;
using System.Windows.Forms;
using PdfSharp.Drawing.Layout;
using System.Xml.Linq;
using PxUtils;

namespace FormBuilder
{
    public class PXControlProperties : IPXControlProperties
    {
        #region Properties

        /// <summary>
        /// The ratio that relates the points in the TextBuilder coordinate system (points) and the points in the utils coordinate system (points).
        /// </summary>
        public double ConversionRatio {get; set;}

        /// <summary>
        /// Represents the location of the control in the PDF document (expressed in utils points)
        /// </summary>
	    public XPoint Location {get; set;}

        /// <summary>
        /// Represents the size of the control in the PDF document (expressed in utils points)
        /// </summary>
		public XSize Size {get; set;}

        /// <summary>
        /// Represents the rectangle position in the PDF document of the control (expressed in utils points)
        /// </summary>
        public XRect Rectangle {
            get { return new XRect(Location, Size); }
        }

        /// <summary>
        /// Represents the back color of the control.
        /// </summary>
        public XColor BackColor {get; set; }

        /// <summary>
        /// Represents the fore color of the control.
        /// </summary>
        public XColor ForeColor { get; set; }

        /// <summary>
        /// Represents the font used in the control.
        /// </summary>
        public XFont Font { get; set; }

        /// <summary>
        /// Represents the control's margin.
        /// </summary>
        public Padding Margin { get; set; }

        /// <summary>
        /// Represents the control's padding.
        /// </summary>
        public Padding Padding { get; set; } 

        /// <summary>
        /// Represents the control's text.
        /// </summary>
        public string Text { get; set; }

        #endregion

        #region Ctor
        public PXControlProperties()
        {
            Font = new XFont(System.Drawing.FontFamily.GenericSansSerif.Name, 8.25);
            ForeColor = XColor.FromArgb(System.Drawing.Color.Black.ToArgb());
            BackColor = XColor.FromArgb(System.Drawing.Color.White.ToArgb());
        }
        #endregion

        #region Interface implementation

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
        public virtual bool SetProperties(double conversionRatio, XElement propElement, XPoint locOffset, int pageOffset)
        {
            this.ConversionRatio = conversionRatio;
            bool res = false;

            if (propElement.HasElements)
            {
                foreach (XElement prop in propElement.Elements())
                {
                    ReadLocation(prop, locOffset, pageOffset);
                    ReadSize(prop);
                    ReadForeColor(prop);
                    ReadBackColor(prop);
                    ReadFont(prop);
                    ReadPadding(prop);
                    ReadMargin(prop);
                    ReadText(prop);
                }

                res = true;
            }

            return res;
        }
        #endregion

        #region Secondary methods
        /// <summary>
        /// Reads the Text from the XElement.
        /// </summary>
        /// <param name="text">XML element holding the property.</param>
        protected void ReadText(XElement text)
        {
            if (text.Name == "Text")
            {
                this.Text = text.Value;
            }
        }

        /// <summary>
        /// Reads the location from the specified XML element property
        /// </summary>
        /// <param name="loc">Property location XML element</param>
        /// <param name="locOffset">Location offset</param>
        /// <param name="pageOffset">Page offset</param>
        protected void ReadLocation(XElement loc, XPoint locOffset, int pageOffset)
        {
            if (loc.Name == "Location")
            {
                XPoint aux = this.Location;
                ReadLocation(out aux, loc, locOffset, pageOffset);
                this.Location = aux;
            }
        }

        /// <summary>
        /// Reads the location from the specified XML element property
        /// </summary>
        /// <param name="location">Output location</param>
        /// <param name="loc">Property location XML element</param>
        /// <param name="locOffset">Location offset</param>
        /// <param name="pageOffset">Page offset</param>
        protected void ReadLocation(out XPoint location, XElement loc, XPoint locOffset, int pageOffset)
        {
            XPoint aux = new XPoint();

            foreach (XElement prop in loc.Elements())
            {
                if (prop.Name == "X")
                {
                    aux.X = Convert.ToInt32(prop.Value) * ConversionRatio + locOffset.X;
                }

                if (prop.Name == "Y")
                {
                    aux.Y = Convert.ToInt32(prop.Value) * ConversionRatio + locOffset.Y - pageOffset;
                }
            }

            location = aux;
        }

        /// <summary>
        /// Reads size of a specified XML element property
        /// </summary>
        /// <param name="size">Property element</param>
        protected void ReadSize(XElement size)
        {
            if (size.Name == "Size")
            {
                XSize aux;
                ReadSize(out aux, size);
                this.Size = aux;
            }
        }

        /// <summary>
        /// Reads the size of a specified XML element
        /// </summary>
        /// <param name="s">Output size</param>
        /// <param name="size">Specified size element</param>
        protected void ReadSize(out XSize s, XElement size)
        {
            XSize aux = new XSize();

            foreach (XElement prop in size.Elements())
            {
                if (prop.Name == "Width")
                {
                    aux.Width = Convert.ToDouble(prop.Value) * ConversionRatio; //Conversion factor
                }

                if (prop.Name == "Height")
                {
                    aux.Height = Convert.ToDouble(prop.Value) * ConversionRatio; //Conversion factor
                }
            }

            s = aux;
        }

        /// <summary>
        /// Reads the foreground color from the specified XML element
        /// </summary>
        /// <param name="color">Specified XML element property</param>
        protected void ReadForeColor(XElement color)
        {
            if (color.Name == "ForeColor")
            {
                this.ForeColor = ReadColor(color);
            }
        }

        /// <summary>
        /// Reads the background color from the specified XML element
        /// </summary>
        /// <param name="color">Specified XML element property</param>
        protected void ReadBackColor(XElement color)
        {
            if (color.Name == "BackColor")
            {
                this.BackColor = ReadColor(color);
            }
        }

        /// <summary>
        /// Reads a color from the specified XML element
        /// </summary>
        /// <param name="color">Specified XML element property</param>
        /// <returns></returns>
        protected XColor ReadColor(XElement color)
        {
            int a = 0;
            int r = 0;
            int g = 0;
            int b = 0;

            foreach (XElement prop in color.Elements())
            {
                if (prop.Name == "A")
                {
                    a = Convert.ToInt32(prop.Value);
                }

                if (prop.Name == "R")
                {
                    r = Convert.ToInt32(prop.Value);
                }

                if (prop.Name == "G")
                {
                    g = Convert.ToInt32(prop.Value);
                }

                if (prop.Name == "B")
                {
                    b = Convert.ToInt32(prop.Value);
                }
            }

            return XColor.FromArgb(a, r, g, b);          
        }

        /// <summary>
        /// Reads a font from a given XML element
        /// </summary>
        /// <param name="font">XML element property</param>
        protected void ReadFont(XElement font)
        {
            if (font.Name == "Font")
            {
                bool bold = false;
                bool italic = false;
                bool strikethru = false;
                bool underline = false;

                string fontName = "Times";
                double size = 8.25;
                XFontStyle style = XFontStyle.Regular;

                foreach (XElement prop in font.Elements())
                {
                    if (prop.Name == "Name")
                    {
                        fontName = prop.Value;
                    }

                    if (prop.Name == "Size")
                    {
                        size = Convert.ToDouble(prop.Value);
                    }

                    if (prop.Name == "Bold")
                    {
                        bold = Convert.ToBoolean(prop.Value);
                    }

                    if (prop.Name == "Italic")
                    {
                        italic = Convert.ToBoolean(prop.Value);
                    }

                    if (prop.Name == "Strikeout")
                    {
                        strikethru = Convert.ToBoolean(prop.Value);
                    }

                    if (prop.Name == "Underline")
                    {
                        underline = Convert.ToBoolean(prop.Value);
                    }
                }

                if (bold)
                {
                    style = style | XFontStyle.Bold;
                }

                if (italic)
                {
                    style = style | XFontStyle.Italic;
                }

                if (strikethru)
                {
                    style = style | XFontStyle.Strikeout;
                }

                if (underline)
                {
                    style = style | XFontStyle.Underline;
                }

                this.Font = new XFont(fontName, size, style);
            }
        }

        /// <summary>
        /// Reads Padding property from the element
        /// </summary>
        /// <param name="padding">XML element holding the property</param>
        protected void ReadPadding(XElement padding)
        {
            if (padding.Name == "Padding")
            {
                Padding = ReadPaddingStruct(padding);
            }
        }

        /// <summary>
        /// Reads Margin property from the element
        /// </summary>
        /// <param name="padding">XML element holding the property</param>
        protected void ReadMargin(XElement padding)
        {
            if (padding.Name == "Margin")
            {
                this.Margin = ReadPaddingStruct(padding);
            }
        }

        /// <summary>
        /// Reads a padding typed variable from the XML element
        /// </summary>
        /// <param name="padding">XML element holding the value</param>
        /// <returns></returns>
        private Padding ReadPaddingStruct(XElement padding)
        {
            Padding p = new Padding();

            foreach (XElement prop in padding.Elements())
            {
                if (prop.Name == "All")
                {
                    p.All = Convert.ToInt32(prop.Value);
                }

                if (prop.Name == "Bottom")
                {
                    p.Bottom = Convert.ToInt32(prop.Value);
                }

                if (prop.Name == "Left")
                {
                    p.Left = Convert.ToInt32(prop.Value);
                }

                if (prop.Name == "Right")
                {
                    p.Right = Convert.ToInt32(prop.Value);
                }

                if (prop.Name == "Top")
                {
                    p.Top = Convert.ToInt32(prop.Value);
                }
            }

            return p;
        }
        #endregion
        
    }
}
