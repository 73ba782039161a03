using System;
using System.Linq;
using System.Xml.Linq;
using PdfSharp.Drawing;
using System.Drawing;
using PdfSharp.Drawing.Layout;
using PxUtils;

namespace FormBuilder
{
    public class PXSignatureControlProperties : PXControlProperties
    {
        #region Properties
        /// <summary>
	    /// Custom message
	    /// </summary>
	    public int CustomMessageDock { get; set; }

        /// <summary>
	    /// Custom message location
	    /// </summary>
	    public XPoint CustomMessageLocation { get; set; }

        /// <summary>
        /// Represents size property for Custom Message
	    /// </summary>
	    public XSize CustomMessageSize { get; set; }

        /// <summary>
	    /// Custom message text
	    /// </summary>
	    public string CustomMessageText { get; set; }

        /// <summary>
	    /// Custom message alignment
	    /// </summary>
	    public int CustomMessageTextAlign { get; set; }

        /// <summary>
	    /// If isSignatureRequired shows an asterisk
	    /// </summary>
	    public bool IsSignatureRequired { get; set; }

        /// <summary>
	    /// Contains the current line
	    /// </summary>
	    public Line Line { get; set; }

        /// <summary>
        /// Contains the signature loaded from a serialized XML to preview before filling the form
        /// </summary>
        public string SigBase64 { get; set; }

        /// <summary>
	    /// Docking
	    /// </summary>
	    public int SignatureDock { get; set; }

        /// <summary>
	    /// Siganture Location
	    /// </summary>
	    public XPoint SignatureLocation { get; set; }

        /// <summary>
	    /// Represents signature size property
	    /// </summary>
	    public XSize SignatureSize { get; set; }

        /// <summary>
	    /// Specified the value depending on the signature image size
	    /// </summary>
	    public int SignatureSizeMode { get; set; }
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
                    ReadCustomMessageLocation(prop, this.Location, 0);
                    ReadCustomMessageSize(prop);
                    ReadCustomMessageTextAlign(prop);
                    ReadCustomMessageText(prop);

                    ReadSigBase64(prop);

                    ReadSignatureLocation(prop, this.Location, 0);
                    ReadSignatureSize(prop);
                    ReadSignatureSizeMode(prop);
                    ReadLine(prop);
                }

                //Aligns the line along with the label
                if (Line != null)
                {
                    Line.Origin = new System.Drawing.Point(Line.Origin.X + (int)this.Location.X,
                                                           Line.Origin.Y + (int)this.Location.Y);
                    Line.End = new System.Drawing.Point(Line.End.X + (int)this.Location.X,
                                                           Line.End.Y + (int)this.Location.Y);
                }
            }

            return res;
        }

        protected void ReadLine(XElement prop)
        {
            if (prop.Name == "Line")
            {
                this.Line = new Line();

                foreach (XElement pr in prop.Elements())
                {
                    if (pr.Name == "Origin")
                    {
                        System.Drawing.Point origin = new System.Drawing.Point();

                        foreach (XElement xy in pr.Elements())
                        {
                            if (xy.Name == "X")
                            {
                                origin.X = (int)(Convert.ToInt32(xy.Value) * ConversionRatio);
                            }

                            if (xy.Name == "Y")
                            {
                                origin.Y = (int)(Convert.ToInt32(xy.Value) * ConversionRatio);
                            }
                        }

                        Line.Origin = origin;
                    }

                    if (pr.Name == "End")
                    {
                        System.Drawing.Point end = new System.Drawing.Point();

                        foreach (XElement xy in pr.Elements())
                        {
                            if (xy.Name == "X")
                            {
                                end.X = (int)(Convert.ToInt32(xy.Value) * ConversionRatio);
                            }

                            if (xy.Name == "Y")
                            {
                                end.Y = (int)(Convert.ToInt32(xy.Value) * ConversionRatio);
                            }
                        }

                        Line.End = end;
                    }

                    if (pr.Name == "Color")
                    {
                        XColor c = ReadColor(pr);
                        Line.Color = c.ToGdiColor();
                    }

                    if (pr.Name == "Thickness")
                    {
                        Line.Thickness = Convert.ToInt32(pr.Value);
                    }
                }
            }
        }

        private void ReadSigLocation(out XPoint location, XElement loc, XPoint locOffset, int pageOffset)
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
        /// Reads the location from the specified XML element property
        /// </summary>
        /// <param name="prop">Property location XML element</param>
        /// <param name="locOffset">Location offset</param>
        /// <param name="pageOffset">Page offset</param>
        protected void ReadCustomMessageLocation(XElement prop, XPoint locOffset, int pageOffset)
        {
            if (prop.Name == "CustomMessageLocation")
            {
                XPoint aux;
                ReadSigLocation(out aux, prop, locOffset, pageOffset);
                this.CustomMessageLocation = aux;
            }
        }

        /// <summary>
        /// Reads the Custom Message element
        /// </summary>
        /// <param name="prop"></param>
        protected void ReadCustomMessageSize(XElement prop)
        {
            if (prop.Name == "CustomMessageSize")
            {
                XSize size;
                ReadSize(out size, prop);
                this.CustomMessageSize = size;
            }
        }

        /// <summary>
        /// Reads the custom message text
        /// </summary>
        /// <param name="prop">XML element holding the property</param>
        protected void ReadCustomMessageText(XElement prop)
        {
            if (prop.Name == "CustomMessageText")
            {
                this.CustomMessageText = prop.Value;
            }
        }

        /// <summary>
        /// Reads the Custom Message TextAlign property
        /// </summary>
        /// <param name="prop">XML element holding the property</param>
        protected void ReadCustomMessageTextAlign(XElement prop)
        {
            if (prop.Name == "CustomMessageTextAlign")
            {
                this.CustomMessageTextAlign = Convert.ToInt32(prop.Value);
            }
        }

        /// <summary>
        /// Reads the signature Base64 code
        /// </summary>
        /// <param name="prop"></param>
        protected void ReadSigBase64(XElement prop)
        {
            if (prop.Name == "SigBase64")
            {
                this.SigBase64 = prop.Value;
            }
        }

        /// <summary>
        /// Reads the signature location
        /// </summary>
        /// <param name="prop"></param>
        /// <param name="locOffset"></param>
        /// <param name="pageOffset"></param>
        protected void ReadSignatureLocation(XElement prop, XPoint locOffset, int pageOffset)
        {
            if (prop.Name == "SignatureLocation")
            {
                XPoint aux;
                ReadSigLocation(out aux, prop, locOffset, pageOffset);
                this.SignatureLocation = aux;
            }
        }

        /// <summary>
        /// Reads the signature size
        /// </summary>
        /// <param name="prop"></param>
        protected void ReadSignatureSize(XElement prop)
        {
            if (prop.Name == "SignatureSize")
            {
                XSize size;
                ReadSize(out size, prop);
                this.SignatureSize = size;
            }
        }

        protected void ReadSignatureSizeMode(XElement prop)
        {
            if (prop.Name == "SignatureSizeMode")
            {
                this.SignatureSizeMode = Convert.ToInt32(prop.Value);
            }
        }
        #endregion
    }
}
