/*
 * Reads text-box settings from an XML property element and turns the stored horizontal alignment
 * into a PDF string format. SetProperties first lets the base class read the shared settings such
 * as location, size, colours, font and text, then scans the same child elements again for
 * Multiline and TextAlign. StringFormat is computed on each read from the current TextAlign, so it
 * reflects whatever the last SetProperties call stored.
 */
using System;
using System.Windows.Forms;
using PdfSharp.Drawing;
using System.Xml.Linq;
using PdfSharp;
using PdfSharp.Drawing.Layout;

namespace FormBuilder
{
    public class PXTextBoxProperties : PXControlProperties
    {
        #region Properties
        /// <summary>
	    /// Multiline
	    /// </summary>
	    public bool Multiline { get; set; }

        /// <summary>
	    /// Text align
	    /// </summary>
	    public HorizontalAlignment TextAlign { get; set; }

        /// <summary>
	    /// String format
	    /// </summary>
        public XStringFormat StringFormat
        {
            // A new XStringFormat is built on every get, so changing a returned format does not
            // affect later reads.
            get
            {
                //Aligns vertically to the middle by default
                XStringFormat format = new XStringFormat();
                format.LineAlignment = XLineAlignment.Center;                

                // TextAlign starts as Left, the enum's zero value, so an element without a
                // TextAlign child yields Near alignment.
                if (TextAlign == HorizontalAlignment.Center)
                {
                    format.Alignment = XStringAlignment.Center;
                }
                else if (TextAlign == HorizontalAlignment.Left)
                {
                    format.Alignment = XStringAlignment.Near;
                }
                else if (TextAlign == HorizontalAlignment.Right)
                {
                    format.Alignment = XStringAlignment.Far;
                }

                return format;
            }
        }
        #endregion

        #region Secondary methods

        public override bool SetProperties(double conversionRatio, XElement propElement, XPoint locOffset, int pageOffset)
        {
            bool res = base.SetProperties(conversionRatio, propElement, locOffset, pageOffset);

            if (propElement.HasElements)
            {
                foreach (XElement prop in propElement.Elements())
                {
                    ReadMultiline(prop);
                    ReadTextAlign(prop);
                }

                // True for any element that has children, even if none of them match a known name;
                // only a childless element returns false.
                res = true;
            }

            return res;
        }

        protected void ReadMultiline(XElement prop)
        {
            if (prop.Name == "Multiline")
            {
                // Convert.ToBoolean accepts only "True" or "False" in any letter case and throws
                // FormatException for any other text.
                this.Multiline = Convert.ToBoolean(prop.Value);
            }
        }

        protected void ReadTextAlign(XElement prop)
        {
            if (prop.Name == "TextAlign")
            {
                // Matching is exact and case-sensitive, so any other value leaves TextAlign as it
                // was.
                if (prop.Value == "Left")
                {
                    this.TextAlign = HorizontalAlignment.Left;
                }
                else if (prop.Value == "Center")
                {
                    this.TextAlign = HorizontalAlignment.Center;
                }
                else if (prop.Value == "Right")
                {
                    this.TextAlign = HorizontalAlignment.Right;
                }
            }
        }
        #endregion
    }
}
