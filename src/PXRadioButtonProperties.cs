using System.Windows.Forms;
using PdfSharp.Drawing;
using System.Xml.Linq;

namespace FormBuilder
{
    public class PXRadioButtonProperties : PXCheckBoxProperties
    {
        #region Secondary methods
        /// <summary>
        /// Creates a radio button reflecting the checked state
        /// </summary>
        /// <returns></returns>
        public override Control InitControl()
        {
            return new RadioButton()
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
            return base.SetProperties(conversionRatio, propElement, locOffset, pageOffset);
        }
        #endregion
    }
}
