using System.IO;
using System.Text;

namespace FormBuilder
{
    /// <summary>
    /// Enables more control of XML serialization, most notably the encoding
    /// used when serializing to string.
    /// </summary>


    public class StringWriterWithEncoding : StringWriter
    {
        private Encoding _encoding;

        /// <summary>
        /// Construct an instance with no specific encoding.
        /// </summary>
        /// <remarks>
        /// Default UTF-16 encoding will be used.
        /// <seealso cref="StringWriter.Encoding"/>.
        /// </remarks>

        public StringWriterWithEncoding() {}

        /// <summary>
        /// Construct an instance with no specific encoding but format
        /// information.
        /// </summary>

        public StringWriterWithEncoding(System.IFormatProvider formatProvider)
            : base(formatProvider) {}

        /// <summary>
        /// Construct an instance with no specific encoding and the given
        /// initial buffer.
        /// </summary>

        public StringWriterWithEncoding(System.Text.StringBuilder sb)
            : base(sb) {}
    
        /// <summary>
        /// Construct an instance with no specific encoding but format
        /// information and given initial buffer.
        /// </summary>

        public StringWriterWithEncoding(System.Text.StringBuilder sb, System.IFormatProvider formatProvider)
            : base(sb, formatProvider) {}

        /// <summary>
        /// Construct an instance with the given encoding.
        /// </summary>

        public StringWriterWithEncoding(Encoding encoding)
        {
            _encoding = encoding;
        }


        /// <summary>
        /// Construct an instance with the given encoding and format
        /// information.
        /// </summary>

        public StringWriterWithEncoding(System.IFormatProvider formatProvider, Encoding encoding)
            : base(formatProvider) 
        {
            _encoding = encoding;
        }

        /// <summary>
        /// Construct an instance with the given encoding and the given
        /// initial buffer.
        /// </summary>

        public StringWriterWithEncoding(System.Text.StringBuilder sb, Encoding encoding)
            : base(sb) 
        {
            _encoding = encoding;
        }
    
        /// <summary>
        /// Construct an instance with the given encoding, format
        /// information and given initial buffer.
        /// </summary>

        public StringWriterWithEncoding(
            System.Text.StringBuilder sb, 
            System.IFormatProvider formatProvider,
            Encoding encoding)
            : base(sb, formatProvider) 
        {
            _encoding = encoding;
        }

        /// <summary>
        /// Returns the active unicode encoding.
        /// </summary>

        public override Encoding Encoding
        {
            get 
            {
                return _encoding != null ? _encoding : base.Encoding;
            }
        }
    }
}
