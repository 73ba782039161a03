using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;

namespace FormBuilder
{
    public class PXQuestionPanelProperties : PXControlProperties
    {
        #region Properties
        /// <summary>
	    /// Split orientation
	    /// </summary>
	    public Orientation Orientation {get; set;}
	
	    /// <summary>
	    /// Vertical split distance
	    /// </summary>
	    public int VSplitDistance { get; set; }
	
	    /// <summary>
	    /// Horizontal split distance
	    /// </summary>
	    public int HSplitDistance { get; set; }

        /// <summary>
	    /// Splitter distance ratio
	    /// </summary>
	    public double SplitterDistanceRatio { get; set; }

        /// <summary>
	    /// Question text box properties
	    /// </summary>
	    public PXTextBoxProperties QuestionTextProperties { get; set; }

        #endregion

        #region Secondary methods

        public override bool SetProperties(double conversionRatio, XElement propElement, XPoint locOffset, int pageOffset)
        {
            bool res = base.SetProperties(conversionRatio, propElement, locOffset, pageOffset);

            if (propElement.HasElements)
            {
                foreach (XElement prop in propElement.Elements())
                {
                    ReadOrientation(prop);
                    ReadHSplitDistance(prop);
                    ReadVSplitDistance(prop);
                    ReadSplitterDistanceRatio(prop);
                }

                res = true;
            }

            return res;
        }

        /// <summary>
        /// Reads orientation property from the element
        /// </summary>
        /// <param name="prop">XML element holding the property</param>
        protected void ReadOrientation(XElement prop)
        {
            if (prop.Name == "Orientation")
            {
                if (prop.Value == "Vertical")
                {
                    Orientation = System.Windows.Forms.Orientation.Vertical;
                }
                else
                {
                    Orientation = System.Windows.Forms.Orientation.Horizontal;
                }
            }
        }

        /// <summary>
        /// Reads vertical split distance property from the element
        /// </summary>
        /// <param name="prop">XML element holding the property</param>
        protected void ReadVSplitDistance(XElement prop)
        {
            if (prop.Name == "VSplitDistance")
            {
                VSplitDistance = (int)(Convert.ToInt32(prop.Value) * ConversionRatio);
            }
        }

        /// <summary>
        /// Reads horizontal split distance property from the element
        /// </summary>
        /// <param name="prop">XML element holding the property</param>
        protected void ReadHSplitDistance(XElement prop)
        {
            if (prop.Name == "HSplitDistance")
            {
                HSplitDistance = (int)(Convert.ToInt32(prop.Value) * ConversionRatio);
            }
        }

        /// <summary>
        /// Reads splitter distance ratio property from the element
        /// </summary>
        /// <param name="prop">XML element holding the property</param>
        protected void ReadSplitterDistanceRatio(XElement prop)
        {
            if (prop.Name == "SplitterDistanceRatio")
            {
                SplitterDistanceRatio = Convert.ToDouble(prop.Value);
            }
        }
        #endregion
    }
}
