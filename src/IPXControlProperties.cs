/*
 * Contract for applying XML-held properties to a control, with scaling and offsets.
 */
using System.Xml.Linq;
using PdfSharp.Drawing;

namespace FormBuilder
{
    public interface IPXControlProperties
    {
        bool SetProperties(double conversionRatio, XElement propElement, XPoint locOffset, int pageOffset);
    }
}
