/*
 * Wraps a PXDateTimePicker held in ChildControl so it works as a form-builder control. The date
 * properties read and write the picker, creating it on first write, and return fixed defaults
 * while it is absent. PreInitializeComponents creates the picker before InitializeComponent hooks
 * its KeyDown. The Delete key, right-clicks and copying are kept from the base handling.
 */
using System.Windows.Forms;
using System.Drawing;
using System;

namespace FormBuilder
{
	[Serializable()]
	public class PXDateControl : PXBaseControl
	{
		#region Properties
		public string Text
		{
			get { return (ChildControl != null) ? ((PXDateTimePicker)ChildControl).Text : ""; }
			set { if (ChildControl == null) ChildControl = new PXDateTimePicker(); ((PXDateTimePicker)ChildControl).Text = value; }
		}

        public DateTimePickerFormat Format
        {
            get { return (ChildControl != null) ? ((PXDateTimePicker)ChildControl).Format : DateTimePickerFormat.Custom; }
            set { if (ChildControl == null) ChildControl = new PXDateTimePicker(); ((PXDateTimePicker)ChildControl).Format = value; }
        }

        /// <summary>
        /// Follows the component model's ShouldSerialize naming convention: Format is always
        /// persisted, while CustomFormat below never is.
        /// </summary>
        public bool ShouldSerializeFormat()
        {
            return true;
        }

        public string CustomFormat
        {
            get { return (ChildControl != null) ? ((PXDateTimePicker)ChildControl).CustomFormat : Resources.date_custom_format; }
            set { if (ChildControl == null) ChildControl = new PXDateTimePicker(); ((PXDateTimePicker)ChildControl).CustomFormat = value; }
        }

		public bool ShouldSerializeCustomFormat()
		{
			return false;
		}

        /// <summary>
        /// The control itself stays transparent and the requested color goes to the picker, so
        /// ChildControl must already be set.
        /// </summary>
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = Color.Transparent; ChildControl.BackColor = value; }
        }

		#endregion

		#region Interface

        public PXDateControl()
			: base()
        {
			InitializeComponent();
        }

		/// <summary>
		/// The picker must exist before Format and CustomFormat are assigned, because their setters
		/// write straight into ChildControl.
		/// </summary>
		protected override void PreInitializeComponents()
		{
			ChildControl = new PXDateTimePicker();
            Format = DateTimePickerFormat.Custom;
            CustomFormat = Resources.date_custom_format;

			base.PreInitializeComponents();
		}

        /// <summary>
        /// Delete is swallowed here, so that key pressed in the picker never reaches the base key
        /// handling.
        /// </summary>
        public override void PXKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                return;

            base.PXKeyDown(sender, e);
        }

		protected override void PostInitializeComponents()
		{
			base.PostInitializeComponents();
		}

		private void InitializeComponent()
		{
            ChildControl.KeyDown += new KeyEventHandler(PXKeyDown);
			this.Size = new System.Drawing.Size(96, 24);
			this.Padding = new Padding(2);
		}

		protected override void PXRightMouseButtonUp(object sender, MouseEventArgs e)
		{
			// Do nothing, as the date time picker has a
			// context menu of its own to allow changing
			// format
		}

		protected override void PXCopyControl()
		{
			// Do nothing, as we don't support copying
			// dates for this version.
		}

		#endregion

		#region Operator overloading
		/// <summary>
		/// Because of the as cast, the result is null when ChildControl is not a DateTimePicker.
		/// </summary>
		public static implicit operator DateTimePicker(PXDateControl pxDateControl)
		{
			return pxDateControl.ChildControl as DateTimePicker;
		}
		#endregion
	}
}
