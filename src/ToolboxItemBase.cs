/*
 * Shared state for toolbox entries: position, hover, selection, caption and tooltip. The fields
 * are protected so the group and item subclasses assign them directly in their constructors.
 */
namespace FormBuilder
{
    public class ToolboxItemBase
    {
        protected int _top;
        protected bool _mouseOver;
        protected string _caption;
        protected bool _selected;
        /// <summary>
        /// Backs ToolBoxItemToolTip. Groups never set it in their constructor, so it stays null
        /// unless assigned.
        /// </summary>
        protected string _toolTipText;

        /// <summary>
        ///  The top value of the toolbox item
        /// </summary>
        public int Top
        {
            get { return _top; }
            set { _top = value; }
        }

        /// <summary>
        ///  The mouseOver value of the toolbox item
        /// </summary>
        public bool MouseOver
        {
            get { return _mouseOver; }
            set { _mouseOver = value; }
        }

        /// <summary>
        ///  The label value of the toolbox item
        /// </summary>
        public string Caption
        {
            get { return _caption; }
            set { _caption = value; }
        }

        public bool Selected { get { return _selected; } set { _selected = value; } }
        public string ToolBoxItemToolTip { get { return _toolTipText; } set { _toolTipText = value; } }
    }
}
