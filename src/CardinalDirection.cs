/*
 * Records which of the four edges n, s, e and w are flagged and derives axes and corners from
 * them. NS and EW need only one side of their axis, while the diagonal and single-corner
 * properties need both flags of a pair.
 */
using System.Windows.Forms;

namespace FormBuilder
{
    //This class helps to calculate the cursor's shape we have to use
    public class CardinalDirection
    {
        bool n;
        bool s;
        bool e;
        bool w;

        public bool NS { get { return (n || s); } }
        public bool EW { get { return (e || w); } }
        /// <summary>
        /// E.g. with n and w set, NW and NWSE are true and NESW is false.
        /// </summary>
        public bool NWSE { get { return ((n && w) || (s && e)); } }
        public bool NESW { get { return ((n && e) || (s && w)); } }

        public bool W { get { return w; } set { w = value; } }
        public bool E { get { return e; } set { e = value; } }
        public bool S { get { return s; } set { s = value; } }
        public bool N { get { return n; } set { n = value; } }

        public bool SE { get { return (s & e); } }
        public bool NE { get { return (n & e); } }
        public bool SW { get { return (s & w); } }
        public bool NW { get { return (n & w); } }

        public CardinalDirection() { n = s = e = w = false; }
    }
}
