using System;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using PxUtils;

namespace FormBuilder
{
	[Serializable]
	public class PXSignatureControl : PXBaseDeletablePanel, ISigPadControl
	{
		#region controls
		private PXPictureControl _pictureControl; //winforms controls
		private PXTextBox _userDefinedText;
		#endregion

		#region properties
		public Line Line { get; set; }
		public override Color BackColor
		{
			get { return base.BackColor; }
			set {
				base.BackColor = value;
				if (_pictureControl != null)
				{
					_pictureControl.BackColor = value;
				}
				// Only change the textBox's backColor if text is visible
				if (_userDefinedText != null && value != Color.Transparent)
				{
					_userDefinedText.BackColor = value;
				}
			}
		}

		public override Color ForeColor
		{
			get { return base.ForeColor; }
			set
			{
				base.ForeColor = value;
				if (_pictureControl != null)
				{
					_pictureControl.ForeColor = value;
				}
				if (_userDefinedText != null)
				{
					_userDefinedText.ForeColor = value;
				}
			}
		}
		public override Font Font
		{
			get { return base.Font; }
			set {
				base.Font = value;
				if (_userDefinedText != null)
				{
					_userDefinedText.Font = value;
				}
			}
		}

		public PXAnswerPanelType AnswerType
		{
			get { return PXAnswerPanelType.PXSignaturePad;}
			set { }
		}
		#endregion

		#region variables
		// Signature of the user expressed as a string via base64 encoding.
		private string _sigBase64 = "";

		// Whether or not this signature control is required for submission.
		private bool _isSignatureRequired = true;
		#endregion

		#region methods
		public PXSignatureControl()
			: base()
		{
			InitializeComponent();
		}
		protected override void PreInitializeComponents()
		{
			this.SuspendLayout();

			base.PreInitializeComponents();
			_pictureControl = new PXPictureControl();
			_userDefinedText = new PXTextBox();
			Line = new Line();

			this.ResumeLayout(false);
		}
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.ControlAdded += new ControlEventHandler(PXSignatureControl_ControlAdded);

