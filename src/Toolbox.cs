/*
 * Draws a palette of collapsible groups and their items and turns mouse input into selection and
 * drag-and-drop. Layout recomputes every vertical position from the top on each paint and mouse
 * event, so expanding or collapsing a group needs nothing but a repaint. Hover state lives in
 * _hovered and the entries' MouseOver flags, selection in SelectedItem and the items' Selected
 * flags, and a pending drag in _pressedItem and _dragBox. A press on an item selects it and arms a
 * drag; moving outside the drag box with the left button held hands the item's TypeInfo to
 * DoDragDrop, and releasing the button disarms it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FormBuilder
{
    /// <summary>
    /// The designer's palette: collapsible groups of items, each with an icon and a caption.
    /// A click selects an item so that a press-drag-release on the design surface places it;
    /// pressing an item and dragging it starts a drag carrying its ToolboxType.
    /// </summary>
    public class Toolbox : Control
    {
        /// <summary>
        /// With these heights, two groups where the first is expanded with three items put the
        /// first header at 0, its items at 20, 39 and 58, and the second header at 77.
        /// </summary>
        private const int HeaderHeight = 20;
        private const int ItemHeight = 19;

        private Dictionary<string, ToolboxGroup> _groups = new Dictionary<string, ToolboxGroup>();
        private ImageList _imageList = new ImageList();
        private ToolTip _toolTip = new ToolTip();
        /// <summary>
        /// At most one entry has MouseOver set, and it is the one held here.
        /// </summary>
        private ToolboxItemBase _hovered;
        private ToolboxItem _pressedItem;
        /// <summary>
        /// Centred on the press point: with a 4 by 4 drag size and a press at (50, 30) it is (48,
        /// 28, 4, 4), so moving to x 52 leaves it and starts the drag.
        /// </summary>
        private Rectangle _dragBox = Rectangle.Empty;

        public Toolbox()
        {
            // ResizeRedraw is needed because headers and items are painted across the control's
            // full width.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            GroupColor = SystemColors.Control;
            ItemBorderColor = SystemColors.HotTrack;
            MouseOverColor = SystemColors.GradientActiveCaption;
            SelectedItemColor = SystemColors.GradientInactiveCaption;
            SelectedMouseOverColor = SystemColors.ActiveCaption;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Dictionary<string, ToolboxGroup> Groups
        {
            get { return _groups; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ImageList ImageList
        {
            get { return _imageList; }
        }

        /// <summary>
        /// Assigning this directly does not change any item's Selected flag; OnMouseDown keeps the
        /// two in step.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ToolboxItem SelectedItem { get; set; }

        public Color GroupColor { get; set; }
        public Color ItemBorderColor { get; set; }
        public Color MouseOverColor { get; set; }
        public Color SelectedItemColor { get; set; }
        public Color SelectedMouseOverColor { get; set; }

        /// <summary>
        /// Sets the Top of every group and of the items of expanded groups; returns the entry at y.
        /// </summary>
        private ToolboxItemBase Layout(int y)
        {
            ToolboxItemBase found = null;
            int top = 0;
            foreach (ToolboxGroup group in _groups.Values)
            {
                group.Top = top;
                // Ranges are half open, so with the first group expanded, y 20 falls on its first
                // item rather than on the header above it.
                if (y >= top && y < top + HeaderHeight)
                {
                    found = group;
                }
                top += HeaderHeight;
                // Items of a collapsed group keep their old Top but are neither hit-tested nor
                // painted.
                if (group.Expanded)
                {
                    foreach (ToolboxItem item in group.Items)
                    {
                        item.Top = top;
                        if (y >= top && y < top + ItemHeight)
                        {
                            found = item;
                        }
                        top += ItemHeight;
                    }
                }
            }
            return found;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Called with -1 only to set positions, since no entry matches a negative y.
            Layout(-1);
            Graphics g = e.Graphics;
            using (Brush textBrush = new SolidBrush(ForeColor))
            using (Font bold = new Font(Font, FontStyle.Bold))
            {
                foreach (ToolboxGroup group in _groups.Values)
                {
                    Rectangle header = new Rectangle(0, group.Top, Width - 1, HeaderHeight - 1);
                    using (Brush brush = new SolidBrush(group.MouseOver ? MouseOverColor : GroupColor))
                    {
                        g.FillRectangle(brush, header);
                    }
                    g.DrawString((group.Expanded ? "- " : "+ ") + group.Caption, bold, textBrush, 4, group.Top + 3);
                    if (!group.Expanded)
                    {
                        continue;
                    }
                    foreach (ToolboxItem item in group.Items)
                    {
                        Rectangle rect = new Rectangle(1, item.Top, Width - 3, ItemHeight - 1);
                        // A selected item shows one of the two selected colours whether hovered or
                        // not; other items fall back to the control's BackColor.
                        Color back = item.Selected ? (item.MouseOver ? SelectedMouseOverColor : SelectedItemColor)
                                                   : (item.MouseOver ? MouseOverColor : BackColor);
                        using (Brush brush = new SolidBrush(back))
                        {
                            g.FillRectangle(brush, rect);
                        }
                        if (item.Selected || item.MouseOver)
                        {
                            using (Pen pen = new Pen(ItemBorderColor))
                            {
                                g.DrawRectangle(pen, rect);
                            }
                        }
                        // An IconIndex outside the image list draws the caption without an icon.
                        if (item.IconIndex >= 0 && item.IconIndex < _imageList.Images.Count)
                        {
                            g.DrawImage(_imageList.Images[item.IconIndex], 6, item.Top + 1, 16, 16);
                        }
                        g.DrawString(item.Caption, Font, textBrush, 26, item.Top + 3);
                    }
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // _pressedItem is cleared before DoDragDrop, which blocks until the drop ends, so one
            // press starts at most one drag; the return skips the hover update.
            if (_pressedItem != null && e.Button == MouseButtons.Left && !_dragBox.Contains(e.Location))
            {
                ToolboxItem item = _pressedItem;
                _pressedItem = null;
                DoDragDrop(item.TypeInfo, DragDropEffects.All);
                return;
            }
            ToolboxItemBase entry = Layout(e.Y);
            // Repaints and tooltip changes happen only when the hovered entry changes, not on
            // every mouse move.
            if (entry != _hovered)
            {
                if (_hovered != null)
                {
                    _hovered.MouseOver = false;
                }
                _hovered = entry;
                if (entry != null)
                {
                    entry.MouseOver = true;
                }
                // A null tooltip clears it while the pointer is over empty space.
                _toolTip.SetToolTip(this, entry == null ? null : entry.ToolBoxItemToolTip);
                Invalidate();
            }
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            if (_hovered != null)
            {
                _hovered.MouseOver = false;
                _hovered = null;
                Invalidate();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            ToolboxItemBase entry = Layout(e.Y);
            ToolboxGroup group = entry as ToolboxGroup;
            ToolboxItem item = entry as ToolboxItem;
            if (group != null)
            {
                // Toggling is enough, since the next paint's Layout moves everything below the
                // group.
                group.Expanded = !group.Expanded;
            }
            else if (item != null)
            {
                // The earlier item is unmarked first, so the selected flag moves to the pressed
                // item.
                if (SelectedItem != null)
                {
                    SelectedItem.Selected = false;
                }
                item.Selected = true;
                SelectedItem = item;
                _pressedItem = item;
                Size drag = SystemInformation.DragSize;
                _dragBox = new Rectangle(e.X - drag.Width / 2, e.Y - drag.Height / 2, drag.Width, drag.Height);
            }
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Disarms the drag so that a later move without a fresh press does not start one.
            _pressedItem = null;
        }
    }
}
