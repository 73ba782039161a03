using System.Drawing;
using System.Windows.Forms;

namespace FormBuilder
{
	/// <summary>
	/// Display panel that shows a picture: one PXPictureControl filling the panel, replaced by
	/// the one read back from a saved form.
	/// </summary>
	public class PXPicturePanel : PXBaseDeletablePanel
	{
		private PXPictureControl _pictureControl;

		public PXPicturePanel()
		{
			this.SuspendLayout();
			this.Padding = new Padding(6);
			this.Size = new Size(132, 96);
			this.ControlAdded += new ControlEventHandler(PXPicturePanel_ControlAdded);
			InitPictureControl();
			this.ResumeLayout(true);
		}

		/// <summary>
		/// The picture shown, written to the form XML for XmlToPDF.
		/// </summary>
		public Image Image
		{
			get { return _pictureControl.Image; }
			set { _pictureControl.Image = value; }
		}

		public bool ShouldSerializeImage()
		{
			return _pictureControl.Image != null;
		}

		protected override void PreInitializeComponents()
		{
			base.PreInitializeComponents();
			_pictureControl = new PXPictureControl();
		}

		protected override void PostInitializeComponents()
		{
			base.PostInitializeComponents();
			this.Controls.Add(_pictureControl);
		}

		private void PXPicturePanel_ControlAdded(object sender, ControlEventArgs e)
		{
			PXPictureControl c = e.Control as PXPictureControl;
			if (c != null && c != _pictureControl)
			{
				if (this.Controls.Contains(_pictureControl))
					this.Controls.Remove(_pictureControl);
				_pictureControl = c;
			}
			InitPictureControl();
		}

		private void InitPictureControl()
		{
			_pictureControl.Location = new Point(0, 0);
			_pictureControl.Dock = DockStyle.Fill;
		}
	}
}
