/*
 * Turns an object into an XML string with XmlSerializer. The object is written through a
 * StringWriter subclass whose Encoding property returns the encoding the caller passes. An
 * XmlWriter over a TextWriter names that writer's encoding in its declaration, so the declaration
 * names the caller's encoding instead of the UTF-16 a plain StringWriter reports.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace SaleUtility
{
    public static class EasyXML
    {
        /// <summary>
        /// Serialises obj to an XML string whose declaration names the given encoding. With
        /// omitNamespaces the root carries no xmlns:xsi/xmlns:xsd attributes.
        /// </summary>
        public static string Serialize<T>(T obj, Encoding encoding, bool indent, bool omitNamespaces)
        {
            XmlSerializerNamespaces namespaces = null;
            if (omitNamespaces)
            {
                namespaces = new XmlSerializerNamespaces();
                // Mapping the empty prefix to the empty namespace stops the serializer from adding
                // its xsi and xsd declarations, which it adds when the namespaces argument is
                // null.
                namespaces.Add("", "");
            }
            using (EncodedStringWriter text = new EncodedStringWriter(encoding))
            {
                using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { Encoding = encoding, Indent = indent }))
                {
                    // The XmlWriter is disposed before the text is read, so all of its output has
                    // been flushed into the string.
                    new XmlSerializer(typeof(T)).Serialize(writer, obj, namespaces);
                }
                return text.ToString();
            }
        }

        private class EncodedStringWriter : StringWriter
        {
            private readonly Encoding encoding;

            public EncodedStringWriter(Encoding encoding)
            {
                this.encoding = encoding;
            }

            public override Encoding Encoding
            {
                get { return encoding; }
            }
        }
    }
}
