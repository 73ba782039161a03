/*
 * Prints a control by rasterizing it and its visible children into one bitmap, cutting that bitmap
 * into page-sized bitmaps, and handing them one at a time to a PrintDocument. Print and
 * PrintPreview both start with PrepareDocument, which clears the old pages and finds page-break
 * labels. The gaps between those labels become rectangles, AddRectangle splits them to the
 * printer's page height, and each rectangle is copied out. The PrintPage handler then walks _pages
 * using the shared _currentPage counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;

namespace FormBuilder
{
    public class PXPrint
    {
        PrintDocument _printDocument;
        PrintPreviewDialog _previewDialog;
        PrintDialog _printDialog;
        /// <summary>
        /// Page bitmaps owned by this object, which live until the next GetPages disposes them.
        /// </summary>
        List<Bitmap> _pages;
        /// <summary>
        /// Index of the next page to print, shared across the PrintPage calls of one run.
        /// </summary>
        int _currentPage;

        Control _printedControl;

        #region External

        
        public Control PrintedControl
        {
            get { return _printedControl; }
            set { _printedControl = value; }
        }
        #endregion
        public PXPrint(Control printedControl)
        {
            _printedControl = printedControl;
            InitPXPrint();
        }
        public PXPrint()
        {
            // An empty Control has no children, so printing with it makes GetPages return false.
            _printedControl = new Control();
            InitPXPrint();
        }


        #region InitPXPrint
        void InitPXPrint()
        {
            _printDocument = new PrintDocument();
            _printDocument.PrintPage += new PrintPageEventHandler(_printDocument_PrintPage);
            _pages = new List<Bitmap>();
            _currentPage = 0;
        }


        #endregion

        #region PrintRegion

        void _printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics graphic = e.Graphics;
            // Each call prints one page at the top-left corner and advances the counter. More
            // pages are requested while any remain, and the counter returns to 0 only after the
            // last page, so the next run starts at the first.
            graphic.DrawImage(_pages[_currentPage++], 0, 0);
            if (_pages.Count > _currentPage)
            {
                e.HasMorePages = true;
                return;
            }
            else
                e.HasMorePages = false;
            _currentPage = 0;
        }    
        
        bool PrepareDocument()
        {
            return GetPages();
            
        }



        bool GetPages()
        {
            List<Rectangle> pageLimits = new List<Rectangle>();



            Bitmap bmp = null;
            // The pages of the last preview or print, which its dialog may have printed again, or of a cancelled print.
            foreach (Bitmap page in _pages)
                page.Dispose();
            _pages.Clear();

            // The if governs the whole try. When there is no printed control or it has no
            // children, no message is shown and the method falls through to return false.
            if (_printedControl != null && _printedControl.Controls.Count > 0)                
            try
            {
               

                this.GetPageRectangles(pageLimits);

                // The bitmap is created from the control's Graphics, so it takes that device's
                // resolution.
                using (Graphics g = _printedControl.CreateGraphics())
                    bmp = new Bitmap(_printedControl.Width, _printedControl.Height, g);
                DrawToBitmap(_printedControl, bmp, new Rectangle(0, 0, _printedControl.Width, _printedControl.Height));


                // Each page is a straight pixel copy of its source rectangle into a new bitmap of
                // the same size.
                foreach (Rectangle r in pageLimits)
                {                   
                    Bitmap page = new Bitmap(r.Width, r.Height);
                    using (Graphics gr = Graphics.FromImage(page))
                    {
                        gr.DrawImage(bmp, new Rectangle(0, 0, r.Width, r.Height), r, GraphicsUnit.Pixel);
                    }
                    _pages.Add(page);
                }
                return true;

            }

            catch (Exception)
            {
                // Any failure, including a new PXPageBreak that has no Label, shows the print
                // error and cancels.
                MessageBox.Show(Resources.message_error_print, Resources.MessageBox_Error);
                return false;
            }
            finally
            {
                // The full-control bitmap is disposed on every path, and only the page bitmaps are
                // kept.
                if (bmp != null)
                    bmp.Dispose();
            }            

            return false;
        }
        // Mono's Control.DrawToBitmap paints the control alone: its visible children follow, the lowest first.
        void DrawToBitmap(Control control, Bitmap bmp, Rectangle bounds)
        {
            control.DrawToBitmap(bmp, bounds);
            for (int i = control.Controls.Count - 1; i >= 0; i--)
            {
                Control child = control.Controls[i];
                if (child.Visible)
                    DrawToBitmap(child, bmp, new Rectangle(bounds.X + child.Left, bounds.Y + child.Top, child.Width, child.Height));
            }
        }

        void GetPageRectangles(List<Rectangle> pageLimits)
        {
            PXPageBreak pageBreak = new PXPageBreak();
            // Break text comes from the first Label of a new PXPageBreak, so only labels showing
            // exactly that text count as breaks.
            string pageBreakText = pageBreak.Controls.OfType<Label>().First().Text;

            if (_printedControl != null && _printedControl.Controls.Count > 0)
            {
                Rectangle currentRectangle;
                

                int currentControlTop = 0, currentControlLeft = 0;
                int pageWidth = _printedControl.Width;

                    

                List<Control> pageBreakControls = new List<Control>();

                this.GetPageBreakControls(this._printedControl, pageBreakControls, pageBreakText);

                // Each break closes a segment at the top of the label's parent, and the next
                // segment starts below that parent, so the break control itself is never printed.
                // For a parent at Y 1000 that is 40 high, in a control 3000 high, the segments run
                // 0 to 1000 and 1040 to 3000. Breaks come in control-tree order, and a segment of
                // zero or negative height is dropped.
                foreach (Label ctr in pageBreakControls.OfType<Label>())
                {                   

                    currentRectangle = new Rectangle();

                    currentRectangle.X = currentControlLeft;
                    currentRectangle.Y = currentControlTop;
                    currentRectangle.Width = pageWidth;
                    currentRectangle.Height = ctr.Parent.Location.Y - currentControlTop;
                    if (currentRectangle.Height > 0)
                        this.AddRectangle(pageLimits, currentRectangle);

                    currentControlTop = ctr.Parent.Location.Y + ctr.Parent.Height;
                                      
                    
                }                

                

                // This is the tail below the last break, or the whole control when there are no
                // breaks.
                if (currentControlTop < _printedControl.Height)
                {
                    currentRectangle = new Rectangle();
                    currentRectangle.X = currentControlLeft;
                    currentRectangle.Y = currentControlTop;
                    currentRectangle.Width = pageWidth;
                    currentRectangle.Height = _printedControl.Height - currentControlTop;
                    if(currentRectangle.Height > 0)
                        this.AddRectangle(pageLimits, currentRectangle);
                }                
                
            }
        }

        void GetPageBreakControls(Control control, List<Control> controls, string pageBreakString)
        {            
            // Only controls whose exact type is Label count, not subclasses.
            if (control.GetType() == typeof(Label) && control.Text == pageBreakString)
                controls.Add(control);

            if (control.Controls.Count > 0)
            {
                foreach (Control ctr in control.Controls)
                {
                    GetPageBreakControls(ctr, controls, pageBreakString);
                }
            }
        }

        void AddRectangle(List<Rectangle> pageLimits, Rectangle currentRectangle)
        {
            int pageHeight = 0;
            // Page height comes from the printer settings at the moment pages are built, which in
            // Print is before the print dialog appears. The printable area value is compared
            // directly with pixel heights.
            PageSettings pageSettings = this._printDocument.PrinterSettings.DefaultPageSettings;
            RectangleF rectangle = pageSettings.PrintableArea;
            // Mono reports an empty printable area for some printers: take the whole paper then.
            if (rectangle.IsEmpty)
                rectangle = new RectangleF(0, 0, pageSettings.PaperSize.Width, pageSettings.PaperSize.Height);
            if (pageSettings.Landscape)
            {
                // In landscape, the printable area's width serves as the page height.
                pageHeight = (int) rectangle.Width;
            }
            else
                pageHeight = (int)rectangle.Height;

            // A taller segment is cut into one page of pageHeight plus a remainder that starts 36
            // units above that page's end, so consecutive pages overlap by 36. Each part is kept
            // or split further only if it touches some control. A segment at 0 with height 2500
            // and page height 1100 gives 0 to 1100, then 1064 to 2164, then 2128 to 2500.
            if (currentRectangle.Height > pageHeight)
            {
                Rectangle newRect = new Rectangle(currentRectangle.X, currentRectangle.Y, currentRectangle.Width, pageHeight);

                if (this.RectangleIntersectsControls(newRect, _printedControl, false))
                    pageLimits.Add(newRect);

                Rectangle recUnion = new Rectangle(newRect.X, currentRectangle.Y + newRect.Height - 36, currentRectangle.Width, currentRectangle.Height - newRect.Height + 36);
                if (this.RectangleIntersectsControls(recUnion, _printedControl, false))
                    AddRectangle(pageLimits, recUnion);                
            }
            else
                pageLimits.Add(currentRectangle);
        }

        /// <summary>
        /// Reports whether r fully contains any descendant's Bounds, taking each one as given
        /// relative to its own parent. Passing includeParent as false skips the top control itself.
        /// </summary>
        bool RectangleContainsControls(Rectangle r, Control printedControl, bool includeParent)
        {
            bool contains = false;
            if (includeParent == true && r.Contains(printedControl.Bounds))
                return true;

            foreach (Control child in printedControl.Controls)
            {
                contains = RectangleContainsControls(r, child, true);
                if (contains)
                    return contains;
                
            }
            return contains;
        }

        /// <summary>
        /// Same walk, but an overlap is enough. The top call passes false, since the printed
        /// control itself would match every rectangle.
        /// </summary>
        bool RectangleIntersectsControls(Rectangle r, Control printedControl, bool includeParent)
        {
            bool contains = false;
            if (includeParent == true && r.IntersectsWith(printedControl.Bounds))
                return true;

            foreach (Control child in printedControl.Controls)
            {
                contains = RectangleIntersectsControls(r, child, true);
                if (contains)
                    return contains;

            }
            return contains;
        }









        #endregion
        #region ExternalPrint

        #region PrintForm_Handler
        public bool PrintPreview()
        {
            if (PrepareDocument())
            {
                // Mono's preview prints through a status-dialog controller it finds on the document (the
                // last preview's or print's) instead of its own: leave it a plain one.
                _printDocument.PrintController = new StandardPrintController();
                _previewDialog = new PrintPreviewDialog();
                _previewDialog.Document = _printDocument;
                _previewDialog.ShowDialog();
                return true;
            }
            else return false;

        }

        #endregion

        #region PrintForm
        public bool Print()
        {            
             // Pages are built before the printer dialog opens, so cancelling it leaves them in
             // _pages until the next build.
             if (PrepareDocument())
            {
                if (PrinterSetup())
                {
                    _printDocument.PrintController = new PrintControllerWithStatusDialog(new StandardPrintController());
                    _printDocument.Print();
                    return true;
                }
                else
                    return false;                
            }
             else
                 return false;
        }

        #endregion

        #region PrinterSetup
        public bool PrinterSetup()
        {            
            _printDialog = new PrintDialog();
            // Binding the document lets the dialog write the chosen printer into its
            // PrinterSettings, and only OK counts as success.
            _printDialog.Document = _printDocument;
            DialogResult dlgResult = _printDialog.ShowDialog();
            if (dlgResult == DialogResult.OK)
            {
                return true;
            }
            else
                return false;
        }

        #endregion

        #region PrintToPDF
        public bool PrintToPDF(string xml)
        {
            // Returns true whenever CreatePDF returns without throwing; the printed control and
            // the pages play no part.
            XmlToPDF pdfConverter = new XmlToPDF();
            pdfConverter.CreatePDF(xml);
            return true;
        }
        #endregion

        #endregion
    }
}
