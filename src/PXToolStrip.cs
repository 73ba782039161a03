/*
 * Shows a panel of formatting tools for whichever control is currently selected.
 * SetSelectedControl wraps the control in a SelectedObjectWrapper filtered by the visible and
 * hidden property names. It then rebuilds the ToolStrip items from the properties that wrapper
 * exposes, widens the panel until nothing overflows, and places it under the control or under an
 * enclosing PXBaseDeletablePanel. The item handlers write changes straight to _selectedControl, so
 * they rely on SetSelectedControl having run first. A transparent panel on top serves as a drag
 * handle once the pin button undocks the strip, and hosted check and combo boxes are disposed
 * whenever items are rebuilt or the strip leaves its parent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;

namespace FormBuilder
{
    // a control that shows a panel with generic controls to configure the 
    // "selected control".
    internal class PXToolStrip : Panel
    {
        #region Private members
        /// <summary>
        /// The ToolStrip holding every tool item; LoadToolStrip clears and refills its Items on
        /// each selection.
        /// </summary>
        ToolStrip ChildControl;
        /// <summary>
        /// Target of every tool handler. For a PXStaticTextPanel it holds that panel's inner text
        /// box control rather than the panel itself.
        /// </summary>
        Control _selectedControl;
        /// <summary>
        /// Drag handle laid over the top-left 8 by 26 pixels of this panel; its mouse events move
        /// the panel while it is undocked.
        /// </summary>
        PXTransparentPanel _hook;
		/// <summary>
		/// Set by any mouse press on the handle and cleared on release, whether docked or not; only
		/// MouseMove while undocked acts on it.
		/// </summary>
		bool _mouseDownOnDocked;
        /// <summary>
        /// While true, SetSelectedControl recomputes the position next to the target; while false
        /// the user-dragged position is kept.
        /// </summary>
        bool _isDocked = true;
        /// <summary>
        /// Created once in LoadToolStrip and reused across rebuilds; only its image changes with
        /// the docked state.
        /// </summary>
        ToolStripButton pin;
        ToolStripButton fontButton;
        /// <summary>
        /// Declared but never assigned in this class.
        /// </summary>
        ToolStripControlHost colorButtonHost;
        ToolStripButton backColorButton;
        ToolStripButton foreColorButton;
        System.Windows.Forms.Button colorButton;
        /// <summary>
        /// Cursor position within the handle at mouse-down, used as the fixed grab point while
        /// dragging.
        /// </summary>
        Point _offset;
        #endregion
        #region Public members
        public bool IsDocked { get { return _isDocked; } }
        /// <summary>
        /// Receives the SelectedObjectWrapper built in SetSelectedControl.
        /// </summary>
        public object SelectedObject
        {
            get { return _selectedObject; }
            set { _selectedObject = value; }
        }
        /// <summary>
        /// Copied into each new wrapper, so a change only takes effect at the next
        /// SetSelectedControl call.
        /// </summary>
        public string[] HiddenProperties
        {
            get { return _hiddenProperties; }
            set { _hiddenProperties = value; }
        }
        // set the visibleproperties property
        public string[] VisibleProperties
        {
            get { return _visibleProperties; }
            set { _visibleProperties = value; }
        }
        #endregion
        /// <summary>
        /// Backing fields; all stay null until set from outside or by SetSelectedControl.
        /// </summary>
        private string[] _visibleProperties;
        private string[] _hiddenProperties;
        private object _selectedObject;
        public PXToolStrip()
            : base()
        {
            ForeColor = Color.Black;
            // With a transparent back color, only the ToolStrip's own painting is visible.
            BackColor = Color.Transparent;
                 
            ChildControl = new ToolStrip();
            _hook = new PXTransparentPanel();
            _hook.Transparent = true;
            _hook.Size = new Size(8, 26); // the size here is just the default size of the itemtoolstrip, would better be dynamically adjustable
            _hook.MouseDown += new MouseEventHandler(_hook_MouseDown);
            _hook.MouseMove += new MouseEventHandler(_hook_MouseMove);
            _hook.MouseUp += new MouseEventHandler(_hook_MouseUp);
            _hook.MouseHover += new EventHandler(_hook_MouseHover);
            _hook.MouseLeave += new EventHandler(_hook_MouseLeave);
            
            // the user shouldnt draw to this control it should only be populated by the library
            Controls.Add(ChildControl);
            Controls.Add(_hook);
            // Index 0 brings the handle to the front of the z-order, so it draws over the
            // ToolStrip and receives the mouse events in that corner.
            Controls.SetChildIndex(_hook, 0);
        }
        #region Event handlers
        private void _hook_MouseLeave(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.Default;
        }

        private void _hook_MouseHover(object sender, EventArgs e)
        {
            // The move cursor is only offered when dragging is possible, that is, when undocked.
            if (!_isDocked)
            {
                Cursor.Current = Cursors.SizeAll;
            }
        }

        private void _hook_MouseUp(object sender, MouseEventArgs e)
        {
           _mouseDownOnDocked = false;
        }
        // drag the toolstrip if it isnt docked
        private void _hook_MouseMove(object sender, MouseEventArgs e)
        {
            if (!_isDocked)
            {
                Cursor.Current = Cursors.SizeAll;
                if (_mouseDownOnDocked)
                {
                    Point p = this.Location;
                    // The handle sits at this panel's origin, so adding the cursor's movement
                    // relative to the grab point keeps the same spot under the cursor. Example:
                    // Location (100,50), _offset (3,10), e at (7,12) gives (104,52).
                    p.X += (e.X - _offset.X);
                    p.Y += (e.Y - _offset.Y);
                    if (Parent != null)
                    {
                        // Each axis is clamped only when the Dock style does not already control
                        // that axis.
                        if ((Dock != DockStyle.Right) && (Dock != DockStyle.Left)
                        && (Dock != DockStyle.Fill))
                        {
                            // Keeps X within 0 to parent width minus own width. Example: parent
                            // 500 wide, panel 240 gives 0..260. If the parent is narrower than the
                            // panel, Min goes negative and Max forces 0.
                            p.X = Math.Max(0, Math.Min(p.X, Parent.Size.Width - Size.Width));
                        }
                        if ((Dock != DockStyle.Top) && (Dock != DockStyle.Bottom)
                            && (Dock != DockStyle.Fill))
                        {
                            p.Y = Math.Max(0, Math.Min(p.Y, Parent.Size.Height - Size.Height));
                        }
                        Location = p;
                    }
                    else
                    {
                        // Without a parent there are no bounds, so the move is applied unclamped.
                        Location = p;
                    }
                }
            }
        }
        // turn on dragging when this flag is set
        private void _hook_MouseDown(object sender, MouseEventArgs e)
        {
            _mouseDownOnDocked = true;
            // Stores the grab point in handle coordinates for the deltas computed in MouseMove.
            _offset = e.Location;
            Cursor.Current = Cursors.Default;
        }
        #endregion


        // whenever a new control is selected this method sets it accordingly
        public void SetSelectedControl(Control c)
        {
            _selectedControl = c;
            // A static text panel is edited through the text box it contains, so the tools target
            // that inner control.
            if (c is PXStaticTextPanel)
            {
                PXStaticTextPanel pxstp = c as PXStaticTextPanel;
                _selectedControl = pxstp._pxTextBox.ChildControl;
            }

            if (Parent != null)
            {
                // Brings the toolstrip to the front of its parent so the selected control cannot
                // cover it.
                Parent.Controls.SetChildIndex(this, 0);
            }
            SelectedObjectWrapper sow = new SelectedObjectWrapper(_selectedControl);
            // The wrapper's filters decide which properties exist for it, and LoadToolStrip shows
            // a tool only when Find locates the matching property.
            sow.VisibleProperties = this.VisibleProperties;
            sow.HiddenProperties = this.HiddenProperties;
            SelectedObject = sow;

            LoadToolStrip(sow);
            // Each selection resets the width to 240. The loop then adds 24 pixels per pass while
            // items still spill into the overflow menu; for example, three passes give 312.
            this.Size = new Size(240, 26);
            while(ChildControl.OverflowButton.HasDropDownItems)
            this.Width += 24;

            // position the toolstrip.... this is pretty complex cause 
            // we dont want to show the toolstrip on top of a targeted control,
            // and the targeted control might be in a deeply nested
            // structure of containers
		Point locationInRelationToContainer = new Point();
            Control currentparent;
            // Walks upward from the control's container, summing container offsets until reaching
            // this toolstrip's own parent.
            currentparent = _selectedControl.Parent;
            Control topPanel = null;
            // add the location of parents to the locationInRelationToContainer,
            // except places that have been fixed in pixelspace (they have
            // been recorded in topPanel
			while (currentparent != this.Parent && currentparent != null)
            {
                locationInRelationToContainer.X += currentparent.Location.X;
                locationInRelationToContainer.Y += currentparent.Location.Y;
                // At a PXBaseDeletablePanel the sum is reset after adding its location and the
                // panel is recorded, so the final sum holds only the offsets of containers above
                // it. The outermost such panel wins because later matches overwrite earlier ones.
                if (currentparent is PXBaseDeletablePanel)
                {
                    topPanel = currentparent;
			locationInRelationToContainer.X = 0;
			locationInRelationToContainer.Y = 0;
                }
                currentparent = currentparent.Parent;
            }
            // The loop ends at this.Parent when the control lies inside it, and at null otherwise;
            // a null this.Parent also ends at null.
            if (currentparent != null) // just to make sure found a selected control
            {
                // An undocked toolstrip keeps its dragged location, but the fit checks below still
                // adjust it.
                if (_isDocked)
		{
                    if (topPanel != null)
                    {
                        // Placed just below the recorded panel, shifted by the containers between
                        // that panel and this toolstrip's parent.
                        Location = new Point(topPanel.Left + locationInRelationToContainer.X, topPanel.Bottom + locationInRelationToContainer.Y);
                    }
                    else // no control above was "pinned" in pixelspace
                    {
                        // Example: control at Left 10 and Bottom 50 inside a container at (50,60)
                        // whose parent is this.Parent gives location (60,110).
                        Location = new Point(_selectedControl.Left + locationInRelationToContainer.X, _selectedControl.Bottom + locationInRelationToContainer.Y);
                    }
                }
                // Shifts left by the overhang relative to the target's Right. Example: Right 600,
                // container 500 wide, target Right 400 moves Left back by 200, lining up the right
                // edges.
                if (Right > currentparent.Width) //if the toolstrip doesnt fit horisontally
                {
                    if (topPanel != null)
                    {
                        Left -= (this.Right - topPanel.Right); // move it to the left
                    }
                    else
                    {
                        Left -= (this.Right - _selectedControl.Right);
                    }
                }
                // Top equals the target's bottom when docked, so subtracting the target height and
                // own height places the strip just above the target. Example: Top 300, target
                // height 30, own height 26 gives 244.
                if (Bottom > currentparent.Height) // if the toolstrip doesnt fit vertically
                {
                    if (topPanel != null)
                    {
                        Top = Top - topPanel.Height - Height;   // move it upwards
                    }
                    else
                    {
                        Top = Top - _selectedControl.Height - Height;
                    }
                }
            }
            else
            {
                this.Hide(); // no container found for the selected control
            }

        }

        // Mono fails to finalize an undisposed host: dispose them also when the root panel clears
        // its controls (a form loaded, the designer closed), which takes this toolstrip off it.
        void DisposeHosts()
        {
            // ToList copies the hosts first so disposing them cannot disturb the enumeration of
            // Items.
            foreach (ToolStripControlHost host in ChildControl.Items.OfType<ToolStripControlHost>().ToList())
                host.Dispose();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // Removal from the parent disposes the hosted check and combo boxes.
            if (Parent == null)
                DisposeHosts();
        }

        // creates the toolbars buttons
        public void LoadToolStrip(SelectedObjectWrapper sow)
        {
            // The hosted check and combo boxes are made anew each time: dispose the old ones.
            DisposeHosts();
            // Items is emptied after the hosts are disposed. The reused buttons survive because
            // they were only removed, not disposed.
            ChildControl.Items.Clear();

            // The pin, fore color, back color and font buttons are built once and their handlers
            // attached once, which keeps repeated rebuilds from adding duplicate Click handlers.
            if (pin == null)
            {
                pin = new ToolStripButton();
                pin.BackColor = Color.Transparent;
                
                pin.DisplayStyle = ToolStripItemDisplayStyle.Image;
                pin.ToolTipText = Resources.toolstrip_tttext_pin;
                pin.Click += new EventHandler(pin_Click);
            }
            // Disposes the previous bitmap before assigning a fresh one.
            pin.Image?.Dispose();
            pin.Image = (_isDocked ? Resources.pinOn.ToBitmap() : Resources.pinOff.ToBitmap());
            // Items is empty here, so the pin always becomes the first item.
            ChildControl.Items.Insert(0, pin);
            

            // foreground button 
            PropertyDescriptor pd = sow.GetProperties().Find("ForeColor", true);
            // Find ignores case here, as in the later lookups. A property the wrapper hides
            // therefore removes its tool from the strip.
            if (pd != null)
            {
                if (foreColorButton == null)
                {
                    foreColorButton = new ToolStripButton();
                    foreColorButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
                    foreColorButton.ImageTransparentColor = Color.Magenta;
                    foreColorButton.ToolTipText = Resources.toolstrip_tttext_fcolor;
                    foreColorButton.Click += new EventHandler(foreColorButton_Click);
                }
                foreColorButton.Image?.Dispose();
                // The icon is tinted with the control's current color, read from the control
                // itself rather than through the wrapper.
                foreColorButton.Image = Utils.FillColorBox(Resources.foregroundColor.ToBitmap(), _selectedControl.ForeColor);
                ChildControl.Items.Add(foreColorButton);
            }
            // fill color button (dont show it if we dont have a background color property)
            pd = sow.GetProperties().Find("BackColor", true);
            if (pd != null)
            {
                if (backColorButton == null)
                {
                    backColorButton = new ToolStripButton();
                    backColorButton.DisplayStyle = ToolStripItemDisplayStyle.Image;

                    backColorButton.ImageTransparentColor = Color.Magenta;
                    backColorButton.ToolTipText = Resources.toolstrip_tttext_bcolor;
                    backColorButton.Click += new EventHandler(backColorButton_Click);
                }
                backColorButton.Image?.Dispose();
                backColorButton.Image = Utils.FillColorBox(Resources.backgoundColor.ToBitmap(), _selectedControl.BackColor);
                ChildControl.Items.Add(backColorButton);
            }

            pd = sow.GetProperties().Find("Font", true);
            if (pd != null)
            {
                if (fontButton == null)
                {
                    fontButton = new ToolStripButton("Font", null, new EventHandler(PXToolStrip_FontButtonClicked), "Font");
                    fontButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
					fontButton.Image = Resources.font.ToBitmap();
                    fontButton.ToolTipText = Resources.toolstrip_tttext_font;
                }
                ChildControl.Items.Add(fontButton);
            }

            pd = sow.GetProperties().Find("Multiline", true);
            if (pd != null)
            {
                // A new CheckBox is made on every rebuild and hosted in a ToolStripControlHost;
                // DisposeHosts frees it on the next rebuild.
                CheckBox cb = new CheckBox();
                cb.Padding = new Padding(5, 2, 0, 0);
                cb.Text = Resources.toolstrip_tttext_multiline;
                // The wrapper's Multiline value is cast straight to bool and sets the initial
                // state before the handler is attached.
                cb.Checked = (bool)pd.GetValue(sow);
                cb.BackColor = Color.Transparent;
                cb.CheckedChanged += new EventHandler(PXToolStrip_MultilineChanged);
                ChildControl.Items.Add(new ToolStripControlHost(cb));
            }
            pd = sow.GetProperties().Find("TextAlign", true);
            if (pd != null)
            {
                ChildControl.Items.Add(new ToolStripLabel(Resources.toolstrip_tttext_alignment));
                ToolStripComboBox tscb = new ToolStripComboBox("");
                tscb.Size = new System.Drawing.Size(80, 20);
                tscb.Text = Resources.toolstrip_tttext_alignment;
                tscb.DropDownStyle = ComboBoxStyle.DropDownList;
                
                // The choices depend on the control type, and SelectedItem is set before
                // SelectedIndexChanged is attached, so the initial selection does not trigger the
                // handler. Other types get an empty list.
                if (_selectedControl is PXTextBox || _selectedControl is System.Windows.Forms.TextBox || _selectedControl is PXStaticTextPanel)
                {
                    tscb.Items.Add(System.Windows.Forms.HorizontalAlignment.Left);
                    tscb.Items.Add(System.Windows.Forms.HorizontalAlignment.Center);
                    tscb.Items.Add(System.Windows.Forms.HorizontalAlignment.Right);
                    tscb.SelectedItem = (System.Windows.Forms.HorizontalAlignment)pd.GetValue(sow);
                }
                else if (_selectedControl is PXCheckBox || _selectedControl is PXRadioButton)
                {
                    tscb.Items.Add(System.Drawing.ContentAlignment.MiddleLeft);
                    tscb.Items.Add(System.Drawing.ContentAlignment.MiddleCenter);
                    tscb.Items.Add(System.Drawing.ContentAlignment.MiddleRight);
                    tscb.SelectedItem = (System.Drawing.ContentAlignment)pd.GetValue(sow);
                }
                tscb.SelectedIndexChanged += new EventHandler(PXToolStrip_AlignmentChanged);
                ChildControl.Items.Add(tscb);
            }
            pd = sow.GetProperties().Find("Orientation", true);
            if (pd != null)
            {
                ChildControl.Items.Add(new ToolStripLabel(Resources.toolstrip_tttext_orientation));
                ToolStripComboBox tscb = new ToolStripComboBox("");
                tscb.Size = new System.Drawing.Size(80, 20);
                tscb.Text = Resources.toolstrip_tttext_orientation;
                tscb.Items.Add(Orientation.Vertical);
                tscb.Items.Add(Orientation.Horizontal);
                // The value is cast to Orientation and must match one of the two items for a
                // selection to show.
                tscb.SelectedItem = (System.Windows.Forms.Orientation)pd.GetValue(sow);
                tscb.SelectedIndexChanged += new EventHandler(PXToolStrip_OrientationChanged);
                ChildControl.Items.Add(tscb);
            }


            pd = sow.GetProperties().Find("ActionCode", true);
            if (pd != null)
            {
                ChildControl.Items.Add(new ToolStripLabel(Resources.toolstrip_tttext_data_link));
                ToolStripComboBox tscb = new ToolStripComboBox("");
                tscb.DropDownStyle = ComboBoxStyle.DropDownList;
                tscb.Size = new System.Drawing.Size(144, 20);
                tscb.Text = Resources.toolstrip_tttext_data_link;
                // When the current code is non-null it is put into Text ahead of filling the list.
                if (((string)pd.GetValue(sow) != null))
                {
                    tscb.Text = (string)pd.GetValue(sow);
                }
                bool include = false;
                // Iterates over an array copy of the shared ActionCodes list.
                foreach (ActionCodeDataObject acdo in PXBaseControl.ActionCodes.ToArray())
                {
                    include = false;
                    // For the four listed types, an entry is offered only when the control's exact
                    // runtime type matches, so subclasses are excluded. Any other DataType is
                    // offered to every control.
                    switch (acdo.DataType)
                    {
                        case PXAnswerPanelType.PXTextBox:
                            if (_selectedControl.GetType() == typeof(PXTextBox)) include = true;
                            break;
                        case PXAnswerPanelType.PXCheckBox:
                            if (_selectedControl.GetType() == typeof(PXCheckBox)) include = true;
                            break;
                        case PXAnswerPanelType.PXRadioButton:
                            if (_selectedControl.GetType() == typeof(PXRadioButton)) include = true;
                            break;
                        case PXAnswerPanelType.PXDateControl:
                            if (_selectedControl.GetType() == typeof(PXDateControl)) include = true;
                            break;
                        default:
                            include = true;
                            break;
                    }
                    if (include) tscb.Items.Add(acdo.Description);
                    // The list shows Description strings, but the current value is matched against
                    // Code. The match selects the item just added, which is why the last index is
                    // used.
                    if (include && (string)pd.GetValue(sow) == acdo.Code)
                    {
                        tscb.SelectedIndex = tscb.Items.Count - 1;
                    }
                }
                // Attached after the initial selection so filling the list does not write back to
                // the control.
                tscb.SelectedIndexChanged += new EventHandler(PXToolStrip_ActionCodeChanged);
                ChildControl.Items.Add(tscb);
            }
        }
        private void pin_Click(object sender, EventArgs e)
        {
            // Undocking only flips the flag. Re-docking re-runs SetSelectedControl, which rebuilds
            // the items and moves the strip back beside the target.
            if (_isDocked)
            {
                _isDocked = false;
            }
            else
            {
                _isDocked = true;
                SetSelectedControl(_selectedControl);
            }
            // Runs after the re-dock rebuild too, so the final icon reflects the new state either
            // way.
            pin.Image = (_isDocked ? Resources.pinOn.ToBitmap() : Resources.pinOff.ToBitmap());
        }
       
        // delegate for the foreground color button
        private void foreColorButton_Click(object sender, EventArgs e)
        {
            ColorDialog cd = new ColorDialog();
            // The dialog opens preset to the control's current fore color.
            cd.Color = _selectedControl.ForeColor;
            if (cd.ShowDialog() == DialogResult.OK)
            {
                // Both branches assign the same color. The cast only matters if PXBaseControl
                // declares its own ForeColor member.
                if (_selectedControl is PXBaseControl)
                {
                    ((PXBaseControl)_selectedControl).ForeColor = cd.Color;
                }
                else
                {
                    _selectedControl.ForeColor = cd.Color;
                }
                // Repaints the existing icon with the chosen color instead of reloading the
                // resource.
                foreColorButton.Image = Utils.FillColorBox(foreColorButton.Image, cd.Color);
            }
        }
        // delegate for the background color button
        private void backColorButton_Click(object sender, EventArgs e)
        {
            ColorDialog cd = new ColorDialog();
            PXBaseControl pxbc = _selectedControl as PXBaseControl;
            if (pxbc != null)
            {
                Color c = pxbc.BackColor;
                // Colors are compared by ARGB value, so a transparent background is not preloaded
                // and the dialog keeps its default color.
                if (c.ToArgb() != Color.Transparent.ToArgb())
                {
                    cd.Color = pxbc.BackColor;
                }
                // A transparent result is ignored, leaving both the control and the icon
                // unchanged.
                if (cd.ShowDialog() == DialogResult.OK && cd.Color != Color.Transparent)
                {
                    pxbc.BackColor = cd.Color;
                    backColorButton.Image = Utils.FillColorBox(backColorButton.Image, cd.Color);
                }
            }
            else
            {
                Color c = _selectedControl.BackColor;
                if (c.ToArgb() != Color.Transparent.ToArgb())
                {
                    cd.Color = _selectedControl.BackColor;
                }
                if (cd.ShowDialog() == DialogResult.OK && cd.Color != Color.Transparent)
                {
                    _selectedControl.BackColor = cd.Color;
                    backColorButton.Image = Utils.FillColorBox(backColorButton.Image, cd.Color);
                }
            }
        }

        private void PXToolStrip_MultilineChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.TextBox tb = null;
            // A text box found this way takes precedence over PXTextBox; any other control type
            // leaves the setting untouched.
            if (_selectedControl is PXStaticTextPanel)
            {
                tb = (PXStaticTextPanel)_selectedControl;
            }
            else
            {
                tb = _selectedControl as System.Windows.Forms.TextBox;
            }
            PXTextBox pxtb = _selectedControl as PXTextBox;
            CheckBox checkbox = sender as CheckBox;
            if (checkbox != null)
                if (tb != null )
                {
                    tb.Multiline = checkbox.Checked;
                }
                else if( pxtb != null)
                {
                    pxtb.Multiline  = checkbox.Checked;
                }
        }
        private void PXToolStrip_AlignmentChanged(object sender, EventArgs e)
        {
            // Dispatch order is TextBox, PXTextBox, PXCheckBox, then PXRadioButton. The
            // SelectedItem casts match the item types loaded for each type in LoadToolStrip.
            System.Windows.Forms.TextBox tb = null;
            if (_selectedControl is PXStaticTextPanel)
            {
                tb = (PXStaticTextPanel)_selectedControl;
            }
            else
            {
                tb = _selectedControl as System.Windows.Forms.TextBox;
            }
            PXTextBox pxtb = _selectedControl as PXTextBox;
            PXCheckBox pxcb = _selectedControl as PXCheckBox;
            PXRadioButton pxrb = _selectedControl as PXRadioButton;

            ToolStripComboBox cb = sender as ToolStripComboBox;
            if (cb != null)
                if (tb != null )
                {
                    tb.TextAlign = (System.Windows.Forms.HorizontalAlignment)cb.SelectedItem;
                }
                else if (pxtb != null)
                {
                    pxtb.TextAlign = (System.Windows.Forms.HorizontalAlignment)cb.SelectedItem;
                }
                else if (pxcb != null)
                {
                    pxcb.TextAlign = (System.Drawing.ContentAlignment)cb.SelectedItem;
                }
                else if (pxrb != null)
                {
                    pxrb.TextAlign = (System.Drawing.ContentAlignment)cb.SelectedItem;
                }
        }
        private void PXToolStrip_OrientationChanged(object sender, EventArgs e)
        {
            // Only a PXQuestionPanel reacts; for any other control the choice is ignored.
            PXQuestionPanel pxqp = _selectedControl as PXQuestionPanel;
            ToolStripComboBox tscb = sender as ToolStripComboBox;
           

            if (pxqp != null && tscb != null)
            {
                pxqp.Orientation = (Orientation)tscb.SelectedItem;
            }

        }
        private void PXToolStrip_ActionCodeChanged(object sender, EventArgs e)
        {
            PXBaseControl pxbc = _selectedControl as PXBaseControl;
            ToolStripComboBox tscb = sender as ToolStripComboBox;

            if (pxbc != null && tscb != null)
            {
                // SelectedItem is the Description string that LoadToolStrip put in the list, and
                // that string is stored as ActionCode.
                pxbc.ActionCode = (string)tscb.SelectedItem;
                // make sure the combobox contains a valid value on loss of focus
                // to do this we must manually set the text box after focus is first lost
                MethodInvoker methodInvokerTextDelegate = new MethodInvoker(() =>
                {
                    tscb.Text = pxbc.ActionCode;
                });
                // BeginInvoke posts the Text reset to run after the current selection event
                // finishes, so the combo box ends up showing the stored ActionCode.
                this.BeginInvoke(methodInvokerTextDelegate);
            }
        }
        // create the fontdialog form and set the fonts on selected items
        public void PXToolStrip_FontButtonClicked(object sender, EventArgs args)
        {
            FontDialog fd = new FontDialog();

            // PXBaseControl targets get their font through that type. Any other control is edited
            // directly, and in both cases the dialog starts from the current font.
            PXBaseControl pxbc = _selectedControl as PXBaseControl;
            try
            {
                if (pxbc != null)
                {
                    fd.Font = pxbc.Font;
                    if (fd.ShowDialog() == DialogResult.OK)
                    {
                        pxbc.Font = fd.Font;
                    }
                }
                else
                {
                    fd.Font = _selectedControl.Font;
                    if (fd.ShowDialog() == DialogResult.OK)
                    {
                        _selectedControl.Font = fd.Font;
                    }
                }
            }
            catch (ArgumentException failedFont)
            {
                // An ArgumentException from the font dialog is shown to the user, with the
                // exception's Source as the caption, instead of propagating.
                MessageBox.Show(failedFont.Message, failedFont.Source);
            }
        }
        #region Private method(s)
        /// <summary>
        /// Suspends and resumes layout with nothing in between. Passing false to ResumeLayout does
        /// not force a pending layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
