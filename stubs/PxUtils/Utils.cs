// Stand-in for the maker's PxUtils library (not served): culture lookup of the host program.
using System.Globalization;

namespace PxUtils
{
    public static class Utils
    {
        /// <summary>
        /// The culture the windows are shown in: the culture of the user running the program.
        /// </summary>
        public static CultureInfo GetPPXCultureInfo()
        {
            return CultureInfo.CurrentUICulture;
        }
    }
}
