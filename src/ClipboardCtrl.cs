/*
 * Copies a Control to and from the Windows Forms clipboard by wrapping it in a serializable
 * ClipboardCtrl that keeps the control's Type and its XmlSerializer text. CopyToClipboard builds
 * the wrapper and stores it under a custom format, which the static constructor registers once
 * from the class's full name. GetCtrlFromClipboard checks for that format, unwraps the object and
 * rebuilds the control by deserializing the stored text with the stored type.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Text;

namespace FormBuilder
{
	/// <summary>
	/// A factory helper class to copy and get controls from/to the clipboard
	/// </summary>
	public class ClipboardCtrlFactory
	{
		public static void CopyToClipboard( Control ctrl )
		{
			ClipboardCtrl controlToCopy = new ClipboardCtrl( ctrl);
			IDataObject clipboardData = new DataObject();
			clipboardData.SetData( ClipboardCtrl.Format.Name, true, controlToCopy);
			// Passing false means the data is not kept on the clipboard after the application
			// exits.
			Clipboard.SetDataObject( clipboardData, false);
		}

		public static Control GetCtrlFromClipboard()
		{
			Control pastedControl = null;

			IDataObject clipboardData = Clipboard.GetDataObject();
			// When the clipboard has nothing under this format, the method returns null.
			if ( clipboardData.GetDataPresent( ClipboardCtrl.Format.Name))
			{
				ClipboardCtrl pastedCtrl = clipboardData.GetData( ClipboardCtrl.Format.Name) as ClipboardCtrl;
				pastedControl = pastedCtrl.GetControl();
			}
			return pastedControl;
		}

	}
	/// <summary>
	/// A UI control usable in the clipboard
	/// </summary>
	[Serializable]
	public class ClipboardCtrl
	{

		static private System.Windows.Forms.DataFormats.Format format;

		private Type type;
		private string serializedCtrl;

		static public System.Windows.Forms.DataFormats.Format Format
		{
			get { return ClipboardCtrl.format; }
		}

		public Type GetCtrlType
		{
			get { return type; }
		}


		static ClipboardCtrl()
		{
			// GetFormat registers the name on first use and returns the same format afterwards, so
			// copy and paste agree on it.
			ClipboardCtrl.format = System.Windows.Forms.DataFormats.GetFormat( typeof( ClipboardCtrl).FullName);
		}

		public ClipboardCtrl(Control ctrl)
		{
			this.type = ctrl.GetType();
            XmlSerializer serializer = new XmlSerializer(ctrl.GetType());
			StringBuilder serializedStringBuilder = new StringBuilder();
			// XmlSerializer writes the writer's encoding into the XML declaration, so the UTF-8
			// writer makes it match the bytes GetControl produces with Encoding.UTF8.
			StringWriterWithEncoding sw = new StringWriterWithEncoding( serializedStringBuilder, System.Text.Encoding.UTF8 );	
			serializer.Serialize( sw, ctrl);
			this.serializedCtrl = serializedStringBuilder.ToString();
		}


		public Control GetControl()
		{
			Control result = null;
			if ( this.serializedCtrl != null)
			{
				XmlSerializer serializer = new XmlSerializer( this.type);
				byte[] buf =  System.Text.Encoding.UTF8.GetBytes( this.serializedCtrl);
				System.IO.MemoryStream stream  = new System.IO.MemoryStream( buf);
				System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader( stream);
				reader.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
				result = (Control)serializer.Deserialize( reader);
			}
			return result;
		}

	}

    
}
