/*
 * A single toolbox entry that pairs its caption, icon index and tooltip with the ToolboxType
 * describing the control it places.
 */
namespace FormBuilder
{
    public class ToolboxItem : ToolboxItemBase
    {
        private int _iconIndex;
        private ToolboxType _type;

        /// <summary>
        ///  The icon index of the tool box item
        /// </summary>
        public int IconIndex
        {
            get { return _iconIndex; }
            set { _iconIndex = value; }
        }

        /// <summary>
        ///  The type of control which is supposed to be added to the canvas (Label, ListBox, etc)
        /// </summary>
        public ToolboxType TypeInfo
        {
            // Read-only after construction, so the kind of control an entry adds cannot change; a
            // null type passed in is stored as is.
            get { return _type; }
        }

        /// <summary>
        ///  Creates a new toolbox item
        /// </summary>
        public ToolboxItem( string caption, int iconIndex, ToolboxType type, string toolTipText)
        {
            _caption = caption;
            _iconIndex = iconIndex;
            _type = type;
            _toolTipText = toolTipText;
        }
    }
}
