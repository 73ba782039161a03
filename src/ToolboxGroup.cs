/*
 * A collapsible toolbox heading that starts collapsed, owns its list of entries and reports how
 * tall they stand when listed one under another.
 */
using System.Collections.Generic;

namespace FormBuilder
{
    public class ToolboxGroup : ToolboxItemBase
    {
        private List<ToolboxItem> _items;
        private bool _expanded;
        
        /// <summary>
        ///  Returns the items in the group
        /// </summary>
        public List<ToolboxItem> Items
        {
            get { return _items; }
        }

        public int ItemHeight
        {
            // Grows by 19 per entry: three entries give 57, and an empty group gives 0, whether or
            // not it is expanded.
            get { return 19 * _items.Count; }
        }

        /// <summary>
        ///  Indicates if the group is expanded or not
        /// </summary>
        public bool Expanded
        {
            get { return _expanded; }
            set { _expanded = value; }
        }

        /// <summary>
        ///  Constructor getting the title
        /// </summary>
        public ToolboxGroup(string caption)
        {
            _items = new List<ToolboxItem>();
            _caption = caption;
            _expanded = false; 
        }
    }
}
