using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace PriteNor.Core.Serialization
{
    /// <summary>
    /// XML Serializer
    /// </summary>
    public class XmlSerializer : ISerializer
    {
        /// <summary>
        /// Deserialize the input string into the specific type provided.
        /// </summary>
        /// <typeparam name="T">Input Type</typeparam>
        /// <param name="input">Input string</param>
        /// <returns>Deserialized object</returns>
        public T Deserialize<T>(string input)
        {
            T result = default(T);
            // Null, empty or whitespace input returns default(T) without parsing.
            if (!string.IsNullOrWhiteSpace(input))
            {
                using (var sr = new StringReader(input))
                {
                    // The serializer is built per call from typeof(T); T needs a public
                    // parameterless constructor.
                    var serializer = new System.Xml.Serialization.XmlSerializer(typeof(T));

                    // DTDs are rejected and no resolver is set, so input declaring a DTD throws
                    // instead of being expanded.
                    var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                    using (var reader = XmlReader.Create(sr, settings))
                    {
                        result = (T)serializer.Deserialize(reader);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Serialize the object into a string.
        /// </summary>
        /// <param name="obj">Object to be serialized</param>
        /// <returns>Serialized string</returns>
        public string Serialize(object obj)
        {
            string result = null;
            // A null object gives a null string, not empty XML.
            if (obj != null)
            {
                using (var w = new StringWriter())
                {
                    // The runtime type is used, not the declared one, so derived objects serialize
                    // with their own members.
                    var serializer = new System.Xml.Serialization.XmlSerializer(obj.GetType());
                    serializer.Serialize(w, obj);
                    result = w.ToString();
                }
            }
            return result;
        }
    }
}
