using System.ComponentModel;
using System.Linq;

namespace FormBuilder
{
    /// <summary>
    /// Offers the descriptions of the loaded action codes (PXBaseControl.ActionCodes) as the
    /// drop-down values of the ActionCode property in the property window.
    /// </summary>
    public class ActionCodeConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            if (PXBaseControl.ActionCodes == null)
            {
                return new StandardValuesCollection(new string[0]);
            }
            return new StandardValuesCollection(PXBaseControl.ActionCodes.Select(code => code.Description).ToArray());
        }
    }
}
