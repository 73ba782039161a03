// Strongly typed access to Properties/Resources.resx.
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace FormBuilder
{
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("FormBuilder.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string toolbox_group_question_panels
        {
            get { return ResourceManager.GetString("toolbox_group_question_panels", Culture); }
        }

        internal static string toolbox_group_controls
        {
            get { return ResourceManager.GetString("toolbox_group_controls", Culture); }
        }

        internal static string toolbox_item_text_answer
        {
            get { return ResourceManager.GetString("toolbox_item_text_answer", Culture); }
        }

        internal static string toolbox_item_checkbox_answer
        {
            get { return ResourceManager.GetString("toolbox_item_checkbox_answer", Culture); }
        }

        internal static string toolbox_item_radiobutton_answer
        {
            get { return ResourceManager.GetString("toolbox_item_radiobutton_answer", Culture); }
        }

        internal static string toolbox_item_date_picker
        {
            get { return ResourceManager.GetString("toolbox_item_date_picker", Culture); }
        }

        internal static string toolbox_item_header
        {
            get { return ResourceManager.GetString("toolbox_item_header", Culture); }
        }

        internal static string toolbox_item_image
        {
            get { return ResourceManager.GetString("toolbox_item_image", Culture); }
        }

        internal static string toolbox_item_date_display
        {
            get { return ResourceManager.GetString("toolbox_item_date_display", Culture); }
        }

        internal static string toolbox_item_text_area
        {
            get { return ResourceManager.GetString("toolbox_item_text_area", Culture); }
        }

        internal static string toolbox_item_page_break
        {
            get { return ResourceManager.GetString("toolbox_item_page_break", Culture); }
        }

        internal static string toolbox_item_signature
        {
            get { return ResourceManager.GetString("toolbox_item_signature", Culture); }
        }

        internal static string toolbox_tttext_text_answer
        {
            get { return ResourceManager.GetString("toolbox_tttext_text_answer", Culture); }
        }

        internal static string toolbox_tttext_checkbox_answer
        {
            get { return ResourceManager.GetString("toolbox_tttext_checkbox_answer", Culture); }
        }

        internal static string toolbox_tttext_radiobutton_answer
        {
            get { return ResourceManager.GetString("toolbox_tttext_radiobutton_answer", Culture); }
        }

        internal static string toolbox_tttext_date_picker
        {
            get { return ResourceManager.GetString("toolbox_tttext_date_picker", Culture); }
        }

        internal static string toolbox_tttext_header
        {
            get { return ResourceManager.GetString("toolbox_tttext_header", Culture); }
        }

        internal static string toolbox_tttext_image
        {
            get { return ResourceManager.GetString("toolbox_tttext_image", Culture); }
        }

        internal static string toolbox_tttext_date_display
        {
            get { return ResourceManager.GetString("toolbox_tttext_date_display", Culture); }
        }

        internal static string toolbox_tttext_text_area
        {
            get { return ResourceManager.GetString("toolbox_tttext_text_area", Culture); }
        }

        internal static string toolbox_tttext_page_break
        {
            get { return ResourceManager.GetString("toolbox_tttext_page_break", Culture); }
        }

        internal static string toolbox_tttext_signature
        {
            get { return ResourceManager.GetString("toolbox_tttext_signature", Culture); }
        }

        internal static string toolstrip_tttext_pin
        {
            get { return ResourceManager.GetString("toolstrip_tttext_pin", Culture); }
        }

        internal static string toolstrip_tttext_fcolor
        {
            get { return ResourceManager.GetString("toolstrip_tttext_fcolor", Culture); }
        }

        internal static string toolstrip_tttext_bcolor
        {
            get { return ResourceManager.GetString("toolstrip_tttext_bcolor", Culture); }
        }

        internal static string toolstrip_tttext_font
        {
            get { return ResourceManager.GetString("toolstrip_tttext_font", Culture); }
        }

        internal static string toolstrip_tttext_multiline
        {
            get { return ResourceManager.GetString("toolstrip_tttext_multiline", Culture); }
        }

        internal static string toolstrip_tttext_alignment
        {
            get { return ResourceManager.GetString("toolstrip_tttext_alignment", Culture); }
        }

        internal static string toolstrip_tttext_orientation
        {
            get { return ResourceManager.GetString("toolstrip_tttext_orientation", Culture); }
        }

        internal static string toolstrip_tttext_data_link
        {
            get { return ResourceManager.GetString("toolstrip_tttext_data_link", Culture); }
        }

        internal static string toolbar_tttext_print
        {
            get { return ResourceManager.GetString("toolbar_tttext_print", Culture); }
        }

        internal static string toolbar_tttext_print_preview
        {
            get { return ResourceManager.GetString("toolbar_tttext_print_preview", Culture); }
        }

        internal static string toolbar_tttext_print_settings
        {
            get { return ResourceManager.GetString("toolbar_tttext_print_settings", Culture); }
        }

        internal static string message_error_invalid_xml
        {
            get { return ResourceManager.GetString("message_error_invalid_xml", Culture); }
        }

        internal static string message_error_generic
        {
            get { return ResourceManager.GetString("message_error_generic", Culture); }
        }

        internal static string message_unsaved
        {
            get { return ResourceManager.GetString("message_unsaved", Culture); }
        }

        internal static string message_error_print
        {
            get { return ResourceManager.GetString("message_error_print", Culture); }
        }

        internal static string message_warning_code_used
        {
            get { return ResourceManager.GetString("message_warning_code_used", Culture); }
        }

        internal static string message_warning_code_invalid
        {
            get { return ResourceManager.GetString("message_warning_code_invalid", Culture); }
        }

        internal static string MessageBox_Warning
        {
            get { return ResourceManager.GetString("MessageBox_Warning", Culture); }
        }

        internal static string MessageBox_Error
        {
            get { return ResourceManager.GetString("MessageBox_Error", Culture); }
        }

        internal static string menu_copy
        {
            get { return ResourceManager.GetString("menu_copy", Culture); }
        }

        internal static string menu_copy_shortcut
        {
            get { return ResourceManager.GetString("menu_copy_shortcut", Culture); }
        }

        internal static string menu_paste
        {
            get { return ResourceManager.GetString("menu_paste", Culture); }
        }

        internal static string menu_paste_shortcut
        {
            get { return ResourceManager.GetString("menu_paste_shortcut", Culture); }
        }

        internal static string date_custom_format
        {
            get { return ResourceManager.GetString("date_custom_format", Culture); }
        }

        internal static string sample_text
        {
            get { return ResourceManager.GetString("sample_text", Culture); }
        }

        internal static string signature_default_text
        {
            get { return ResourceManager.GetString("signature_default_text", Culture); }
        }

        internal static string TEMPFILE
        {
            get { return ResourceManager.GetString("TEMPFILE", Culture); }
        }

        internal static string TEMPPASS
        {
            get { return ResourceManager.GetString("TEMPPASS", Culture); }
        }

        internal static string EXPORTPASS
        {
            get { return ResourceManager.GetString("EXPORTPASS", Culture); }
        }

        internal static Bitmap QType_Header
        {
            get { return (Bitmap)ResourceManager.GetObject("QType_Header", Culture); }
        }

        internal static Bitmap QType_Text
        {
            get { return (Bitmap)ResourceManager.GetObject("QType_Text", Culture); }
        }

        internal static Bitmap QType_CheckBox
        {
            get { return (Bitmap)ResourceManager.GetObject("QType_CheckBox", Culture); }
        }

        internal static Bitmap Qtype_Radio
        {
            get { return (Bitmap)ResourceManager.GetObject("Qtype_Radio", Culture); }
        }

        internal static Bitmap QType_Calendar
        {
            get { return (Bitmap)ResourceManager.GetObject("QType_Calendar", Culture); }
        }

        internal static Bitmap DType_Image
        {
            get { return (Bitmap)ResourceManager.GetObject("DType_Image", Culture); }
        }

        internal static Bitmap DType_Label
        {
            get { return (Bitmap)ResourceManager.GetObject("DType_Label", Culture); }
        }

        internal static Bitmap DType_PageBreak
        {
            get { return (Bitmap)ResourceManager.GetObject("DType_PageBreak", Culture); }
        }

        internal static Bitmap DType_Signature
        {
            get { return (Bitmap)ResourceManager.GetObject("DType_Signature", Culture); }
        }

        internal static Bitmap sample_signature
        {
            get { return (Bitmap)ResourceManager.GetObject("sample_signature", Culture); }
        }

        internal static Icon add
        {
            get { return (Icon)ResourceManager.GetObject("add", Culture); }
        }

        internal static Icon remove
        {
            get { return (Icon)ResourceManager.GetObject("remove", Culture); }
        }

        internal static Icon delete
        {
            get { return (Icon)ResourceManager.GetObject("delete", Culture); }
        }

        internal static Icon loadPicture
        {
            get { return (Icon)ResourceManager.GetObject("loadPicture", Culture); }
        }

        internal static Icon pinOn
        {
            get { return (Icon)ResourceManager.GetObject("pinOn", Culture); }
        }

        internal static Icon pinOff
        {
            get { return (Icon)ResourceManager.GetObject("pinOff", Culture); }
        }

        internal static Icon foregroundColor
        {
            get { return (Icon)ResourceManager.GetObject("foregroundColor", Culture); }
        }

        internal static Icon backgoundColor
        {
            get { return (Icon)ResourceManager.GetObject("backgoundColor", Culture); }
        }

        internal static Icon font
        {
            get { return (Icon)ResourceManager.GetObject("font", Culture); }
        }

        internal static Icon lannoto
        {
            get { return (Icon)ResourceManager.GetObject("lannoto", Culture); }
        }

        internal static Icon powerptx
        {
            get { return (Icon)ResourceManager.GetObject("powerptx", Culture); }
        }
    }
}
