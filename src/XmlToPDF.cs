/*
 * Renders a form held as XML into a PDF with PdfSharp, then asks where to save it and opens the
 * saved file. CreatePDF reads the PXRootPanel element, starts the first page and derives a scale,
 * then ControlToPDF walks the tree: each element gets a properties object from
 * PXControlPropertiesFactory, may be moved to a new page, and is sent by name to a drawing method.
 * Panel methods draw a background and call HandleControls, which orders children by Y and feeds
 * each back to ControlToPDF. The page index and pageOffset pass by ref through the whole walk, so
 * a page change made by one control carries over to every control drawn after it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Drawing.Layout;
using System.Drawing.Imaging;

namespace FormBuilder
{
    public class XmlToPDF
    {
        #region Member variables
        XDocument xmlForm;
        /// <summary>
        /// Made once in the constructor; every page drawn by any method is added to this document,
        /// and it is saved at the end of CreatePDF.
        /// </summary>
        PdfDocument pdf;
        /// <summary>
        /// Root panel's back color, set by CreatePDF and reused by NewPDFPage for every page added
        /// later by a page break or by overflow.
        /// </summary>
        XColor pageBackground;
        #endregion

        /// <summary>
        /// Whatever value this holds when CreatePDF starts is used to read the root panel's
        /// properties; CreatePDF then replaces it with the ratio of page width to root width.
        /// </summary>
        public double conversionRatio = 1.0;

        public XmlToPDF()
        {
            PdfGdi.UseSystemFonts();
            pdf = new PdfDocument();
        }

        /// <summary>
        /// Expects XML whose root element is PXRootPanel with a Properties child; malformed XML or
        /// any other root throws, and exceptions raised while drawing are not caught here. Returns
        /// false when the dialog yields no file name or when saving or opening fails, true
        /// otherwise.
        /// </summary>
        public bool CreatePDF(string xml)
        {
            xmlForm = XDocument.Parse(xml);

            XElement xelement = xmlForm.Element("PXRootPanel");

            PXControlProperties formProps = new PXControlProperties();
            XElement x = xelement.Element("Properties");
            XPoint p = new XPoint();
            int pageOffset = 0;
            // The root is read with an empty offset and a zero page offset, using conversionRatio
            // as it stands before it is recomputed below.
            formProps.SetProperties(conversionRatio, x, p, pageOffset);

            pageBackground = formProps.BackColor;

            // create the first page
            NewPDFPage(pdf, pageBackground);

            // Update the conversion ratio so images will be sized properly on the new page.
            // Scale the image up or down depending on how big or small the page actually is.
            conversionRatio = ((double)pdf.Pages[0].Width * 100) / (formProps.Rectangle.Width) / 100.0;
            // The ratio line above reduces to page width over root width, since the *100 and /100
            // cancel: a page 600 wide and a root 800 wide give 0.75. On a new document the first
            // page is index 0.
            int page = pdf.PageCount - 1;

            // Draws the whole tree starting from the root; page and pageOffset come back advanced
            // by any page breaks and overflow pages.
            ControlToPDF(xelement, pdf, ref page, ref pageOffset, p, conversionRatio);

            // Create the save file dialog
            string savePDF = string.Empty;
            // The dialog is shown only after every page is drawn, so a drawing error surfaces
            // before the user is asked for a file.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.InitialDirectory = System.IO.Directory.GetCurrentDirectory();         
            saveFileDialog.Filter = "PDF|*.PDF";
            saveFileDialog.RestoreDirectory = true;
            // The dialog's result is not read; cancelling leaves FileName empty, and the check
            // below relies on that.
            saveFileDialog.ShowDialog();
            savePDF = saveFileDialog.FileName;

            // Handle cancel button press or empty string
            if(string.IsNullOrEmpty(savePDF))
                return false;

            // If Process.Start fails after a successful save, the method still returns false even
            // though the file was written.
            try
            {                
                pdf.Save(savePDF);
                // show the PDF
                System.Diagnostics.Process.Start(savePDF);
            }
            catch (Exception ex)
            {
                // Errors from saving or opening are shown to the user with the exception's message
                // and source, not rethrown.
                MessageBox.Show(ex.Message, ex.Source);
                return false;
            }

            return true;
        }
         
        /// <summary>
        /// Appends a page and paints its whole area with the given color, so everything drawn on
        /// the page later sits on that background. The XGraphics is disposed before returning,
        /// which lets the drawing methods open their own on the same page.
        /// </summary>
        void NewPDFPage(PdfDocument pdf, XColor background)
        {
            PdfPage page = pdf.AddPage();            

            try
            {
                using (XGraphics gfx = XGraphics.FromPdfPage(page))
                {
                    // Save the PdfSharp graphics state
                    XGraphicsState state = gfx.Save();
              
                    // Setup the area to be highlighted
                    XRect backgroundRect = new XRect(0, 0, (double)page.Width, (double)page.Height);
                    XSolidBrush brush = new XSolidBrush(background);
                    gfx.DrawRectangle(brush, backgroundRect);

                    // Restore
                    gfx.Restore(state);
                }
            }
            catch (Exception e)
            {
                // Like every drawing method here, a failure is rethrown as a new exception that
                // keeps the original as its inner exception.
                throw new Exception("Exception in NewPDFPage(XColor background)", e);
            }
        }        

        /// <summary>
        /// Draws a question panel's background and its QuestionText label, then lays out the
        /// panel's children from the label origin. A vertical split moves the children right by
        /// VSplitDistance, and a horizontal split moves them down by HSplitDistance. The element
        /// must have a QuestionText child; without one, reading its name throws and the error is
        /// rethrown wrapped.
        /// </summary>
        void QuestionPanelToPDF(IPXControlProperties props, XElement control, PdfDocument pdf, ref int page, ref int pageOffset, XPoint locOffset, double conversionRatio)
        {
            try
            {
                PXQuestionPanelProperties qPanelProps = props as PXQuestionPanelProperties;

                XElement labelControl = control.Element("QuestionText");
                // This cast works because the factory maps QuestionText to PXTextBoxProperties.
                PXTextBoxProperties labelProps = (PXTextBoxProperties) PXControlPropertiesFactory.GetPXControlProperties(labelControl.Name.LocalName);

                // QuestionText x & y are dependent on the Questionpanel's values.
                XPoint labelLocOffset = new XPoint(qPanelProps.Location.X + qPanelProps.Padding.Left, qPanelProps.Location.Y + qPanelProps.Padding.Top + pageOffset);
                // The label origin is the panel location moved in by its padding, plus pageOffset
                // on Y. For example, a panel at (10, 40) with padding 5 and a pageOffset of 700
                // puts the label at (15, 745).
                labelProps.SetProperties(conversionRatio, labelControl.Element("Properties"), labelLocOffset, pageOffset); 

                
                // Draw Question
                using (XGraphics gfx = XGraphics.FromPdfPage(pdf.Pages[page]))
                {                    
                    // All drawing stays in this using block, which closes before HandleControls
                    // runs, because PdfSharp allows only one open XGraphics per page and each
                    // child opens its own.
                    XGraphicsState gfxState = gfx.Save();

                    XSolidBrush backBrush = new XSolidBrush(qPanelProps.BackColor);
                    XSolidBrush foreBrush = new XSolidBrush(qPanelProps.ForeColor);
                            
                    // The background is filled first so the label text lies on top of it.
                    gfx.DrawRectangle(backBrush, qPanelProps.Rectangle); 

                    // A null or empty label draws only the panel background.
                    if(!string.IsNullOrEmpty(labelProps.Text))
                    {
                        XTextFormatter tf = new XTextFormatter(gfx);
                        // The width is measured in the panel's font, which is the font both draw
                        // calls below use.
                        XSize size = gfx.MeasureString(labelProps.Text, qPanelProps.Font);

                        // The Center alignment affects only the wrapping path: XTextFormatter
                        // takes its horizontal alignment from this property, and its format
                        // argument must be TopLeft.
                        tf.Alignment = XParagraphAlignment.Center;

                        // Label does not fit.  so use the font size and draw left aligned.
                        if(labelProps.Rectangle.Width < size.Width)
                            tf.DrawString(labelProps.Text, qPanelProps.Font, new XSolidBrush(labelProps.ForeColor), labelProps.Rectangle, XStringFormats.TopLeft);
                        else
                            gfx.DrawString(labelProps.Text, qPanelProps.Font, new XSolidBrush(labelProps.ForeColor), labelProps.Rectangle, labelProps.StringFormat);
                    }

                    // Restore the original graphics state
                    gfx.Restore(gfxState);
                }

                // Offset the next control by the value of the split distance.
                if(qPanelProps.Orientation == Orientation.Vertical)
                    labelLocOffset.X = labelLocOffset.X + qPanelProps.VSplitDistance;
                else if(qPanelProps.Orientation == Orientation.Horizontal)
                    labelLocOffset.Y = labelLocOffset.Y + qPanelProps.HSplitDistance;
                
                // Continue to walk the tree from here but offset labelLocationOffset...
                HandleControls(control, ref page, ref pageOffset, labelLocOffset, conversionRatio);
            }
            catch(Exception e)
            {
                throw new Exception("Exception in QuestionPanelToPDF", e);
            }
        }

        /// <summary>
        /// Adds a page and sets pageOffset to the break's raw Location.Y plus Size.Height, times
        /// the conversionRatio field, truncated to int. For example, Y 1000, Height 20 and a ratio
        /// of 0.75 give 765. The value replaces pageOffset rather than adding to it. The XML is
        /// read directly because the factory has no properties type for PXPageBreak.
        /// </summary>
        void PageBreakToPDF(XElement control, PdfDocument pdf, ref int page, ref int pageOffset, XPoint locOffset)
        {
            try
            {
                // The new page... the height of this tells us where to start drawing the next element in the XML list.
                IEnumerable<XElement> breakElements = control.Elements("Properties").First().Elements("Location").Elements("Y");
                // Both values must exist and parse as Int32; otherwise First or Convert.ToInt32
                // throws, which surfaces as the wrapped exception below.
                IEnumerable<XElement> heightElements = control.Elements("Properties").First().Elements("Size").Elements("Height");

                // pageOffset gets the y value of the pagebreak so we know where to start drawing on the new page.
                // Convert from Form coords to PDF coords...
                pageOffset = (int)((Convert.ToInt32(breakElements.First().Value) + Convert.ToInt32(heightElements.First().Value)) * conversionRatio);

                NewPDFPage(pdf, pageBackground);   
                
                // Incremented only after the page is added, so the index always names the newest
                // page.
                page = page + 1;    // Inc page count...
            }
            catch(Exception e)
            {
                throw new Exception("PageBreak is broken...", e);
            }
        }

        /// <summary>
        /// Fills the text box rectangle with its back color and draws its text. Text that contains
        /// a line feed, or measures wider than the rectangle, goes through XTextFormatter, which
        /// wraps it within the rectangle; anything else is drawn on one line with the box's own
        /// StringFormat. Text must not be null, since it is both measured and searched.
        /// </summary>
        void TextBoxToPDF(IPXControlProperties props, XElement control, PdfDocument pdf, ref int page, ref int pageOffset, XPoint locOffset, double conversionRatio)
        {
            try
            {
                PXTextBoxProperties tboxProps = props as PXTextBoxProperties;

                // create PDF text        
                //Draw text background / border
                using (XGraphics gfx = XGraphics.FromPdfPage(pdf.Pages[page]))
                {                    
                    XGraphicsState gfxState = gfx.Save();

                    XSolidBrush backBrush = new XSolidBrush(tboxProps.BackColor);
                    XSolidBrush foreBrush = new XSolidBrush(tboxProps.ForeColor);
                            
                    gfx.DrawRectangle(backBrush, tboxProps.Rectangle); 

                    XTextFormatter tf = new XTextFormatter(gfx);
                    XSize size = gfx.MeasureString(tboxProps.Text, tboxProps.Font);

                    tf.Alignment = XParagraphAlignment.Center;

                    // Label does not fit.  so use the font size and draw left aligned.
                    if(tboxProps.Text.Contains('\n') || tboxProps.Rectangle.Width < size.Width)
                        tf.DrawString(tboxProps.Text, tboxProps.Font, new XSolidBrush(tboxProps.ForeColor), tboxProps.Rectangle, XStringFormats.TopLeft);
                    else
                        gfx.DrawString(tboxProps.Text, tboxProps.Font, new XSolidBrush(tboxProps.ForeColor), tboxProps.Rectangle, tboxProps.StringFormat);

                    // Restore the original graphics state
                    gfx.Restore(gfxState);
                }
                
            }
            catch(Exception e)
            {
                throw new Exception("Exception TextBoxToPDF", e);
            }
        }

        /// <summary>
        /// Draws the date field's background and its text on one line with the field's
        /// StringFormat; unlike text boxes there is no measuring, so long text is never wrapped.
        /// </summary>
        void DateToPDF(IPXControlProperties props, XElement control, PdfDocument pdf, ref int page, ref int pageOffset, XPoint locOffset, double conversionRatio)
        {
            try
            {
                PXDateControlProperties dateProps = props as PXDateControlProperties;
                
                using (XGraphics gfx = XGraphics.FromPdfPage(pdf.Pages[page]))
                {
                    XGraphicsState gfxState = gfx.Save();

                    XSolidBrush backBrush = new XSolidBrush(dateProps.BackColor);
                    XSolidBrush foreBrush = new XSolidBrush(dateProps.ForeColor);

                    gfx.DrawRectangle(backBrush, dateProps.Rectangle);
                    gfx.DrawString(dateProps.Text, dateProps.Font, new XSolidBrush(dateProps.ForeColor), dateProps.Rectangle, dateProps.StringFormat);

                    // Restore the original graphics state
                    gfx.Restore(gfxState);
                }
            }
            catch (Exception e)
            {
                throw new Exception("Exception TextBoxToPDF", e);
            }
        }

        /// <summary>
        /// Draws the caption in TextRectangle and then the box image at ImageLocation. No
        /// background is filled, and because the image is drawn second it lies over the text
        /// wherever the two overlap.
        /// </summary>
        void CheckBoxToPDF(IPXControlProperties props, XElement control, PdfDocument pdf, ref int page, ref int pageOffset, XPoint locOffset, double conversionRatio)
        {
            try
            {
                PXCheckBoxProperties cBoxProps = props as PXCheckBoxProperties;
                
                using (XGraphics gfx = XGraphics.FromPdfPage(pdf.Pages[page]))
                {
                    XGraphicsState gfxState = gfx.Save();
                    
                    XSolidBrush backBrush = new XSolidBrush(cBoxProps.BackColor);
                    XSolidBrush foreBrush = new XSolidBrush(cBoxProps.ForeColor);

                    gfx.DrawString(cBoxProps.Text, cBoxProps.Font, new XSolidBrush(cBoxProps.ForeColor), cBoxProps.TextRectangle, cBoxProps.StringFormat);
                    gfx.DrawImage(cBoxProps.ControlImage, cBoxProps.ImageLocation);                    

                    // Restore the original graphics state
                    gfx.Restore(gfxState);
                }
            }
            catch (Exception e)
            {
                throw new Exception("Exception TextBoxToPDF", e);
            }
        }

        /// <summary>
        /// Same drawing steps as CheckBoxToPDF, using the radio button's caption, image and
        /// locations.
        /// </summary>
        void RadioButtonToPDF(IPXControlProperties props, XElement control, PdfDocument pdf, ref int page, ref int pageOffset, XPoint locOffset, double conversionRatio)
        {
            try
            {
                PXRadioButtonProperties cBoxProps = props as PXRadioButtonProperties;
                
                using (XGraphics gfx = XGraphics.FromPdfPage(pdf.Pages[page]))
                {
                    XGraphicsState gfxState = gfx.Save();
                    
                    XSolidBrush backBrush = new XSolidBrush(cBoxProps.BackColor);
                    XSolidBrush foreBrush = new XSolidBrush(cBoxProps.ForeColor);

                    gfx.DrawString(cBoxProps.Text, cBoxProps.Font, new XSolidBrush(cBoxProps.ForeColor), cBoxProps.TextRectangle, cBoxProps.StringFormat);
                    gfx.DrawImage(cBoxProps.ControlImage, cBoxProps.ImageLocation);                    

                    // Restore the original graphics state
                    gfx.Restore(gfxState);
                }
            }
            catch (Exception e)
            {
                throw new Exception("Exception TextBoxToPDF", e);
            }
        }

        /// <summary>
        /// Draws the picture at its Location, scaled to ImageSize. A null Image draws nothing and
        /// opens no graphics on the page. locOffset and pageOffset are not read here, so the
        /// position comes only from the properties.
        /// </summary>
        void PictureControlToPDF(IPXControlProperties props, XElement control, PdfDocument pdf, ref int page, ref int pageOffset, XPoint locOffset, double conversionRatio)
        {
            try
            {
                PXPictureControlProperties pic = props as PXPictureControlProperties;

                if (pic.Image != null)
                {
                    using (XGraphics gfx = XGraphics.FromPdfPage(pdf.Pages[page]))
                    {
                        XGraphicsState gfxState = gfx.Save();

                        gfx.DrawImage(pic.Image, pic.Location.X, pic.Location.Y, pic.ImageSize.Width, pic.ImageSize.Height);

                        gfx.Restore(gfxState);
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("Exception in PictureControlToPDF", e);
            }
        }

        /// <summary>
        /// Draws, in order, the background, the decoded signature image, the signature line and the
        /// custom message, so the line and the text lie over the image.
        /// </summary>
        void SignatureControlToPDF(IPXControlProperties props, XElement control, PdfDocument pdf, ref int page, ref int pageOffset, XPoint locOffset, double conversionRatio)
        {
            try
            {
                PXSignatureControlProperties signature = props as PXSignatureControlProperties;

                using (XGraphics gfx = XGraphics.FromPdfPage(pdf.Pages[page]))
                {
                    XGraphicsState gfxState = gfx.Save();

                    XSolidBrush backBrush = new XSolidBrush(signature.BackColor);
                    XSolidBrush foreBrush = new XSolidBrush(signature.ForeColor);

                    // The line color's alpha, red, green and blue are copied one by one into a
                    // PdfSharp color.
                    XColor xLineColor = XColor.FromArgb(signature.Line.Color.A, signature.Line.Color.R, signature.Line.Color.G, signature.Line.Color.B);

                    XPen linePen = new XPen(xLineColor, signature.Line.Thickness);

                    gfx.DrawRectangle(backBrush, signature.Rectangle);
                    
                    // SigBase64 must be valid Base64 holding an image GDI+ can read; otherwise the
                    // exception is rethrown wrapped. The nested usings keep the stream open until
                    // after drawing, because a GDI+ Bitmap needs its source stream for its whole
                    // life.
                    if (signature.SigBase64 != null)
                    {
                        using (System.IO.MemoryStream sigStream = new System.IO.MemoryStream(Convert.FromBase64String(signature.SigBase64)))
                        using (Image tmp = new Bitmap(sigStream))
                        using (XImage sigImage = PdfGdi.FromGdiPlusImage(tmp))
                            gfx.DrawImage(sigImage, signature.SignatureLocation.X, signature.SignatureLocation.Y, signature.SignatureSize.Width, signature.SignatureSize.Height);
                    }

                    gfx.DrawLine(linePen, signature.Line.Origin.ToXPoint(), signature.Line.End.ToXPoint());
                    // Given a point, PdfSharp puts the text baseline there, so adding
                    // CustomMessageSize.Height places the baseline at the bottom of the message
                    // area instead of above its top.
                    gfx.DrawString(signature.CustomMessageText, signature.Font, foreBrush, 
                        new XPoint(signature.CustomMessageLocation.X, signature.CustomMessageLocation.Y + signature.CustomMessageSize.Height));

                    // Restore the original graphics state
                    gfx.Restore(gfxState);
                }
            }
            catch (Exception e)
            {
                throw new Exception("Exception in SignatureControlToPDF", e);
            }
        }

        /// <summary>
        /// Fills the panel rectangle with its back color, then sets the child origin to locOffset
        /// plus the panel location and top-left margin, with pageOffset also added on Y, and walks
        /// the children from there. For example, locOffset (0, 0), location (10, 20), margins of 5
        /// and a pageOffset of 0 give (15, 25).
        /// </summary>
        void PXPanelToPDF(IPXControlProperties props, XElement control, PdfDocument pdf, ref int page, ref int pageOffset, ref XPoint locOffset, double conversionRatio)
        {
            try
            {
                XPoint offsetPoint = new XPoint();
                PXControlProperties tmpProps = props as PXControlProperties;

                // Draw background
                using (XGraphics gfx = XGraphics.FromPdfPage(pdf.Pages[page]))
                {
                    // The graphics block ends before HandleControls so the children can open their
                    // own XGraphics on the same page.
                    XGraphicsState gfxState = gfx.Save();

                    XSolidBrush backBrush = new XSolidBrush(tmpProps.BackColor);
                    XSolidBrush foreBrush = new XSolidBrush(tmpProps.ForeColor);       

                    gfx.DrawRectangle(backBrush, tmpProps.Rectangle);
                    
                    gfx.Restore(gfxState);
                }

                // Also need to add the values of the margins so it's taken into account.
                offsetPoint.X = locOffset.X + tmpProps.Location.X + tmpProps.Margin.Left;
                offsetPoint.Y = locOffset.Y + tmpProps.Location.Y + pageOffset + tmpProps.Margin.Top;
                        
                // update the offset when writing label data...                
                locOffset = offsetPoint;

                // Continue to walk the tree from here...
                HandleControls(control, ref page, ref pageOffset, locOffset, conversionRatio);
            }
            catch(Exception e)
            {
                throw new Exception("Exception ControlToPDF", e);
            }
        }

        /// <summary>
        /// Same steps as PXPanelToPDF for picture panels: background fill, child origin from
        /// location, margin and pageOffset, then the children. No image is drawn at this level.
        /// </summary>
        void PXPicturePanelToPDF(IPXControlProperties props, XElement control, PdfDocument pdf, ref int page, ref int pageOffset, ref XPoint locOffset, double conversionRatio)
        {
            try
            {
                XPoint offsetPoint = new XPoint();
                PXControlProperties tmpProps = props as PXControlProperties;

                // Draw background
                using (XGraphics gfx = XGraphics.FromPdfPage(pdf.Pages[page]))
                {
                    XGraphicsState gfxState = gfx.Save();

                    XSolidBrush backBrush = new XSolidBrush(tmpProps.BackColor);
                    XSolidBrush foreBrush = new XSolidBrush(tmpProps.ForeColor);

                    gfx.DrawRectangle(backBrush, tmpProps.Rectangle);

                    gfx.Restore(gfxState);
                }

                // Also need to add the values of the margins so it's taken into account.
                offsetPoint.X = locOffset.X + tmpProps.Location.X + tmpProps.Margin.Left;
                offsetPoint.Y = locOffset.Y + tmpProps.Location.Y + pageOffset + tmpProps.Margin.Top;

                // update the offset when writing label data...                
                locOffset = offsetPoint;

                // Continue to walk the tree from here...
                HandleControls(control, ref page, ref pageOffset, locOffset, conversionRatio);
            }
            catch (Exception e)
            {
                throw new Exception("Exception ControlToPDF", e);
            }
        }

        /// <summary>
        /// Handles one element. Elements without child elements are skipped, and a Properties child
        /// is required. Names the factory does not know leave controlProps null, so no properties
        /// are read and no page check is made.
        /// </summary>
        void ControlToPDF(XElement control, PdfDocument pdf, ref int page, ref int pageOffset, XPoint locOffset, double conversionRatio)
        {
            // Convert to form coords
            if (control.HasElements)
            {
                // Update props..
                XElement conBounds = control.Element("Properties");

                IPXControlProperties controlProps = PXControlPropertiesFactory.GetPXControlProperties(control.Name.LocalName);
                if(controlProps != null)
                {
                    // Properties are read first with the caller's offsets. If AddNewPageIfRequired
                    // then starts a page, it changes pageOffset, and the properties are read again
                    // so drawing uses the new value.
                    controlProps.SetProperties(conversionRatio, conBounds, locOffset, pageOffset);

                    // Don't check RootPanel or PageBreak boundaries.
                    if (control.Name != "PXRootPanel" && control.Name != "PXPageBreak")
                    {
                        // The direct casts throw InvalidCastException for any properties type that
                        // does not derive from PXControlProperties.
                        if (AddNewPageIfRequired(((PXControlProperties)controlProps).Location.Y, ((PXControlProperties)controlProps).Size.Height, ref pageOffset, ref page))
                            controlProps.SetProperties(conversionRatio, conBounds, locOffset, pageOffset);
                    }
                }

                if (conBounds.HasElements)
                {
                    // Every branch depends only on the element's name and returns, so dispatch
                    // happens on the first pass. The loop is skipped when Properties has no
                    // children, and a name with no branch runs the loop to no effect.
                    foreach (XElement elem in conBounds.Elements())
                    {
                        if (control.Name == "PXPageBreak")
                        {
                            PageBreakToPDF(control, pdf, ref page, ref pageOffset, locOffset);
                            return;
                        }
                        else if (control.Name == "PXQuestionPanel")
                        {
                            QuestionPanelToPDF(controlProps, control, pdf, ref page, ref pageOffset, locOffset, conversionRatio);
                            return;
                        }
                        else if (control.Name == "PXTextBox")
                        {
                            TextBoxToPDF(controlProps, control, pdf, ref page, ref pageOffset, locOffset, conversionRatio);
                            return;
                        }
                        else if (control.Name == "PXCheckBox")
                        {
                            CheckBoxToPDF(controlProps, control, pdf, ref page, ref pageOffset, locOffset, conversionRatio);
                            return;
                        }
                        else if (control.Name == "PXRadioButton")
                        {
                            RadioButtonToPDF(controlProps, control, pdf, ref page, ref pageOffset, locOffset, conversionRatio);
                            return;
                        }
                        else if (control.Name == "PXPictureControl")
                        {
                            PictureControlToPDF(controlProps, control, pdf, ref page, ref pageOffset, locOffset, conversionRatio);
                            return;
                        }
                        else if (control.Name == "PXDateControl")
                        {
                            DateToPDF(controlProps, control, pdf, ref page, ref pageOffset, locOffset, conversionRatio);
                            return;
                        }
                        else if (control.Name == "PXSignatureControl")
                        {
                            SignatureControlToPDF(controlProps, control, pdf, ref page, ref pageOffset, locOffset, conversionRatio);
                            return;
                        }
                        else if(control.Name == "PXRootPanel" || control.Name == "PXLabel" || control.Name == "PXTitlePanel" || control.Name == "PXDateDisplayPanel")
                        {
                            // Always bob around on the left edge
                            // Make sure locOffset gets updated for subsequent controls...
                            // PXRootPanel and PXLabel...
                            PXPanelToPDF(controlProps, control, pdf, ref page, ref pageOffset, ref locOffset, conversionRatio);
                            return;
                        }
                        else if (control.Name == "PXPicturePanel")
                        {
                            PXPicturePanelToPDF(controlProps, control, pdf, ref page, ref pageOffset, ref locOffset, conversionRatio);
                            return;
                        }
                    }

                    // Reached only for names without a drawing method; their children are still
                    // drawn, at the unchanged offset.
                    HandleControls(control, ref page, ref pageOffset, locOffset, conversionRatio);
                }
            }
        }

        /// <summary>
        /// Adds a page when a control's top lies above the current page's height but its bottom, y
        /// + height truncated to int, passes it. pageOffset then grows by y, page advances, and
        /// true tells the caller to read the properties again. For example, page height 792, y 760
        /// and height 50 give 810 &gt; 792, so a page is added and pageOffset rises by 760. A
        /// control that fits, or whose top is already at or past the page height, returns false and
        /// changes nothing.
        /// </summary>
        public bool AddNewPageIfRequired(double y, double height, ref int pageOffset, ref int page)
        {     
            int newY = (int)(y + height);

            // If we're drawing a control that's bound to stradle a not 8.5" x 11" area
            // let's try to use the next avaibale page fo laziness.  In the future we could
            // implement some other mechanism for calculating page sizes - basing this off of
            // the latest added page. ie: page width, page height...
            double pageHeight = pdf.Pages[page].Height;            

            if (pageHeight > 0 && y < pageHeight && pageHeight < newY)
            {
                NewPDFPage(pdf, pageBackground);
                // Here pageOffset is added to, whereas PageBreakToPDF overwrites it.
                pageOffset = pageOffset + (int)y; // inc pageOffset.. draw down, not up do it on the next page...
                page = page + 1; // Inc the page count...

                return true;
            }

            return false;
        }

        /// <summary>
        /// Draws every child under the element's Controls node in ascending Location.Y order;
        /// OrderBy is stable, so children with equal Y keep document order. A missing Controls node
        /// or a Y that is not an integer throws. Each child gets its own copy of locOffset, while
        /// page and pageOffset are shared by ref, so a page added by one child applies to every
        /// later sibling.
        /// </summary>
        public void HandleControls(XElement control, ref int page, ref int pageOffset, XPoint locOffset, double conversionRatio)
        {
            IOrderedEnumerable<XElement> controlList = control.Element("Controls").Elements().OrderBy(ctrl => Convert.ToInt32(ctrl.Element("Properties").Element("Location").Element("Y").Value));
            // An empty Controls node draws nothing.
            if (controlList.Any())
                foreach (XElement elem in controlList)
                {
                    ControlToPDF(elem, pdf, ref page, ref pageOffset, locOffset, conversionRatio);
                }
        }
    }
}
