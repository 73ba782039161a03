/*
 * Panel that hosts a single PXDateControl filling it and takes over that control's mouse events,
 * so pressing and moving on the date picker drags the panel instead. Each intercepted event has
 * its point mapped from the sender's client area to the panel's. It is then handed to the
 * deletable panel's handlers, which start and stop the auto-scroll timer. The date control is
 * created in PreInitializeComponents and added in PostInitializeComponents. InitDateControl, which
 * dereferences it, runs from InitializeComponent and again on every ControlAdded.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FormBuilder
{
	[Serializable()]
	public class PXDateDisplayPanel : PXBaseDeletablePanel
	{
		/// <summary>
		/// The one date control shown by this panel; InitDateControl and the implicit conversion
		/// both rely on it being set.
		/// </summary>
		private PXDateControl _dateControl;
		
		public PXDateDisplayPanel()
		{		
			InitializeComponent();
		}
		
		protected override void PreInitializeComponents()
		{
			this.SuspendLayout();
			
			base.PreInitializeComponents();

			// Add in the date control
			_dateControl = new PXDateControl();
			
			this.ResumeLayout(false);
		}
		
		protected override void PostInitializeComponents()
		{
			this.SuspendLayout();

			base.PostInitializeComponents();

			this.Controls.Add(_dateControl);
			
			this.ResumeLayout(true);
		}

		/// <summary>
		/// The 6-pixel padding leaves an inner area of 120 by 24 at the minimum size, matching the
		/// date control's default height of 24.
		/// </summary>
		private void InitializeComponent()
		{			
			this.SuspendLayout();
			
			this.Padding = new Padding(6);
			this.Size = new System.Drawing.Size(132, 36);
			this.MinimumSize = new Size(132, 36);

			this.ControlAdded +=new ControlEventHandler(PXDateDisplayPanel_ControlAdded);

			InitDateControl();

			this.ResumeLayout(true);
		}

		#region Events

		/// <summary>
		/// Runs for every added control, not only date controls, so InitDateControl reapplies
		/// docking and the event wiring each time.
		/// </summary>
		private void PXDateDisplayPanel_ControlAdded(object sender, ControlEventArgs e)
		{
			// Replace the previous date control if there is one
			PXDateControl c = e.Control as PXDateControl;
			if (c != null)
			{
				if (_dateControl != null && this.Controls.Contains(_dateControl))
					this.Controls.Remove(_dateControl);

				_dateControl = c;
			}

			// Make sure in correct place
			InitDateControl();
		}

		/// <summary>
		/// The date control's own move, down and up handlers are removed from both it and its
		/// ChildControl and replaced with this panel's, so those events are handled as panel drags
		/// rather than by the date control.
		/// </summary>
		private void InitDateControl()
		{
			_dateControl.Location = new Point(0, 0);
			_dateControl.Dock = DockStyle.Fill;
			_dateControl.MouseMove -= _dateControl.PXMouseMove;
			_dateControl.MouseMove += new MouseEventHandler(PXDateDisplayPanel_MouseMove);
			_dateControl.MouseDown -= _dateControl.PXMouseDown;
			_dateControl.MouseDown += new MouseEventHandler(PXDateDisplayPanel_MouseDown);
			_dateControl.MouseUp -= _dateControl.PXMouseUp;
			_dateControl.MouseUp += new MouseEventHandler(PXDateDisplayPanel_MouseUp);
			_dateControl.ChildControl.MouseMove -= _dateControl.PXMouseMove;
			_dateControl.ChildControl.MouseMove += new MouseEventHandler(PXDateDisplayPanel_MouseMove);
			_dateControl.ChildControl.MouseDown -= _dateControl.PXMouseDown;
			_dateControl.ChildControl.MouseDown += new MouseEventHandler(PXDateDisplayPanel_MouseDown);
			_dateControl.ChildControl.MouseUp -= _dateControl.PXMouseUp;
			_dateControl.ChildControl.MouseUp += new MouseEventHandler(PXDateDisplayPanel_MouseUp);
			_dateControl.MouseEnter += new EventHandler(PXDateDisplayPanel_MouseEnter);
			_dateControl.MouseLeave += new EventHandler(PXDateDisplayPanel_MouseLeave);
		}

		private void PXDateDisplayPanel_MouseLeave(object sender, EventArgs e)
		{
		}

		private void PXDateDisplayPanel_MouseEnter(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Example: if the sender's client origin sits at (8,8) in the panel, a move at (10,5) is
		/// passed on as (18,13); base resolves to PXBaseDeletablePanel, whose PXMouseMove starts
		/// the drag timer.
		/// </summary>
		private void PXDateDisplayPanel_MouseMove(object sender, MouseEventArgs e)
		{
			Point mouseLocation = ((Control)sender).PointToScreen(e.Location);
			mouseLocation = this.PointToClient(mouseLocation);

			MouseEventArgs newMouseEventArgs = new MouseEventArgs(e.Button, e.Clicks, mouseLocation.X, mouseLocation.Y, e.Delta);
			base.PXMouseMove(this, newMouseEventArgs);
		}

		private void PXDateDisplayPanel_MouseDown(object sender, MouseEventArgs e)
		{
			Point mouseLocation = ((Control)sender).PointToScreen(e.Location);
			mouseLocation = this.PointToClient(mouseLocation);

			MouseEventArgs newMouseEventArgs = new MouseEventArgs(e.Button, e.Clicks, mouseLocation.X, mouseLocation.Y, e.Delta);
			base.PXMouseDown(this, newMouseEventArgs);
		}

		/// <summary>
		/// base resolves to PXBaseDeletablePanel.PXMouseUp, which stops and discards the drag
		/// timer.
		/// </summary>
		private void PXDateDisplayPanel_MouseUp(object sender, MouseEventArgs e)
		{
			Point mouseLocation = ((Control)sender).PointToScreen(e.Location);
			mouseLocation = this.PointToClient(mouseLocation);

			MouseEventArgs newMouseEventArgs = new MouseEventArgs(e.Button, e.Clicks, mouseLocation.X, mouseLocation.Y, e.Delta);
			base.PXMouseUp(this, newMouseEventArgs);
		}
		#endregion

		#region Operator overloading
		public static implicit operator PXDateControl(PXDateDisplayPanel pxDateDisplay)
		{
			return pxDateDisplay._dateControl;
		}
		#endregion
	}
}
