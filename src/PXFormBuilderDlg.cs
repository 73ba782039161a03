/*
 * Runs the form designer: the constructor fills a toolbox with panel types, and the user places
 * them on a root panel by click, click-drag or drag-drop, with positions and sizes snapped to a
 * grid. SerializeForm reorders the root panel's children, sets tab order and height, and turns the
 * panel into XML with XmlSerializer. SaveForm encrypts that XML into the temp file or an export
 * file; LoadForm does the reverse and rebuilds the root panel, rebinding its events. Saves can run
 * on thread-pool threads, and each registers a ManualResetEvent in _resetEvents that switching to
 * the preview tab and closing wait on. On closing, the temp file is read back and compared with
 * the live form, the user may be asked about unsaved changes, and SaveFormEvent hands the result
 * to the listener.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.IO;


using System.Xml.Linq;

using System.Xml.Serialization;

using PxUtils;

namespace FormBuilder {

  public partial class PXFormBuilderDlg : Form {                

    /// <summary>
    /// Raised through OnSaveForm while the dialog closes, carrying either the temp file's XML or a
    /// fresh serialization, plus the dirty flag.
    /// </summary>
    public event SaveFormEventHandler SaveFormEvent;

    /// <summary>
    /// Set by LoadForm; ExportForm restores the export button's Enabled state from it when an
    /// export ends.
    /// </summary>
    private bool _canExport = true;

    /// <summary>
    /// Design surface that every panel is added to; LoadForm replaces the instance, so
    /// InitFormRootPanel has to hook it up again after each swap.
    /// </summary>
    private PXRootPanel formRootPanel;
    /// <summary>
    /// True from MouseDown on the root panel until MouseUp or DragDrop; MouseMove draws the drop
    /// frame only while it is set.
    /// </summary>
    private bool _mouseHold = false;
    /// <summary>
    /// Grid-snapped point where the last press on the root panel began; MouseMove and MouseUp
    /// measure the drag from it.
    /// </summary>
    private Point _mouseDownPoint;    

    /// <summary>
    /// One event per pending save, shared by the UI and pool threads, so every access locks the
    /// list; WaitForExecutingThreads empties it.
    /// </summary>
    private List<ManualResetEvent> _resetEvents;
    /// <summary>
    /// Event of the latest SaveForm(filename, password) call; each call overwrites it after adding
    /// it to _resetEvents.
    /// </summary>
    private ManualResetEvent _saveFormResetEvent;

    #region PUBLIC

    public PXFormBuilderDlg() {

      //set the culture of the thread so that the form
      //is localized into the client language.
      Resources.Culture = PxUtils.Utils.GetPPXCultureInfo();
      
      // The culture is set on the thread before InitializeComponent, so ApplyResources picks up
      // strings for that culture.
      Thread.CurrentThread.CurrentCulture = Resources.Culture;
      Thread.CurrentThread.CurrentUICulture = Resources.Culture;

      // Turns off the cross-thread call check; the pool-thread save and export paths set button
      // states and show dialogs directly.
      CheckForIllegalCrossThreadCalls = false;

      // Must exist before any save can register its reset event.
      _resetEvents = new List<ManualResetEvent>();

      // Must first initialize the RootPanel then initialize the other components so we can
      // bind them to the RootPanel
      PreInitializeComponents();
      // InitializeComponent creates propertyWindow1 and the toolbar buttons that InitFormRootPanel
      // reads, so the two calls cannot swap.
      InitializeComponent();
      InitFormRootPanel();

      // Bind the toolbox to the RootPanel
      PostInitializeComponents();

      // An empty string skips parsing, so the controls start with an empty action code list that
      // has no "None" entry.
      LoadActionCodes("");

      // Populate the Toolbox with question types
      ToolboxGroup qPanels = new ToolboxGroup(Resources.toolbox_group_question_panels);
      // Default width and height given to every ToolboxType in both groups.
      int qWidth = 170;
      int qHeight = 34;
      // The second argument is an index into toolbox1.ImageList, whose images
      // PostInitializeComponents adds in matching order (0 header to 9 signature).
      qPanels.Items.Add(new ToolboxItem(Resources.toolbox_item_text_answer, 1,
        new ToolboxType(typeof(PXQuestionPanel), qWidth, qHeight, PXAnswerPanelType.PXTextBox),
        Resources.toolbox_tttext_text_answer));
      qPanels.Items.Add(new ToolboxItem(Resources.toolbox_item_checkbox_answer, 2,
        new ToolboxType(typeof(PXQuestionPanel), qWidth, qHeight, PXAnswerPanelType.PXCheckBox),
        Resources.toolbox_tttext_checkbox_answer));
      qPanels.Items.Add(new ToolboxItem(Resources.toolbox_item_radiobutton_answer, 3,
        new ToolboxType(typeof(PXQuestionPanel), qWidth, qHeight, PXAnswerPanelType.PXRadioButton),
        Resources.toolbox_tttext_radiobutton_answer));
      qPanels.Items.Add(new ToolboxItem(Resources.toolbox_item_date_picker, 4,
        new ToolboxType(typeof(PXQuestionPanel), qWidth, qHeight, PXAnswerPanelType.PXDateControl),
        Resources.toolbox_tttext_date_picker));
      // Both groups start expanded.
      qPanels.Expanded = true;
      toolbox1.Groups.Add(qPanels.Caption, qPanels);

      // Types in this group carry no answer type, so formRootPanel_AddPanel creates them with the
      // parameterless constructor.
      ToolboxGroup dPanels = new ToolboxGroup(Resources.toolbox_group_controls);
      dPanels.Items.Add(
        new ToolboxItem(Resources.toolbox_item_header, 0, 
          new ToolboxType(typeof(PXTitlePanel), qWidth, qHeight), Resources.toolbox_tttext_header));
      dPanels.Items.Add(
        new ToolboxItem(Resources.toolbox_item_image, 5, 
          new ToolboxType(typeof(PXPicturePanel), qWidth, qHeight), Resources.toolbox_tttext_image));
      dPanels.Items.Add(new ToolboxItem(Resources.toolbox_item_date_display, 6, new ToolboxType(typeof(PXDateDisplayPanel), qWidth, qHeight), Resources.toolbox_tttext_date_display));
      dPanels.Items.Add(new ToolboxItem(Resources.toolbox_item_text_area, 7, new ToolboxType(typeof(PXLabel), qWidth, qHeight), Resources.toolbox_tttext_text_area));
      // Page breaks are pinned to X = 0 in formRootPanel_AddPanel and skip the resizing and edge
      // clamping in MouseUp and DragDrop.
      dPanels.Items.Add(new ToolboxItem(Resources.toolbox_item_page_break, 8, new ToolboxType(typeof(PXPageBreak), qWidth, qHeight), Resources.toolbox_tttext_page_break));
      dPanels.Items.Add(new ToolboxItem(Resources.toolbox_item_signature, 9, new ToolboxType(typeof(PXSignatureControl), qWidth, qHeight), Resources.toolbox_tttext_signature));
      dPanels.Expanded = true;
      toolbox1.Groups.Add(dPanels.Caption, dPanels);

      // The printer gets its PrintedControl only when the preview tab is shown.
      _print = new PXPrint();
      // Reset after setup; LoadForm may set it from its argument, and SaveForm ORs in the root
      // panel's dirty state.
      _dirty = false;
    }

    private void PreInitializeComponents() {
      // Created before InitializeComponent so the root panel exists before any other step uses it.
      formRootPanel = new PXRootPanel();
    }

    private void PostInitializeComponents() {
      // Keeps the toolbox from shrinking below its laid-out size.
      toolbox1.MinimumSize = toolbox1.Size;
      // Adding order fixes image indexes 0 to 9; index 6 reuses the calendar image for the date
      // display item.
      toolbox1.ImageList.Images.Add(Resources.QType_Header);
      toolbox1.ImageList.Images.Add(Resources.QType_Text);
      toolbox1.ImageList.Images.Add(Resources.QType_CheckBox);
      toolbox1.ImageList.Images.Add(Resources.Qtype_Radio);
      toolbox1.ImageList.Images.Add(Resources.QType_Calendar);
      toolbox1.ImageList.Images.Add(Resources.DType_Image);
      toolbox1.ImageList.Images.Add(Resources.QType_Calendar);
      toolbox1.ImageList.Images.Add(Resources.DType_Label);
      toolbox1.ImageList.Images.Add(Resources.DType_PageBreak);
      toolbox1.ImageList.Images.Add(Resources.DType_Signature);

      // Hidden at start; InitFormRootPanel hands it to the root panel.
      propertyWindow1.Hide();

      tabControl1.SuspendLayout();
      // Places the first root panel on the design tab; LoadForm repeats this for each replacement
      // panel.
      designTabPage.Controls.Add(formRootPanel);
      tabControl1.ResumeLayout(true);

      // Printing is enabled only while the preview tab is selected, see
      // tabControl1_SelectedIndexChanged.
      PrintButtonsEnabled(false);
      exportForm.Visible = _canExport;
      // Hidden load button; LoadForm() is reached only through its click handler.
      loadMaintoolStripButton.Visible = false;
    }

    /// <summary>
    /// Hooks the mouse and drag handlers to the current root panel and syncs the toolbar swatches
    /// and font with it; needed after each swap, since a new or deserialized panel has no
    /// subscribers.
    /// </summary>
    private void InitFormRootPanel() {
      formRootPanel.SuspendLayout();
      formRootPanel.TabIndex = 0;
      formRootPanel.BringToFront();
      formRootPanel.DragOver += new DragEventHandler(formRootPanel_DragOver);
      formRootPanel.MouseMove += new MouseEventHandler(formRootPanel_MouseMove);
      formRootPanel.DragDrop += new DragEventHandler(formRootPanel_DragDrop);
      formRootPanel.MouseDown += new MouseEventHandler(formRootPanel_MouseDown);
      formRootPanel.MouseUp += new MouseEventHandler(formRootPanel_MouseUp);
      formRootPanel.DragEnter += new DragEventHandler(formRootPanel_DragEnter);
      formRootPanel.ResumeLayout(true);

      // FillColorBox repaints the button image with the panel's color, so the icon shows the
      // current color.
      foregroundColorBtn.Image = Utils.FillColorBox(foregroundColorBtn.Image, formRootPanel.ForeColor);
      backgroundColorBtn.Image = Utils.FillColorBox(backgroundColorBtn.Image, formRootPanel.BackColor);
      fontBtn.Font = formRootPanel.Font;

      // The root panel gets the property window reference here, because a new instance would lack
      // it.
      formRootPanel.PropertyWindow = propertyWindow1;
      formRootPanel.FloatingToolStrip.Hide();
    }
    
    /// <summary>
    /// Sets the window title.
    /// </summary>
    public void SetCaption(string title) {
      Text = title;
    }

        /// <summary>
        /// Re-enables the save button only when a listener is subscribed and has been called.
        /// </summary>
        protected void OnSaveForm(object sender, SaveFormEventArgs e)
        {
            if (SaveFormEvent != null)
            {
                SaveFormEvent(sender, e);
                saveMainToolStripButton.Enabled = true;
            }
        }


		/// <summary>
		/// Loads the form definition contained in the given XML string into the designer.
		/// An empty string displays an empty form.
		/// </summary>
		/// <param name="formXmlString">The serialized form definition.</param>
		/// <param name="canExport">Whether the form may be exported.</param>
		/// <param name="isDirty">Whether the form is considered changed.</param>
    public void LoadForm(string formXmlString, bool canExport, bool isDirty) {

      // The export flag is stored so ExportForm can restore the button state after an export.
      _canExport = canExport;
      exportForm.Visible = canExport;
      _dirty = isDirty;

	    // Scrolls the design tab back to the origin before the root panel is swapped.
	    designTabPage.AutoScrollPosition = new Point(0, 0);
      try {

        // The old panel is emptied and disposed; the field keeps pointing at it until a new panel
        // is assigned below.
        if (formRootPanel != null) {
          formRootPanel.Controls.Clear();
          formRootPanel.Dispose();
        }
        formRootPanel.FloatingToolStrip.Visible = false;
        formRootPanel.FloatingToolStrip.Hide();

		    // take the passed contents and put them in the form
		    formXmlString = formXmlString.Trim();
		    // Whitespace-only input counts as empty after Trim and takes the empty-form branch.
		    if (formXmlString.Length > 0) {
			    StreamWriter tmpWriter;
			    // The loaded XML is written encrypted to the temp file first, so FormClosing has a
			    // baseline to compare against.
			    tmpWriter = new StreamWriter(Resources.TEMPFILE);
			    tmpWriter.Write(ProtectData.Encrypt(formXmlString, Resources.TEMPPASS));
			    tmpWriter.Close();

			    // regenerate the Form
			    XmlSerializer formSerializer;

			    // Reads the XML from UTF-8 bytes; the reader's null XmlResolver keeps external
			    // references from being fetched.
			    byte[] formAsBytes = System.Text.Encoding.UTF8.GetBytes(formXmlString);
			    MemoryStream formAsStream = new MemoryStream(formAsBytes);

			    XmlTextReader formReader = new XmlTextReader(formAsStream);
			    formReader.XmlResolver = null;
			    // The serializer is built from the root panel's runtime type, the same type
			    // SerializeForm uses.
			    formSerializer = new XmlSerializer(formRootPanel.GetType());	    
			    try {
            designTabPage.SuspendLayout();
            // Event subscriptions are not part of the XML, so the loops below rebind them on the
            // deserialized panels.
            formRootPanel = (PXRootPanel)formSerializer.Deserialize(formReader);
            designTabPage.Controls.Add(formRootPanel);
            designTabPage.ResumeLayout();

            InitFormRootPanel();

            // Every base panel gets selection and delete notifications; only question-type panels
            // also get QPDrop and QPMove, as in formRootPanel_AddPanel.
            foreach (PXBasePanel panel in formRootPanel.Controls.OfType<PXBasePanel>()) {
              panel.ControlSelected += new ControlSelectedEventHandler(formRootPanel.qp_QuestionControlSelected);
              panel.Disposed += new EventHandler(formRootPanel.qp_QuestionControlDeleted);
            }

            foreach (PXBaseQuestionPanel questionPanel in formRootPanel.Controls.OfType<PXBaseQuestionPanel>()) {
              questionPanel.QPDrop += new QPDropEventHandler(formRootPanel.PXRootPanel_MouseUp);
              questionPanel.QPMove += new QPMoveEventHandler(formRootPanel.PXRootPanel_MouseMove);
            }

		      } 
          catch (Exception e) {
            // On a deserialize failure the message and stack trace are shown and the designer
            // continues with a fresh empty panel.
            MessageBox.Show((e.InnerException ?? e).Message, (e.InnerException ?? e).Message);
			      MessageBox.Show((e.InnerException ?? e).StackTrace);
            // the old root panel is disposed: go on with an empty form
            formRootPanel = new PXRootPanel();
            formRootPanel.PropertyWindow = propertyWindow1;
            designTabPage.Controls.Add(formRootPanel);
            designTabPage.ResumeLayout();
            InitFormRootPanel();
		      }
		      finally {
			      // The reader is closed on both the success and the failure path.
			      formReader.Close();
		      }
          // Scrolls back to the top after the new panel is added.
          designTabPage.AutoScrollPosition = new Point(0, 0);
		    }
		    else {
          // display an empty form
          designTabPage.SuspendLayout();
          // Empty input: a fresh panel is installed, and the synchronous SaveForm(null) writes its
          // XML to the temp file as the baseline; the null state means no reset event is set
          // there.
          formRootPanel = new PXRootPanel();
          formRootPanel.PropertyWindow = propertyWindow1;
          designTabPage.Controls.Add(formRootPanel);
          InitFormRootPanel();

          //force save of blank file
          SaveForm(null);

          // Layout resumes after the blank save, so the serialization runs while the tab's layout
          // is suspended.
          designTabPage.ResumeLayout(true);
		    }

        // Syncs the toolbar swatches and font with the panel that was just loaded.
        foregroundColorBtn.Image = Utils.FillColorBox(foregroundColorBtn.Image, formRootPanel.ForeColor);
        backgroundColorBtn.Image = Utils.FillColorBox(backgroundColorBtn.Image, formRootPanel.BackColor);
        fontBtn.Font = formRootPanel.Font;

	    }
      catch (Exception e) {
        // Any other failure shows the message and then the raw input XML.
        MessageBox.Show(e.Message);
        MessageBox.Show(formXmlString);
      }

    }

                
    /// <summary>
    /// Reads each actioncode element by attribute position: 0 code, 1 description, 2 integer; e.g.
    /// attributes "A1", "Approve", "3" give an entry with code "A1", display "A1 - Approve" and
    /// value 3.
    /// </summary>
    public void LoadActionCodes(string actionCodeXmlString) {

      List<ActionCodeDataObject> actionCodes = new List<ActionCodeDataObject>();

      // Only the exact empty string skips parsing; anything else goes to LoadXml.
      if (actionCodeXmlString != "") {
        XmlDocument xmldoc = new XmlDocument();
        xmldoc.XmlResolver = null;

        try {
          xmldoc.LoadXml(actionCodeXmlString);

          XmlNodeList actioncodelist = xmldoc.DocumentElement.GetElementsByTagName("actioncode");

          // A "None" entry with code "" and -1 comes first, and is added only after the XML
          // parses.
          actionCodes.Add(new ActionCodeDataObject("", "None", -1));

          foreach (XmlNode node in actioncodelist) {
            actionCodes.Add(new ActionCodeDataObject(node.Attributes[0].Value,
                                                     node.Attributes[0].Value + " - " + node.Attributes[1].Value,
                                                     Convert.ToInt32(node.Attributes[2].Value)));
          }
        } 
          catch (Exception ex) {
            // If a later node fails, the entries already added stay in the list.
            MessageBox.Show(ex.Message, Resources.message_error_invalid_xml);
        }
      }

      // Static list shared by all controls; it is assigned even after a parse error.
      PXBaseControl.ActionCodes = actionCodes;
    }

    #endregion PUBLIC

    #region EVENT HANDLERS

    private void formRootPanel_MouseDown(object sender, MouseEventArgs e) 
    {
      // Rounds each coordinate to the nearest multiple of SnapUnit; with a unit of 8, X = 13 gives
      // 1.625 + 0.5 = 2.125, truncated to 2, so 16, and X = 11 gives 1.875, truncated to 1, so 8.
      _mouseDownPoint = new Point((int)Math.Truncate((e.Location.X / (double)Utils.SnapUnit) + 0.5) * Utils.SnapUnit, (int)Math.Truncate((e.Location.Y / (double)Utils.SnapUnit) + 0.5) * Utils.SnapUnit);
      _mouseHold = true;
    }

    private void formRootPanel_MouseMove(object sender, MouseEventArgs e) 
    {
      // The frame is drawn only while a toolbox item is selected and the button is held over the
      // root panel.
      if (toolbox1.SelectedItem != null && _mouseHold)
      {
        Point pt = new Point();
        Size size = new Size();
        pt.X = _mouseDownPoint.X;
        // The pointer is clamped to 0..Width-1; width or height comes out negative when the
        // pointer is left of or above the start point.
        size.Width = Math.Max(0, Math.Min(formRootPanel.Width - 1, e.X)) - pt.X;
        pt.Y = _mouseDownPoint.Y;
        size.Height = Math.Max(0, Math.Min(formRootPanel.Height - 1, e.Y)) - pt.Y;                

        Graphics graphics = null;
        Control ctrl = sender as Control;
        if (ctrl != null) {
          // Draws straight onto the control's window handle rather than in a Paint handler.
          graphics = Graphics.FromHwnd(ctrl.Handle);
          Rectangle rect = new Rectangle(pt.X, pt.Y, size.Width, size.Height);

          // Gray dashed 1-pixel pen for the rounded frame from RoundedFrame.Create.
          Pen blackPen = new Pen(Color.Gray);
          blackPen.Width = 1.0F;
          blackPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
          
          // Draw a dashed border where the new panel will be dropped
          using (System.Drawing.Drawing2D.GraphicsPath path = RoundedFrame.Create(rect))
            graphics.DrawPath(blackPen, path);
          // The pen and Graphics are disposed after each move event.
          blackPen.Dispose();
          graphics.Dispose();
          ctrl.Refresh();
        }
      }
    }

    // This event handles the creation of new panels on the RootPanel
    private PXBasePanel formRootPanel_AddPanel(Point mouseLocation, ToolboxType type) 
    {
      PXBasePanel panel = null;
      try {

        // Question panels take their answer type as a constructor argument; all other types use
        // the parameterless constructor.
        if (type.Type.Equals(typeof(PXQuestionPanel))) {
          panel = (PXBasePanel) Activator.CreateInstance(type.Type, type.AnswerPanelType);
        } else {
          panel = (PXBasePanel) Activator.CreateInstance(type.Type);
        }

        // Returns early when no instance was created, before any events are bound.
        if (panel == null) return null;

        // Bind the event to the RootPanel
        panel.ControlSelected += new ControlSelectedEventHandler(formRootPanel.qp_QuestionControlSelected);
        panel.Disposed += new EventHandler(formRootPanel.qp_QuestionControlDeleted);

        // Layout is suspended here and resumed by the caller, MouseUp or DragDrop, with
        // ResumeLayout(true).
        formRootPanel.SuspendLayout();
        // Question and title panels are added through Controls.Add and wired for QPDrop and
        // QPMove; all other types go through AddTopControl.
        if (type.Type.Equals(typeof(PXQuestionPanel)) || type.Type.Equals(typeof(PXTitlePanel))) {
          PXBaseQuestionPanel questionPanel = (PXBaseQuestionPanel)panel;

          questionPanel.QPDrop += new QPDropEventHandler(formRootPanel.PXRootPanel_MouseUp);
          questionPanel.QPMove += new QPMoveEventHandler(formRootPanel.PXRootPanel_MouseMove);

          // Same nearest-multiple snapping as in formRootPanel_MouseDown.
          Point loc = new Point((int)Math.Truncate((mouseLocation.X / (double)Utils.SnapUnit) + 0.5) * Utils.SnapUnit, (int)Math.Truncate((mouseLocation.Y / (double)Utils.SnapUnit) + 0.5) * Utils.SnapUnit);
          panel.Location = loc;

          formRootPanel.Controls.Add(panel);

          if (type.Type.Equals(typeof(PXQuestionPanel))) {
            PXQuestionPanel qPanel = (PXQuestionPanel)panel;
            qPanel.AnswerType = type.AnswerPanelType;
        // After the answer type is set, the size is snapped to whole grid units, then one answer
        // is added.
        qPanel.Size =
          new Size(
            (int)Math.Truncate((double)panel.Width / Utils.SnapUnit + .5) * Utils.SnapUnit,
            (int)Math.Truncate((double)panel.Height / Utils.SnapUnit + .5) * Utils.SnapUnit);
            qPanel.AddOneAnswer();
          }
        }
        else {
          Point loc = new Point((int)Math.Truncate((mouseLocation.X / (double)Utils.SnapUnit) + 0.5) * Utils.SnapUnit, (int)Math.Truncate((mouseLocation.Y / (double)Utils.SnapUnit) + 0.5) * Utils.SnapUnit);
          // Page breaks always start at the left edge; only Y follows the mouse.
          if (type.Type.Equals(typeof(PXPageBreak)))
            loc.X = 0;
          panel.Location = loc;
          formRootPanel.AddTopControl(panel);
        }

        panel.BringToFront();
      }
      catch (Exception) {
        // Any failure shows a generic message; the method still returns the panel variable, so it
        // is null only if creation itself failed.
        MessageBox.Show(Resources.message_error_generic);
      }
      return panel;
    }

    /// <summary>
    /// A release with a selected toolbox item creates a panel whose top-left corner is the smaller
    /// corner of the drag rectangle.
    /// </summary>
    private void formRootPanel_MouseUp(object sender, MouseEventArgs e) 
    {
      Point pt = new Point();
      Point mousePos = new Point();
      // The pointer is clamped to 0..Width here, one pixel wider than the clamp in MouseMove.
      mousePos.X = Math.Max(0, Math.Min(formRootPanel.Width, e.X));
      mousePos.Y = Math.Max(0, Math.Min(formRootPanel.Height, e.Y));
      // Taking the minimum gives the correct top-left corner when the drag goes up or left.
      pt.X = Math.Min(_mouseDownPoint.X, mousePos.X);
      pt.Y = Math.Min(_mouseDownPoint.Y, mousePos.Y);

      if (toolbox1.SelectedItem != null) {
        ToolboxType type = toolbox1.SelectedItem.TypeInfo;
        PXBasePanel panel = formRootPanel_AddPanel(pt, type);

        if (panel != null && !type.Type.Equals(typeof(PXPageBreak))) {
    // The panel takes the larger of its own size and the dragged extent, so a plain click keeps
    // its size; e.g. a 170x34 panel dragged from (40,40) to (300,60) becomes 260 by max(34, 20) =
    // 34.
    panel.Width = Math.Max(panel.Size.Width, Math.Abs(_mouseDownPoint.X - mousePos.X));
    panel.Height = Math.Max(panel.Size.Height, Math.Abs(_mouseDownPoint.Y - mousePos.Y));

    // The resulting size is rounded to whole grid units.
    panel.Size = new Size((int)Math.Truncate((double)panel.Width / Utils.SnapUnit + .5) * Utils.SnapUnit,
                          (int)Math.Truncate((double)panel.Height / Utils.SnapUnit + .5) * Utils.SnapUnit);

    // Shifts the panel back inside the root panel: with a width of 600 and a right edge at 620, X
    // drops by 21, so the right edge becomes 599.
    if (panel.Right > formRootPanel.Width) {
            Point thisLocation = panel.Location;
            thisLocation.X -= (panel.Right - formRootPanel.Width + 1);
            panel.Location = thisLocation;
          }

          // Same shift for the bottom edge.
          if (panel.Bottom > formRootPanel.Height) {
            Point thisLocation = panel.Location;
            thisLocation.Y -= (panel.Bottom - formRootPanel.Height + 1);
            panel.Location = thisLocation;
          }

          // Select the panel
          formRootPanel.qp_QuestionControlSelected(panel, new EventArgs());
        }

        // Matches the SuspendLayout in formRootPanel_AddPanel.
        formRootPanel.ResumeLayout(true);

        // Clears the toolbox selection, so the next click does not create another panel.
        toolbox1.SelectedItem.Selected = false;
        toolbox1.Invalidate();
        toolbox1.SelectedItem = null;
      }
        
      // Reset even when no toolbox item was selected.
      _mouseHold = false;
    }

    #region DRAG AND DROP HANDLERS

    /// <summary>
    /// Only ToolboxType payloads are accepted; any other data leaves the effect at None, so no drop
    /// follows.
    /// </summary>
    private void formRootPanel_DragEnter(object sender, DragEventArgs e) 
    {
      if (e.Data.GetDataPresent(typeof(ToolboxType)))
        e.Effect = DragDropEffects.All;
    }

    private void formRootPanel_DragOver(object sender, DragEventArgs e) 
    {
    }

    private void formRootPanel_DragDrop(object sender, DragEventArgs e) 
    {      
      // Drag coordinates are in screen space and are converted to root panel client coordinates.
      Point mousePos = formRootPanel.PointToClient(new Point(e.X, e.Y));
      if (e.Data.GetDataPresent(typeof(ToolboxType))) 
      {
        ToolboxType type = e.Data.GetData(typeof(ToolboxType)) as ToolboxType;
        // A drop has no drag extent, so the panel keeps its own size, rounded to the grid below.
        PXBasePanel panel = formRootPanel_AddPanel(mousePos, type);

        if (panel != null && !type.Type.Equals(typeof(PXPageBreak))) {
          // Panel size must be in grid units as well
          panel.Size = new Size((int)Math.Truncate((double)panel.Width / Utils.SnapUnit + .5)
                              * Utils.SnapUnit,
                                (int)Math.Truncate((double)panel.Height / Utils.SnapUnit + .5)
                              * Utils.SnapUnit);

          if (panel.Right > formRootPanel.Width) {
            Point thisLocation = panel.Location;
            thisLocation.X -= panel.Right - formRootPanel.Width + 1;
            panel.Location = thisLocation;
          }

          if (panel.Bottom > formRootPanel.Height) {
            Point thisLocation = panel.Location;
            thisLocation.Y -= panel.Bottom - formRootPanel.Height + 1;
            panel.Location = thisLocation;
          }

          // Select the panel
          formRootPanel.qp_QuestionControlSelected(panel, new EventArgs());
        }

        // Resumes the layout suspended in formRootPanel_AddPanel.
        formRootPanel.ResumeLayout(true);

        toolbox1.SelectedItem.Selected = false;
        toolbox1.Invalidate();
        toolbox1.SelectedItem = null;
      }
        
      _mouseHold = false;
      // Restores the cursor after the drag.
      Cursor = Cursors.Default;
    }    

    #endregion DRAG AND DROP HANDLERS

    /// <summary>
    /// Disabled while a save is pending; the reset event is registered before queuing, so a close
    /// or preview waits even if the worker has not started.
    /// </summary>
    private void saveMainToolStripButton_Click(object sender, EventArgs e) {
      if (saveMainToolStripButton.Enabled) {
        saveMainToolStripButton.Enabled = false;
        // Repaints the strip at once so the disabled state shows before the save runs.
        mainToolStrip.Update();
        // Registered here, before the save starts, so that a close or the preview waits for it.
        ManualResetEvent queuedSave = new ManualResetEvent(false);
        lock (_resetEvents) _resetEvents.Add(queuedSave);
        ThreadPool.QueueUserWorkItem(SaveForm, queuedSave);
      }
    }

    /// <summary>
    /// Pool-thread entry point; LoadForm also calls it directly with null for a blank form, and the
    /// ?. then skips Set.
    /// </summary>
    private void SaveForm(Object state) {
      SaveForm(Resources.TEMPFILE, Resources.TEMPPASS);
      saveMainToolStripButton.Enabled = true;
      (state as ManualResetEvent)?.Set();
    }

    /// <summary>
    /// Runs on a pool thread from exportForm_Click; the working directory is saved and restored
    /// around the file dialog.
    /// </summary>
    private void ExportForm(Object state) {
      string dir = Directory.GetCurrentDirectory();
      exportForm.Enabled = false;
      mainToolStrip.Update();

      // get a new filename to save to
      // need a SaveFileDialog
      if (saveFileDialog1.ShowDialog(this) == DialogResult.OK) {
        string newFileName = saveFileDialog1.FileName;
        if (newFileName == null) return;    // tough luck, user hit cancel from Windows dialog.

        // create a FileInfo for it
        FileInfo newFile = new FileInfo(newFileName);
        string newFilePath = newFile.FullName;

        // Save the file data to the right directory.
        SaveForm(newFilePath, Resources.EXPORTPASS);        
      }

      Directory.SetCurrentDirectory(dir);
      // The button comes back enabled only if export is allowed.
      exportForm.Enabled = _canExport;
    }

    /// <summary>
    /// Once set, it stays set, since SaveForm only ORs into it; FormClosing reports it as
    /// formDirty.
    /// </summary>
    private bool _dirty;

    /// <summary>
    /// Registers its own reset event; if serialization returns an empty string, the file is left
    /// untouched and keeps its previous content.
    /// </summary>
    private void SaveForm(string filename, string password) {

      _saveFormResetEvent = new ManualResetEvent(false);
      lock (_resetEvents) _resetEvents.Add(_saveFormResetEvent);

      designTabPage.Refresh();
      // OR keeps earlier dirtiness even if the panel now reports clean.
      _dirty |= formRootPanel.GetDirty();

      string xml = SerializeForm();
      if (xml.Length > 0) {
        StreamWriter tmpWriter = new StreamWriter(filename);
        tmpWriter.Write(ProtectData.Encrypt(xml,password));
        tmpWriter.Close();
      }
      saveMainToolStripButton.Enabled = true;
      // Set after the write, so waiters see a finished file.
      _saveFormResetEvent.Set();
    }

    /// <summary>
    /// Before serializing, it mutates the root panel: child order, tab indexes, the picture z-order
    /// and the panel height all change, and the scroll position is restored at the end.
    /// </summary>
    private string SerializeForm() {

      // Scrolling to the origin makes child Location values measured from the panel's unscrolled
      // top-left.
      Point autoScrollPosition = designTabPage.AutoScrollPosition;
      designTabPage.AutoScrollPosition = new Point(0, 0);

      designTabPage.Refresh();
      string formtext = "";
      StringBuilder builder = new StringBuilder();
      StringWriterWithEncoding stringWriter = new StringWriterWithEncoding(builder, System.Text.Encoding.UTF8);
      XmlSerializer xmlSerializer = new XmlSerializer(formRootPanel.GetType());

      // Sorted top to bottom, then left to right; this list drives both the tab-order pass and the
      // z-order pass.
      List<Control> controls = formRootPanel.Controls.Cast<Control>().OrderBy(c => c.Location.Y).ThenBy(c => c.Location.X).ToList();

      foreach (PXQuestionPanel qp in formRootPanel.Controls.OfType<PXQuestionPanel>()) {
        // Each question panel runs DefaultButtonCheck before it is saved.
        qp.DefaultButtonCheck();
      }

      // Height becomes the lowest panel bottom rounded up to a multiple of 24 plus 1; bottoms 50
      // then 100 give ceil(50/24) * 24 + 1 = 73, then ceil(100/24) * 24 + 1 = 121, and with no
      // deletable panels it is 0.
      int formHeight = 0;
      foreach (PXBaseDeletablePanel panel in formRootPanel.Controls.OfType<PXBaseDeletablePanel>()) {
        if (panel.Bottom > formHeight)
          formHeight = (int)Math.Ceiling(panel.Bottom / 24d) * 24 + 1;
      }
      formRootPanel.Height = formHeight;

      // Child indexes follow reading order; question panels use up extra tab indexes through
      // SetTabOrder, whose return value is the next free index.
      int i = 0;
      int tabIndex = 0;
      foreach (Control control in controls) {
        formRootPanel.Controls.SetChildIndex(control, i);
        i++;
        control.TabIndex = tabIndex++;

        // Exact type match, so subclasses of PXQuestionPanel get no SetTabOrder call.
        if (control.GetType() == typeof(PXQuestionPanel)) {
          tabIndex = ((PXQuestionPanel)control).SetTabOrder(tabIndex);
        }
      }

      /* So pictures are the only type of panel that have issues displaying layered properly.
       * On the previewpanel / exported PDFs, the pictures are displayed on top of any other
       * questions in the same z-order.  
       * 
       * The way this works is to find the area between every pagebreak as a individual z-order
       * slice.   The PXPageBreak panels are correctly layed out so that the z-index of the next 
       * panel is larger than the pagebreak control.  Thus we can fetch the controls inbetween
       * the previous pagebreak and the current pagebreak, order the pictures by z-index starting
       * from the position of the previous pagebreak + 1.  This is done for each z-order slice
       * so that pictures always show up under other panel types, and that other panel types will
       * display normally on top of pictures.
       * */
      int previousZ = -1, currentZ = 0;
      // Each page break, and the last control, closes a slice of child indexes from previousZ up
      // to its own; inside a slice OrderBy puts non-pictures (false) before pictures (true), so
      // pictures get the higher indexes and sit behind the others.
      foreach (Control control in controls) {
        if (control is PXPageBreak || control == controls.Last()) {
          // Index values restart at previousZ + 1 for each slice; the first slice starts at 0.
          i = 1;

          currentZ = formRootPanel.Controls.GetChildIndex(control);
          // Selects the controls whose child index lies in [previousZ, currentZ).
          var nonPageControls = formRootPanel.Controls.Cast<Control>().Where(c => formRootPanel.Controls.GetChildIndex(c) < currentZ && formRootPanel.Controls.GetChildIndex(c) >= previousZ);
          var pictures = nonPageControls.OrderBy(c => c is PXPicturePanel).ToList();
          foreach (Control picture in pictures) {
            // Page breaks keep their index and are not renumbered.
            if (!(picture is PXPageBreak)) {
              formRootPanel.Controls.SetChildIndex(picture, previousZ + i);
              ++i;
            }
          }

          // The next slice begins at this control's index.
          previousZ = currentZ;
        }
      }

      try {
        // On failure the trace is shown and the builder cleared, so an empty string comes back and
        // SaveForm writes nothing.
        xmlSerializer.Serialize(stringWriter, formRootPanel);
      }
      catch (Exception exc) {
        MessageBox.Show(this, exc.StackTrace, exc.Message);
        builder.Clear();
      }
      finally {
        // Runs on every path, so the save button and cursor are always restored.
        saveMainToolStripButton.Enabled = true;
        Cursor = Cursors.Default;
        stringWriter.Close();
      }

      formtext = builder.ToString();

      // The AutoScrollPosition getter returns negated offsets, so they are negated again to
      // restore the scroll.
      designTabPage.AutoScrollPosition = new Point(-autoScrollPosition.X, -autoScrollPosition.Y);
      return formtext;
    }


    /// <summary>
    /// The load button is hidden in PostInitializeComponents, so this handler is reached only if it
    /// is shown again.
    /// </summary>
    private void loadMaintoolStripButton_Click(object sender, EventArgs e) {
      LoadForm();
    }

    /// <summary>
    /// Reads the chosen file, decrypts it with EXPORTPASS and loads it with export allowed and the
    /// form marked dirty.
    /// </summary>
    void LoadForm() {
      string dir = Directory.GetCurrentDirectory();
      OpenFileDialog fileDlg = new OpenFileDialog();
      fileDlg.InitialDirectory = Environment.CurrentDirectory;
      if (fileDlg.ShowDialog(this) == DialogResult.OK) {
        string formFileName = fileDlg.FileName;
        if (formFileName == null) return;    // tough luck, user hit cancel from Windows dialog.

        // read the form data
        FileInfo formFile = new FileInfo(formFileName);
        string formFilePath = formFile.FullName;

        StreamReader formReader = new StreamReader(formFilePath);
        string formdata = formReader.ReadToEnd();
        formReader.Close();



        // The decrypted text goes through the same path as host-supplied XML, including the
        // temp-file write.
        LoadForm(ProtectData.Decrypt(formdata, Resources.EXPORTPASS), true, true);

        
      }

      // Restores the working directory the file dialog may have changed.
      Directory.SetCurrentDirectory(dir);
    }

    /// <summary>
    /// Takes a snapshot and clears it under the lock, then waits outside it, so workers can still
    /// lock the list to register; events added after the snapshot are not waited for.
    /// </summary>
    private void WaitForExecutingThreads() {
      ManualResetEvent[] resetEvents;
      lock (_resetEvents) {
        resetEvents = _resetEvents.ToArray();
        _resetEvents.Clear();
      }
      foreach (ManualResetEvent e in resetEvents) {
        e.WaitOne();
      }
    }

    /// <summary>
    /// Order matters: pending saves finish first, so the temp file read next is complete.
    /// </summary>
    private void PXFormBuilderDlg_FormClosing(object sender, FormClosingEventArgs e) {
      Properties.Settings.Default.Save();
      WaitForExecutingThreads();
      
      SaveFormEventArgs eventArgs = new SaveFormEventArgs();
      eventArgs.formDirty = _dirty;

      try {

        StreamReader tmpReader;
        tmpReader = new StreamReader(Resources.TEMPFILE);
        // The temp file holds the last saved or loaded form and is the baseline for the
        // unsaved-changes check.
        eventArgs.formXMLString = ProtectData.Decrypt(tmpReader.ReadToEnd(), Resources.TEMPPASS);
        tmpReader.Close();

        if (formRootPanel != null) {

          //NOTE: WE need a check for unsaved data here before we destroy our data.
          if (GetUnsavedChanges(eventArgs.formXMLString)) {
            // Yes re-serializes the live form, No keeps the temp file's content, and Cancel stops
            // the close and returns before SaveFormEvent is raised.
            DialogResult result = MessageBox.Show(Resources.message_unsaved, Resources.MessageBox_Warning, MessageBoxButtons.YesNoCancel);
            switch (result) {
              case DialogResult.Yes:
                eventArgs.formXMLString = SerializeForm();
                break;
              case DialogResult.No:
                break;
              case DialogResult.Cancel:
                e.Cancel = true;
                return;
            }

          }


          // The root panel is emptied and disposed once the outgoing XML is settled.
          formRootPanel.Controls.Clear();
          formRootPanel.Dispose();
        }

        // Clears the preview and returns to the design tab.
        previewTabPage.Controls.Clear();
        previewTabPage.AutoScrollPosition = new Point();
        tabControl1.SelectTab(0);

      } 
      catch (Exception ex) {
        // On failure, SaveFormEvent is still raised with whatever eventArgs holds so far.
        MessageBox.Show(this, ex.StackTrace, ex.Message);
      }

      // The listener receives the chosen XML and the dirty flag.
      OnSaveForm(this, eventArgs);

      base.Dispose();
    }

    /// <summary>
    /// Compares only text content: both documents lose TabIndex and empty elements, then their
    /// trimmed InnerText is compared ignoring case, so changes only to attributes or letter case
    /// are not detected.
    /// </summary>
    private bool GetUnsavedChanges(string lastSavedForm) {
      string currentFormText = "";
      string savedFormText = "";
      designTabPage.Refresh();
      string newXMLString = SerializeForm().Trim();
      XmlDocument newDoc = new XmlDocument();
      newDoc.LoadXml(RemoveTabIndexes(newXMLString));
      XmlDocument savedDoc = new XmlDocument();
      savedDoc.LoadXml(RemoveTabIndexes(lastSavedForm));

      currentFormText = newDoc.InnerText.Trim();
      savedFormText = savedDoc.InnerText.Trim();

      return !currentFormText.Equals(savedFormText, StringComparison.OrdinalIgnoreCase);
      
    }

    private string RemoveTabIndexes(string xdoc) {
      XDocument doc = XDocument.Parse(xdoc);
      // The lazy query runs again on each loop pass until no TabIndex or empty element remains.
      IEnumerable<XElement> tabIndecies = doc.Descendants().Where(element => element.Name == "TabIndex" || element.IsEmpty);
      while (tabIndecies.Any())
        tabIndecies.Remove();

      return doc.ToString();
    }

    /// <summary>
    /// The design tab turns printing off; the preview tab rebuilds a display panel from a fresh
    /// serialization.
    /// </summary>
    private void tabControl1_SelectedIndexChanged(object sender, EventArgs e) {
      TabControl tabControl = sender as TabControl;
      if (tabControl == null) return;

      switch (tabControl.SelectedIndex) {
        case 0:
          // design tab (do nothing)
          PrintButtonsEnabled(false);
          break;
        case 1:
          // preview tab, turn design tab off
          try {
            // Waits for pending background saves before serializing for the preview.
            WaitForExecutingThreads();
            tabControl.SelectedTab.Controls.Clear();
            string currentForm = SerializeForm();
            
            PXFormDisplayPanel formDisplay = new PXFormDisplayPanel(currentForm);
            
            tabControl.SelectedTab.SuspendLayout();
            formDisplay.Location = new Point(0,0);
            tabControl.SelectedTab.Controls.Add(formDisplay);
            // Gives the preview the same scroll offset as the design tab, negated as the getter
            // returns it.
            tabControl.SelectedTab.AutoScrollPosition = new Point(-designTabPage.AutoScrollPosition.X, -designTabPage.AutoScrollPosition.Y);
            formDisplay.BringToFront();
            tabControl.SelectedTab.Update();
            tabControl.SelectedTab.ResumeLayout(true);
            
            // The printer now targets this display panel, so the print buttons are enabled only
            // after this line.
            _print.PrintedControl = formDisplay;
            PrintButtonsEnabled(true);
          }
          catch (Exception ex) {
            MessageBox.Show(this, ex.StackTrace, ex.Message);
          }
          break;
      }
    }

    private void printPreviewButton_Click(object sender, EventArgs e) {
      _print.PrintPreview();
    }

    private void printButton_Click(object sender, EventArgs e) {

      _print.Print();
    }

    private void printerSetup_Click(object sender, EventArgs e) {
      _print.PrinterSetup();
    }


    /// <summary>
    /// Switches the print, preview and setup buttons together.
    /// </summary>
    private void PrintButtonsEnabled(bool enabled) {
      printButton.Enabled = enabled;
      printPreviewButton.Enabled = enabled;
      printerSetup.Enabled = enabled;
    }

    /// <summary>
    /// The color chosen is applied to the root panel and shown on the button's swatch.
    /// </summary>
    private void foregroundColorBtn_Click(object sender, EventArgs e) {
      ColorDialog cpd = new ColorDialog();
      cpd.Color = formRootPanel.ForeColor;
      if (cpd.ShowDialog() == DialogResult.OK) {
        formRootPanel.ForeColor = cpd.Color;
        foregroundColorBtn.Image = Utils.FillColorBox(foregroundColorBtn.Image, formRootPanel.ForeColor);
        foregroundColorBtn.Invalidate();
        Update();
      }
    }

    /// <summary>
    /// Same as the foreground handler, without the explicit invalidate and update.
    /// </summary>
    private void backgroundColorBtn_Click(object sender, EventArgs e) {
      ColorDialog cpd = new ColorDialog();
      cpd.Color = formRootPanel.BackColor;
      if (cpd.ShowDialog() == DialogResult.OK) {
        formRootPanel.BackColor = cpd.Color;
        backgroundColorBtn.Image = Utils.FillColorBox(backgroundColorBtn.Image, formRootPanel.BackColor);
      }
    }

    /// <summary>
    /// Catches the ArgumentException the dialog can throw and shows its message.
    /// </summary>
    private void fontBtn_Click(object sender, EventArgs e) {
      FontDialog fd = new FontDialog();

      fd.Font = formRootPanel.Font;
      try {
        if (fd.ShowDialog() == DialogResult.OK) {
          formRootPanel.Font = fd.Font;
          fontBtn.Font = fd.Font;
        }
      }
      catch (ArgumentException ex) {
        MessageBox.Show(ex.Message, ex.Source);
      }
    }

    
    #endregion EVENT HANDLERS

    /// <summary>
    /// The export runs on a pool thread; the state object passed in is not read.
    /// </summary>
    private void exportForm_Click(object sender, EventArgs e) {
      if (exportForm.Enabled) {
        ThreadPool.QueueUserWorkItem(ExportForm, new object());
      }
    }

    /// <summary>
    /// Created in the constructor; used by the print and PDF handlers.
    /// </summary>
    private PXPrint _print;

    /// <summary>
    /// On the design tab the root panel is serialized; on the preview tab the display panel's own
    /// form is used, and any other tab index does nothing.
    /// </summary>
    private void printToPDF_Click(object sender, EventArgs e) {
      switch (tabControl1.SelectedIndex) {
        case 0:
          _print.PrintToPDF(SerializeForm());
          break;
        case 1:
          PXFormDisplayPanel panel = tabControl1.SelectedTab.Controls[0] as PXFormDisplayPanel;
          if (panel != null)
            _print.PrintToPDF(panel.SerializeForm());
          break;
      }
    }
    
  }

}  
