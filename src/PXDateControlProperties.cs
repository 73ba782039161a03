using System;
using PdfSharp.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;
using PdfSharp.Drawing.Layout;

namespace FormBuilder
{
    public class PXDateControlProperties : PXTextBoxProperties
    {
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

            Text = string.IsNullOrEmpty(this.Text) ? DateTime.Now.ToString("MM/dd/yyyy") : this.Text;
            return res;
        }
        #endregion
    }
}
