using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Torritix.Services.DordeTor.Logger;

namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// XML serialization helpers. Failures are logged and reported through return values instead of
    /// being thrown.
    /// </summary>
    public static class XmlExtensions
    {
        /// <summary>
        /// Logger object
        /// </summary>
        private static readonly ILogger logger = LogManager.GetLogger(typeof(XmlExtensions));

        /// <summary>
        /// Convert the given deserialized object instance to xml format
        /// </summary>
        /// <param name="value">object instance need to serialized</param>
        /// <param name="requiredXmlNamespace">XML namespace is true</param>
        /// <param name="requiredXmlDeclaration">XML declaration if true</param>
        /// <typeparam name="T">Type of the object</typeparam>
        /// <returns>serialized values into XML content</returns>
        public static string ToSerializedXml<T>(this T value, bool requiredXmlNamespace = false, bool requiredXmlDeclaration = false) where T : class
        {
            // A null object serializes to an empty string. This is the same result as a failure,
            // so callers cannot tell the two apart.
            if (value is null)
            {
                return string.Empty;
            }
            try
            {
                XmlSerializerNamespaces xmlSerializerNamespaces = null;
                if (requiredXmlNamespace)
                {
                    // A single empty prefix/namespace pair stops XmlSerializer from adding its
                    // default xsi and xsd declarations to the root element.
                    xmlSerializerNamespaces = new XmlSerializerNamespaces(new XmlQualifiedName[] { XmlQualifiedName.Empty });
                }
                var xmlSerializer = new XmlSerializer(typeof(T));
                using var stringWriter = new StringWriter();
                // UTF8Encoding(false) means no byte-order mark. The writer targets a StringWriter,
                // so the declaration it emits reports that writer's encoding.
                var settings = new XmlWriterSettings() { Encoding = new UTF8Encoding(false), OmitXmlDeclaration = !requiredXmlDeclaration };
                using (var xmlwriter = XmlWriter.Create(stringWriter, settings))
                {
                    // The writer is disposed before the text is read, which flushes all pending
                    // output into stringWriter.
                    xmlSerializer.Serialize(xmlwriter, value, xmlSerializerNamespaces);
                }
                return stringWriter.ToString();
            }
            catch (Exception exception)
            {
                logger.Error(exception);
            }
            return string.Empty;
        }

        /// <summary>
        /// Convert the given XML formatted string to object
        /// </summary>
        /// <typeparam name="T">Type of the object</typeparam>
        /// <param name="input">XML content which need to deserialized to object</param>
        /// <param name="value">"value" as an object after xml deserialization from input string. The method returns false if casting fails</param>
        /// <param name="removeNamespaces">This is true if user wants to remove the xml namespace</param>
        /// <returns>Returns true if deserialized. else returns false</returns>
        public static bool TryXmlDeserialize<T>(this string input, out T value, bool removeNamespaces = false)
        {
            try
            {
                // Nested types of T are passed as extra known types, so members declared as those
                // types can be deserialized.
                var xmlSerializer = new XmlSerializer(typeof(T), typeof(T).GetNestedTypes());
                if (removeNamespaces)
                {
                    // Namespace declarations are stripped before parsing, so elements match a type
                    // declared without namespaces.
                    input = RemoveXmlNamespaces(input);
                }
                using var stringReader = new StringReader(input);
                value = (T)xmlSerializer.Deserialize(stringReader);
                // A successful parse that yields null still returns false. In that case value is
                // left null.
                if(value is not null)
                {
                    return true;
                }
            }
            catch (Exception exception)
            {
                logger.Error(exception);
                // Any parse or cast failure logs the exception and leaves value at default.
                value = default;
            }
            return false;
        }

        /// <summary>
        /// To try parsing the SOAP envelop into particular class objects.
        /// </summary>
        /// <typeparam name="T">Generic type</typeparam>
        /// <param name="inputXml">Input XML</param>
        /// <param name="value">Deserialized value</param>
        /// <param name="removeNamespaces">To remove namespace entities</param>
        /// <returns>True on successfully parsing the SOAP envelop. Else false</returns>
        public static bool TryParseSoapEnvelope<T>(this string inputXml, out T value, bool removeNamespaces = true)
        {
            value = default;
            try
            {
                // A missing Body element makes First throw. The catch then logs only the message
                // and returns false.
                XDocument xDocument = XDocument.Parse(inputXml);
                XNamespace soapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
                XElement element = xDocument.Descendants(soapNamespace + "Body").First();
                // Only the first child node of Body is deserialized. Any further children are
                // ignored.
                return TryXmlDeserialize(element.FirstNode.ToString(), out value, removeNamespaces);
            }
            catch (Exception exception)
            {
                logger.Error(exception.Message);
                return false;
            }
        }

        /// <summary>
        /// To remove xml namespaces from xml string
        /// </summary>
        /// <param name="xml">Input Xml</param>
        /// <returns>Updated xml string</returns>
        public static string RemoveXmlNamespaces(string xml)
        {
            // Matches xmlns and xmlns:prefix attributes in either quote style. A declaration with
            // an empty value is not matched.
            const string pattern = "\\sxmlns(:\\w+)?='([^']+)'|\\sxmlns(:\\w+)?=\"([^\"]+)\"";
            // The prefixes those declarations bound are dropped from element and attribute names
            // too, so none is left undeclared. A match running past the one-minute timeout throws
            // RegexMatchTimeoutException to the caller.
            xml = Regex.Replace(xml, pattern, string.Empty, RegexOptions.IgnoreCase | RegexOptions.Multiline, TimeSpan.FromMinutes(1));
            return Regex.Replace(xml, "(</?)\\w+:(?=\\w)|(\\s)\\w+:(?=\\w+\\s*=\\s*[\"'])", "$1$2", RegexOptions.Multiline, TimeSpan.FromMinutes(1));
        }
    }
}
