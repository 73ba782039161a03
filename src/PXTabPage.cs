using System.Windows.Forms;

namespace FormBuilder
{
    /// <summary>
    /// Tab page of the designer's tab control (design and preview tabs).
    /// </summary>
    public class PXTabPage : TabPage
    {
    }
}
