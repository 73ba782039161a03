/*
 * Wraps a PictureBox as the child control of a PXBaseControl, with a small flat button in the
 * bottom-right corner that loads an image file into it. PreInitializeComponents creates the
 * PictureBox, and InitializeComponent in the constructor relies on it already existing to hook its
 * key handler and add it beneath the button. Image and SizeMode read and write the PictureBox
 * directly, and XML reading and writing goes to the base class's _serialize helper. Large loaded
 * pictures are scaled down, and the image they replace is disposed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;


namespace FormBuilder
{
    [Serializable]
    public class PXPictureControl : PXBaseControl
    {        
        Button _setPictureButton;
        /// <summary>
        /// The last loaded picture, which is the same Bitmap the PictureBox shows after a
        /// successful load.
        /// </summary>
        Bitmap _image;

        public bool SetPictureButtonVisible
        {
            get
            {
                return _setPictureButton.Visible;
            }
            set
            {
                _setPictureButton.Visible = value;
            }
        }
        
        public System.Drawing.Image Image
        {
            get
            {
                return ((PictureBox)(this.ChildControl)).Image;
            }
            set
            {
                ((PictureBox)(this.ChildControl)).Image = value;
            }
        }
        /// <summary>
        /// Follows the ShouldSerialize naming pattern, so the image is written out only when one is
        /// set.
        /// </summary>
        public bool ShouldSerializeImage()
        {          
            return ((PictureBox)(this.ChildControl)).Image != null;
        }
        public PictureBoxSizeMode SizeMode
        {
            get
            {
                // Falls back to Zoom, the value PreInitializeComponents sets, while no PictureBox
                // exists yet.
                if (this.ChildControl != null)
                    return ((PictureBox)(this.ChildControl)).SizeMode;
                else return PictureBoxSizeMode.Zoom;
            }
            set
            {
                ((PictureBox)(this.ChildControl)).SizeMode = value;
            }
        }
        public bool ShouldSerializeSizeMode()
        {          
            return true;
        }        
        public PXPictureControl()
        {
          
            InitializeComponent();
           
        }
        protected override void PreInitializeComponents()
        {
            this.SuspendLayout();

           

            // The child must exist before SizeMode is set and before the base step runs, because
            // both go through ChildControl.
            this.ChildControl = new PictureBox();
            this.SizeMode = PictureBoxSizeMode.Zoom;
            this.ChildControl.Dock = DockStyle.Fill;
            base.PreInitializeComponents();
           
            this.ResumeLayout(true);
        }
        protected override void PostInitializeComponents()
        {
            this.SuspendLayout();
            base.PostInitializeComponents();
            this.ResumeLayout(true);
        }
        /// <summary>
        /// Builds a 16 by 16 flat icon button, anchored to stay 3 pixels from the bottom-right
        /// corner on resize. The PictureBox is added after it, so BringToFront keeps the button
        /// above the fill-docked picture.
        /// </summary>
        void InitializeComponent()
        {
            this.SuspendLayout();
           





            _setPictureButton = new Button();
            _setPictureButton.Image = FormBuilder.Resources.loadPicture.ToBitmap();
            _setPictureButton.Size = new System.Drawing.Size(16, 16);            
            _setPictureButton.FlatStyle = FlatStyle.Flat;
            _setPictureButton.FlatAppearance.BorderSize = 0;

            this.Controls.Add(_setPictureButton);
            _setPictureButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _setPictureButton.Location = new Point(this.Width - _setPictureButton.Width - 3,
                                                   this.Height - _setPictureButton.Height - 3);
            _setPictureButton.Click += new EventHandler(_setPictureButton_Click);




            ChildControl.KeyDown += new KeyEventHandler(PXKeyDown);
            this.Controls.Add(this.ChildControl);
            _setPictureButton.BringToFront();
            this.ResumeLayout(true);

        
        }
        void _setPictureButton_Click(object sender, EventArgs e)
        {
            // The current directory is restored at the end because the file dialog can change it.
            string initialDirectory = System.IO.Directory.GetCurrentDirectory();

            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.ShowDialog(this);
            // The dialog's result is not checked, and an empty FileName is what marks a cancelled
            // choice.
            if (fileDialog.FileName.Length > 0)
            {
                Bitmap bmp;
                try
                {
                    bmp = new Bitmap(fileDialog.FileName);
                }
                catch (ArgumentException ex)
                {
                    // The Bitmap constructor throws ArgumentException for a file that is not a
                    // readable image.
                    MessageBox.Show(ex.Message, Resources.MessageBox_Error);
                    bmp = null;
                }
                if (bmp != null)
                {
                    int imageSize = bmp.Size.Width * bmp.Size.Height;
                    if (imageSize < 166666)
                        this._image = bmp;
                    else
                    {
                        // Dividing each side by the square root of area times 3 over 500000 brings
                        // the area to about 166,666 pixels. For example, a 1000 by 1000 picture
                        // gives a ratio of about 2.449 and becomes 408 by 408, or 166,464 pixels.
                        double FirstStepRatio = Math.Sqrt(3 * imageSize / 500000d);
                        this._image = new Bitmap(bmp, (int)(bmp.Size.Width / FirstStepRatio), (int)(bmp.Size.Height / FirstStepRatio));
                        bmp.Dispose();
                    }

                    // The old image is disposed only after the new one is assigned, so the
                    // PictureBox never holds a disposed image.
                    Image oldImage = ((PictureBox)(this.ChildControl)).Image;
                    ((PictureBox)(this.ChildControl)).Image = _image;
                    if (oldImage != null)
                        oldImage.Dispose();
                }
            }
            System.IO.Directory.SetCurrentDirectory(initialDirectory);
        }
        /// <summary>
        /// Creates a text button instead of the icon one, and only when no button exists yet.
        /// </summary>
        private void InitButton()
        {

            if (_setPictureButton == null)
            {
                _setPictureButton = new Button();
                _setPictureButton.Text = "Load Image";
                _setPictureButton.Size = new System.Drawing.Size(72, 24);
                this.Controls.Add(_setPictureButton);
                _setPictureButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                _setPictureButton.Location = new Point(this.Width - 30, this.Height - 30);
                _setPictureButton.Click += new EventHandler(_setPictureButton_Click);
                _setPictureButton.BringToFront();
            }
           

           


        }




        #region XML
        public override void WriteXml(XmlWriter writer)
        {
            this._serialize.WriteXml(writer, this);

        }
        public override void ReadXml(XmlReader reader)
        {
            this._serialize.ReadXml(reader, this);
        }
        #endregion
        protected override void OnPaint(PaintEventArgs e)
        {                                  
            base.OnPaint(e);
            
            // Without focus, a gray rounded frame is drawn 1 pixel inside the edges, using a
            // Graphics taken from the window handle rather than e.Graphics.
            if (this.Focused == false)
            {                
                Rectangle R = new Rectangle(1, 1, this.Width - 2, this.Height - 2);
                using (Graphics g = Graphics.FromHwnd(this.Handle))
                using (Pen p = new Pen(System.Drawing.Color.Gray))
                using (System.Drawing.Drawing2D.GraphicsPath path = RoundedFrame.Create(R))
                {
                    p.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    g.DrawPath(p, path);
                }
            }
         
        }
        public override void PXKeyDown(object sender, KeyEventArgs e)
        {
            // Delete stops here and never reaches the base key handling.
            if (e.KeyCode == Keys.Delete)
                return;
            base.PXKeyDown(sender, e);
        }
        public static implicit operator PictureBox(PXPictureControl pxPictureControl)
        {
            // Gives null when ChildControl is not a PictureBox.
            return pxPictureControl.ChildControl as PictureBox;
        }

       


    }
}