			Padding = new Padding(6);
			//
			// _pictureControl
			// 
			this._pictureControl.ActionCode = null;
			this._pictureControl.DataField = null;
			this._pictureControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._pictureControl.ForeColor = System.Drawing.SystemColors.ControlText;
			this._pictureControl.Image = Resources.sample_signature;
			this._pictureControl.Location = new System.Drawing.Point(3, 3);
			this._pictureControl.MinimumSize = new System.Drawing.Size(36, 24);
			this._pictureControl.Name = "_pictureControl";
			this._pictureControl.Margin = new Padding(3);
			this._pictureControl.SetPictureButtonVisible = true;
			this._pictureControl.Size = new System.Drawing.Size(294, 147);
			this._pictureControl.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this._pictureControl.TabIndex = 0;
			this._pictureControl.Text = "";
			this._pictureControl.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right)));
			//
			// _userDefinedText
			// 
			this._userDefinedText.ActionCode = null;
			this._userDefinedText.AutoSize = true;
			this._userDefinedText.BackColor = System.Drawing.SystemColors.Window;
			this._userDefinedText.DataField = null;
			this._userDefinedText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._userDefinedText.ForeColor = System.Drawing.SystemColors.WindowText;
			this._userDefinedText.Location = new System.Drawing.Point(3, 152);
			this._userDefinedText.MinimumSize = new System.Drawing.Size(36, 24);
			this._userDefinedText.Multiline = false;
			this._userDefinedText.Name = "_userDefinedText";
			this._userDefinedText.Margin = new Padding(3);
			this._userDefinedText.Size = new System.Drawing.Size(294, 24);
			this._userDefinedText.TabIndex = 0;
			this._userDefinedText.TabStop = true;
			this._userDefinedText.Text = Resources.signature_default_text;
			this._userDefinedText.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this._userDefinedText.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right)));

			// Setup event mappings
			InitPictureControl();
			InitUserDefinedText();

			Size = new Size(300, 180);
			deleteButton.Location = new System.Drawing.Point(this.Width - deleteButton.Width, 0);

			this.ResumeLayout(false);
			this.PerformLayout();
		}
		protected override void PostInitializeComponents()
		{
			this.SuspendLayout();
			

			base.PostInitializeComponents();
			//control layout code
			this.Controls.Add(_pictureControl); //let base class handle the zorder
			this.Controls.Add(_userDefinedText);
			DrawLine();
			Dirty = true;

			this.ResumeLayout();
		}

		// Setup control actions when a new control is added.
		private void PXSignatureControl_ControlAdded(object sender, ControlEventArgs e)
		{
			if (e.Control as PXPictureControl != null)
			{
				if (_pictureControl != null && this.Controls.Contains(_pictureControl))
				{
					this.Controls.Remove(_pictureControl);
				}
				_pictureControl = e.Control as PXPictureControl;
				InitPictureControl();
			}

			if (e.Control as PXTextBox != null)
			{
				if (_userDefinedText != null && this.Controls.Contains(_userDefinedText))
				{
					this.Controls.Remove(_userDefinedText);
				}
				_userDefinedText = e.Control as PXTextBox;
				InitUserDefinedText();
			}
		}

		// Setup mouse event mappings for the PXPictureControl control.
		private void InitPictureControl()
		{
			// Hide the Select Image button since this is not a typical PXPictureControl.
			_pictureControl.SetPictureButtonVisible = false;
			// Intentionally have MouseMove call out to the custom defined function below.
			_pictureControl.MouseMove -= _pictureControl.PXMouseMove;
			_pictureControl.MouseMove += PXSignatureControl_MouseMove;
			// Intentionally have MouseDown call out to the custom defined function below.
			_pictureControl.MouseDown -= _pictureControl.PXMouseDown;
			_pictureControl.MouseDown += PXSignatureControl_MouseDown;
			// Intentionally have MouseUp call out to the custom defined function below.
			_pictureControl.MouseUp -= _pictureControl.PXMouseUp;
			_pictureControl.MouseUp += PXSignatureControl_MouseUp;

			// Intentionally have MouseMove call out to the custom defined function below.
			_pictureControl.ChildControl.MouseMove -= _pictureControl.PXMouseMove;
			_pictureControl.ChildControl.MouseMove += PXSignatureControl_MouseMove;
			// Intentionally have MouseDown call out to the custom defined function below.
			_pictureControl.ChildControl.MouseDown -= _pictureControl.PXMouseDown;
			_pictureControl.ChildControl.MouseDown += PXSignatureControl_MouseDown;
			// Intentionally have MouseUp call out to the custom defined function below.
			_pictureControl.ChildControl.MouseUp -= _pictureControl.PXMouseUp;
			_pictureControl.ChildControl.MouseUp += PXSignatureControl_MouseUp;

			_pictureControl.MouseEnter += PXSignatureControl_MouseEnter;
			_pictureControl.MouseLeave += PXSignatureControl_MouseLeave;
		}

		// Setup mouse event mappings for the PXTextBox control.
		private void InitUserDefinedText()
		{
			// Intentionally have MouseMove call out to the custom defined function below.
			_userDefinedText.MouseMove -= _userDefinedText.PXMouseMove;
			_userDefinedText.MouseMove += PXSignatureControl_MouseMove;
			// Intentionally have MouseDown call out to the custom defined function below.
			_userDefinedText.MouseDown -= _userDefinedText.PXMouseDown;
			_userDefinedText.MouseDown += PXSignatureControl_MouseDown;
			// Intentionally have MouseUp call out to the custom defined function below.
			_userDefinedText.MouseUp -= _userDefinedText.PXMouseUp;
			_userDefinedText.MouseUp += PXSignatureControl_MouseUp;

			// Intentionally have MouseMove call out to the custom defined function below.
			_userDefinedText.ChildControl.MouseMove -= _userDefinedText.PXMouseMove;
			_userDefinedText.ChildControl.MouseMove += PXSignatureControl_MouseMove;
			// Intentionally have MouseDown call out to the custom defined function below.
			_userDefinedText.ChildControl.MouseDown -= _userDefinedText.PXMouseDown;
			_userDefinedText.ChildControl.MouseDown += PXSignatureControl_MouseDown;
			// Intentionally have MouseUp call out to the custom defined function below.
			_userDefinedText.ChildControl.MouseUp -= _userDefinedText.PXMouseUp;
			_userDefinedText.ChildControl.MouseUp += PXSignatureControl_MouseUp;

			_userDefinedText.MouseEnter += PXSignatureControl_MouseEnter;
			_userDefinedText.MouseLeave += PXSignatureControl_MouseLeave;
		}

		private void DrawLine()
		{
			Line.Color = Color.DarkGray;
			Line.Thickness = 2;
			// Draw a line beneath the signature image.
			Line.Origin = new Point(_pictureControl.Location.X, _pictureControl.Location.Y + _pictureControl.Height + 1);
			Line.End = new Point(_pictureControl.Location.X + _pictureControl.Width, _pictureControl.Location.Y + _pictureControl.Height + 1);
			Line.DrawLine(this);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			DrawLine();
		}

		// Mouse enter/leave event callbacks.
		private void PXSignatureControl_MouseLeave(object sender, EventArgs e)
		{
			
		}
		private void PXSignatureControl_MouseEnter(object sender, EventArgs e)
		{

		}

		// Mouse event callbacks.  This sets mouse event mappings to the main parent panel with correct coordinates.
		private void PXSignatureControl_MouseMove(object sender, MouseEventArgs e)
		{
			Point mouseLocation = ((Control)sender).PointToScreen(e.Location);
			mouseLocation = this.PointToClient(mouseLocation);
			MouseEventArgs newMouseEventArgs = new MouseEventArgs(e.Button, e.Clicks, mouseLocation.X, mouseLocation.Y, e.Delta);
			base.PXMouseMove(this, newMouseEventArgs);
		}
		private void PXSignatureControl_MouseDown(object sender, MouseEventArgs e)
		{
			Point mouseLocation = ((Control)sender).PointToScreen(e.Location);
			mouseLocation = this.PointToClient(mouseLocation);
			MouseEventArgs newMouseEventArgs = new MouseEventArgs(e.Button, e.Clicks, mouseLocation.X, mouseLocation.Y, e.Delta);
			base.PXMouseDown(this, newMouseEventArgs);
		}
		private void PXSignatureControl_MouseUp(object sender, MouseEventArgs e)
		{
			Point mouseLocation = ((Control)sender).PointToScreen(e.Location);
			mouseLocation = this.PointToClient(mouseLocation);
			MouseEventArgs newMouseEventArgs = new MouseEventArgs(e.Button, e.Clicks, mouseLocation.X, mouseLocation.Y, e.Delta);
			base.PXMouseUp(this, newMouseEventArgs);
		}
		#endregion
		#region methods

		/// <summary>
		/// Map the current signature to a string via base64 encoding.
		/// </summary>
		public String SigBase64
		{
			get
			{
				if (_sigBase64 == String.Empty)
				{
					Bitmap img = (Bitmap)_pictureControl.Image;
					System.ComponentModel.TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter(img.GetType());
					byte[] imageAsByteArray = (byte[])converter.ConvertTo(img, typeof(byte[]));
					_sigBase64 = Convert.ToBase64String(imageAsByteArray);
				}
				return _sigBase64;
			}
			set
			{
				_sigBase64 = value;
				Dirty = true;
			}
		}

		/// <summary>
		/// Used for serializing the current _sigBase64 string.
		/// </summary>
		public bool ShouldSerializeSigBase64()
		{
			return true;
		}

		// Helper converstion functions.
		private byte[] ImageToBytes(Image image)
		{
			using (MemoryStream mStream = new MemoryStream())
			{
				image.Save(mStream, System.Drawing.Imaging.ImageFormat.Bmp);
				return mStream.ToArray();
			}
		}
		private Image BytesToImage(byte[] bytes)
		{
			using (MemoryStream mStream = new MemoryStream(bytes))
			{
				return Image.FromStream(mStream);
			}
		}

		/// <summary>
		/// Whether or not this signature control is required for submission
		/// </summary>
		public bool IsSignatureRequired
		{
			get
			{
				return _isSignatureRequired;
			}
			set
			{
				_isSignatureRequired = value;
			}
		}

		/// <summary>
		/// Location of the PXPictureControl control (the control that displays the signature)
		/// </summary>
		public Point SignatureLocation
		{
			get
			{
				return _pictureControl.Location;
			}
			set
			{
				_pictureControl.Location = value;
			}
		}

		/// <summary>
		/// Size of the PXPictureControl control (the control that displays the signature)
		/// </summary>
		public Size SignatureSize
		{
			get { return _pictureControl.Size; }
			set { _pictureControl.Size = value; }
		}
		
		/// <summary>
		/// Size mode of the PXPictureControl control (the control that displays the signature)
		/// </summary>
		public int SignatureSizeMode
		{
			get
			{
				return (int)_pictureControl.SizeMode;
			}
			set
			{
				// Forcing Normal so that the signature appears relative to its original size.
				_pictureControl.SizeMode = PictureBoxSizeMode.Normal;
			}
		}
		
		/// <summary>
		/// Dock of the PXPictureControl control (the control that displays the signature)
		/// </summary>
		public int SignatureDock
		{
			get
			{
				return (int)_pictureControl.Dock;
			}
			set
			{
				switch (value)
				{
					case (int)ControlDock.Bottom:
						_pictureControl.Dock = DockStyle.Bottom;
						break;
					case (int)ControlDock.Fill:
						_pictureControl.Dock = DockStyle.Fill;
						break;
					case (int)ControlDock.Left:
						_pictureControl.Dock = DockStyle.Left;
						break;
					case (int)ControlDock.None:
						_pictureControl.Dock = DockStyle.None;
						break;
					case (int)ControlDock.Right:
						_pictureControl.Dock = DockStyle.Right;
						break;
					case (int)ControlDock.Top:
						_pictureControl.Dock = DockStyle.Top;
						break;
					default:
						throw new Exception("Invalid DockStyle value!");
				}
			}
		}

		/// <summary>
		/// The set text of the PXTextBox control that is used for the custom message
		/// </summary>
		public string CustomMessageText
		{
			get { return _userDefinedText.Text; }
			set { _userDefinedText.Text = value; }
		}

		/// <summary>
		/// The set location of the PXTextBox control that is used for the custom message
		/// </summary>
		public Point CustomMessageLocation
		{
			get { return _userDefinedText.Location; }
			set { _userDefinedText.Location = value; }
		}

		/// <summary>
		/// The set size of the PXTextBox control that is used for the custom message
		/// </summary>
		public Size CustomMessageSize
		{
			get { return _userDefinedText.Size; }
			set { _userDefinedText.Size = value; }
		}

		/// <summary>
		/// The set custom message text alignment.
		/// </summary>
		public int CustomMessageTextAlign
		{
			get
			{
				return (int)_userDefinedText.TextAlign;
			}
			set
			{
				switch (value)
				{
					case (int)ControlTextAlign.Center:
						_userDefinedText.TextAlign = HorizontalAlignment.Center;
						break;
					case (int)ControlTextAlign.Left:
						_userDefinedText.TextAlign = HorizontalAlignment.Left;
						break;
					case (int)ControlTextAlign.Right:
						_userDefinedText.TextAlign = HorizontalAlignment.Right;
						break;
					default:
						throw new Exception("Invalid TextAlign value!");
				}
			}
		}

		/// <summary>
		/// The set dock styling of the PXTextBox control that is used for the custom message
		/// </summary>
		public int CustomMessageDock
		{
			get
			{
				return (int)_userDefinedText.Dock;
			}
			set
			{
				switch (value)
				{
					case (int)ControlDock.Bottom:
						_userDefinedText.Dock = DockStyle.Bottom;
						break;
					case (int)ControlDock.Fill:
						_userDefinedText.Dock = DockStyle.Fill;
						break;
					case (int)ControlDock.Left:
						_userDefinedText.Dock = DockStyle.Left;
						break;
					case (int)ControlDock.None:
						_userDefinedText.Dock = DockStyle.None;
						break;
					case (int)ControlDock.Right:
						_userDefinedText.Dock = DockStyle.Right;
						break;
					case (int)ControlDock.Top:
						_userDefinedText.Dock = DockStyle.Top;
						break;
					default:
						throw new Exception("Invalid DockStyle value!");
				}
			}
		}

		Size ISigPadControl.Size
		{
			get
			{
				return Size;
			}
			set
			{
				Size = value;
			}
		}

		Point ISigPadControl.Location
		{
			get
			{
				return Location;
			}
			set
			{
				Location = value;
			}
		}

		#endregion
	}
}
