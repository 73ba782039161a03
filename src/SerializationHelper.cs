/*
 * Writes a Windows Forms control and its PXBasePanel children to XML and reads them back,
 * implementing IXmlSerializable for the control it wraps. Writing produces a Properties element
 * with one child per designer-visible property, each tagged with type and AssemblyQualifiedName
 * attributes. A Controls element follows, whose children carry Type, AssemblyQualifiedName, ZOrder
 * and ID attributes before the child's own XML. Reading walks the same layout forward, so
 * properties are read before child controls. ObjectToXml and XmlToObject encode and decode single
 * values, with special cases for primitives, strings, Color, Bitmap and Font, and recursion over
 * properties for other objects.
 */
using System;
using System.Linq;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Globalization;
using System.IO;

namespace FormBuilder
{
    /// <summary>
    /// Wraps one control so an XmlSerializer can hand reading and writing to the methods here; the
    /// overloads that take an explicit Control run the same code on a control passed in.
    /// </summary>
    public class SerializationHelper : IXmlSerializable
    {
        private Control _serializableControl;

        public SerializationHelper(Control control)
        {
            _serializableControl = control;
        }
        /// <summary>
        /// Returning null is what IXmlSerializable expects when no schema is supplied.
        /// </summary>
        public virtual XmlSchema GetSchema() // Return schema if serialized component (interface member)
        {
            return (null);
        }
        public virtual void ReadXml(XmlReader reader) // Read control from xml (interface member)
        {
            ReadXml(reader, _serializableControl);
        }
        public virtual void ReadXml(XmlReader reader, Control control)
        {
            // Order matters: ReadToFollowing only moves forward, so reading Controls first would
            // carry the reader past the Properties element.
            ReadProperties(reader, control);
            ReadControls(reader, control);
        }
        internal void ReadProperties(XmlReader reader, Control control)
        {
            XmlDocument xml = new XmlDocument();
            object value = null;
            PropertyDescriptorCollection propertyDescriptorCollection = TypeDescriptor.GetProperties(control);
            PropertyDescriptor propertyDescriptor = null;
            // Skips forward to the first Properties element after the reader's current position;
            // the subtree reader then visits only that element's contents.
            reader.ReadToFollowing("Properties");
            XmlReader xReader = reader.ReadSubtree();
            while(xReader.Read())
            {
                if(xReader.NodeType == XmlNodeType.Element)
                {
                    // Find is called with ignoreCase true, so an element named location still
                    // matches the Location property; elements naming no property are passed over.
                    propertyDescriptor = propertyDescriptorCollection.Find(reader.Name, true);
                    if (propertyDescriptor != null)
                    {
                        // The same XmlDocument is reloaded for each property, replacing the
                        // previous one; reading the subtree to its end also moves the reader past
                        // this property element.
                        xml.Load(reader.ReadSubtree());
                        // A value is set only when the stored type fits the property type, with
                        // nullable properties compared on their underlying type. A null result,
                        // e.g. from an empty element or an unresolvable type, leaves the control's
                        // current value unchanged.
                        value = IsOfPropertyType(xml.DocumentElement, propertyDescriptor.PropertyType) ? XmlToObject(xml.DocumentElement) : null;
                        if (value != null)
                        {
                            propertyDescriptor.SetValue(control, value);
                        }
                    }
                }
            }
        }
        internal void ReadControls(XmlReader reader, Control control)
        {
            string type = "";
            // Moves forward to the Controls element; when none follows, the reader is at EOF and
            // no children are added.
            reader.ReadToFollowing("Controls");

            if (!reader.EOF)
            {
                XmlReader xReader = reader.ReadSubtree();
                // This first Read puts the subtree reader on the Controls element itself, so the
                // loop below starts with its contents.
                xReader.Read();
                while (xReader.Read())
                {
                    switch (xReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            // Taken while the reader is still on the child element, so the new
                            // panel reads its XML from this element.
                            XmlReader controlReader = xReader.ReadSubtree();

                            // Attributes are read by position and must stay in the order
                            // WriteControls writes them: 0 Type, 1 AssemblyQualifiedName, 2
                            // ZOrder, 3 ID. The short name at position 0, not the qualified name,
                            // selects the class.
                            xReader.MoveToAttribute(0);
                            type = xReader.Value;
                            xReader.MoveToAttribute(1);
                            xReader.MoveToAttribute(2);
                            int zOrder = 0;
                            int id = 0;
                            // An empty ZOrder or ID attribute keeps the default of 0.
                            if(xReader.Value != "")
                                zOrder = Convert.ToInt32(xReader.Value);
                            xReader.MoveToAttribute(3);
                            if(xReader.Value != "")
                                id = Convert.ToInt32(xReader.Value);
                            Control c = XmlToControl(type, controlReader, id);
                            control.Controls.Add(c);
                            // Add appends the child at the back of the z-order, and SetChildIndex
                            // moves it to its saved index. E.g. a child saved with ZOrder 0 ends
                            // up in front of siblings added before it.
                            control.Controls.SetChildIndex(c, zOrder);
                            break;
                        // Only element nodes create controls; every other node kind, end tags
                        // included, is passed over.
                        case XmlNodeType.Attribute:
                            break;
                        case XmlNodeType.Text:
                            break;
                        case XmlNodeType.CDATA:
                            break;
                        case XmlNodeType.EntityReference:
                            break;
                        case XmlNodeType.Entity:
                            break;
                        case XmlNodeType.ProcessingInstruction:
                            break;
                        case XmlNodeType.Comment:
                            break;
                        case XmlNodeType.EndElement:
                            break;
                        case XmlNodeType.EndEntity:
                            break;
                        case XmlNodeType.XmlDeclaration:
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        public virtual void WriteXml(XmlWriter writer) // Write control to xml (interface member)
        {
            WriteXml(writer, _serializableControl);
        }
        internal void WriteXml(XmlWriter writer, Control control)
        {
            WriteProperties(writer, control);
            WriteControls(writer, control);
        }
        internal void WriteProperties(XmlWriter writer, Control control)
        {
            PropertyDescriptorCollection propertyDescriptorCollection = TypeDescriptor.GetProperties(control);
            writer.WriteStartElement("Properties");
            // Each property that passes the filter becomes one element named after it.
            // ShouldSerializeValue keeps out values the designer treats as default, so a control
            // left at its defaults writes few property elements.
            foreach (PropertyDescriptor propertyDescriptor in propertyDescriptorCollection)
            {   
                // Location is always written (Mono skips one of 0, 0): XmlToPDF orders controls by it.
                // Visible is not written under a hidden parent (the design tab while the preview shows):
                // Mono reads every control there as hidden, whatever its own setting.
                if (propertyDescriptor.SerializationVisibility == DesignerSerializationVisibility.Visible && (propertyDescriptor.ShouldSerializeValue(control) || propertyDescriptor.Name == "Location")
                    && !(propertyDescriptor.Name == "Visible" && control.Parent != null && !control.Parent.Visible))
                {
                    // If reading the property throws, the property is left out entirely. If only
                    // the conversion fails, the inner catch still lets WriteEndElement close the
                    // element, so the XML stays well formed.
                    try
                    {
                        object value = propertyDescriptor.GetValue(control);
                        writer.WriteStartElement(propertyDescriptor.Name);
                        // A null value gives an empty element with no type attributes.
                        // IsOfPropertyType accepts it and XmlToObject turns it into null, so
                        // reading leaves that property untouched.
                        if (value != null)
                        {
                            try
                            {
                                ObjectToXml(writer, value);
                            }
                            catch(Exception)
                            {
                            }
                        }
                        writer.WriteEndElement();
                    }
                    catch(Exception)
                    {
                    }
                }
            }
            writer.WriteEndElement();
        }
        internal void WriteControls(XmlWriter writer, Control control)
        {
            writer.WriteStartElement("Controls");
            // Only PXBasePanel children are written; any other control inside this one is left out
            // of the XML.
            foreach (PXBasePanel subControl in control.Controls.OfType<PXBasePanel>())
            {
                writer.WriteStartElement(subControl.GetType().Name);
                // The element name and the Type attribute both hold the short class name; reading
                // picks the class from this attribute through the name switch in
                // XmlToControl(string, XmlReader, int).
                writer.WriteAttributeString("Type", subControl.GetType().Name);
                writer.WriteAttributeString("AssemblyQualifiedName", subControl.GetType().AssemblyQualifiedName);
                // The child's current index in its parent's collection, which ReadControls
                // restores with SetChildIndex.
                writer.WriteAttributeString("ZOrder", control.Controls.GetChildIndex(subControl).ToString());
                writer.WriteAttributeString("ID", Convert.ToString(subControl.ID));
                // QuestionText and AnswerType follow the four positional attributes, with
                // AnswerType stored as the enum's integer value. ReadControls reads only positions
                // 0 to 3, so these must stay after ID.
                PXQuestionPanel sub = subControl as PXQuestionPanel;
                if (sub != null)
                {
                    writer.WriteAttributeString("QuestionText", sub.QuestionText);
                    writer.WriteAttributeString("AnswerType", Convert.ToInt32(sub.AnswerType).ToString());
                }
                PXSignatureControl sig = subControl as PXSignatureControl;
                if (sig != null)
                {
                    writer.WriteAttributeString("AnswerType", Convert.ToInt32(sig.AnswerType).ToString());
                }
                // The child writes its own content inside the element opened above, before the
                // element is closed.
                subControl.WriteXml(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
        private void ObjectToXml(XmlWriter writer, object component)
        {
            Type objectType = component.GetType();
            // The type and AssemblyQualifiedName attributes always come first and in this order,
            // because XmlToObject and IsOfPropertyType read them at positions 0 and 1.
            writer.WriteAttributeString("type", objectType.FullName);
            writer.WriteAttributeString("AssemblyQualifiedName", objectType.AssemblyQualifiedName);
            if (objectType.IsPrimitive)
            {
                // Primitives use the invariant culture, so 1.5 is written as 1.5 and not 1,5 on
                // systems with a comma decimal separator, matching the invariant parse in
                // XmlToObject.
                writer.WriteValue(Convert.ToString(component, CultureInfo.InvariantCulture));
                return;
            }
            switch (objectType.FullName)
            {
                case "System.String":
                    writer.WriteValue(Convert.ToString(component));
                    return;
                case "System.Drawing.Color":
                    Color c = (Color)component;
                    // Color is split into A, R, G and B children that XmlToObject reads back by
                    // position, so this order must match. A named color is stored as its ARGB
                    // numbers and reads back as an unnamed color with the same values.
                    writer.WriteElementString("A", Convert.ToString(c.A));
                    writer.WriteElementString("R", Convert.ToString(c.R));
                    writer.WriteElementString("G", Convert.ToString(c.G));
                    writer.WriteElementString("B", Convert.ToString(c.B));
                    return;
                case "System.Drawing.Bitmap":
                    // The image is turned into bytes by its TypeConverter and stored as base64
                    // text; this extra attribute comes after the two type attributes.
                    writer.WriteAttributeString("encoding", "binary.base64");
                    Bitmap image = (Bitmap)component;
                    TypeConverter converter = TypeDescriptor.GetConverter(image.GetType());
                    byte[] buffer = (byte[])converter.ConvertTo(image, typeof(byte[]));
                    string base64 = Convert.ToBase64String(buffer);
                    writer.WriteValue(base64);
                    return;
                case "System.Drawing.Font":
                    Font f = (Font)component;
                    writer.WriteElementString("Name", f.Name);
                    // Size uses the invariant culture, and the four style flags are written as
                    // True or False. XmlToObject reads all six children back by position.
                    writer.WriteElementString("Size", Convert.ToString(f.Size, CultureInfo.InvariantCulture));
                    writer.WriteElementString("Bold", Convert.ToString(f.Bold));
                    writer.WriteElementString("Italic", Convert.ToString(f.Italic));
                    writer.WriteElementString("Strikeout", Convert.ToString(f.Strikeout));
                    writer.WriteElementString("Underline", Convert.ToString(f.Underline));
                    return;
                default:
                    // Any other type is written as nested elements, one per designer-visible
                    // property with a non-default value, each encoded by a recursive call. A type
                    // with no properties is written as its string conversion instead.
                    PropertyDescriptorCollection descriptorCollection = TypeDescriptor.GetProperties(component);

                    if (descriptorCollection.Count > 0)
                    {
                        foreach (PropertyDescriptor propertyDescriptor in descriptorCollection.OfType<PropertyDescriptor>())
                        {
                            if (propertyDescriptor.SerializationVisibility == DesignerSerializationVisibility.Visible && propertyDescriptor.ShouldSerializeValue(component))
                            {
                                writer.WriteStartElement(propertyDescriptor.Name);
                                object propValue = propertyDescriptor.GetValue(component);
                                if (propValue != null)
                                    ObjectToXml(writer, propValue);
                                writer.WriteEndElement();
                            }
                        }
                        return;
                    }
                    else
                    {
                        writer.WriteValue(Convert.ChangeType(component, typeof(string)));
                    }
                    break;
            }
        }
        private object XmlToObject(XmlElement element)
        {
            string elementType = "";
            string assemblyType = "";
            Type type = null;
            if (!element.IsEmpty)
            {
                if (element.Attributes.Count >= 2)
                {
                    elementType = element.Attributes.Item(0).Value;
                    assemblyType = element.Attributes.Item(1).Value;
                    type = Type.GetType(assemblyType);
                }
                if (type != null)
                {
                    if (type.IsPrimitive)
                    {
                        // Parsed with the invariant culture to match how ObjectToXml wrote
                        // primitives.
                        return Convert.ChangeType(element.InnerText, type, CultureInfo.InvariantCulture);
                    }
                    if (type.FullName == "System.String")
                    {
                        return Convert.ChangeType(element.InnerText, type);
                    }
                    // Color
                    if (elementType == "System.Drawing.Color")
                    {
                        // Children are read by index (0 A, 1 R, 2 G, 3 B), as ObjectToXml writes
                        // them; e.g. 255, 0, 128, 0 gives an opaque color with red 0, green 128
                        // and blue 0.
                        int A = Convert.ToInt32(element.ChildNodes[0].InnerXml);
                        int R = Convert.ToInt32(element.ChildNodes[1].InnerXml);
                        int G = Convert.ToInt32(element.ChildNodes[2].InnerXml);
                        int B = Convert.ToInt32(element.ChildNodes[3].InnerXml);
                        return Color.FromArgb(A, R, G, B);
                    }
                    // Bitmap
                    if (elementType == "System.Drawing.Bitmap")
                    {
                        string base64 = element.InnerText;
                        byte[] buffer = Convert.FromBase64String(base64);
                        // The stream is not disposed here; GDI+ needs the stream behind a Bitmap
                        // to stay open for the image's lifetime.
                        Bitmap image = new Bitmap(new MemoryStream(buffer));
                        return image;
                    }
                    // Font 
                    if (elementType == "System.Drawing.Font")
                    {
                        string name = "";
                        Single size = 0;
                        bool bold = false;
                        bool italic = false;
                        bool strikeout = false;
                        bool underline = false;
                        FontStyle fontStyle = FontStyle.Regular;
                        // With fewer than six children, the defaults stay: an empty name, size 0
                        // and a regular style.
                        if (element.ChildNodes.Count >= 6)
                        {
                            name = element.ChildNodes[0].InnerXml;
                            size = Convert.ToSingle(element.ChildNodes[1].InnerXml, CultureInfo.InvariantCulture);
                            bold = Convert.ToBoolean(element.ChildNodes[2].InnerXml);
                            italic = Convert.ToBoolean(element.ChildNodes[3].InnerXml);
                            strikeout = Convert.ToBoolean(element.ChildNodes[4].InnerXml);
                            underline = Convert.ToBoolean(element.ChildNodes[5].InnerXml);
                        }
                        // Style flags are combined with OR; e.g. Bold True and Underline True give
                        // FontStyle.Bold | FontStyle.Underline.
                        if (bold)
                            fontStyle |= FontStyle.Bold;
                        if (italic)
                            fontStyle |= FontStyle.Italic;
                        if (strikeout)
                            fontStyle |= FontStyle.Strikeout;
                        if (underline)
                            fontStyle |= FontStyle.Underline;

                        return new Font(name, size, fontStyle);
                    }
                    // Enum
                    if (type.IsEnum)
                    {
                        // Enum.Parse reads the text as a member name or a number, including
                        // comma-separated names for flag combinations.
                        return Enum.Parse(type, element.InnerText);
                    }
                    // Object
                    if (type.IsClass || type.IsAnsiClass)
                    {
                        object obj = null;
                        try
                        {
                            // A type that cannot be created this way gives null, which
                            // ReadProperties treats as leaving the property unchanged.
                            obj = Activator.CreateInstance(type);
                        }
                        catch (Exception)
                        {
                            return null;
                        }
                        PropertyDescriptorCollection descriptorCollection = TypeDescriptor.GetProperties(obj);
                        // Each child element is matched by name against the writable,
                        // designer-visible properties whose type fits, and its value is decoded by
                        // a recursive call; children that match no property are ignored.
                        for (int i = 0; i < element.ChildNodes.Count; i++)
                        {
                            foreach (PropertyDescriptor propertyDescriptor in descriptorCollection.OfType<PropertyDescriptor>())
                            {
                                if (propertyDescriptor.SerializationVisibility == DesignerSerializationVisibility.Visible
                                    && !propertyDescriptor.IsReadOnly
                                    && element.ChildNodes[i].Name == propertyDescriptor.Name
                                    && IsOfPropertyType((XmlElement)element.ChildNodes[i], propertyDescriptor.PropertyType))
                                {
                                    object value = XmlToObject((XmlElement)element.ChildNodes[i]);
                                    propertyDescriptor.SetValue(obj, value);
                                }
                            }
                        }
                        return obj;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Builds a control from an element in the same layout: attribute 1 holds the
        /// AssemblyQualifiedName and attribute 2 the child index, returned through index. A type
        /// that resolves but is not a Control gives null. Properties children are applied to the
        /// control, and Controls children are built by recursive calls.
        /// </summary>
        private Control XmlToControl(XmlElement element, Control parent, out int index)
        {
            string asmType = "";
            Control control = null;
            index = 0;
            if (!element.IsEmpty)
            {
                if (element.Attributes.Count >= 3)
                {
                    asmType = element.Attributes.Item(1).Value;
                    index = Convert.ToInt32(element.Attributes.Item(2).Value);
                }
                Type t = Type.GetType(asmType);
                if (t != null && !typeof(Control).IsAssignableFrom(t))
                {
                    return null;
                }
                control = (Control)Activator.CreateInstance(t);

                if (t != null)
                {
                    foreach (XmlNode node in element.ChildNodes)
                    {
                        if (node.Name == "Properties")
                        {
                            PropertyDescriptorCollection descriptorCollection = TypeDescriptor.GetProperties(control);
                            for (int i = 0; i < node.ChildNodes.Count; i++)
                            {
                                foreach (PropertyDescriptor propertyDescriptor in descriptorCollection.OfType<PropertyDescriptor>())
                                {
                                    if (propertyDescriptor.SerializationVisibility == DesignerSerializationVisibility.Visible
                                        && propertyDescriptor.ShouldSerializeValue(control)
                                        && node.ChildNodes[i].Name == propertyDescriptor.Name
                                        && IsOfPropertyType((XmlElement)node.ChildNodes[i], propertyDescriptor.PropertyType))
                                    {
                                        object value = XmlToObject((XmlElement)node.ChildNodes[i]);
                                        propertyDescriptor.SetValue(control, value);
                                    }
                                }
                            }
                        }
                        else if (node.Name == "Controls")
                        {
                            foreach (XmlNode controlNode in node)
                            {
                                int zOrder = 0;
                                Control c = XmlToControl((XmlElement)controlNode, control, out zOrder);
                                control.Controls.Add(c);
                                // Each child's saved index is applied right after it is added, as
                                // in ReadControls.
                                control.Controls.SetChildIndex(c, zOrder);
                            }
                        }
                    }
                }
            }
            return control;
        }
        /// <summary>
        /// Accepts the element when it has fewer than two attributes or when the stored type cannot
        /// be resolved. Otherwise the stored type must be assignable to the property type, with
        /// Nullable&lt;T&gt; unwrapped: a stored System.Int32 fits an int? property, but a stored
        /// System.String does not fit an int property.
        /// </summary>
        private static bool IsOfPropertyType(XmlElement element, Type propertyType)
        {
            if (element == null || element.Attributes.Count < 2)
                return true;
            Type type = Type.GetType(element.Attributes.Item(1).Value);
            Type expected = Nullable.GetUnderlyingType(propertyType) ?? propertyType;
            return type == null || expected.IsAssignableFrom(type);
        }
        /// <summary>
        /// Maps the short name from the Type attribute onto a fixed list of panel classes and
        /// returns null for any name not listed. The new panel reads its own XML from the subtree
        /// reader, and the saved ID is set after that read, so it replaces any ID the read
        /// assigned.
        /// </summary>
        private Control XmlToControl(string type, XmlReader value, int id)
        {
            PXBasePanel control = null;
            Type t = null;
            switch (type)
            {
                case "PXQuestionPanel":
                    t = typeof(PXQuestionPanel);
                    break;
                case "PXTitlePanel":
                    t = typeof(PXTitlePanel);
                    break;
                case "PXPicturePanel":
                    t = typeof(PXPicturePanel);
                    break;
                case "PXDateControl":
                    t = typeof(PXDateControl);
                    break;
                case "PXCheckBox":
                    t = typeof(PXCheckBox);
                    break;
                case "PXRadioButton":
                    t = typeof(PXRadioButton);
                    break;
                case "PXTextBox":
                    t = typeof(PXTextBox);
                    break;
                case "PXPageBreak":
                    t = typeof(PXPageBreak);
                    break;
                case "PXLabel":
                    t = typeof(PXLabel);
                    break;
                case "PXDateDisplayPanel":
                    t = typeof(PXDateDisplayPanel);
                    break;
                case "PXPictureControl":
                    t = typeof(PXPictureControl);
                    break;
                case "PXSignatureControl":
                    t = typeof(PXSignatureControl);
                    break;
                default:
                    t = null;
                    break;
            }
            if (t != null)
            {
                control = (PXBasePanel)(Activator.CreateInstance(t));
                control.ReadXml(value);
                control.ID = id;
            }
            return control;
        }
    }
}
